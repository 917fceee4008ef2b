using System;
using System.Data;

namespace NordaLix.Controls.SpcChart.Model
{
    /// <summary>
    /// Wraps quality service calls for the chart and owns one polling timer. Public fetch methods
    /// run on the caller's thread. Polling results arrive through OnChartUpdateCheck on a timer
    /// thread.
    /// </summary>
    internal class SpcChartModel : ISpcChartModel, IDisposable
    {
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so handlers must marshal to
        /// the UI thread before touching controls.
        /// </summary>
        private System.Timers.Timer chartUpdateTimer;

        /// <summary>
        /// Polling filters are written by SetupChartUpdate and read on each tick. Id-based and
        /// name-based fields are never both filled by one start call.
        /// </summary>
        private int? characteristicIdFilter;
        private string characteristicNameFilter;
        private int? entityIdFilter;
        private string siteNameFilter;
        private string entityNameFilter;
        private string itemIdFilter;
        private int? itemCategorIdFilter;
        private string itemCategoryNameFilter;
        private string workOrderIdFilter;
        private string operationIdFilter;
        private string processIdFilter;
        private string segmentRequirementIdFilter;
        private string segmentResponseIdFilter;
        private string spare1Filter;
        private string spare2Filter;
        private string spare3Filter;
        private string spare4Filter;
        private DateTime? startTimeFilter;
        private DateTime? endTimeFilter;
        private int? numberOfPointsFilter;
        /// <summary>
        /// Chart type code passed straight through to the service on every poll.
        /// </summary>
        private int chartTypeFilter;
        /// <summary>
        /// Lower bound for polled samples. The client moves it forward through
        /// UpdateChartDataPolling after it consumes points.
        /// </summary>
        private DateTime lastCreatedAtUtcFilter;

        /// <summary>
        /// Timer is created stopped. Polling begins only when a start call passes a positive rate.
        /// </summary>
        public SpcChartModel()
        {
            // polling timer interval in ms
            this.chartUpdateTimer = new System.Timers.Timer(5000); 
            // Handler is attached once here, so repeated start calls never add duplicate
            // subscriptions.
            this.chartUpdateTimer.Elapsed += new System.Timers.ElapsedEventHandler(chartUpdateTimer_Elapsed);
            // AutoReset keeps the timer firing every interval until EndChartDataPolling or
            // Dispose.
            this.chartUpdateTimer.AutoReset = true;
            // Explicitly stopped so a new model does not hit the service before filters are set.
            this.chartUpdateTimer.Enabled = false;
        }

        /// <summary>
        /// Setup the chart update parameters
        /// </summary>
        /// <param name="characteristicId"></param>
        /// <param name="characteristicName"></param>
        /// <param name="entityId"></param>
        /// <param name="siteName"></param>
        /// <param name="entityName"></param>
        /// <param name="itemId"></param>
        /// <param name="itemCategoryId"></param>
        /// <param name="itemCategoryName"></param>
        /// <param name="workOrderId"></param>
        /// <param name="operationId"></param>
        /// <param name="processId"></param>
        /// <param name="segmentRequirementId"></param>
        /// <param name="segmentResponseId"></param>
        /// <param name="spare1"></param>
        /// <param name="spare2"></param>
        /// <param name="spare3"></param>
        /// <param name="spare4"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="numberOfPoints"></param>
        /// <param name="chartType"></param>
        /// <param name="lastCreatedAtUtc"></param>
        /// <param name="pollingRate"></param>
        private void SetupChartUpdate(int? characteristicId, string characteristicName, int? entityId, string siteName, string entityName, string itemId, int? itemCategoryId, string itemCategoryName, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType, DateTime lastCreatedAtUtc, int pollingRate)
        {
            // All filters are replaced on every call. A later start call fully overrides an
            // earlier one, including clearing the other lookup style's fields to null.
            this.characteristicIdFilter = characteristicId;
            this.characteristicNameFilter = characteristicName;
            this.entityIdFilter = entityId;
            this.siteNameFilter = siteName;
            this.entityNameFilter = entityName;
            this.itemIdFilter = itemId;
            this.itemCategorIdFilter = itemCategoryId;
            this.itemCategoryNameFilter = itemCategoryName;
            this.workOrderIdFilter = workOrderId;
            this.operationIdFilter = operationId;
            this.processIdFilter = processId;
            this.segmentRequirementIdFilter = segmentRequirementId;
            this.segmentResponseIdFilter = segmentResponseId;
            this.spare1Filter = spare1;
            this.spare2Filter = spare2;
            this.spare3Filter = spare3;
            this.spare4Filter = spare4;
            this.startTimeFilter = startTime;
            this.endTimeFilter = endTime;
            this.numberOfPointsFilter = numberOfPoints;
            this.chartTypeFilter = chartType;
            // Stored as given. This value decides which samples count as recently created on the
            // next tick.
            this.lastCreatedAtUtcFilter = lastCreatedAtUtc;        

            // A rate of zero or less means no polling: the timer is stopped instead of getting an
            // invalid interval. The interval is in milliseconds, so 2000 polls every two seconds.
            if (pollingRate > 0)
            {
                // Setting the interval while enabled restarts the countdown from the new value.
                this.chartUpdateTimer.Interval = pollingRate;
                this.chartUpdateTimer.Enabled = true;                
            }
            else
            {
                // Stopping here also ends any polling left over from a previous start call.
                this.chartUpdateTimer.Enabled = false;
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread each interval. Any exception thrown by the service call is
        /// raised on that thread, not on the UI thread.
        /// </summary>
        private void chartUpdateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DataSet dsRecentlyCreatedData;
            // A characteristic id means the id-based start overload was used. Otherwise the
            // name-based overload stored names and left the id null.
            if (characteristicIdFilter.HasValue)
            {
                // The id overload carries entity and item category ids. Site, entity and category
                // names are not used on this path.
                dsRecentlyCreatedData = NordaLix.API.Quality.Sample.
                     GetChartDataByFilter(characteristicIdFilter.Value, entityIdFilter, itemIdFilter, itemCategorIdFilter, workOrderIdFilter, operationIdFilter, processIdFilter, segmentRequirementIdFilter, segmentResponseIdFilter, spare1Filter, spare2Filter, spare3Filter, spare4Filter, startTimeFilter, endTimeFilter, numberOfPointsFilter, chartTypeFilter, lastCreatedAtUtcFilter);
            }
            else
            {
                // The name overload resolves characteristic, site, entity and item category by
                // name on the service side.
                dsRecentlyCreatedData = NordaLix.API.Quality.Sample.
                     GetChartDataByFilter(characteristicNameFilter, siteNameFilter, entityNameFilter, itemIdFilter, itemCategoryNameFilter, workOrderIdFilter, operationIdFilter, processIdFilter, segmentRequirementIdFilter, segmentResponseIdFilter, spare1Filter, spare2Filter, spare3Filter, spare4Filter, startTimeFilter, endTimeFilter, numberOfPointsFilter, chartTypeFilter, lastCreatedAtUtcFilter);
            }

            // Allow CLient to pick up the polled chart points
            if (OnChartUpdateCheck != null)
                OnChartUpdateCheck(this, new SpcChartUpdateEventArgs()
                {
                    Data = dsRecentlyCreatedData
                });
        }

       
        /// <summary>
        /// Events
        /// </summary>
        public event EventHandler<SpcChartUpdateEventArgs> OnChartUpdateCheck;

        #region Public Method
        /// <summary>
        /// Gets SPC chart related characteristic, site and item all filters for a given characteristic
        /// </summary>
        /// <param name="characteristicId"></param>
        /// <returns></returns>
        public DataSet GetChartFilters(int characteristicId)
        {
            // Thin pass-through. The shape of the DataSet is defined by the service.
            return NordaLix.API.Quality.Sample.GetChartFilters(characteristicId);

        }


        /// <summary>
        /// Gets characteristicId based on the characteristicName
        /// </summary>
        /// <param name="characteristicName"></param>
        /// <returns></returns>
        public int? GetCharacteristicId(string characteristicName)
        {
            // Null is returned for an empty name and for a name with no match, so callers must
            // handle both.
            int? charId=null;
            if (!string.IsNullOrEmpty(characteristicName))
            {
                // Lookup by name only; the other two arguments are passed as null.
                DataSet dsMaster = NordaLix.API.Quality.Characteristic.GetAll(null, characteristicName, null);

                // If several rows match, only the first row's char_id is used.
                if (dsMaster.Tables[0].Rows.Count > 0)
                {
                    // Converted with the current culture, matching the rest of this file.
                    charId = Convert.ToInt32(dsMaster.Tables[0].Rows[0]["char_id"], System.Globalization.CultureInfo.CurrentCulture);
                }
            }
            return charId;
        }

        /// <summary>
        /// Gets the Chart Type of the 1st sample based on the passed in the filters
        /// </summary>
        /// <param name="characteristicId"></param>
        /// <param name="entityId"></param>
        /// <param name="itemId"></param>
        /// <param name="itemCategoryId"></param>
        /// <param name="workOrderId"></param>
        /// <param name="operationId"></param>
        /// <param name="processId"></param>
        /// <param name="segmentRequirementId"></param>
        /// <param name="segmentResponseId"></param>
        /// <param name="spare1"></param>
        /// <param name="spare2"></param>
        /// <param name="spare3"></param>
        /// <param name="spare4"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public DataSet GetChartTypeByFilter(int characteristicId, int? entityId, string itemId, int? itemCategoryId, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime,  DateTime? endTime)
        {
            // The id-based lookup for the chart type of the first matching sample. Its filter set
            // matches the id-based polling overload.
            return NordaLix.API.Quality.Sample.GetChartTypeByFilter(characteristicId, entityId, itemId, itemCategoryId, workOrderId, operationId, processId, segmentRequirementId, segmentResponseId, spare1, spare2, spare3, spare4, startTime, endTime);
        }

         /// <summary>
        /// Gets the Chart Type of the 1st sample based on the passed in the filters
        /// </summary>
        /// <param name="characteristicName"></param>
        /// <param name="siteName"></param>
        /// <param name="entityName"></param>
        /// <param name="itemId"></param>
        /// <param name="itemCategoryName"></param>
        /// <param name="workOrderId"></param>
        /// <param name="operationId"></param>
        /// <param name="processId"></param>
        /// <param name="segmentRequirementId"></param>
        /// <param name="segmentResponseId"></param>
        /// <param name="spare1"></param>
        /// <param name="spare2"></param>
        /// <param name="spare3"></param>
        /// <param name="spare4"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public DataSet GetChartTypeByFilter(string characteristicName, string siteName, string entityName, string itemId, string itemCategoryName, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime)
        {
            // The name-based counterpart of the chart type lookup above.
            return NordaLix.API.Quality.Sample.GetChartTypeByFilter(characteristicName, siteName, entityName, itemId, itemCategoryName, workOrderId, operationId, processId, segmentRequirementId, segmentResponseId, spare1, spare2, spare3, spare4, startTime, endTime);
        }
        /// <summary>
        /// Gets subgroup and individual sample data filtered by input criteria
        /// </summary>
        /// <param name="characteristicId"></param>
        /// <param name="entityId"></param>
        /// <param name="itemId"></param>
        /// <param name="itemCategoryId"></param>
        /// <param name="workOrderId"></param>
        /// <param name="operationId"></param>
        /// <param name="processId"></param>
        /// <param name="segmentRequirementId"></param>
        /// <param name="segmentResponseId"></param>
        /// <param name="spare1"></param>
        /// <param name="spare2"></param>
        /// <param name="spare3"></param>
        /// <param name="spare4"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="numberOfPoints"></param>
        /// <param name="chartType">1-Xbar-R, 2 - X-R in Trend/Historical mode</param>
        /// <returns></returns>
        public DataSet GetChartDataByFilter(int characteristicId, int? entityId, string itemId, int? itemCategoryId, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType)
        {

            // One-shot fetch with no lastCreatedAtUtc bound. Typically used to load the initial
            // chart before polling starts.
            return NordaLix.API.Quality.Sample.GetChartDataByFilter(characteristicId, entityId, itemId, itemCategoryId, workOrderId, operationId, processId, segmentRequirementId, segmentResponseId, spare1, spare2, spare3, spare4, startTime, endTime, numberOfPoints, chartType);
        }

        /// <summary>
        /// Gets subgroup and individual sample data filtered by input criteria
        /// </summary>
        /// <param name="characteristicName"></param>
        /// <param name="siteName"></param>
        /// <param name="entityName"></param>
        /// <param name="itemId"></param>
        /// <param name="itemCategoryName"></param>
        /// <param name="workOrderId"></param>
        /// <param name="operationId"></param>
        /// <param name="processId"></param>
        /// <param name="segmentRequirementId"></param>
        /// <param name="segmentResponseId"></param>
        /// <param name="spare1"></param>
        /// <param name="spare2"></param>
        /// <param name="spare3"></param>
        /// <param name="spare4"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="numberOfPoints"></param>
        /// <param name="chartType">1-Xbar-R, 2 - X-R in Trend/Historical mode</param>
        /// <returns></returns>
        public DataSet GetChartDataByFilter(string characteristicName, string siteName, string entityName, string itemId, string itemCategoryName, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType)
        {

            // Name-based one-shot fetch. Its arguments mirror the name-based polling overload,
            // minus the timestamp and rate.
            return NordaLix.API.Quality.Sample.GetChartDataByFilter(characteristicName, siteName, entityName, itemId, itemCategoryName, workOrderId, operationId, processId, segmentRequirementId, segmentResponseId, spare1, spare2, spare3, spare4, startTime, endTime, numberOfPoints, chartType);
        }

        /// <summary>
        /// Start polling the sampled data to see if there are any new samples received
        /// </summary>
        /// <param name="characteristicId"></param>
        /// <param name="entityId"></param>
        /// <param name="itemId"></param>
        /// <param name="itemCategoryId"></param>
        /// <param name="workOrderId"></param>
        /// <param name="operationId"></param>
        /// <param name="processId"></param>
        /// <param name="segmentRequirementId"></param>
        /// <param name="segmentResponseId"></param>
        /// <param name="spare1"></param>
        /// <param name="spare2"></param>
        /// <param name="spare3"></param>
        /// <param name="spare4"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="numberOfPoints"></param>
        /// <param name="chartType">1-Xbar-R, 2 - Xm-R, 3-X-R in Trend/Historical mode</param>
        /// <param name="lastCreatedAtUtc"></param>
        /// <param name="pollingRate"></param>
        public void StartChartDataPolling(int characteristicId, int? entityId, string itemId, int? itemCategoryId, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType, DateTime lastCreatedAtUtc, int pollingRate)
        {
            // Name-only slots are passed as null so the tick handler sees a characteristic id and
            // takes the id path.
            SetupChartUpdate(characteristicId, null, entityId, null, null, itemId, itemCategoryId, null, workOrderId, operationId, processId, segmentRequirementId, segmentResponseId, spare1, spare2, spare3, spare4, startTime, endTime, numberOfPoints, chartType, lastCreatedAtUtc, pollingRate);
        }

        /// <summary>
        /// Start polling the sampled data to see if there are any new samples received
        /// </summary>
        /// <param name="characteristicName"></param>
        /// <param name="siteName"></param>
        /// <param name="entityName"></param>
        /// <param name="itemId"></param>
        /// <param name="itemCategoryName"></param>
        /// <param name="workOrderId"></param>
        /// <param name="operationId"></param>
        /// <param name="processId"></param>
        /// <param name="segmentRequirementId"></param>
        /// <param name="segmentResponseId"></param>
        /// <param name="spare1"></param>
        /// <param name="spare2"></param>
        /// <param name="spare3"></param>
        /// <param name="spare4"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="numberOfPoints"></param>
        /// <param name="chartType">1-Xbar-R, 2 - Xm-R, 3-X-R in Trend/Historical mode</param>
        /// <param name="lastCreatedAtUtc"></param>
        /// <param name="pollingRate"></param>
        public void StartChartDataPolling(string characteristicName, string siteName, string entityName, string itemId, string itemCategoryName, string workOrderId, string operationId, string processId, string segmentRequirementId, string segmentResponseId, string spare1, string spare2, string spare3, string spare4, DateTime? startTime, DateTime? endTime, int? numberOfPoints, int chartType, DateTime lastCreatedAtUtc, int pollingRate)
        {
            // The characteristic id is passed as null, which routes every tick to the name-based
            // service call. Entity and category ids are null as well.
            SetupChartUpdate(null, characteristicName, null, siteName, entityName, itemId, null, itemCategoryName, workOrderId, operationId, processId, segmentRequirementId, segmentResponseId, spare1, spare2, spare3, spare4, startTime, endTime, numberOfPoints, chartType, lastCreatedAtUtc, pollingRate);
        }

        /// <summary>
        /// Updates the ChartDataPolling with the last created time stamp
        /// </summary>
        /// <param name="lastCreatedAtUtc"></param>
        public void UpdateChartDataPolling(DateTime lastCreatedAtUtc)
        {
            // Only the timestamp changes. The timer and other filters are untouched. A tick
            // already running may still use the previous value.
            this.lastCreatedAtUtcFilter = lastCreatedAtUtc;
        }

        /// <summary>
        /// End Polling the sampled data to see if there are any new samples received
        /// </summary>
        public void EndChartDataPolling()
        {
            // Stops future ticks but keeps the filters, so polling can restart later. A tick
            // already in progress can still raise OnChartUpdateCheck.
            chartUpdateTimer.Enabled = false;
           
        }

        /// <summary>
        /// Gets control rules for retrieved qm_specification_id and qm_characteristic_id 
        /// </summary>
        /// <param name="qmSpecificationId"></param>
        /// <param name="characteristicId"></param>
        /// <returns></returns>
        public DataSet GetControlRules(int qmSpecificationId, int characteristicId)
        {
            // Rules are keyed by both the specification and the characteristic.
            return NordaLix.API.Quality.Sample.GetControlRules(qmSpecificationId, characteristicId);
        }

        /// <summary>
        /// Gets factor values for the given septcific sample size
        /// </summary>
        /// <param name="sampleSize"></param>
        /// <returns></returns>
        public DataSet GetFactorValues(int sampleSize)
        {
            // Factors are looked up by subgroup sample size. The caller decides what happens when
            // no row exists for a size.
            return NordaLix.API.Quality.Factor.GetByKey(sampleSize);
        }        

        #endregion //public Methods

        #region IDisposable Members

        /// <summary>
        /// Releases the polling timer used by this object.
        /// </summary>
        public void Dispose()
        {
            // Close releases the timer. No finalizer is declared here, so SuppressFinalize only
            // matters for derived types.
            this.chartUpdateTimer.Close();

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
