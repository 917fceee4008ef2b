using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// The middleware's event broker: subscriptions to changed or deleted rows of a table or view,
    /// delivered through the <see cref="IDataChangeNotification"/> callback.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IDataChangeNotification))]
    public interface IEventBrokerContract
    {
        /// <summary>
        /// True while the server knows the subscription of this client.
        /// </summary>
        [OperationContract, FaultContract(typeof(string))]
        bool SubscriptionCheck(string subscriptionId, string clientId);

        [OperationContract(Name = "SubscribeToDataChange"), FaultContract(typeof(string))]
        void SubscribeToDataChange(string subscriptionId, string tableOrView, IList<Filter> filters,
                                   string dataChangeColumnName, DataChangeColumnType dataChangeColumnType,
                                   string clientId, string culture, string region, double ver, out int lastRowId);

        /// <summary>
        /// A historical subscription: rows after the start time or id are replayed first.
        /// </summary>
        [OperationContract(Name = "SubscribeToDataChangeHistorical"), FaultContract(typeof(string))]
        void SubscribeToDataChange(string subscriptionId, string tableOrView, IList<Filter> filters,
                                   string dataChangeColumnName, DataChangeColumnType dataChangeColumnType,
                                   DateTime utcStartTime, int startId,
                                   string clientId, string culture, string region, double ver);

        [OperationContract(Name = "SubscribeToDataDeletion"), FaultContract(typeof(string))]
        void SubscribeToDataDeletion(string subscriptionId, string table, string clientId, string culture,
                                     string region, double ver, out int lastRowId);

        [OperationContract(Name = "SubscribeToDataDeletionHistorical"), FaultContract(typeof(string))]
        void SubscribeToDataDeletion(string subscriptionId, string table, int startId, string clientId,
                                     string culture, string region, double ver);

        [OperationContract, FaultContract(typeof(string))]
        void UnsubscribeToDataChange(string subscriptionId, string clientId);

        [OperationContract, FaultContract(typeof(string))]
        void DoEventDetection(string clientId);
    }
}
