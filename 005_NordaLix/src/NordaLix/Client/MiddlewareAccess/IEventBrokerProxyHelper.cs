/*
 * Declares subscriptions to server change notifications: five per-entity update feeds that take a
 * client callback, and a general data-change subscription that returns a string id.
 */
using System.Collections.Generic;
using NordaLix.Client.Interfaces;
using NordaLix.Server.Contracts;
using NordaLix.Server.Proxies;

namespace NordaLix.Client.MiddlewareAccess
{
    public interface IEventBrokerProxyHelper
    {
        void SubscribeToJobExecUpdates(CallBackDelegate callbackDelegate, string siteName, string entName, int entId, int jobPos);
        void SubscribeToOEEExecUpdates(CallBackDelegate callbackDelegate, string siteName, string entName, int entId);
        void SubscribeToRunningJobUpdates(CallBackDelegate callbackDelegate, string siteName, string entName, int entId, int jobPos);
        void SubscribeToUtilExecUpdates(CallBackDelegate callbackDelegate, string siteName, string entName, int entId);
        void SubscribeToDataLogUpdates(CallBackDelegate callbackDelegate, string siteName, string entName, int entId, int jobPos);
        /// <summary>
        /// The returned string is what WcfMiddlewareAccess uses as the key that matches later
        /// change notifications back to the client's callback.
        /// </summary>
        string SubscribeToDataChange(string tableOrView, IList<Filter> filters, string dataChangeColumnName, DataChangeColumnType dataChangeColumnType, DataChangeCallback clientDelegate);
    }
}
