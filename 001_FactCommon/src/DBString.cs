/*
 * Carries a string plus a flag for database null; the flagged instance from Null holds an empty
 * Value and prints as empty. Strings convert in implicitly, and the explicit cast back throws when
 * the flag is set.
 */
using System;

namespace Fact.Common
{
    public class DBString
    {
        private String _Value;
        private Boolean _DBNull;

        private DBString()
        {
            _Value = "";
            _DBNull = true;
        }

        public DBString(String value)
        {
            // Passing a null string here gives an unflagged instance whose Value and ToString are
            // null, unlike the flagged one from Null.
            _Value = value;
            _DBNull = false;
        }

        public Boolean DBNull
        {
            get { return _DBNull; }
        }

        public String Value
        {
            get { return _Value; }
        }

        public static DBString Null
        {
            get { return new DBString(); }
        }


        public override string ToString()
        {
            if (_DBNull)
                return "";
            else
                return _Value;
        }

        public static implicit operator DBString(String value)
        {
            return new DBString(value);
        }

        public static explicit operator String(DBString value)
        {
            if (value.DBNull)
                throw new Exception("Cannot cast from a null value");
            else
                return value.Value;
        }

    }
}
