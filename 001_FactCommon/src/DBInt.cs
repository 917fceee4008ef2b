/*
 * Pairs an int with a database-null flag, so a value and its absence share one type. A null
 * instance reads 0 from Value, which cannot be told apart from a real 0 without checking DBNull.
 */
using System;

namespace Fact.Common
{
	public class DBInt
	{
        private int     _Value;
        private Boolean _DBNull;

        private DBInt()
        {
            _Value  = 0;
            _DBNull = true;
        }

        public DBInt(int value)
        {
            _Value = value;
            _DBNull = false;
        }

        public Boolean DBNull
        {
            get { return _DBNull; }
        }

        public int Value
        {
            get { return _Value; }
        }

        public static DBInt Null
        {
            // Each read returns a new object; with no equality override, two Null results compare
            // unequal by reference.
            get {return new DBInt(); }
        }
       

        public override string ToString()
        {
            if (_DBNull)
                return "";
            else
                return _Value.ToString();
        }

        public static implicit operator DBInt(int value)
        {
                return new DBInt(value);
        }

        public static explicit operator int(DBInt value)
        {
            if(value.DBNull)
                throw new Exception("Cannot cast from a null value");
            else
                return value.Value;
        }

	}
}
