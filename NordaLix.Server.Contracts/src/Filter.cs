using System.Runtime.Serialization;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// How a <see cref="Filter"/> compares a column with its value.
    /// </summary>
    [DataContract]
    public enum ConditionType
    {
        [EnumMember]
        EqualsTo
    }

    /// <summary>
    /// One condition on a column that a subscription's rows must meet.
    /// </summary>
    [DataContract]
    public class Filter
    {
        public Filter(string columnName, ConditionType condition, string value)
        {
            ColumnName = columnName;
            Condition = condition;
            Value = value;
        }

        [DataMember]
        public string ColumnName { get; private set; }

        [DataMember]
        public ConditionType Condition { get; private set; }

        [DataMember]
        public string Value { get; private set; }

        public override string ToString()
        {
            return ColumnName + " " + Condition + " [" + Value + "]";
        }
    }
}
