/*
 * Declares the data-access contract behind an SPC chart: resolve a characteristic, query filters,
 * chart types, chart data, control rules and factor values as DataSets, and run a polling session.
 * Each filter query and polling start comes in two overloads, one keyed by numeric ids and one by
 * names. Polling takes its full filter set once at start; later calls pass only a new
 * lastCreatedAtUtc or nothing.
 */
using System;
using System.Data;

namespace NordaLix.Controls.SpcChart.Model
{
    internal interface ISpcChartModel
    {
        /// <summary>
        /// The only member that pushes to subscribers; all other members return a value or nothing.
        /// </summary>
        event EventHandler<SpcChartUpdateEventArgs> OnChartUpdateCheck;

        DataSet GetChartFilters(int characteristicId);

        /// <summary>
        /// Returns int? so an unmatched name can yield null, which must be checked before calling
        /// the overloads that take a non-nullable characteristicId.
        /// </summary>
        int? GetCharacteristicId(string characteristicName);

        /// <summary>
        /// The id-keyed overload has no site parameter; only the name-keyed overload below accepts
        /// siteName.
        /// </summary>
        DataSet GetChartTypeByFilter(int characteristicId, int? entityId, string itemId, int? itemCategoryId, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime);

        DataSet GetChartTypeByFilter(string characteristicName, string siteName, string entityName, string itemId, string itemCategoryName, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime);

        /// <summary>
        /// chartType is passed as a plain int rather than an enum, and numberOfPoints is nullable.
        /// </summary>
        DataSet GetChartDataByFilter(int characteristicId, int? entityId, string itemId, int? itemCategoryId, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType);

        DataSet GetChartDataByFilter(string characteristicName, string siteName, string entityName, string itemId, string itemCategoryName, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType);

        /// <summary>
        /// Filters cannot be changed after this call, because UpdateChartDataPolling accepts only a
        /// timestamp.
        /// </summary>
        void StartChartDataPolling(int characteristicId, int? entityId, string itemId, int? itemCategoryId, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType, DateTime lastCreatedAtUtc, int pollingRate);

        void StartChartDataPolling(string characteristicName, string siteName, string entityName, string itemId, string itemCategoryName, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType, DateTime lastCreatedAtUtc, int pollingRate);

        void UpdateChartDataPolling(DateTime lastCreatedAtUtc);

        void EndChartDataPolling();

        DataSet GetControlRules(int qmSpecificationId, int characteristicId);

        /// <summary>
        /// Takes only sampleSize, so the returned factors vary with subgroup size alone.
        /// </summary>
        DataSet GetFactorValues(int sampleSize);
    }
}
