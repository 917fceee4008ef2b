using System;
using System.IO;
using System.Data;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

namespace Fact.Common
{
/// <summary>
/// Common functionality
/// </summary>
public class Helper
{
    /// <summary>
    /// Private constructor: the class holds only static members and is never instantiated.
    /// </summary>
    private Helper()
	{
	}
    /// <summary>
    /// Gets the hash of the given object.
    /// </summary>
    /// <param name="inputObject">The object for which hash needs to be calculated.</param>
    /// <returns>A byte array representing the hash of the input object.</returns>
    public static byte[] GetHash(object inputObject)
        {
            // Any failure, such as an object graph holding a type that is not serializable,
            // returns null instead of throwing. Callers must be ready for a null hash.
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The Simple style leaves assembly versions out of the serialized type names, so
                // equal data hashes the same across assembly versions.
                bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

                MemoryStream tempMemStream = new MemoryStream();
                bf.Serialize(tempMemStream, inputObject);
                byte[] bytes = new byte[tempMemStream.Length];
                // The stream is rewound before reading because Serialize leaves its position at
                // the end.
                tempMemStream.Position = 0;
                tempMemStream.Read(bytes,0, (int)tempMemStream.Length);
                tempMemStream.Close();

                // SHA-1 gives a 20-byte hash. It is used here only to compare two states of an
                // object.
                SHA1Managed sha1 = new SHA1Managed();
                return sha1.ComputeHash(bytes);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Determines whether the new hash differs from the old hash.
        /// </summary>
        /// <param name="oldHash">The old hash.</param>
        /// <param name="newHash">The new hash which needs to be verified.</param>
        /// <returns>true if the hashes differ or cannot be compared; otherwise false.</returns>
        public static bool HasHashChanged(byte[] oldHash, byte[] newHash)
        {
            try
            {
                // Only newHash's length is walked. A null hash on either side, or an oldHash
                // shorter than newHash, throws and is reported as a change by the catch.
                for (int i = 0; i < newHash.Length;i++ )
                {
                    if(newHash[i] != oldHash[i])
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return true;
            }
            // False means every byte of newHash equals the byte at the same position of oldHash.
            return false;
        }

        /// <summary>
        /// Determines whether the current time falls in the time range
        /// specified by the given parameters
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <param name="endTime">The end time.</param>
        /// <returns>
        /// True if the time falls in the time range determined by the given paramters;
        /// false otherwise.
        /// </returns>
        public static bool TimePeriodMatch(DateTime startTime, DateTime endTime)
        {
            //case1: End time is greater than start time.
            if (startTime < endTime)
            {
                // Full DateTime values are compared, date included, and both bounds are inclusive.
                if (startTime <= DateTime.Now && endTime >= DateTime.Now)
                {
                    return true;
                }
            }
            else //case2: Start time is greater than end time. E.g. start = 22:00:00, end = 06:00:00
            {
                // When startTime is not before endTime, the result is true if now is at or after
                // startTime or at or before endTime. Equal start and end also land here.
                if (startTime <= DateTime.Now || endTime >= DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool TimeElapsed(DateTime startTime, long numSeconds)
        {
            // The difference is taken against the local clock, so startTime is expected in local
            // time. If startTime is in the future, diff is negative and the result is false for
            // any positive numSeconds.
            long diff = DateTime.Now.Ticks - startTime.Ticks;
            TimeSpan timeSpan = new TimeSpan(diff);

            // Example: a start 90 seconds ago with numSeconds 60 gives 90 >= 60, so true. The
            // bound is inclusive.
            if (timeSpan.TotalSeconds >= numSeconds)
            {
                return true;
            }

            return false;
        }

        public static bool DaysElapsed(DateTime startTime, long numDays)
        {
            long diff = DateTime.Now.Ticks - startTime.Ticks;
            TimeSpan timeSpan = new TimeSpan(diff); 

            // Days counts whole days and drops the remainder. Example: 1 day 23 hours counts as 1,
            // so numDays 2 returns false.
            if (timeSpan.Days >= numDays)
            {
                return true;
            }

            return false;
        }

        public static DateTime ConvertUtcToLocal(DateTime utcDate)
        {          
            DateTime date = utcDate;
           
            // A Local or Unspecified value is relabelled as UTC without shifting its clock value,
            // so the input is always read as UTC.
            if (utcDate.Kind != DateTimeKind.Utc)
                date = DateTime.SpecifyKind(utcDate,DateTimeKind.Utc);

            date = TimeZoneInfo.ConvertTimeFromUtc(date,TimeZoneInfo.Local);

            return date;
        }

        /// <summary>
        /// Gets the string for the given row and column, or the default value if the
        /// value is DBNull.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>string value of the column in the given row</returns>
        public static string GetStringFromDataRow(
                                                    DataRow row, 
                                                    string columnName, 
                                                    string defaultValue
                                                 )
        {
            try
            {
                // A missing column or a null row throws, and the catch turns that into
                // defaultValue, the same as DBNull.
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // Convert.ToString formats numbers and dates with the current culture.
                return (System.Convert.ToString(row[columnName]));            
                
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the string for the given row and column, or the default value if the
        /// value is DBNull.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>string value of the column in the given row</returns>
        public static string GetStringFromDataRow(
                                                    DataRowView row,
                                                    string columnName,
                                                    string defaultValue
                                                 )
        {
            try
            {
                // Same rules as the DataRow overload. A column missing from the view's table also
                // falls back to defaultValue.
                if (Convert.IsDBNull(row[columnName])) return defaultValue;
 
                return (System.Convert.ToString(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Int value from the given row for the given column. 
        /// if the actual value was not convertible to an Int, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static int GetIntFromDataRow(
                                            DataRow row,
                                            string columnName,
                                            int defaultValue
                                           )
        {
            try
            {
               if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // Convert.ToInt32 rounds a double to the nearest even whole number (2.5 gives 2,
                // 3.5 gives 4). A string must hold a whole number. Overflow and format errors
                // return defaultValue.
                return (System.Convert.ToInt32(row[columnName]));               

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Int value from the given row for the given column. 
        /// if the actual value was not convertible to an Int, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static int GetIntFromDataRow(
                                            DataRowView row,
                                            string columnName,
                                            int defaultValue
                                           )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                return (System.Convert.ToInt32(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the nullable Int value from the given row for the given column. 
        /// if the actual value was not convertible to an Int, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static int? GetIntFromDataRow(
                                            DataRow row,
                                            string columnName,
                                            int? defaultValue
                                           )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // Same rules as the non-nullable overload. A null defaultValue lets callers tell
                // "no value" apart from a real 0.
                return (System.Convert.ToInt32(row[columnName],CultureInfo.CurrentCulture));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the nullable Int value from the given row for the given column. 
        /// if the actual value was not convertible to an Int, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static int? GetIntFromDataRow(
                                            DataRowView row,
                                            string columnName,
                                            int? defaultValue
                                           )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                return (System.Convert.ToInt32(row[columnName], CultureInfo.CurrentCulture));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Double value from the given row for the given column. 
        /// if the actual value was not convertible to a Double, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static Double GetDoubleFromDataRow(
                                            DataRow row,
                                            string columnName,
                                            Double defaultValue
                                           )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // A string value is parsed with the current culture, so "1,5" reads differently
                // depending on the decimal separator.
                return (System.Convert.ToDouble(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Double value from the given row for the given column. 
        /// if the actual value was not convertible to a Double, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static Double GetDoubleFromDataRow(
                                            DataRowView row,
                                            string columnName,
                                            Double defaultValue
                                           )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                return (System.Convert.ToDouble(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the nullable Double value from the given row for the given column. 
        /// if the actual value was not convertible to a Double, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static Double? GetDoubleFromDataRow(
                                            DataRow row,
                                            string columnName,
                                            Double? defaultValue
                                           )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // Returns null only when defaultValue is null and the value is DBNull or cannot be
                // converted.
                return (System.Convert.ToDouble(row[columnName],CultureInfo.CurrentCulture));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the nullable Double value from the given row for the given column. 
        /// if the actual value was not convertible to a Double, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static Double? GetDoubleFromDataRow(
                                            DataRowView row,
                                            string columnName,
                                            Double? defaultValue
                                           )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                return (System.Convert.ToDouble(row[columnName], CultureInfo.CurrentCulture));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Bool value from the given row for the given column. 
        /// if the actual value was not convertible to a Bool, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static bool GetBoolFromDataRow(
                                                DataRow row,
                                                string columnName,
                                                bool defaultValue
                                               )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // The strings "True" and "False" convert in any case, and numbers convert as
                // nonzero = true. A string such as "1" throws and so returns defaultValue.
                return (System.Convert.ToBoolean(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Bool value from the given row for the given column. 
        /// if the actual value was not convertible to a Bool, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static bool GetBoolFromDataRow(
                                                DataRowView row,
                                                string columnName,
                                                bool defaultValue
                                               )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                return (System.Convert.ToBoolean(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Datetime value from the given row for the given column. 
        /// if the actual value was not convertible to a Datetime, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static DateTime GetDatetimeFromDataRow(
                                                        DataRow row,
                                                        string columnName,
                                                        DateTime defaultValue
                                                     )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // A string value is parsed with the current culture's date format. Unparseable
                // text returns defaultValue.
                return (System.Convert.ToDateTime(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the Datetime value from the given row for the given column. 
        /// if the actual value was not convertible to a Datetime, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static DateTime GetDatetimeFromDataRow(
                                                        DataRowView row,
                                                        string columnName,
                                                        DateTime defaultValue
                                                     )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                return (System.Convert.ToDateTime(row[columnName]));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the nullable Datetime value from the given row for the given column. 
        /// if the actual value was not convertible to a Datetime, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static DateTime? GetDatetimeFromDataRow(
                                                        DataRow row,
                                                        string columnName,
                                                        DateTime? defaultValue
                                                     )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                // A null defaultValue makes DBNull and bad values come back as null rather than a
                // sentinel date.
                return (System.Convert.ToDateTime(row[columnName],CultureInfo.CurrentCulture));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the nullable Datetime value from the given row for the given column. 
        /// if the actual value was not convertible to a Datetime, or the actual value is DBNull,
        /// the default value is returned.
        /// </summary>
        public static DateTime? GetDatetimeFromDataRow(
                                                        DataRowView row,
                                                        string columnName,
                                                        DateTime? defaultValue
                                                     )
        {
            try
            {
                if (Convert.IsDBNull(row[columnName])) return defaultValue;

                return (System.Convert.ToDateTime(row[columnName], CultureInfo.CurrentCulture));

            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// returns the given string as a Boolean.
        /// 
        /// if the inputString is "1", or the uppercase version of "True", returns true
        /// if the inputString is "0", or the uppercase version of "False", returns false
        /// for all other values of the inputString, returns the defaultValue.
        /// 
        /// </summary>
        public static bool GetBoolFromString(string inputString, bool defaultValue)
        {
            //if string is 1 return true
            if (inputString.Trim().CompareTo("1") == 0) return true;

            //if string is 0 return false
            if (inputString.Trim().CompareTo("0") == 0) return false;

            //if string is True (any case), return true
            if (inputString.Trim().ToUpperInvariant().CompareTo(Boolean.TrueString.ToUpperInvariant()) == 0) return true;

            //if string is False (any case), return false
            if (inputString.Trim().ToUpperInvariant().CompareTo(Boolean.FalseString.ToUpperInvariant()) == 0) return false;

            //if non of above, return default.
            return defaultValue;
            
        }

        /// <summary>
        /// Returns the "1" string if it can be determined that the given object
        /// is true; "0" string if it can be determined that the object is false;
        /// and an empty string if the given object's value is DBNull or object is null.
        /// </summary>
        public static string GetBoolAsString(object boolObject)
        {
            //if its null, return an empty string.
            if (boolObject == null) return "";            
            
            try
            {
                // Numbers convert as nonzero = true. DBNull and unconvertible values throw, and
                // the catch returns "".
                bool myBool = System.Convert.ToBoolean(boolObject);

                if (myBool) return ("1");
                else        return ("0");
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the "True" string if it can be determined that the given object
        /// is true; "False" string if it can be determined tht the object is false;
        /// and an empty string if the given object's value is DBNull.
        /// </summary>
        public static string GetBoolAsStringDesc(object boolObject)
        {
            try
            {
                // Unlike GetBoolAsString there is no null check here. Convert.ToBoolean returns
                // false for null, so a null object gives "False", while DBNull gives "".
                bool myBool = System.Convert.ToBoolean(boolObject);

                return (myBool.ToString());               
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Converts the given string into an int.
        /// If the string could not be converted into an Int,
        /// the default value is return.        
        /// </summary>
        public static int GetIntFromString(string InputValue, int DefaultValue)
        {
            try
            {
                // Any conversion failure, including overflow, gives DefaultValue.
                return GetIntFromString(InputValue);                
            }
            catch
            {
                return DefaultValue;
            }            
        }

        /// <summary>
        /// Converts the given string into an int.
        /// If the string could not be converted into an Int,
        /// the function throws an exception.
        /// </summary>
        public static int GetIntFromString(string InputValue)
        {
            // Convert.ToInt32 returns 0 for a null string and throws for text that is not an
            // integer or is out of range.
            return System.Convert.ToInt32(InputValue);
        }

        /// <summary>
        /// converts the given string into an int.
        /// The defaultvalue is returned is the string could not be converted into an Int. 
        /// The function can be used as follows:
        /// 
        /// The function can be used as follows:
        /// int age = ConvertStringToInt (stringDateOfBirth, 35);
        /// </summary>
        public static int ConvertStringToInt(string InputValue, int DefaultValue)
        {
            try
            {
                return ConvertStringToInt(InputValue);
            }
            catch
            {
                return DefaultValue;
            }            
        }

        /// <summary>
        /// Converts the given string into an int.
        /// If the string cannot be converted into an Int, the function throws an exception.
        /// </summary>
        public static int ConvertStringToInt(string InputValue)
        {
            // Same conversion as GetIntFromString: null gives 0, and bad text throws.
            return System.Convert.ToInt32(InputValue);
        }

        /// <summary>
        /// This function converts the given string into an enum of type T
        /// </summary>
        /// <param name="EnumDescription">The string representation of the enum.</param>
        /// <returns>The enum of type T</returns>
        public static T ParseEnum<T>(string EnumDescription)
        {
            // The match ignores case. Enum.Parse also accepts numeric strings and comma-separated
            // names, and throws for an unknown name or a null or empty string.
            T enumValue = (T)Enum.Parse(typeof(T), EnumDescription, true);
            return enumValue;
        }
    }
}
