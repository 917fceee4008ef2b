/*
 * Holds command validation metadata loaded from and saved to XML. MiddlewareValidation keeps
 * ObjectCommand entries keyed by upper-cased name, and its Validate looks a command up
 * case-insensitively and passes the parameter values to that command. CommandParameter checks one
 * value: first emptiness against Nullable, then the type named by its lower-cased DataType, then
 * length or RangeValidation bounds, then any ExpressionValidation entries. A RangeValidation can
 * be gated by an Expression that ExpressionEvaluator tests against the same parameter table. Every
 * failure is thrown as an MESException whose message is a placeholder template followed by
 * comma-separated values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Globalization;

namespace Fact.Common.Validation
{
    /// <summary>
    /// This is the root class the retains the middleware 
    /// command metadata
    /// </summary>
    [Serializable()]
    [XmlRoot("MiddlewareValidation")]
    public class MiddlewareValidation
    {
        /// <summary>
        /// Keyed by upper-cased command name, so ObjectCommands comes out in sorted key order.
        /// </summary>
        [XmlIgnore()]
        private SortedDictionary<string, ObjectCommand> m_ObjectCommands = null;

        #region Properties

        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// XmlSerializer builds the array and calls the setter, which fills the dictionary. The
        /// getter returns a new array on each call.
        /// </summary>
        [XmlElement("ObjectCommand")]
        public ObjectCommand[] ObjectCommands
        {
            get
            {
                return m_ObjectCommands.Values.ToArray();
            }
            set
            {
                // Replaces all existing commands, and a null array leaves the set empty. Two names
                // that are equal after upper-casing make Add throw ArgumentException, and a null
                // Name throws in ToUpperInvariant.
                m_ObjectCommands.Clear();

                if (value != null)
                {
                    foreach (ObjectCommand item in value)
                    {
                        string key = item.Name.ToUpperInvariant();

                        m_ObjectCommands.Add(key, item);

                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Default constructor, required by serialization
        /// </summary>
        public MiddlewareValidation()
        {
            this.Version = "0.0.0.0";
            // Created here so the setter has a dictionary to fill during deserialization.
            m_ObjectCommands = new SortedDictionary<String, ObjectCommand>();
        }


        /// <summary>
        /// Add an ObjectCommand to the Collection of ObjectCommands
        /// </summary>
        /// <param name="objectCommand"></param>
        public void AddObjectCommand(ObjectCommand objectCommand)
        {
            // ObjectCommand.Name is upper-cased when it is set, so this key is upper-cased like the
            // ones the ObjectCommands setter makes.
            string key = objectCommand.Name;
            m_ObjectCommands.Add(key, objectCommand);
        }


        /// <summary>
        /// Fetches the ObjectCommand, if one exists, based on the key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ObjectCommand GetObjectCommand(string key)
        {
            // The key is used as given, not upper-cased, so it only matches when the caller passes
            // the upper-case form. An unknown key returns null.
            if (!(m_ObjectCommands.ContainsKey(key)))
            {
                return null;
            }

            return (ObjectCommand)m_ObjectCommands[key];
        }

        public string ToXml()
        {
            // Writes into a StringWriter with invariant culture, so the XML declaration names
            // UTF-16, the writer's encoding.
            StringWriter sw = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            XmlSerializer xml = new XmlSerializer(this.GetType());
            xml.Serialize(sw, this);
            return sw.ToString();
        }

        /// <summary>
        /// Convert the XML Serialization into a MiddlewareValidation object
        /// </summary>
        /// <param name="xmlClass"></param>
        /// <returns></returns>
        public static MiddlewareValidation FromXml(string xmlClass)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver set, external references in the XML are not fetched. Malformed text
            // makes LoadXml throw XmlException.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlClass);
            XmlNodeReader xmlNodeReader = new XmlNodeReader(xmlDocument.DocumentElement);

            XmlSerializer serializer = new XmlSerializer(typeof(MiddlewareValidation));
            MiddlewareValidation middlewareValidation = (MiddlewareValidation)serializer.Deserialize(xmlNodeReader);

            return middlewareValidation;
        }

        public void Validate(string objectCommandName, Hashtable parameterValues)
        {
            // Names are matched case-insensitively by upper-casing. A name with no command is
            // passed over without error.
            string key = objectCommandName.ToUpperInvariant();

            if (m_ObjectCommands.Keys.Contains(key))
            {
                ObjectCommand objectCommand = m_ObjectCommands[key];
                objectCommand.Validate(parameterValues);
            }
        }
    }


    /// <summary>
    /// CommandParameter Object Model object.  Represents a parameter of 
    /// an ObjectCommand, XML metadata model
    /// </summary>
    [Serializable()]
    public class CommandParameter
    {
        private string m_Name;
        private string m_SPName;
        private string m_DataType;
        private string m_DefaultValue;
        private bool m_Required;
        private bool m_Nullable;

        [XmlAttribute("MaxLength")]
        private int? m_MaxLength = null;
        private List<RangeValidation> m_RangeValidationList;
        private List<ExpressionValidation> m_ExpressionValidationList;

        #region Properties

        [XmlAttribute("Name")]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [XmlAttribute("SPName")]
        public string SPName
        {
            get { return m_SPName; }
            set { m_SPName = value; }
        }

        /// <summary>
        /// The data type of the parameter, stored in lower case
        /// </summary>
        [XmlAttribute("DataType")]
        public string DataType
        {
            get { return m_DataType; }
            // Lower-cased so that Validate's switch matches whatever case the XML uses; for
            // example, "Int32" becomes "int32". A null value throws NullReferenceException.
            set { m_DataType = value.ToLowerInvariant(); }
        }


        [XmlAttribute("DefaultValue")]
        public string DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        [XmlAttribute("Required")]
        public bool Required
        {
            get { return m_Required; }
            set { m_Required = value; }
        }

        /// <summary>
        /// Is an empty value allowed?
        /// </summary>
        [XmlAttribute("Nullable")]
        public bool Nullable
        {
            get { return m_Nullable; }
            set { m_Nullable = value; }
        }

        /// <summary>
        /// Maximum string length; null when not set or not an integer
        /// </summary>
        [XmlAttribute("MaxLength")]
        public string MaxLength
        {
            get
            {
                if (this.m_MaxLength.HasValue)
                {
                    return this.m_MaxLength.ToString();
                }

                return null;
            }
            // Text that is not an Int32 is dropped rather than rejected. For example, "ten" leaves
            // no limit, so ValidateMaxLength then skips its check.
            set
            {
                if (value == null)
                {
                    m_MaxLength = null; 
                }
                else
                {
                    int outVal;
                    if (Int32.TryParse(value, out outVal))
                    {
                        m_MaxLength = outVal;
                    }
                    else
                    {
                        m_MaxLength = null;
                    }
                }

            }
        }

        /// <summary>
        /// Has only a getter, so XmlSerializer fills the list created in Initialize by adding items
        /// to it.
        /// </summary>
        [XmlElement("RangeValidation")]
        public List<RangeValidation> RangeValidations
        {
            get { return m_RangeValidationList; }
        }

        [XmlElement("ExpressionValidation")]
        public List<ExpressionValidation> ExpressionValidations
        {
            get { return m_ExpressionValidationList; }
        }

        #endregion

        
        #region Constructors

        /// <summary>
        /// Every constructor calls Initialize, so the validation lists are never null after
        /// construction.
        /// </summary>
        public CommandParameter() {
            this.Initialize();
        }

        public CommandParameter(string name)
        {
            this.Name = name;
            this.Initialize();
        }

        public CommandParameter(string name, string type)
        {
            this.Name = name;
            this.DataType = type;
            this.Initialize();
        }

        #endregion

        /// <summary>
        /// Initialize the collection of range validation
        /// </summary>
        private void Initialize()
        {
            m_RangeValidationList = new List<RangeValidation>();
            m_ExpressionValidationList = new List<ExpressionValidation>();
        }


         public void Validate(string value, Hashtable parameterValues)
        {
            // A null or empty value fails only when Nullable is false. When it is allowed,
            // Validate returns at once and no type, range or expression check runs.
            if (string.IsNullOrEmpty(value))
            {
                if (m_Nullable == false)
                {
                    // The error text is a template with %1-style placeholders, followed by a comma
                    // and the values that fill them, here the parameter name.
                    throw new MESException("The '%1' Should not be Null{3339}," + this.m_Name, MESExceptionType.ValidationNull);
                }
            }
            else
            {
                double doubleValue;
                int intValue;

                // Only double and int32 values go on to range checks, strings get only the length
                // check, and unlisted types get no type check.
                switch (m_DataType)
                {
                    case "boolean":
                        ValidateTypeBoolean(value);
                        break;

                    case "datetime":
                        ValidateTypeDateTime(value);
                        break;
                    case "double":
                        doubleValue = ValidateTypeDouble(value);
                        ValidateRange(doubleValue, parameterValues);
                        break;

                    case "int32":
                        intValue = ValidateTypeInteger(value);
                        ValidateRange(intValue, parameterValues);
                        break;

                    case "string":
                        ValidateMaxLength(value);
                        break;

                    default:
                        break;

                }

                // Expression validations run for every non-empty value, once the type check has
                // passed.
                ValidateExpression(parameterValues);
            }

        }
        private void ValidateTypeBoolean(string value)
        {
            bool returnValue;

            // Accepts "true" or "false" in any case, as Boolean.TryParse does, plus "0" and "1";
            // for example, "yes" throws.
            if (!(Boolean.TryParse(value, out returnValue)) &&
                (value != "0" && value != "1"))
            {
                throw new MESException("'%1' should be either '0', '1', 'TRUE' or 'FALSE'{3342}," + this.m_Name, MESExceptionType.ValidationDataType);
            }
        }

        private void ValidateTypeDateTime(string value)
        {
            DateTime returnValue;

            // DateTime.TryParse uses the current culture, so the accepted formats follow that
            // culture.
            if (!(DateTime.TryParse(value, out returnValue)))
            {
                throw new MESException("The '%1' Should be Valid datetime. Please enter a valid date and time{3347}," + this.m_Name, MESExceptionType.ValidationDataType);
            }
        }

        private double ValidateTypeDouble(string value) {
            double returnValue;

            if (!(double.TryParse(value, out returnValue)))
            {
                throw new MESException("The '%1' Should be Numeric{3341}," + this.m_Name, MESExceptionType.ValidationDataType);
            }

            return returnValue;
        }

        private int ValidateTypeInteger(string value) {
            int returnValue;
            double doubleValue;

           // Cases: "12" returns 12. "12.5" and "3000000000" parse as double but not as Int32, so
           // they throw the integer error. "True" is not numeric but parses as Boolean and returns
           // 1 ("False" returns 0). "abc" throws the numeric error.
           if (double.TryParse(value, out doubleValue))
            {
                if (!(int.TryParse(value, out returnValue)))
                {
                    throw new MESException("The '%1' Should be an Integer{6229}," + this.m_Name, MESExceptionType.ValidationDataType);
                }
            }
           else
           {
               // Boolean is valid as an integer - treat it differently
               Boolean boolVal;
               if (Boolean.TryParse(value, out boolVal))
               {
                   returnValue = Convert.ToInt32(boolVal);             
               }
               else
               {
                   throw new MESException("The '%1' Should be Numeric{3341}," + this.m_Name, MESExceptionType.ValidationDataType);
               }
           }

           return returnValue;
        }


        private void ValidateMaxLength(string value)
        {
            if (m_MaxLength.HasValue)
            {
                // The limit is inclusive: with MaxLength 10, a 10-character value passes and an
                // 11-character value throws, with the parameter name and the limit as message
                // values.
                if (value.Length > m_MaxLength.GetValueOrDefault() && m_MaxLength.HasValue)
                {
                    string strMessage = "The '%1' must be no longer than %2 characters{6230}," + this.m_Name + "," + this.MaxLength;
                    throw new MESException(strMessage, MESExceptionType.ValidationMaxLength);
                }
            }
        }


        /// <summary>
        /// Each range in the list is checked in order, and the first failure throws. The int32 path
        /// reaches this method through implicit conversion to double.
        /// </summary>
        private void ValidateRange(double doubleValue, Hashtable parameterValues)
        {
            //Validate Ranges
            foreach (RangeValidation rangeValidation in m_RangeValidationList)
            {
                rangeValidation.Validate(this.m_Name, doubleValue, parameterValues);
            }
        }


        private void ValidateExpression(Hashtable parameterValues)
        {
            //Validate Expressions
            foreach (ExpressionValidation expressionValidation in m_ExpressionValidationList)
            {
                // Each expression is given the whole parameter table, so it can test other
                // parameters' values.
                expressionValidation.Validate(parameterValues);
            }
        }

        public void AddRangeValidation(RangeValidation rangeValidation)
        {
            m_RangeValidationList.Add(rangeValidation);
        }

        public void AddExpressionValidation(ExpressionValidation expressionValidation)
        {
            m_ExpressionValidationList.Add(expressionValidation);
        }

    }


    /// <summary>
    /// RangeValidation Object Model object.  Represents a numeric range 
    /// check of a CommandParameter, XML metadata model
    /// </summary>
    [Serializable()]
    public class RangeValidation
    {
        private double m_Min;
        private double m_Max;
        private string m_ErrorMessage;

        #region Properties
        [XmlAttribute]
        public double Min
        {
            get { return m_Min; }
            set { m_Min = value; }
        }

        [XmlAttribute]
        public double Max
        {
            get { return m_Max; }
            set { m_Max = value; }
        }

        [XmlAttribute("ErrorMessage")]
        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }

        [XmlAttribute("Expression")]
        public string Expression { get; set; }
        #endregion

        public RangeValidation()
        {
        }

        public void Validate(string name, double value, Hashtable parameterValues)
        {
            if (this.ValidationEnabled(parameterValues))
            {

                // Bounds are inclusive: with Min 1 and Max 10, a value of 10 passes, while 10.5 or
                // 0 throws. Min and Max are 0 when never set, so then only 0 passes.
                if (value > m_Max || value < m_Min)
                {
                    string errMessage;
                    // A custom ErrorMessage is thrown as it is; otherwise the default template
                    // gets the name and both bounds.
                    if (string.IsNullOrEmpty(m_ErrorMessage))
                    {
                        errMessage = "The '%1' must be in the range %2-%3{3365}," + name + "," + m_Min.ToString() + "," + m_Max.ToString();
                    }
                    else
                    {
                        errMessage = m_ErrorMessage;
                    }

                    throw new MESException(errMessage, MESExceptionType.ValidationRange);

                }
            }
        }


        /// <summary>
        /// A range with no Expression always applies. Otherwise it applies only when the expression
        /// evaluates to true for the parameter values, and any exception from the evaluation turns
        /// the check off rather than failing it.
        /// </summary>
        private bool ValidationEnabled(Hashtable parameterValues)
        {
            try
            {
                if (Expression == null || ExpressionEvaluator.EvaluateExpression(Expression, parameterValues))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
