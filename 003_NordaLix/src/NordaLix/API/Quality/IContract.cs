using System.Collections.Generic;
using System.ServiceModel;
using NordaLix.QualityModel;

namespace NordaLix.API.Quality
{
    /// <summary>
    /// The quality service contract that QualityAPIClient calls through the client endpoint
    /// "BasicHttpBinding_IContract" of the program's config file.
    /// </summary>
    [ServiceContract]
    public interface IContract
    {
        [OperationContract]
        IList<FailureMode> GetFailureModeList();

        [OperationContract]
        VFailureMode FailureModeGetByID(string id);

        [OperationContract]
        IList<QualityDispositionAction> GetQualityDispositionActionList();

        /// <summary>
        /// Runs the given SELECT on the service's nonconformance table.
        /// </summary>
        [OperationContract]
        IList<DeliverableNonConformance> NonconformanceFetchList(string sql);

        [OperationContract]
        IList<DeliverableNonConformanceExtended> GetNonconformanceExtendedList();

        [OperationContract]
        IList<DeliverableNonConformanceExtended> GetNonconformanceExtendedListById(string deliverableId);

        [OperationContract]
        IList<DeliverableDefectExtended> GetDefectExtendedList();

        [OperationContract]
        IList<DeliverableDefectExtended> GetDefectExtendedListById(string deliverableId);

        [OperationContract]
        IList<DelOrderDefectExtended> GetDeliveryDefectExtendedListById(string deliveryId);

        [OperationContract]
        IList<DelOrderNonConformanceExtended> GetDeliveryNonConformanceExtendedListById(string deliveryId);
    }
}
