/*
 * Nullable-by-flag wrapper for a double: DBNull marks a missing value, and Value holds zero in
 * that case. Conversion from double is implicit and never flagged; conversion back is explicit and
 * throws an Exception when the flag is set.
 */
using System;

namespace Fact.Common
{
    public class DBDouble
    {
        private double _Value;
        private Boolean _DBNull;

        private DBDouble()
        {
            _Value = 0;
            _DBNull = true;
        }

        public DBDouble(double value)
        {
            _Value = value;
            _DBNull = false;
        }

        public Boolean DBNull
        {
            get { return _DBNull; }
        }

        public double Value
        {
            get { return _Value; }
        }

        public static DBDouble Null
        {
            get { return new DBDouble(); }
        }

        public override string ToString()
        {
            if (_DBNull)
                return "";
            else
                return _Value.ToString();
        }

        public static implicit operator DBDouble(double value)
        {
            return new DBDouble(value);
        }

        public static explicit operator double(DBDouble value)
        {
            if (value.DBNull)
                throw new Exception("Cannot cast from a null value");
            else
                return value.Value;
        }

    }
}
