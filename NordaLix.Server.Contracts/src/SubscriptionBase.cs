using System;
using System.Collections.Generic;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// A subscription to the changed (or deleted) rows of a table or view, as the client and the
    /// server both keep it.
    /// </summary>
    public class SubscriptionBase
    {
        public SubscriptionBase(string tableOrView, string dataChangeColumnName,
                                DataChangeColumnType dataChangeColumnType, IList<Filter> filters)
        {
            TableOrView = tableOrView;
            DataChangeColumnName = dataChangeColumnName;
            DataChangeColumnType = dataChangeColumnType;
            Filters = filters;
        }

        /// <summary>
        /// A historical subscription: the server first replays the rows after the start time or id.
        /// </summary>
        public SubscriptionBase(string tableOrView, string dataChangeColumnName,
                                DataChangeColumnType dataChangeColumnType, IList<Filter> filters,
                                DateTime historicalUtcStartTime, int historicalStartId)
            : this(tableOrView, dataChangeColumnName, dataChangeColumnType, filters)
        {
            LastRetrievedRecordTime = historicalUtcStartTime;
            LastRetrievedRecordId = historicalStartId;
            IsHistorical = true;
        }

        public string SubscriptionId { get; set; }

        public string TableOrView { get; private set; }

        public string DataChangeColumnName { get; private set; }

        public DataChangeColumnType DataChangeColumnType { get; private set; }

        public IList<Filter> Filters { get; private set; }

        public DateTime LastRetrievedRecordTime { get; set; }

        public int LastRetrievedRecordId { get; set; }

        public bool IsHistorical { get; set; }

        public bool IsDeletion { get; set; }
    }
}
