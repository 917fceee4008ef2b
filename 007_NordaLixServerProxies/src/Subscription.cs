using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NordaLix.Server.Contracts;

namespace NordaLix.Server.Proxies
{
    /// <summary>
    /// Defines a subscription that is placed with the event client.
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class Subscription : SubscriptionBase
    {
        /// <summary>
        /// Set by the client proxy when communication fails; it is never set inside this class.
        /// </summary>
        private bool _communicationError = false;
        private DataChangeCallback _clientDelegate;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tableOrView">The name of the table or view the subscription is for.</param>
        /// <param name="dataChangeColumnName">Name of the column that the subscription is for.</param>
        /// <param name="dataChangeColumnType">Specifies whether the type is an int or datetime.</param>
        /// <param name="filters">Collection of filters to apply to the data change events, or null</param>
        /// <param name="clientDelegate">Client delegate to receive the data change events.</param>
        public Subscription(string tableOrView, string dataChangeColumnName, DataChangeColumnType dataChangeColumnType,
            IList<Filter> filters,
            DataChangeCallback clientDelegate)
            : base(tableOrView, dataChangeColumnName, dataChangeColumnType, filters)
        {
            // Every instance gets a fresh GUID, so two subscriptions built with identical
            // arguments still have distinct ids.
            this.SubscriptionId = Guid.NewGuid().ToString();
            _clientDelegate = clientDelegate;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tableOrView">The name of the table or view to be subscribed to.</param>
        /// <param name="dataChangeColumnName">The name of the column that the subscription is for.</param>
        /// <param name="dataChangeColumnType">Specifies whether the change event should be for data int or datetime.</param>
        /// <param name="filters">Collection of filters to apply to the data change events, or null</param>
        /// <param name="clientDelegate">Client delegate to receive the data change events.</param>
        /// <param name="historicalUtcStartTime">UTC start time for the historical query.</param>
        /// <param name="historicalStartId">The primary key / ID at which to start retrieving the historical data.</param>
        public Subscription(string tableOrView, string dataChangeColumnName, DataChangeColumnType dataChangeColumnType, 
            IList<Filter> filters,
            DataChangeCallback clientDelegate, DateTime historicalUtcStartTime, int historicalStartId)
            : base(tableOrView, dataChangeColumnName, dataChangeColumnType, filters, historicalUtcStartTime, historicalStartId)
        {
            // This is the same id rule as the non-historical constructor. The historical start
            // time and start id are handed to the base class.
            this.SubscriptionId = Guid.NewGuid().ToString();
            _clientDelegate = clientDelegate;
        }

        /// <summary>
        /// Constructor for subscription that doesn't have filters along with deleted subscription.
        /// </summary>
        /// <param name="table">Specific table of the database to subscribe</param>
        /// <param name="isHistorical">If true, additionally will contain all the historical information</param>
        /// <param name="clientDelegate">Client delegate to receive the data change events.</param>
        public Subscription(string table, bool isHistorical, DataChangeCallback clientDelegate) :
            base(table, "",DataChangeColumnType.DataInt,null)
        {
            this.SubscriptionId = Guid.NewGuid().ToString();
            _clientDelegate = clientDelegate;
            // IsHistorical and IsDeletion are set after the base constructor runs, so they replace
            // whatever values the base class gave them.
            this.IsHistorical = isHistorical;
            this.IsDeletion = true;
        }

        /// <summary>
        /// Gets whether this subscription has a communication error. Set internally by the client proxy.
        /// </summary>
        public bool CommunicationError
        {
            get { return _communicationError; }
            set { _communicationError = value; }
        }

        /// <summary>
        /// The delegate that the event client warps up the data change events for this subscription in.
        /// </summary>
        public DataChangeCallback ClientDelegate
        {
            get { return _clientDelegate; }
            set { _clientDelegate = value; }
        }

    }
}
