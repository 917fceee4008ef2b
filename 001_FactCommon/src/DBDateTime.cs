/*
 * Wraps a DateTime with a flag marking a database null, so a missing value can travel where a
 * plain DateTime cannot. Instances never change after construction; Null builds a flagged one, any
 * DateTime converts in implicitly, and the explicit cast back throws on a flagged instance.
 */
using System;

namespace Fact.Common
{
	public class DBDateTime
	{
        private DateTime _Value;
        private Boolean  _DBNull;

        private DBDateTime()
        {
            // A flagged instance still reports DateTime.MinValue from Value, so callers must test
            // DBNull rather than the value itself.
            _Value  = DateTime.MinValue;
            _DBNull = true;
        }

        public DBDateTime(DateTime value)
        {
            _Value = value;
            _DBNull = false;
        }

        public Boolean DBNull
        {
            get { return _DBNull; }
        }

        public DateTime Value
        {
            get { return _Value; }
        }

        public static DBDateTime Null
        {
            get {return new DBDateTime(); }
        }
       

        public override string ToString()
        {
            if (_DBNull)
                return "";
            else
                return _Value.ToString();
        }

        public static implicit operator DBDateTime(DateTime value)
        {
                return new DBDateTime(value);
        }

        public static explicit operator DateTime(DBDateTime value)
        {
            if(value.DBNull)
                throw new Exception("Cannot cast from a null value");
            else
                return value.Value;
        }

	}
}
