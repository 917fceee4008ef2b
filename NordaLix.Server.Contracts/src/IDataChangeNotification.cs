/*
 * Declares the calls the event broker makes back to a subscriber, as IEventBrokerContract's
 * callback contract: changed rows, subscription errors and heartbeats.
 */
using System;
using System.Data;
using System.ServiceModel;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// The event broker's callback to a subscribing client.
    /// </summary>
    public interface IDataChangeNotification
    {
        /// <summary>
        /// The last retrieved time and id match SubscriptionBase's LastRetrievedRecordTime and
        /// LastRetrievedRecordId, from which a historical subscription starts.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DataChange(string subscriptionId, DataSet data, bool isHistorical,
                        DateTime lastRetrievedRecordTime, int lastRetrievedRecordId);

        [OperationContract(IsOneWay = true)]
        void SubscriptionError(string subscriptionId, string message, bool isHistorical);

        /// <summary>
        /// One-way like the others, so the broker does not wait for the client's reply.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Heartbeat();
    }
}
