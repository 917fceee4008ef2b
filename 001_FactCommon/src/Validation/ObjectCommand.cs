using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fact.Common.Validation
{
    /// <summary>
    /// class ObjectCommand represents a command that can be performed on an object in our 
    /// system. This command, when presented, will validate and perform the command. 
    /// </summary>
    [Serializable]
    public sealed class ObjectCommand
    {
        private String m_Name;
        private List<CommandParameter> m_ParameterList;
        private String m_DBObjectName;

        /// <summary>
        /// Constructs ObjectCommand
        /// </summary>
        public ObjectCommand()
        {
            // XmlSerializer needs this constructor. Name stays null until it is set.
            Initialize();

        }
        /// <summary>
        /// Constructs ObjectCommand
        /// </summary>
        public ObjectCommand(String name)
        {
            // A null name throws NullReferenceException here and in the Name setter.
            m_Name = name.ToUpperInvariant(); ;
            Initialize();

        }
        /// <summary>
        /// Name of operation
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value.ToUpperInvariant();
            }
        }
        /// <summary>
        /// A list of command parameters - which include validation information for each one
        /// </summary>
        [XmlElement("Parameter")]
        public List<CommandParameter> Parameters
        {
            get
            {
                // There is no setter, so XmlSerializer adds Parameter elements to the list
                // returned here. Initialize must therefore have created it.
                return m_ParameterList;
            }
        }

        /// <summary>
        /// Name of the database object that the command performs actions on
        /// </summary>
        [XmlAttribute]
        public String DBObjectName
        {
            get
            {
                return m_DBObjectName;
            }
            set
            {
                m_DBObjectName = value;
            }
        }
        /// <summary>
        /// If the command is enabled or not...
        /// </summary>
        [XmlAttribute]
        public Boolean Enabled { get; set; }
        /// <summary>
        /// A comment pertaining to this ObjectCommand
        /// </summary>
        [XmlAttribute]
        public String Comment { get; set; }


        /// <summary>
        /// Initializes ObjectCommand class
        /// </summary>
        private void Initialize()
        {
            // Enabled starts as true, so a serialized command without an Enabled attribute stays
            // usable.
            m_ParameterList = new List<CommandParameter>();
            // Hardcode this data to be "enabled"
            Enabled = true;
            // Initialize comment to null
            Comment = null;
        }
        /// <summary>
        /// Performs validation of the Parameters included in parameterValues - for each parameter
        /// </summary>
        public void Validate(Hashtable parameterValues)
        {
            // This runs before the "validate" switch is read, so a disabled command throws even
            // when validation is turned off.
            ValidObjectCommand();
            String validate = "1";
            if (parameterValues.ContainsKey("validate"))
            {
                // The "validate" entry must be a non-null string. Any other type fails this cast,
                // and null fails in ValidationEnabled.
                validate = (String)parameterValues["validate"];
            }

            if (ValidationEnabled(validate))
            {
                // For each parameter of the ObjectCommand...
                for (int counter = 0; counter < m_ParameterList.Count; counter++)
                {
                    // Get the parameter...
                    CommandParameter parameter = m_ParameterList[counter];
                    // Lookups use the lowercased name, so callers must key parameterValues in
                    // lower case. The table is changed in place: defaults and SPName copies are
                    // added to it.
                    String parameterName = parameter.Name.ToLowerInvariant();
                    bool rowExists = false;

                    // If the parameter has a default value and if it was not included in the parameter values table then
                    // add it so that it is available later
                    if (parameter.DefaultValue != null)
                    {
                        if (parameterValues.ContainsKey(parameterName))
                        {
                            // if not null (user-provided) then it takes precedence over the default
                            // if null (database null) then UpdateAll becomes UpdateNotNull
                            if (String.IsNullOrEmpty((String)parameterValues[parameterName]))
                            {
                                // A null or empty supplied value is replaced by the default.
                                // rowExists then skips parameter.Validate, so default values are
                                // never validated.
                                parameterValues[parameterName] = parameter.DefaultValue;
                                rowExists = true;
                            }
                        }
                        else
                        {
                            parameterValues.Add(parameterName, parameter.DefaultValue);
                            rowExists = true;
                        }
                    }

                    // Perform the validation...
                    if (!rowExists)
                    {
                        // An optional parameter that is absent and has no default is neither
                        // validated nor added.
                        if (parameterValues.ContainsKey(parameterName))
                        {
                            parameter.Validate((String)parameterValues[parameterName], parameterValues);
                        }
                        else if (parameter.Required)
                        {
                            throw (new MESException("The '%1' must be included{3343}," + parameter.Name, MESExceptionType.ValidationRequired));
                        }
                    }

                    // Check to see if the command name mapped to a stored procedure.  Add the parameter for this command
                    // to enable the APIDispatcher to communicate with stored procedures
                    if (parameter.SPName != null && parameterValues.ContainsKey(parameterName))
                    {
                        // Hashtable.Add throws if SPName is already a key, so SPName must differ
                        // from every lowercase parameter name, and the same table cannot pass
                        // through Validate twice.
                        parameterValues.Add(parameter.SPName, parameterValues[parameterName]);
                    }
                }
            }
        }

        static bool ValidationEnabled(string validate)
        {
            // Only "0", or "false" in any letter case, turns validation off. Every other value,
            // such as "no", leaves it on.
            if (validate == "0" || validate.ToLowerInvariant() == "false")
                return false;
            else
                return true;
        }
        /// <summary>
        /// Checks to be sure that this ObjectCommand is valid
        /// </summary>
        private void ValidObjectCommand()
        {
            if (Enabled != true)
            {
                throw (new MESException("The '%1' command cannot be used because it is not allowed."
                    + "{6240}," + m_Name, MESExceptionType.Validation));
            }
        }
        /// <summary>
        /// Adds a parameter to the current ObjectCommand
        /// </summary>
        public void AddParameter(CommandParameter parameter)
        {
            m_ParameterList.Add(parameter);
        }
     }
} 
