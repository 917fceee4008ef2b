/*
 * Application exception that adds a category, ExceptionType, to the usual message and inner
 * exception. Constructors without a type argument leave it at General; the category can be set
 * only at construction, as the validation code does when it throws.
 */
using System;

namespace Fact.Common
{
    public class MESException : Exception
    {
        private MESExceptionType _exceptionType = MESExceptionType.General;
        
        public MESException()
        {
        }

        public MESException(string message)
            : base(message)
        {
        }

        public MESException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public MESException(string message, MESExceptionType exceptionType)
            : base(message)
        {
            _exceptionType = exceptionType;
        }

        public MESException(string message, MESExceptionType exceptionType, Exception innerException)
            : base(message, innerException)
        {
            _exceptionType = exceptionType;
        }

        public MESExceptionType ExceptionType
        {
            get { return _exceptionType; }
        }
    }
}
