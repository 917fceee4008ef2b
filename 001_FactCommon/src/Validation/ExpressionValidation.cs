/*
 * Binds an expression to the message shown when it fails: Validate throws a ValidationExpression
 * MESException carrying ErrorMessage whenever evaluation returns false, and any exception during
 * evaluation, such as a missing parameter, is caught and counted as false too.
 */
using System.Xml.Serialization;

namespace Fact.Common.Validation
{
    [System.Serializable()]
    public class ExpressionValidation
    {
        [XmlAttribute("ErrorMessage")]
        public string ErrorMessage 
        { 
            get; 
            set; 
        }
        
        [XmlAttribute("Expression")]
        public string Expression 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before
        /// filling the attribute properties.
        /// </summary>
        public ExpressionValidation() { }

        //validation method
        public void Validate(System.Collections.Hashtable parameterValues)
        {
            if (!EvaluateExpression(parameterValues))
	        {
		        throw new MESException(this.ErrorMessage, MESExceptionType.ValidationExpression);
	        }
        }

        private bool EvaluateExpression(System.Collections.Hashtable parameterValues)
        {
            try
            {
                return ExpressionEvaluator.EvaluateExpression(this.Expression, parameterValues);
            }
            catch 
            {
                return false; //an expression that cannot be evaluated does not pass
            }
        }
        
    }
}
