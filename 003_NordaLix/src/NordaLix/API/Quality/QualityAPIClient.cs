/*
 * Wraps a synchronous service channel of type IContract so callers read failure modes, disposition
 * actions, nonconformances and defects through one object. The constructor opens the channel by
 * its endpoint configuration name, and each method forwards to that channel and returns its result
 * unchanged, except the two nonconformance lookups, which build a SQL query string and send it to
 * the contract's fetch-list call.
 */
using System;
using System.Collections.Generic;
using NordaLix.Client.Interfaces;
using NordaLix.Client.MiddlewareAccess;
using NordaLix.QualityModel;
using Fact.Common;

namespace NordaLix.API.Quality
{
    public class QualityAPIClient
    {
        /// <summary>
        /// Set once in the constructor and shared by all methods; no method checks it for null
        /// before use.
        /// </summary>
        IContract Contract;

        public QualityAPIClient()
        {
            Contract = EndpointFactory.GetSynchChannel<IContract>("BasicHttpBinding_IContract");
        }

        #region Failure Mode

        public IList<FailureMode> GetFailureModeList()
        {
            return this.Contract.GetFailureModeList();
        }

        /// <summary>
        /// Calls ToString on id, so a null id throws here before the service is reached.
        /// </summary>
        public VFailureMode FailureModeGetByID(object id)
        {
            return this.Contract.FailureModeGetByID(id.ToString());
        }
        #endregion

        #region DispositionAction Methods
        public IList<QualityDispositionAction> GetQualityDispositionActionList()
        {
            return this.Contract.GetQualityDispositionActionList();
        }
        #endregion

        #region Nonconformance

        /// <summary>
        /// Doubles each single quote in the id text before placing it inside the quoted WHERE
        /// value, so a'b becomes a''b; returns the first row found, or null when the list is empty.
        /// </summary>
        public DeliverableNonConformance NonconformanceGetByID(object id)
        {
            IList<DeliverableNonConformance> resultList
                         = this.Contract.NonconformanceFetchList(String.Format("SELECT * FROM deliverableNonConformance WHERE id='{0}'", id.ToString().Replace("'", "''")));
            return (resultList.Count > 0) ? resultList[0] : null;
        }

        /// <summary>
        /// Rows come back newest first, ordered by createdTime descending.
        /// </summary>
        public IList<DeliverableNonConformance> GetNonconformanceList()
        {
            return this.Contract.NonconformanceFetchList(
                "SELECT * FROM deliverableNonConformance Order by createdTime desc");
        }

        #endregion

        #region Nonconformance extended

        public IList<DeliverableNonConformanceExtended> GetNonconformanceExtendedList()
        {
            return this.Contract.GetNonconformanceExtendedList();
        }

        /// <summary>
        /// Passes the id straight to the service, with no query built or quotes escaped on this
        /// side.
        /// </summary>
        public IList<DeliverableNonConformanceExtended> GetNonconformanceExtendedListById(string DeliverableId)
        {
            return this.Contract.GetNonconformanceExtendedListById(DeliverableId);
        }
        #endregion

        #region Defect extended

        public IList<DeliverableDefectExtended> GetDefectExtendedList()
        {
            return this.Contract.GetDefectExtendedList();
        }

        public IList<DeliverableDefectExtended> GetDefectExtendedListById(string DeliverableId)
        {
            return this.Contract.GetDefectExtendedListById(DeliverableId);
        }
        #endregion

        #region Delivery Defect
        public IList<DelOrderDefectExtended> GetDeliveryDefectExtendedListById(String DeliveryId)
        {
            return this.Contract.GetDeliveryDefectExtendedListById(DeliveryId);
        }
        #endregion

        #region Delivery Nonconformance
        public IList<DelOrderNonConformanceExtended> GetDeliveryNonConformanceExtendedListById(String DeliveryId)
        {
            return this.Contract.GetDeliveryNonConformanceExtendedListById(DeliveryId);
        }
        #endregion
    }
}
