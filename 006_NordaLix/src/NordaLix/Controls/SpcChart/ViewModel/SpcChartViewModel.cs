using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using NordaLix.Controls.SpcChart.Model;

using Fact.Client;
using Fact.Common;
using UIHelper = Fact.Common.Helper;

namespace NordaLix.Controls.SpcChart.ViewModel
{
	/// <summary>
	/// ViewModel for the SPC Chart list control.
	/// </summary>
	internal class SpcChartViewModel
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the SpcChartViewModel class.
		/// </summary>
		/// <param name="control">The View Control.</param>
		/// <param name="model">The Model.</param>
        /// <param name="chartSampleFactory">A ChartSampleFactory to use.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
            Justification = "Okay to call here since it is just reading a property."), SuppressMessage("Microsoft.Usage",
                "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Okay to call here since it is just reading a property.")]
		public SpcChartViewModel(SpcChartControl control, ISpcChartModel model, IChartSampleFactory chartSampleFactory)
		{
			_control = control;
			_model = model;
            _chartSampleFactory = chartSampleFactory;

			LanguageStrings = new DefaultLanguageStrings();

			ChartType = Controls.ChartType.Default;
			_ShowPrimaryChart = true;
			_ShowSecondaryChart = true;
			_ShowPrimaryHistogram = true;
			_ShowSecondaryHistogram = true;
			PointsPerPage = _PointsPerPageDefault;
			RefreshRate = _RefreshRateDefault;

			_chartSamples = new List<IChartSample>();
			
			// The delegate is stored so that Shutdown can unsubscribe the same instance. Shutdown
			// must be called, or the model keeps a reference to this view model.
			_updateHandler = OnChartUpdateCheck;
			_model.OnChartUpdateCheck += _updateHandler;
		}

		const int _PointsPerPageDefault = 18;
		const int _RefreshRateDefault = 5;

		const int _MillisecondsPerMinute = 60 * 1000;

		const int _Rule0Id = 0;
		const int _Rule11Id = 11;

		#endregion

		#region Properties

		private int? _characteristicId;

		private SpcChartControl _control;
		private ISpcChartModel _model;

		private IChartSampleFactory _chartSampleFactory;

		/// <summary>
		/// The chart information of the chart currently displayed.
		/// </summary>
		protected ChartInformation _chartInformation;

		private List<IChartSample> _chartSamples;
		private int _chartCreationSampleSize;
		private DateTime _lastCreatedAtUtc;
		private bool _isSampleSizeVariable;
		private EventHandler<SpcChartUpdateEventArgs> _updateHandler;
		
		/// <summary>
		/// Gets or sets the Characteristic Name Filter.
		/// </summary>
		public string CharacteristicNameFilter 
		{
			get
			{
				return _characteristicNameFilter;
			}
			set
			{
				_characteristicNameFilter = value;
				// No lookup happens in the designer, and in that case the id keeps its previous
				// value.
				if (_control.IsDesignMode == false)
				{
					// This message is kept when the value is null. A lookup that returns no id
					// replaces it with the invalid-name text.
					string errorText = "A characteristic name is required.<7306>";
					// Any running poll and any old plot are stopped before the characteristic
					// changes, so stale data never appears under the new name.
					_model.EndChartDataPolling();
					_control.ClearChart();

					if (value != null)
					{
						try
						{
							_characteristicId = _model.GetCharacteristicId(value);

							if (!_characteristicId.HasValue)
							{
								errorText = "Invalid characteristic name.<7307>";
							}
						}
						catch (Exception linqException)
						{
							// If the lookup throws, the id is cleared, so display and reset stay
							// disabled.
							DisplayErrorMessage(LanguageStrings.Translate(linqException.Message));
							_characteristicId = null;
						}
					}
					else
					{
						_characteristicId = null;
					}
					
					if (!_characteristicId.HasValue)
					{
						_control.ShowErrorText(LanguageStrings.Translate(errorText));
					}
					else
					{
						_control.HideErrorText();
					}
				}
			}
		}

		private string _characteristicNameFilter;

		/// <summary>
		/// Gets or sets the chart title.
		/// </summary>
		public string ChartTitle
		{
			get
			{
				return _ChartTitle;
			}
			set
			{
				_ChartTitle = value;
				_control.SetChartTitle(LanguageStrings.Translate(value));
			}
		}
		private string _ChartTitle;

		/// <summary>
		/// Gets or sets the chart type to display.
		/// </summary>
		public ChartType ChartType { get; set; }

		/// <summary>
		/// Gets or sets whether to show the primary chart.
		/// </summary>
		public bool ShowPrimaryChart
		{
			get
			{
				return _ShowPrimaryChart;
			}
			set
			{
				_ShowPrimaryChart = value;
				// The primary setters check IsSpcChartActive, while the secondary setters check
				// _chartInformation. Either way, a change only rebuilds a chart that is already
				// shown.
				if (_control.IsSpcChartActive)
				{
					_control.SetShowPrimaryChart(value);
					_control.RebuildChart();
				}
			}
		}
		private bool _ShowPrimaryChart;

		/// <summary>
		/// Gets or sets whether to show the secondary chart.
		/// </summary>
		public bool ShowSecondaryChart
		{
			get
			{
				return _ShowSecondaryChart;
			}
			set
			{
				_ShowSecondaryChart = value;
				if (_chartInformation != null)
				{
					_control.SetShowSecondaryChart(value);
					_control.RebuildChart();
				}
			}
		}
		private bool _ShowSecondaryChart;

		/// <summary>
		/// Gets or sets whether to show the primary histogram.
		/// </summary>
		public bool ShowPrimaryHistogram
		{
			get
			{
				return _ShowPrimaryHistogram;
			}
			set
			{
				_ShowPrimaryHistogram = value;
				if (_control.IsSpcChartActive)
				{
					_control.SetShowPrimaryHistogram(value);
					_control.RebuildChart();
				}
			}
		}
		private bool _ShowPrimaryHistogram;

		/// <summary>
		/// Gets or sets whether to show the secondary histogram.
		/// </summary>
		public bool ShowSecondaryHistogram
		{
			get
			{
				return _ShowSecondaryHistogram;
			}
			set
			{
				_ShowSecondaryHistogram = value;
				if (_chartInformation != null)
				{
					_control.SetShowSecondaryHistogram(value);
					_control.RebuildChart();
				}
			}
		}
		private bool _ShowSecondaryHistogram;

		/// <summary>
		/// Gets or sets the number of points per page to display.
		/// </summary>
		public int PointsPerPage { get; set; }

		/// <summary>
		/// Gets or sets whether to plot the primary chart's measurements.
		/// </summary>
		public bool PlotPrimaryMeasurementValues
		{
			get
			{
				return _PlotPrimaryMeasurementValues;
			}
			set
			{
				_PlotPrimaryMeasurementValues = value;
				if (_control.IsSpcChartActive)
				{
					_control.SetPlotPrimaryMeasurementValues(value);
					_control.RebuildChart();
				}
			}
		}
		private bool _PlotPrimaryMeasurementValues;

		/// <summary>
		/// Gets or sets the refresh rate (in minutes).
		/// </summary>
		public int RefreshRate { get; set; }

        /// <summary>
        /// Gets or sets the Site Name Filter.
        /// </summary>
        public string SiteNameFilter { get; set; }

		/// <summary>
		/// Gets or sets the Entity Name Filter.
		/// </summary>
		public string EntityNameFilter { get; set; }

		/// <summary>
		/// Gets or sets the Entity Id Filter.
		/// </summary>
		public int? EntityIdFilter { get; set; }

		/// <summary>
		/// Gets or sets the Item Id Filter.
		/// </summary>
		public string ItemIdFilter { get; set; }

		/// <summary>
		/// Gets or sets the Item Category Id.
		/// </summary>
		public int? ItemCategoryIdFilter { get; set; }

		/// <summary>
		/// Gets or sets the Item Category Name.
		/// </summary>
		public string ItemCategoryNameFilter { get; set; }

		/// <summary>
		/// Gets or sets the Work Order Id Filter.
		/// </summary>
		public string WorkOrderIdFilter { get; set; }

		/// <summary>
		/// Gets or sets the Operation Id Filter.
		/// </summary>
		public string OperationIdFilter { get; set; }

		/// <summary>
		/// Gets or sets the Process Id Filter.
		/// </summary>
		public string ProcessIdFilter { get; set; }

		/// <summary>
		/// Gets or sets the Segment Requirement Id Filter.
		/// </summary>
		public string SegmentRequirementIdFilter { get; set; }

		/// <summary>
		/// Gets or sets the SegmentResponseIdFilter. 
		/// </summary>
		public string SegmentResponseIdFilter { get; set; }

        /// <summary>
        /// Gets or sets the Spare1 Filter.
        /// </summary>
        public string Spare1Filter { get; set; }

        /// <summary>
        /// Gets or sets the Spare2 Filter.
        /// </summary>
        public string Spare2Filter { get; set; }
 
        /// <summary>
        /// Gets or sets the Spare3 Filter.
        /// </summary>
        public string Spare3Filter { get; set; }

        /// <summary>
        /// Gets or sets the Spare4 Filter.
        /// </summary>
        public string Spare4Filter { get; set; }

		/// <summary>
		/// Gets or sets the Start Time Filter.
		/// </summary>
		public DateTime? StartTimeFilter { get; set; }

		/// <summary>
		/// Gets or sets the End Time Filter.
		/// </summary>
		public DateTime? EndTimeFilter { get; set; }

		/// <summary>
		/// Gets or sets the Number of Points Filter.
		/// </summary>
		public int? NumberOfPointsFilter { get; set; }

		/// <summary>
		/// Gets whether the Reset Filters operation is enabled.
		/// </summary>
		public bool ResetFiltersEnabled
		{
			get
			{
				return _characteristicId.HasValue;
			}
		}


		/// <summary>
		/// Gets or sets the current language strings. 
		/// </summary>
		/// <remarks>
		/// When LanguageStrings is set to null, it will be treated as though it were set to a 
		/// default ILanguageStrings instance which just returns the default string from 
		/// within a translatable string. When LanguageStrings is not defined, any strings 
		/// that are provided will be translatable.
		/// </remarks>
		public ILanguageStrings LanguageStrings 
		{ 
			get
			{
				return _LanguageStrings;
			}
			set
			{
				_LanguageStrings = value;
				// A null value is replaced so that Translate can always be called without a null
				// check.
				if (value == null)
				{
					_LanguageStrings = new DefaultLanguageStrings();
				}
			}
		}
		private ILanguageStrings _LanguageStrings;

		/// <summary>
		/// Gets whether the Display Chart operation is enabled.
		/// </summary>
		public bool DisplayChartEnabled
		{
			get
			{
				return _characteristicId.HasValue;
			}
		}

		#endregion

		/// <summary>
		/// Clears all the filters.
		/// </summary>
		public void ClearFilters()
		{
            _control.HideErrorText();
            _model.EndChartDataPolling();
            _control.ClearChart();
            // Clearing _chartInformation stops the secondary show/hide setters from rebuilding a
            // chart that no longer exists.
            _chartInformation = null;
            this.SiteNameFilter = null;
			this.EntityNameFilter = null;
			this.EntityIdFilter = null;
			this.ItemIdFilter = null;
			this.ItemCategoryIdFilter = null;
			this.ItemCategoryNameFilter = null;
			this.WorkOrderIdFilter = null;
			this.OperationIdFilter = null;
			this.ProcessIdFilter = null;
			this.SegmentRequirementIdFilter = null;
            this.SegmentResponseIdFilter = null;
            this.Spare1Filter = null;
            this.Spare2Filter = null;
            this.Spare3Filter = null;
            this.Spare4Filter = null;
			this.StartTimeFilter = null;
			this.EndTimeFilter = null;
			this.NumberOfPointsFilter = null;
		}

		/// <summary>
		/// Resets Filters so that they match the last data source query.
		/// </summary>
		public void ResetFilters()
		{
			if (ResetFiltersEnabled)
			{
                _model.EndChartDataPolling();
                _control.ClearChart();
                _chartInformation = null;

                try
                {
                    // The query runs before the filters are cleared, so a failing query leaves the
                    // current filters as they were.
                    DataSet chartFiltersDataSet = _model.GetChartFilters(_characteristicId.Value);
                    this.SiteNameFilter = null;
                    this.EntityNameFilter = null;
                    this.EntityIdFilter = null;
                    this.ItemIdFilter = null;
                    this.ItemCategoryIdFilter = null;
                    this.ItemCategoryNameFilter = null;
                    this.WorkOrderIdFilter = null;
                    this.OperationIdFilter = null;
                    this.ProcessIdFilter = null;
                    this.SegmentRequirementIdFilter = null;
                    this.SegmentResponseIdFilter = null;
                    this.Spare1Filter = null;
                    this.Spare2Filter = null;
                    this.Spare3Filter = null;
                    this.Spare4Filter = null;
                    this.StartTimeFilter = null;
                    this.EndTimeFilter = null;
                    this.NumberOfPointsFilter = null;
                    
                    // Only the first row is used, and only non-null columns overwrite the filters
                    // that were just cleared.
                    if (chartFiltersDataSet.Tables[0].Rows.Count > 0)
                    {
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["ent_id"])) { this.EntityIdFilter = (int)chartFiltersDataSet.Tables[0].Rows[0]["ent_id"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["item_id"])) { this.ItemIdFilter = (string)chartFiltersDataSet.Tables[0].Rows[0]["item_id"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["wo_id"])) { this.WorkOrderIdFilter = (string)chartFiltersDataSet.Tables[0].Rows[0]["wo_id"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["oper_id"])) { this.OperationIdFilter = (string)chartFiltersDataSet.Tables[0].Rows[0]["oper_id"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["process_id"])) { this.ProcessIdFilter = (string)chartFiltersDataSet.Tables[0].Rows[0]["process_id"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["segment_requirement_id"])) { this.SegmentRequirementIdFilter = (string)chartFiltersDataSet.Tables[0].Rows[0]["segment_requirement_id"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["segment_response_id"])) { this.SegmentResponseIdFilter = (string)chartFiltersDataSet.Tables[0].Rows[0]["segment_response_id"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["spare1"])) { this.Spare1Filter = (string)chartFiltersDataSet.Tables[0].Rows[0]["spare1"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["spare2"])) { this.Spare2Filter = (string)chartFiltersDataSet.Tables[0].Rows[0]["spare2"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["spare3"])) { this.Spare3Filter = (string)chartFiltersDataSet.Tables[0].Rows[0]["spare3"]; }
                        if      (!Convert.IsDBNull(chartFiltersDataSet.Tables[0].Rows[0]["spare4"])) { this.Spare4Filter = (string)chartFiltersDataSet.Tables[0].Rows[0]["spare4"]; }
                    }
                }
                catch (Exception linqException)
                {
                    DisplayErrorMessage(LanguageStrings.Translate(linqException.Message));
                }
			}
		}

		/// <summary>
		/// Displays the chart.
		/// </summary>
		public void DisplayChart()
		{
			if (DisplayChartEnabled)
			{
				try
				{
					_control.HideErrorText();
					_model.EndChartDataPolling();
					// Polling is stopped before validation, so a failed validation or an empty
					// result leaves no poll running.
					if (ValidateNameIdFilterProperties() == false)
					{
						return;
					}

					_chartInformation = GetChartType();
                    if (_chartInformation == null)
                    {
                        _control.ShowErrorText(LanguageStrings.Translate("No data existing for the characteristic and the supplied filter.<7308>"));
                        return;
                    }
                    else if (AreChartCharacteristicMismatched() == true)
                    {
                        _control.ShowErrorText(LanguageStrings.Translate("Cannot display data for the specified characteristic on the specified chart type.<7487>"));
                        return;
                    }
					DataSet chartDataDataSet = GetChartData(_chartInformation);
					PlotChart(chartDataDataSet);
					SetupPolling();
				}
				catch (Exception ex)
				{
					DisplayErrorMessage(LanguageStrings.Translate(ex.Message));
				}
			}
		}

		/// <summary>
		/// Called to release any system resources used.
		/// </summary>
		public void Shutdown()
		{
			_model.EndChartDataPolling();
			_model.OnChartUpdateCheck -= _updateHandler;
		}

		/// <summary>
		/// Plots the chart data.
		/// </summary>
		/// <param name="chartData">The chart data to plot.</param>
		private void PlotChart(DataSet chartData)
		{
			// Processing must come first, because the variable-size flag and the creation sample
			// size it sets drive the check below and CreateChart.
			ProcessChartData(chartData);

			// This combination is refused before anything is drawn, so the chart cleared earlier
			// stays empty and only the error shows.
			if (_chartInformation.ChartToPlot == ChartType.XBarSigma &&
				_chartInformation.ControlLimitSource == ControlLimitSource.Preset &&
				_isSampleSizeVariable == true)
			{
                _control.ShowErrorText(LanguageStrings.Translate("XBar + Sigma charts with variable sample sizes do not support pre-set control limits.<7584>"));
				return;
			}
			SetDefaultStrings();
			CreateChart();

			if (_chartInformation.ChartToPlot == ChartType.MARange ||
				_chartInformation.ChartToPlot == ChartType.MASigma)
			{
				_control.SetMovingAverageSpan(_chartInformation.MovingAverageSpan);
			}

			// Rules are applied after the chart is created and before points are added, so that
			// alarms are evaluated as each point enters.
			ApplyControlRules();
			SetChartLabels();
			SetupChartDisplay();
			SetNumberOfDefectOpportunities();
			AddPointsToChart();

			// Scaling happens after all points are in, so the axes fit the full data.
			_control.ScaleAxis();
			_control.RebuildChart();
		}

		/// <summary>
		/// Validates the name and id filter properties. 
		/// </summary>
		/// <returns>True if name and id filter properties are valid.</returns>
		private bool ValidateNameIdFilterProperties()
		{
			bool valid = true;

			// Name filters and id filters use different query overloads, so mixing an entity name
			// with a category id, or a category name with an entity id, is rejected. Both checks
			// can fail, and then the second message replaces the first.
			if (EntityNameFilter != null && EntityIdFilter == null && ItemCategoryIdFilter != null)
			{
				_control.ShowErrorText(LanguageStrings.Translate("You can not use the ItemCategoryIdFilter along with the EntityNameFilter.  When using a name filter, you must use all name filters.<7556>"));
				valid = false;
			}
			if (ItemCategoryNameFilter != null && ItemCategoryIdFilter == null)
			{
				if (EntityIdFilter != null)
				{
					_control.ShowErrorText(LanguageStrings.Translate("You can not use the EntityIdFilter along with the ItemCategoryName filter.  When using a name filter, you must use all name filters.<7555>"));
					valid = false;
				}
			}
			
			return valid;
		}

		#region Data Source Calls

		/// <summary>
		/// Gets the chart type from the data source.
		/// </summary>
		/// <returns>The chart type.</returns>
		private ChartInformation GetChartType()
		{
			ChartInformation chartInformation = null;
			DataSet chartTypeDataSet = null;

			// This is the id-based path, which needs _characteristicId to have a value. It is
			// guaranteed only when DisplayChartEnabled has been checked.
			if (SiteNameFilter == null && EntityNameFilter == null && ItemCategoryNameFilter == null)
			{
				chartTypeDataSet = _model.GetChartTypeByFilter(	
                    _characteristicId.Value,
					EntityIdFilter,
					ItemIdFilter,
					ItemCategoryIdFilter,
					WorkOrderIdFilter,
					OperationIdFilter,
					ProcessIdFilter,
					SegmentRequirementIdFilter,
					SegmentResponseIdFilter,
                    Spare1Filter,
                    Spare2Filter,
                    Spare3Filter,
                    Spare4Filter,
					StartTimeFilter,
					EndTimeFilter);
			}
			else
			{
				chartTypeDataSet = _model.GetChartTypeByFilter(	
					CharacteristicNameFilter,
                    SiteNameFilter,
					EntityNameFilter,
					ItemIdFilter,
					ItemCategoryNameFilter,
					WorkOrderIdFilter,
					OperationIdFilter,
					ProcessIdFilter,
					SegmentRequirementIdFilter,
					SegmentResponseIdFilter,
                    Spare1Filter,
                    Spare2Filter,
                    Spare3Filter,
                    Spare4Filter,
					StartTimeFilter,
					EndTimeFilter);
			}
			
			// No matching row means the result is null, which the caller reports as "no data".
			// Only the first row is used.
			if (chartTypeDataSet.Tables[0].Rows.Count > 0)
			{
				int characteristicsTypeFromDataSet = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "type", 0);
                
                int chartToPlot;
                if (this.ChartType == Controls.ChartType.Default)
                {
				    chartToPlot = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "default_chart", 0);
                }
                else
                {
                    // An explicit chart type overrides the characteristic's default_chart.
                    chartToPlot = (int)this.ChartType;
                }
                int controlLimitSource = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "cl_source", 0);
				int? samplesForControlLimit = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "samples_for_cl", null);
				double? standardMean = UIHelper.GetDoubleFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "std_avg", null);
				double? standardDeviation = UIHelper.GetDoubleFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "std_deviation", null);
				int normalSampleSize = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "normal_sample_size", 1);
				int numberOfDefectOpportunities = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "num_defect_opp", 1);
                // A zero from the data source is treated as one opportunity, which keeps
                // defects-per-million from dividing by zero.
                if (numberOfDefectOpportunities == 0)
                {
                    numberOfDefectOpportunities = 1;
                }
				int? qmSpecificationId = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "qm_spec_id", null);
				// This defaults to a span of 2 when the column is null.
				int movingAverageSpan = UIHelper.GetIntFromDataRow(chartTypeDataSet.Tables[0].Rows[0], "mov_avg_span", _Rule0Id + 2);

				chartInformation = new ChartInformation(
					characteristicsTypeFromDataSet,
					chartToPlot,
					controlLimitSource,
					samplesForControlLimit,
					standardMean, 
					standardDeviation,
					normalSampleSize,
					numberOfDefectOpportunities,
					qmSpecificationId,
					movingAverageSpan);
			}

			return chartInformation;
		}

		/// <summary>
		/// Gets the chart data from the data source.
		/// </summary>
		/// <param name="chartInformation">The chart information from the database.</param>
		/// <returns>The chart data.</returns>
		private DataSet GetChartData(ChartInformation chartInformation)
		{
			DataSet chartData;
			if (SiteNameFilter == null && EntityNameFilter == null && ItemCategoryNameFilter == null)
			{
				chartData = _model.GetChartDataByFilter(
                    _characteristicId.Value,
					EntityIdFilter,
					ItemIdFilter,
					ItemCategoryIdFilter,
					WorkOrderIdFilter,
					OperationIdFilter,
					ProcessIdFilter,
					SegmentRequirementIdFilter,
					SegmentResponseIdFilter,
                    Spare1Filter,
                    Spare2Filter,
                    Spare3Filter,
                    Spare4Filter,
					StartTimeFilter,
					EndTimeFilter,
					NumberOfPointsFilter,
					(int)chartInformation.ChartToPlot);
			}
			else
			{
				chartData = _model.GetChartDataByFilter(
					CharacteristicNameFilter,
                    SiteNameFilter,
					EntityNameFilter,
					ItemIdFilter,
					ItemCategoryNameFilter,
					WorkOrderIdFilter,
					OperationIdFilter,
					ProcessIdFilter,
					SegmentRequirementIdFilter,
					SegmentResponseIdFilter,
                    Spare1Filter,
                    Spare2Filter,
                    Spare3Filter,
                    Spare4Filter,
					StartTimeFilter,
					EndTimeFilter,
					NumberOfPointsFilter,
					(int)chartInformation.ChartToPlot);
			}
			return chartData;
		}

		#endregion

		/// <summary>
		/// Processes the chart data.
		/// </summary>
		/// <param name="chartData">The chart data.</param>
		private void ProcessChartData(DataSet chartData)
		{
			// Each plot rebuilds the sample list and size state from scratch. _lastCreatedAtUtc is
			// not reset here, so it only ever moves forward across refreshes.
			_chartSamples.Clear();
			_chartCreationSampleSize = 0;
			_isSampleSizeVariable = false;

			if (_chartInformation.CharacteristicType == CharacteristicType.BinaryAttribute || 
				_chartInformation.CharacteristicType == CharacteristicType.CountedAttribute)
			{
				_chartCreationSampleSize = _chartInformation.NormalSampleSize;
				ProcessAttributeChartData(chartData);
			}
			else if (_chartInformation.ChartToPlot == ChartType.IxIr ||
				_chartInformation.ChartToPlot == ChartType.MARange ||
				_chartInformation.ChartToPlot == ChartType.MASigma)
			{
				ProcessIndividualVariableChartData(chartData);
			}
			else
			{
				ProcessVariableChartData(_chartInformation, chartData);
			}
		}

		/// <summary>
		/// Sets the default strings on the control.
		/// </summary>
		/// /// <remarks>This is a separate method so it can be shared by all chart types.</remarks>
		private void SetDefaultStrings()
		{
            _control.SetDefaultChartString(DefaultStrings.TimeString, LanguageStrings.Translate("Time<101>"));
			
            _control.SetDefaultChartString(DefaultStrings.AlarmString, LanguageStrings.Translate("Alarm<7493>"));
			_control.SetDefaultChartString(DefaultStrings.HighString, LanguageStrings.Translate("H<7494>"));
			_control.SetDefaultChartString(DefaultStrings.LowString, LanguageStrings.Translate("L<7495>"));
			_control.SetDefaultChartString(DefaultStrings.YesString, LanguageStrings.Translate("Y<7496>"));
			_control.SetDefaultChartString(DefaultStrings.NoString, LanguageStrings.Translate("N<7497>"));

			_control.SetDefaultChartString(DefaultStrings.MeanString, LanguageStrings.Translate("Mean<7498>"));
			_control.SetDefaultChartString(DefaultStrings.RangeString, LanguageStrings.Translate("Range<7499>"));
			_control.SetDefaultChartString(DefaultStrings.SigmaString, LanguageStrings.Translate("Sigma<7500>"));
			_control.SetDefaultChartString(DefaultStrings.SumString, LanguageStrings.Translate("Sum<7501>"));
			_control.SetDefaultChartString(DefaultStrings.PercentDefectiveString, LanguageStrings.Translate("% Def.<7502>"));
			_control.SetDefaultChartString(DefaultStrings.NumberDefectiveString, LanguageStrings.Translate("No. Def.<7503>"));
			_control.SetDefaultChartString(DefaultStrings.NumberDefectsString, LanguageStrings.Translate("No. Def.<7504>"));
			_control.SetDefaultChartString(DefaultStrings.DefectivePerUnitString, LanguageStrings.Translate("No. Def./Unit<7505>"));

			_control.SetDefaultChartString(DefaultStrings.ValuesString, LanguageStrings.Translate("Values<7520>"));
			_control.SetDefaultChartString(DefaultStrings.DefectsPerMillionString, LanguageStrings.Translate("DPMO<7522>"));
			_control.SetDefaultChartString(DefaultStrings.NotesString, LanguageStrings.Translate("Notes<600>"));

            _control.SetDefaultChartString(DefaultStrings.AbsRangeString, LanguageStrings.Translate("ABS(Range)<7523>"));
			_control.SetDefaultChartString(DefaultStrings.NumberOfInspectionsString, LanguageStrings.Translate("No. Insp.<7524>"));

			_control.SetDefaultChartString(DefaultStrings.TrendString, LanguageStrings.Translate("T<7541>"));
			_control.SetDefaultChartString(DefaultStrings.BeyondString, LanguageStrings.Translate("B<7542>")); 

			_control.SetDefaultChartString(DefaultStrings.DateHeader, LanguageStrings.Translate("Date:<7591>"));
		}

		/// <summary>
		/// Process the attribute chart data.
		/// </summary>
		/// <param name="chartData">The chart data.</param>
		private void ProcessAttributeChartData(DataSet chartData)
		{
			foreach (DataRow dataRow in chartData.Tables[0].Rows)
			{
				int id = UIHelper.GetIntFromDataRow(dataRow, "sample_id", -1);
				DateTime createdAt = UIHelper.GetDatetimeFromDataRow(dataRow, "requested_time", DateTime.MinValue);

				double? primaryControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "primary_cl", null);
				double? primaryUpperControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "primary_ucl", null);
				double? primaryStandardDeviation = null;

                double? secondaryControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "secondary_cl", null);
                double? secondaryUpperControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "secondary_ucl", null);
                double? secondaryStandardDeviation = null;

				DateTime createdAtUtc = UIHelper.GetDatetimeFromDataRow(dataRow, "created_at_utc", DateTime.MinValue);
				
				if (primaryControlLimit != null && primaryUpperControlLimit != null)
				{
					// The stored upper limit sits three standard deviations above the centre line,
					// so sigma is (UCL - CL) / 3. For example, CL 10 and UCL 13 give sigma 1. If
					// either limit is null, sigma stays null.
					primaryStandardDeviation = (primaryUpperControlLimit - primaryControlLimit) / 3.0;
				}
				if (secondaryControlLimit != null && secondaryUpperControlLimit != null)
				{
					secondaryStandardDeviation = (secondaryUpperControlLimit - secondaryControlLimit) / 3.0;
				}

				IChartSample chartSample = _chartSampleFactory.CreateChartSample(
                    id,
                    createdAt,
                    primaryControlLimit,
                    primaryStandardDeviation,
                    secondaryControlLimit,
                    secondaryStandardDeviation);
				_chartSamples.Add(chartSample);

				double result = UIHelper.GetDoubleFromDataRow(dataRow, "result_value", 0.0);
				int actualSampleSize = UIHelper.GetIntFromDataRow(dataRow, "act_sample_size", 1);
				
				chartSample.AddResults(result, actualSampleSize);

				// This keeps the newest creation time seen. It becomes the polling watermark
				// passed to StartChartDataPolling and UpdateChartDataPolling.
				if (_lastCreatedAtUtc < createdAtUtc)
				{
				    _lastCreatedAtUtc = createdAtUtc;
				}
			}
		}

		/// <summary>
		/// Process the individual variable chart data.
		/// </summary>
		/// <param name="chartData">The chart data.</param>
		private void ProcessIndividualVariableChartData(DataSet chartData)
		{
			IChartSample chartSample = null;
			_chartCreationSampleSize = 1;

			foreach (DataRow dataRow in chartData.Tables[0].Rows)
			{
				int id = UIHelper.GetIntFromDataRow(dataRow, "sample_id", -1);
				DateTime createdAt = UIHelper.GetDatetimeFromDataRow(dataRow, "requested_time", DateTime.MinValue);

				double? primaryControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "primary_cl", null);
				double? primaryUpperControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "primary_ucl", null);
				double? primaryStandardDeviation = null;

                double? secondaryControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "secondary_cl", null);
                double? secondaryUpperControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "secondary_ucl", null);
                double? secondaryStandardDeviation = null;

				DateTime createdAtUtc = UIHelper.GetDatetimeFromDataRow(dataRow, "created_at_utc", DateTime.MinValue);
				
				if (primaryControlLimit != null && primaryUpperControlLimit != null)
				{
					// Sigma is derived the same way as for attribute data, (UCL - CL) / 3. For
					// example, CL 4.0 and UCL 4.6 give 0.2.
					primaryStandardDeviation = (primaryUpperControlLimit - primaryControlLimit) / 3.0;
				}
				if (secondaryControlLimit != null && secondaryUpperControlLimit != null)
				{
					secondaryStandardDeviation = (secondaryUpperControlLimit - secondaryControlLimit) / 3.0;
				}

				chartSample = _chartSampleFactory.CreateChartSample(
                    id,
                    createdAt,
                    primaryControlLimit,
                    primaryStandardDeviation,
                    secondaryControlLimit,
                    secondaryStandardDeviation);
				_chartSamples.Add(chartSample);

				double result = UIHelper.GetDoubleFromDataRow(dataRow, "result_value", 0.0);

				chartSample.AddResults(result);
				
				if (_lastCreatedAtUtc < createdAtUtc)
				{
					_lastCreatedAtUtc = createdAtUtc;
				}
			}
		}

		/// <summary>
		/// Processes the variable chart data.
		/// </summary>
		/// <param name="chartInformation">The chart information.</param>
		/// <param name="chartData">The chart data.</param>
		private void ProcessVariableChartData(ChartInformation chartInformation, DataSet chartData)
		{
			// Rows are grouped into samples by consecutive runs of sample_id, so rows for one
			// sample must arrive together. A repeated id after a different one starts a new
			// sample. An id of -1 is also the "no previous sample" marker here.
			int lastId = -1;
			int tmpSampleSize = -1;
			int actualSampleSize = 0;
			IChartSample chartSample = null;

			foreach (DataRow dataRow in chartData.Tables[0].Rows)
			{
				int id = UIHelper.GetIntFromDataRow(dataRow, "sample_id", -1);

				// On each id change, the size of the sample that just ended is compared with the
				// one before it. For example, sizes 5, 5, 4 set _isSampleSizeVariable, and the
				// chart is created with the largest size, 5.
				if (id != lastId)
				{
					if (lastId != -1)
					{
						if (tmpSampleSize != -1 &&
							tmpSampleSize != actualSampleSize)
						{
							_isSampleSizeVariable = true;
						}
						tmpSampleSize = actualSampleSize;
					}

					if (_chartCreationSampleSize < actualSampleSize)
					{
						_chartCreationSampleSize = actualSampleSize;
					}
					actualSampleSize = 0;

					lastId = id;
					DateTime createdAt = UIHelper.GetDatetimeFromDataRow(dataRow, "requested_time", DateTime.MinValue);

					double? primaryControlLimit = null;
					double? primaryUpperControlLimit = null;
					double? primaryStandardDeviation = null;

                    double? secondaryControlLimit = null;
                    double? secondaryUpperControlLimit = null;
					double? secondaryStandardDeviation = null;

					DateTime createdAtUtc = UIHelper.GetDatetimeFromDataRow(dataRow, "created_at_utc", DateTime.MinValue);

					primaryControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "primary_cl", null);
					primaryUpperControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "primary_ucl", null);
                    secondaryControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "secondary_cl", null);
                    secondaryUpperControlLimit = UIHelper.GetDoubleFromDataRow(dataRow, "secondary_ucl", null);

					if (primaryControlLimit != null && primaryUpperControlLimit != null)
					{
						// Limits are read only from the first row of each sample, so later rows
						// with the same id cannot change them. Sigma is (UCL - CL) / 3, so CL 50
						// and UCL 56 give 2.
						primaryStandardDeviation = (primaryUpperControlLimit - primaryControlLimit) / 3.0;
					}
					if (secondaryControlLimit != null && secondaryUpperControlLimit != null)
					{
						secondaryStandardDeviation = (secondaryUpperControlLimit - secondaryControlLimit) / 3.0;
					}

					chartSample = _chartSampleFactory.CreateChartSample(
                        id,
                        createdAt,
                        primaryControlLimit,
                        primaryStandardDeviation,
                        secondaryControlLimit,
                        secondaryStandardDeviation);
					_chartSamples.Add(chartSample);

					if (_lastCreatedAtUtc < createdAtUtc)
					{
						_lastCreatedAtUtc = createdAtUtc;
					}
				}
				// This counts every row of the current sample. The count is only judged when the
				// next id appears, or after the loop for the last sample.
				actualSampleSize++;

				double result = UIHelper.GetDoubleFromDataRow(dataRow, "result_value", 0.0);

				chartSample.AddResults(result);
			}

			// The last sample has no following id change, so its size is checked here. Without
			// this step, a short final sample would go unnoticed.
			if (tmpSampleSize != -1 &&
				tmpSampleSize != actualSampleSize)
			{
				_isSampleSizeVariable = true;
			}

			if (_chartCreationSampleSize < actualSampleSize)
			{
				_chartCreationSampleSize = actualSampleSize;
			}

			// XBarSigma keeps the raw per-sample results because it can run with variable sample
			// sizes. Every other variable chart has each sample padded or normalized to
			// _chartCreationSampleSize.
			if (chartInformation.ChartToPlot != ChartType.XBarSigma)
			{
				foreach (IChartSample tmpChartSample in _chartSamples)
				{
					tmpChartSample.NormalizeResults(_chartCreationSampleSize);
				}
			}
		}

		/// <summary>
		/// Converts the chart type to a QC Chart type.
		/// </summary>
		/// <param name="chartToPlot">The chart type to create.</param>
		/// <returns>The QC Chart enumeration for the chart type.</returns>
		private IxneRelChartType ChartTypeToIxneRelChartType(ChartType chartToPlot)
		{
			IxneRelChartType qcChartType;
			switch (chartToPlot)
			{
				case ChartType.XBarR:
					qcChartType = IxneRelChartType.XBarR;
					break;
				case ChartType.XBarSigma:
					// The variable-size XBarSigma flavour is chosen only after ProcessChartData
					// has set _isSampleSizeVariable.
					if (_isSampleSizeVariable == true)
					{
						qcChartType = IxneRelChartType.XBarSigmaVariable;
					}
					else
					{
						qcChartType = IxneRelChartType.XBarSigma;
					}
					break;
				case ChartType.MARange:
					qcChartType = IxneRelChartType.MARange;
					break;
				case ChartType.MASigma:
					qcChartType = IxneRelChartType.MASigma;
					break;
				case ChartType.PercentDefective:
					qcChartType = IxneRelChartType.PercentDefective;
					break;
				case ChartType.NumberDefective:
					qcChartType = IxneRelChartType.NumberDefective;
					break;
				case ChartType.DefectsPerUnit:
					qcChartType = IxneRelChartType.DefectsPerUnit;
					break;
				case ChartType.NumberOfDefects:
					qcChartType = IxneRelChartType.NumberOfDefects;
					break;
				case ChartType.DefectsPerMillionOpportunities:
					qcChartType = IxneRelChartType.DefectPerMillion;
					break;
				// NOTE the DEFAULT CLAUSE WILL GET HIT IF THE GET CHART QUERY RETURNED AN INVALID DEFAULT CHART.
				case ChartType.Default:
				case ChartType.IxIr:

				// Unrecognised types, including Default, are plotted as IxIr.
				default:

					qcChartType = IxneRelChartType.IxIr;
					break;
			}
			return qcChartType;
		}

		/// <summary>
		/// Enumeration indicating the type of characteristic.
		/// </summary>
		public enum CharacteristicType
		{
			/// <summary>
			/// Variable characteristic type.
			/// </summary>
			Variable = 0,

			/// <summary>
			/// Binary attribute characteristic type.
			/// </summary>
			BinaryAttribute = 1,

			/// <summary>
			/// Counted attribute characteristic type.
			/// </summary>
			CountedAttribute = 2
		}

		/// <summary>
		/// Gets the chart text title.
		/// </summary>
		/// <param name="title">The title of the chart.</param>
		/// <param name="value">The value of the chart.</param>
		/// <returns>The title of the chart.</returns>
		private string GetChartTextTitle(string title, string value)
		{
			string chartTitle = null;
			// A null or empty value gives a null title, so no label prefix is shown.
			if (value != null && value.Length > 0)
			{
				chartTitle = LanguageStrings.Translate(title) + ": ";
			}
			return chartTitle;
		}

		/// <summary>
		/// Gets the name of the chart.
		/// </summary>
		/// <param name="chartToPlot">The chart to plot.</param>
		/// <returns>Name of the chart.</returns>
		private static string GetChartName(ChartType chartToPlot)
		{
			// This is the fallback name for IxIr, Default and any unlisted type.
			string name = "IX+MR<3622>";

			switch(chartToPlot)
			{
				case ChartType.XBarR:
					name = "Xbar+Range<3620>";
					break;
				case ChartType.XBarSigma:
					name = "Xbar+Sigma<3621>";
					break;
				case ChartType.MARange:
					name = "Moving Average+Range<7009>";
					break;
				case ChartType.MASigma:
					name = "Moving Average+Sigma<7010>";
					break;
				case ChartType.PercentDefective:
					name = "Percent Defective<7488>";
					break;
				case ChartType.NumberDefective:
					name = "Number Defective<7489>";
					break;
				case ChartType.DefectsPerUnit:
					name = "Defects Per Unit<7490>";
					break;
				case ChartType.NumberOfDefects:
					name = "Number of Defects<7491>";
					break;
				case ChartType.DefectsPerMillionOpportunities:
					name = "Defects per Million Opportunities<7521>";
					break;
			}
			return name;
		}

		/// <summary>
		/// Sets the chart control limits as long as the values are valid and have changed.
		/// </summary>
		/// <param name="meanValue">The mean value.</param>
		/// <param name="standardDeviationValue">The standard deviation value.</param>
		/// <param name="lastMeanValue">The last mean value used.</param>
		/// <param name="lastStandardDeviationValue">The last standard deviation applied.</param>
		/// <param name="setChartControlLimitsMethod">The method to use to set the chart control limits.</param>
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", 
			Justification="Need the last values passed in and returned back out.")]
		private static void SetChartControlLimits(
			double? meanValue,
			double? standardDeviationValue,
			ref double lastMeanValue,
			ref double lastStandardDeviationValue,
			SetChartControlLimitsMethod setChartControlLimitsMethod)
		{
			if (meanValue.HasValue && standardDeviationValue.HasValue)
			{
				// check for change
				if (meanValue.Value != lastMeanValue ||
					standardDeviationValue.Value != lastStandardDeviationValue)
				{
					setChartControlLimitsMethod(meanValue.Value, standardDeviationValue.Value);
					lastMeanValue = meanValue.Value;
					lastStandardDeviationValue = standardDeviationValue.Value;
				}
			}
		}

		/// <summary>
		/// Represents the method that will handle the request to set the chart control limits.
		/// </summary>
		/// <param name="mean">The chart mean.</param>
		/// <param name="standardDeviation">The standard deviation for the chart.</param>
		private delegate void SetChartControlLimitsMethod(double mean, double standardDeviation);

		/// <summary>
		/// Represents the method that will activate a control rule on a chart.
		/// </summary>
		/// <param name="controlRuleGroup">The control rule group.</param>
		/// <param name="controlRuleId">The control rule id.</param>
		/// <returns>The index of the activated control rule.</returns>
		private delegate int ActivateChartRulesMethod(ControlRuleGroup controlRuleGroup, ControlRuleId controlRuleId);

		/// <summary>
		/// Determines whether the specified characteristic has a valid combination.
		/// </summary>
		/// <returns>Whether the specified characteristic has a valid combination.</returns>
		private bool AreChartCharacteristicMismatched()
		{
			bool chartCharacteristicsMismatched = false;

            // Percent and number defective need binary attributes. The three defect-count charts
            // need counted attributes. Every other chart needs a variable characteristic.
            if (_chartInformation.ChartToPlot == ChartType.PercentDefective || _chartInformation.ChartToPlot == ChartType.NumberDefective)
			{
				if (_chartInformation.CharacteristicType != CharacteristicType.BinaryAttribute)
				{
					chartCharacteristicsMismatched = true;
				}
			}
			else if (_chartInformation.ChartToPlot == ChartType.NumberOfDefects ||
                _chartInformation.ChartToPlot == ChartType.DefectsPerUnit ||
				_chartInformation.ChartToPlot == ChartType.DefectsPerMillionOpportunities)
			{
				if (_chartInformation.CharacteristicType != CharacteristicType.CountedAttribute)
				{
					chartCharacteristicsMismatched = true;
				}
			}
			else if (_chartInformation.CharacteristicType != CharacteristicType.Variable)
			{
				chartCharacteristicsMismatched = true;
			}

			return chartCharacteristicsMismatched;
		}

		/// <summary>
		/// Sets the chart labels.
		/// </summary>
		private void SetChartLabels()
		{
			_control.SetCharacteristicTitle(LanguageStrings.Translate("Characteristic<3586>") + ": ", CharacteristicNameFilter);
			_control.SetItemTitle(GetChartTextTitle("Item<63>", ItemIdFilter), ItemIdFilter);
			_control.SetOperationTitle(GetChartTextTitle("Operation<714>", OperationIdFilter), OperationIdFilter);
			_control.SetEntityTitle(GetChartTextTitle("Entity<710>", EntityNameFilter), EntityNameFilter);
			_control.SetDateTitle(GetDate().ToString(CultureInfo.CurrentCulture));

			_control.SetChartTypeTitle(LanguageStrings.Translate("Chart<3646>") + ": ", LanguageStrings.Translate(GetChartName(_chartInformation.ChartToPlot)));
			_control.SetPrimaryChartLabels(LanguageStrings.Translate("CL<7316>"), LanguageStrings.Translate("LCL<7317>"), LanguageStrings.Translate("UCL<7318>"));
			
			// Attribute charts only have a primary control limit.
			if (_chartInformation.CharacteristicType != CharacteristicType.BinaryAttribute &&
				_chartInformation.CharacteristicType != CharacteristicType.CountedAttribute)
			{
				_control.SetSecondaryChartLabels(LanguageStrings.Translate("CL<7316>"), LanguageStrings.Translate("LCL<7317>"), LanguageStrings.Translate("UCL<7318>"));
			}
		}

		/// <summary>
		/// Creates the chart.
		/// </summary>
		private void CreateChart()
		{
			// The entering-point test is enabled before the chart is created.
			_control.SetControlRuleEnteringPointTest(true);

			if (_chartInformation.CharacteristicType == CharacteristicType.Variable)
			{
				// Variable characteristics use the variable chart builder. Binary and counted
				// attributes use the attribute builder with the normal sample size.
				_control.CreateVariableChart(	
					ChartTypeToIxneRelChartType( _chartInformation.ChartToPlot),
					_chartCreationSampleSize, 
					PointsPerPage);
			}
			else
			{
				_control.CreateAttributeChart(
					ChartTypeToIxneRelChartType( _chartInformation.ChartToPlot),
					_chartCreationSampleSize, 
					PointsPerPage);
			}
		}

		/// <summary>
		/// Applies the control rules.
		/// </summary>
		private void ApplyControlRules()
		{
			bool enableDefaultControlRulesForPrimaryChart = false;
			bool enableDefaultControlRulesForSecondaryChart = false;
			if (_chartInformation.QmSpecificationId.HasValue)
			{
				DataSet controlRulesDataSet = _model.GetControlRules(_chartInformation.QmSpecificationId.Value, _characteristicId.Value);
				
				if (ShowPrimaryChart == true)
				{
					string primaryColumnName = GetPrimaryRuleColumnName();
					// Rules are chosen where the column that fits the chart type equals 1, and
					// they are applied in priority order.
					DataRow[] controlRules = controlRulesDataSet.Tables[0].Select(primaryColumnName + "=1", "priority");
					enableDefaultControlRulesForPrimaryChart = ApplyControlRulesToChart(controlRules, _control.ActivateControlRuleForPrimaryChart);
					_control.SetControlRuleLimitText(_control.Rule0PrimaryUpperIndex, LanguageStrings.Translate("UCL<7318>"));
					_control.SetControlRuleSymbolColor(_control.Rule0PrimaryUpperIndex, System.Windows.Media.Colors.Red);
					_control.SetControlRuleLimitText(_control.Rule0PrimaryLowerIndex, LanguageStrings.Translate("LCL<7317>"));
					_control.SetControlRuleSymbolColor(_control.Rule0PrimaryLowerIndex, System.Windows.Media.Colors.Red);
				}
				if (_chartInformation.CharacteristicType == CharacteristicType.Variable &&
					ShowSecondaryChart == true)
				{
					string secondaryColumnName = GetSecondaryRuleColumnName();
					DataRow[] controlRules = controlRulesDataSet.Tables[0].Select(secondaryColumnName + "=1", "priority");
					// The secondary chart keeps its own flag, separate from the primary one.
					enableDefaultControlRulesForSecondaryChart = ApplyControlRulesToChart(controlRules, _control.ActivateControlRuleForSecondaryChart);
					_control.SetControlRuleLimitText(_control.Rule0SecondaryUpperIndex, LanguageStrings.Translate("UCL<7318>"));
					_control.SetControlRuleSymbolColor(_control.Rule0SecondaryUpperIndex, System.Windows.Media.Colors.Red);
					_control.SetControlRuleLimitText(_control.Rule0SecondaryLowerIndex, LanguageStrings.Translate("LCL<7317>"));
					_control.SetControlRuleSymbolColor(_control.Rule0SecondaryLowerIndex, System.Windows.Media.Colors.Red);
				}
			}

			if (ShowPrimaryChart == true)
			{
				// The default rules are disabled unless a specification supplied rule 0 itself.
				if (enableDefaultControlRulesForPrimaryChart == false ||
					_chartInformation.QmSpecificationId.HasValue == false)
				{
					_control.DisableDefaultControlRulesForPrimaryChart();
				}
			}
			if (_chartInformation.CharacteristicType == CharacteristicType.Variable && 
				ShowSecondaryChart == true)
			{
				if (enableDefaultControlRulesForSecondaryChart == false ||
					_chartInformation.QmSpecificationId.HasValue == false)
				{
					// The enableDefaultControlRulesForSecondaryChart flag gets set by the rules above.
					// This prevents the default rules from flying in if there are user defined rules that get applied.
					_control.DisableDefaultControlRulesForSecondaryChart();
				}
			}
		}

		/// <summary>
		/// Applies the control rules to a chart.
		/// </summary>
		/// <param name="controlRules">The control rules.</param>
		/// <param name="activateChartRulesMethod">The method to invoke to activate the control rules.</param>
		/// <returns>If the default rule 0 was invoked.</returns>
		private bool ApplyControlRulesToChart(DataRow[] controlRules, ActivateChartRulesMethod activateChartRulesMethod)
		{
			bool enableDefaultControlRulesForChart = false;
			foreach (DataRow dataRow in controlRules)
			{
				int ruleIdentifier = UIHelper.GetIntFromDataRow(dataRow, "rule_id", -1);

				ControlRuleGroup controlRuleGroup;
				ControlRuleId upperControlRuleId;
                ControlRuleId? lowerControlRuleId;
				string upperLimitText;
				string lowerLimitText;
				GetControlRuleGroupAndId(
					ruleIdentifier,
					out controlRuleGroup,
					out upperControlRuleId,
					out lowerControlRuleId,
					out upperLimitText,
					out lowerLimitText);

				// With XBarSigma and variable sizes, no rules are activated, so the flag stays
				// false and the default rules are later disabled.
				if (_chartInformation.ChartToPlot == ChartType.XBarSigma &&
					_isSampleSizeVariable == true)
				{
					// We will not make any changes to the default control rules since we are going to disable them.
				}
				else
				{
					if(ruleIdentifier == _Rule0Id)
					{
						enableDefaultControlRulesForChart = true;
					}

					int uppderSymbolRuleIndex = activateChartRulesMethod(
						controlRuleGroup, 
						upperControlRuleId);
					if (upperLimitText != null)
					{
						_control.SetControlRuleLimitText(uppderSymbolRuleIndex, upperLimitText);
					}
					_control.SetControlRuleSymbolColor(uppderSymbolRuleIndex, System.Windows.Media.Colors.Red);

                    if (lowerControlRuleId != null)
					{
                        int lowerSymbolRuleIndex = activateChartRulesMethod(
							controlRuleGroup,
                            lowerControlRuleId.Value);
						if (lowerLimitText != null)
						{
							_control.SetControlRuleLimitText(lowerSymbolRuleIndex, lowerLimitText);
						}
						_control.SetControlRuleSymbolColor(lowerSymbolRuleIndex, System.Windows.Media.Colors.Red);
					}
					else
					{
						// Rules without a separate lower id place their lower marker at the index
						// after the upper one. The lower text is set there, and the colour is set
						// too except for rule 11.
						if (lowerLimitText != null)
						{
							_control.SetControlRuleLimitText(uppderSymbolRuleIndex + 1, lowerLimitText);
						}
						
						if (ruleIdentifier != _Rule11Id)
						{
							// Rule 11 doesn't have a symbol for the lower control limit.
							_control.SetControlRuleSymbolColor(uppderSymbolRuleIndex + 1, System.Windows.Media.Colors.Red);
						}
					}
				}
			}

			return enableDefaultControlRulesForChart;
		}

		/// <summary>
		/// Gets the name of the primary rule column.
		/// </summary>
		/// <returns>Name of the primary rule column.</returns>
		private string GetPrimaryRuleColumnName()
		{
			string primaryColumnName = null;
			if (_chartInformation.ChartToPlot == ChartType.IxIr)
			{
				primaryColumnName = "use_for_ix";
			}
			else if (_chartInformation.ChartToPlot == ChartType.XBarR ||
					 _chartInformation.ChartToPlot == ChartType.XBarSigma)
			{
				primaryColumnName = "use_for_xbar";
			}
			else if (_chartInformation.ChartToPlot == ChartType.MARange ||
					 _chartInformation.ChartToPlot == ChartType.MASigma)
			{
				primaryColumnName = "use_for_ma";
			}
			else
			{
				primaryColumnName = "use_for_attr";
			}
			return primaryColumnName;
		}

		/// <summary>
		/// Gets the name of the secondary rule column.
		/// </summary>
		/// <returns>Name of the secondary rule column.</returns>
		private string GetSecondaryRuleColumnName()
		{
			string secondaryColumnName = null;
			if (_chartInformation.ChartToPlot == ChartType.IxIr ||
				_chartInformation.ChartToPlot == ChartType.XBarR)
			{
				secondaryColumnName = "use_for_range";
			}
			else if (_chartInformation.ChartToPlot == ChartType.MARange)
			{
                secondaryColumnName = "use_for_mr";
			}
			else if (_chartInformation.ChartToPlot == ChartType.XBarSigma ||
					 _chartInformation.ChartToPlot == ChartType.MASigma)
			{
				secondaryColumnName = "use_for_sigma";
			}
			return secondaryColumnName;
		}

		/// <summary>
		/// Gets the control rule group and identifier.
		/// </summary>
		/// <param name="ruleId">The rule id from SPC_QM_SPC_RULE.</param>
		/// <param name="controlRuleGroup">The returned control rule group.</param>
		/// <param name="upperControlRuleId">The returned upper control rule id.</param>
        /// <param name="lowerControlRuleId">The returned lower control rule id.</param>
		/// <param name="upperLimitText">The returned upper limit text.</param>
		/// <param name="lowerLimitText">The returned lower limit text.</param>
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference",
			Justification="The pattern of when to pass the identifiers by ref is causing the compiler problems.")]
		[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods",
			Justification="The pattern of when to pass the identifiers by ref is causing the compiler problems.")]
		private void GetControlRuleGroupAndId(
			int ruleId,
			out ControlRuleGroup controlRuleGroup,
			out ControlRuleId upperControlRuleId,
			out ControlRuleId? lowerControlRuleId,
			out string upperLimitText,
			out string lowerLimitText)
		{
			// This maps a stored rule id to the chart control's group and ids. Unknown ids fall
			// through to the default mapping. Rules 7 and 11 have no lower id.
			switch (ruleId)
			{
				case 0:
					controlRuleGroup = ControlRuleGroup.ControlRule0;
					upperControlRuleId = ControlRuleId.UpperControlRule0;
					lowerControlRuleId = ControlRuleId.LowerControlRule0;
					upperLimitText = null;
					lowerLimitText = null;
					break;
				case 1:
					controlRuleGroup = ControlRuleGroup.ControlRule0;
					upperControlRuleId = ControlRuleId.UpperControlRule1;
					lowerControlRuleId = ControlRuleId.LowerControlRule1;
					upperLimitText = LanguageStrings.Translate("UWL<7547>");
					lowerLimitText = LanguageStrings.Translate("LWL<7546>");
					break;
				case 2:
					controlRuleGroup = ControlRuleGroup.ControlRule2;
					upperControlRuleId = ControlRuleId.UpperControlRule2;
					lowerControlRuleId = ControlRuleId.LowerControlRule2;
					upperLimitText = LanguageStrings.Translate("UWL<7547>");
					lowerLimitText = LanguageStrings.Translate("LWL<7546>");
					break;
				case 3:
					controlRuleGroup = ControlRuleGroup.ControlRule2;
					upperControlRuleId = ControlRuleId.UpperControlRule3;
					lowerControlRuleId = ControlRuleId.LowerControlRule3;
					upperLimitText = LanguageStrings.Translate("UWL<7547>");
					lowerLimitText = LanguageStrings.Translate("LWL<7546>");
					break;
				case 4:
					controlRuleGroup = ControlRuleGroup.ControlRule2;
					upperControlRuleId = ControlRuleId.UpperControlRule4;
					lowerControlRuleId = ControlRuleId.LowerControlRule4;
					upperLimitText = LanguageStrings.Translate("+1 sigma<7545>");
					lowerLimitText = LanguageStrings.Translate("-1 sigma<7544>");
					break;
				case 5:
					controlRuleGroup = ControlRuleGroup.ControlRule5;
					upperControlRuleId = ControlRuleId.UpperControlRule1;
					lowerControlRuleId = ControlRuleId.LowerControlRule1;
					upperLimitText = null;
					lowerLimitText = null;
					break;
				case 6:
					controlRuleGroup = ControlRuleGroup.ControlRule0;
					upperControlRuleId = ControlRuleId.UpperControlRule3;
					lowerControlRuleId = ControlRuleId.LowerControlRule3;
					upperLimitText = null;
					lowerLimitText = null;
					break;
				case 7:
					controlRuleGroup = ControlRuleGroup.ControlRule7;
					upperControlRuleId = ControlRuleId.ControlRule7;
					lowerControlRuleId = null;
					upperLimitText = LanguageStrings.Translate("+1 sigma<7545>");
					lowerLimitText = LanguageStrings.Translate("-1 sigma<7544>");
					break;
				case 8:
					controlRuleGroup = ControlRuleGroup.ControlRule7;
					upperControlRuleId = ControlRuleId.UpperControlRule3;
					lowerControlRuleId = ControlRuleId.LowerControlRule3;
					upperLimitText = null;
					lowerLimitText = null;
					break;
				case 9:
					controlRuleGroup = ControlRuleGroup.ControlRule2;
					upperControlRuleId = ControlRuleId.UpperControlRule9;
					lowerControlRuleId = ControlRuleId.LowerControlRule9;
					upperLimitText = null;
					lowerLimitText = null;
                    break;
                case 10:
                    controlRuleGroup = ControlRuleGroup.ControlRule2;
                    upperControlRuleId = ControlRuleId.UpperControlRule10;
                    lowerControlRuleId = ControlRuleId.LowerControlRule10;
                    upperLimitText = null;
                    lowerLimitText = null;
					break;
				case _Rule11Id:
					controlRuleGroup = ControlRuleGroup.ControlRule7;
					upperControlRuleId = ControlRuleId.LowerControlRule4;
					lowerControlRuleId = null;
					upperLimitText = null;
					lowerLimitText = null;
					break;
				default:
					controlRuleGroup = ControlRuleGroup.ControlRule5;
					upperControlRuleId = ControlRuleId.UpperControlRule2;
					lowerControlRuleId = ControlRuleId.LowerControlRule2;
					upperLimitText = null;
					lowerLimitText = null;
					break;
			}
		}

        /// <summary>
		/// Sets up the chart display.
		/// </summary>
		private void SetupChartDisplay()
		{
			_control.SetShowPrimaryChart(ShowPrimaryChart);
			if (_chartInformation.CharacteristicType != CharacteristicType.BinaryAttribute &&
				_chartInformation.CharacteristicType != CharacteristicType.CountedAttribute)
			{
				_control.SetShowSecondaryChart(ShowSecondaryChart);
			}
			_control.SetShowPrimaryHistogram(ShowPrimaryHistogram);
			if (_chartInformation.CharacteristicType != CharacteristicType.BinaryAttribute &&
				_chartInformation.CharacteristicType != CharacteristicType.CountedAttribute)
			{
				_control.SetShowSecondaryHistogram(ShowSecondaryHistogram);
			}
			_control.SetPlotPrimaryMeasurementValues(PlotPrimaryMeasurementValues);
		}

		/// <summary>
		/// Sets the number of defect opportunities.
		/// </summary>
		private void SetNumberOfDefectOpportunities()
		{
			// Only the defects-per-million chart uses the opportunity count.
			if (_chartInformation.ChartToPlot == ChartType.DefectsPerMillionOpportunities)
			{
				_control.SetNumberofDefectOpportunites(_chartInformation.NumberOfDefectOpportunities);
			}
		}

		/// <summary>
		/// Adds the points to the chart in the order oldest to most recent.
		/// </summary>
		private void AddPointsToChart()
		{
			int index = 0;
			// MinValue acts as a "never set" sentinel, so the first real mean and sigma always
			// differ from it and are always applied.
			double lastPrimaryMean = double.MinValue;
			double lastPrimaryStandardDeviation = double.MinValue;
			double lastSecondaryMean = double.MinValue;
			double lastSecondaryStandardDeviation = double.MinValue;
			bool calculatedLimits = false;
			bool usingTrailingLimits = false;

			// With XBarSigma and variable sample sizes, the per-sample limits are not used. The
			// limits are either computed once from the standard values or left to the chart as
			// trailing limits.
			if (_chartInformation.ChartToPlot == ChartType.XBarSigma &&
				_isSampleSizeVariable == true)
			{
				// For this chart, the control limit source is computed.
				// The control limits should have been pulled from the appropriate
				// standard mean and standard deviation when the sample was collected.
				if (_chartInformation.ControlLimitSource == ControlLimitSource.Compute)
				{
					double primaryMean;
					double primarySigma;
					double secondaryMean;
					double secondarySigma;

					CalculateStandardMeanAndStandardDeviation(out primaryMean, out primarySigma, out secondaryMean, out secondarySigma);

					SetChartControlLimits(
						primaryMean,
						primarySigma,
						ref lastPrimaryMean,
						ref lastPrimaryStandardDeviation,
						_control.SetPrimaryControlLimits);
					
					SetChartControlLimits(
						secondaryMean,
						secondarySigma,
						ref lastSecondaryMean,
						ref lastSecondaryStandardDeviation,
						_control.SetSecondaryControlLimits);
						
					calculatedLimits = true;
				}
				else if (_chartInformation.ControlLimitSource == ControlLimitSource.Automatic)
				{
					usingTrailingLimits = true;
				}
            }
			
			foreach (IChartSample chartSample in _chartSamples)
			{
				// Determine if we should be using trailing limits.
				if (usingTrailingLimits == false && 
					calculatedLimits == false) 
				{
					if (chartSample.PrimaryMean.HasValue == false ||
						chartSample.PrimaryStandardDeviation.HasValue == false)
					{
						usingTrailingLimits = true;
					}
					else if (_chartInformation.CharacteristicType == CharacteristicType.Variable &&
						(chartSample.SecondaryMean.HasValue == false ||
						chartSample.SecondaryStandardDeviation.HasValue == false))
					{
						usingTrailingLimits = true;
					}
					else
					{
						SetChartControlLimits(
							chartSample.PrimaryMean,
							chartSample.PrimaryStandardDeviation,
							ref lastPrimaryMean,
							ref lastPrimaryStandardDeviation,
							_control.SetPrimaryControlLimits);
					}
                    if (_chartInformation.CharacteristicType == CharacteristicType.Variable)
                    {
						SetChartControlLimits(
							chartSample.SecondaryMean,
							chartSample.SecondaryStandardDeviation,
							ref lastSecondaryMean,
							ref lastSecondaryStandardDeviation,
							_control.SetSecondaryControlLimits);
                    }
				}

				if (_chartInformation.CharacteristicType == CharacteristicType.BinaryAttribute ||
					_chartInformation.CharacteristicType == CharacteristicType.CountedAttribute ||
					(_chartInformation.ChartToPlot == ChartType.XBarSigma && _isSampleSizeVariable == true))
				{
					// The sample size is pushed to the control only when it differs from the
					// characteristic's normal size, and only for charts that accept varying sizes.
					if (chartSample.SampleSize != _chartInformation.NormalSampleSize)
					{
						// Use actual sample size for attribute charts that have a variable sample size.
						_control.SetSampleSize(chartSample.SampleSize);
					}
				}
				
				_control.AddChartSample(index, chartSample.TimeStamp, chartSample.Results);
				index++;
			}

			// This must run after every sample is added, because the control derives trailing
			// limits from the plotted data.
			if (usingTrailingLimits == true)
			{
				// Have the control chart calculate its own limits if we are using trailing limits.
				_control.CalculateControlLimits();
			}
		}

		/// <summary>
		/// Calculates the standard mean and standard sigma.
		/// </summary>
		/// <param name="calculatedPrimaryMean">The calculated primary mean.</param>
		/// <param name="calculatedPrimarySigma">The calculated primary sigma.</param>
		/// <param name="calculatedSecondaryMean">The calculated secondary mean.</param>
		/// <param name="calculatedSecondarySigma">The calculated secondary sigma.</param>
		private void CalculateStandardMeanAndStandardDeviation(
			out double calculatedPrimaryMean, 
			out double calculatedPrimarySigma,
			out double calculatedSecondaryMean,
			out double calculatedSecondarySigma)
		{
			// The c_4 factor depends on the sample size and is read from the first row of the
			// returned table, with a default of 1.0 when the value is null. Both StandardMean and
			// StandardDeviation must have values, or .Value throws.
			DataSet chartDataDataSet = _model.GetFactorValues(_chartCreationSampleSize);
			double c4 = UIHelper.GetDoubleFromDataRow(chartDataDataSet.Tables[0].Rows[0], "c_4", 1.0);

			calculatedPrimaryMean = _chartInformation.StandardMean.Value;
			// The primary sigma is the sigma of a subgroup mean, sd / sqrt(n). For example, sd 2
			// with n 4 gives 1.
			calculatedPrimarySigma = _chartInformation.StandardDeviation.Value / Math.Sqrt(_chartCreationSampleSize);
			// The secondary chart plots sample sigma: its centre is sd * c4 and its spread is sd *
			// sqrt(1 - c4²). With c4 at the default 1.0, the spread becomes 0.
			calculatedSecondaryMean = _chartInformation.StandardDeviation.Value * c4;
			calculatedSecondarySigma = _chartInformation.StandardDeviation.Value * Math.Sqrt(1.0 - (c4 * c4));
		}

        /// <summary>
        /// Setup data polling. 
        /// </summary>
		private void SetupPolling()
		{
			// When no site, entity or category name is set, the id-based overloads are used;
			// otherwise the name-based ones are. GetChartType and GetChartData make the same
			// choice, so all three must stay consistent. On the id path, _characteristicId must
			// have a value.
			if (SiteNameFilter == null && EntityNameFilter == null && ItemCategoryNameFilter == null)
			{
				_model.StartChartDataPolling(	
                    _characteristicId.Value,
					EntityIdFilter,
					ItemIdFilter,
					ItemCategoryIdFilter,
					WorkOrderIdFilter,
					OperationIdFilter,
					ProcessIdFilter,
					SegmentRequirementIdFilter,
					SegmentResponseIdFilter,
                    Spare1Filter,
                    Spare2Filter,
                    Spare3Filter,
                    Spare4Filter,
					StartTimeFilter,
					EndTimeFilter,
					NumberOfPointsFilter,
					(int)_chartInformation.ChartToPlot,
					_lastCreatedAtUtc,
					RefreshRate * _MillisecondsPerMinute);
			}
			else
			{
				_model.StartChartDataPolling(	
					CharacteristicNameFilter,
                    SiteNameFilter,
					EntityNameFilter,
					ItemIdFilter,
					ItemCategoryNameFilter,
					WorkOrderIdFilter,
					OperationIdFilter,
					ProcessIdFilter,
					SegmentRequirementIdFilter,
					SegmentResponseIdFilter,
                    Spare1Filter,
                    Spare2Filter,
                    Spare3Filter,
                    Spare4Filter,
					StartTimeFilter,
					EndTimeFilter,
					NumberOfPointsFilter,
					(int)_chartInformation.ChartToPlot,
					_lastCreatedAtUtc,
					RefreshRate * _MillisecondsPerMinute);
			}
		}

        /// <summary>
        /// Occurs when it is time to check if the table has been updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments containing the chart update data..</param>
		private void OnChartUpdateCheck(object sender, SpcChartUpdateEventArgs e)
		{
			// An empty or null result means nothing new arrived, and the chart is left as it is.
			if (e.Data != null && e.Data.Tables[0].Rows.Count > 0)
			{
				// Poll results can arrive off the UI thread, so the update is queued to the
				// control's thread with BeginInvoke rather than touching the chart directly.
				if (_control.InvokeRequired)
				{
					HandleChartUpdateMethod handleChartUpdateMethod = HandleChartUpdate;
					_control.BeginInvoke(handleChartUpdateMethod, new object[] { e.Data });
				}
				else
				{
					HandleChartUpdate(e.Data);
				}
			}
		}

		/// <summary>
		/// Represents the method that will handle the chart update event on the control.
		/// </summary>
		/// <param name="data">The data.</param>
		private delegate void HandleChartUpdateMethod(DataSet data);

		/// <summary>
		/// Handles the chart update on the control.
		/// </summary>
		/// <param name="data">The data.</param>
		private void HandleChartUpdate(DataSet data)
		{
			try
			{
				// The trailing check is made against the sample count before the replot. For
				// example, scroll 2, 18 points per page and 20 samples count as trailing. If the
				// replot brings 25 samples, the scroll moves to 7 so the newest points stay in
				// view.
				double scrollPosition = _control.GetScrollPosition();
				bool isFullyTrailing = scrollPosition + PointsPerPage == _chartSamples.Count;

				PlotChart(data);

				if (isFullyTrailing)
				{
					scrollPosition = _chartSamples.Count - PointsPerPage;
				}
				
				_control.SetScrollPosition(scrollPosition);
				_control.RebuildChart();
			}
			catch (Exception ex)
			{
				DisplayErrorMessage(ex.Message);
			}
			// This runs even when the replot fails, so polling resumes from the newest creation
			// time already seen.
			_model.UpdateChartDataPolling(_lastCreatedAtUtc);
		}

		/// <summary>
		/// Displays the error message.
		/// </summary>
		/// <param name="errorMessage">The error message.</param>
		protected virtual void DisplayErrorMessage(string errorMessage)
		{
            // The message box uses the current language before it is shown.
            TranslatableMessageBox.SetLanguage(this.LanguageStrings);
			TranslatableMessageBox.Show(errorMessage);
		}

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <returns>The date.</returns>
        /// <remarks>Method created so it can be replaced for testing.</remarks>
		protected virtual DateTime GetDate()
		{
			// Local time is used for the date title.
			return DateTime.Now;
		}

		/// <summary>
		/// Default Language Strings returns the non-translatable portion of the input string.
		/// </summary>
		private class DefaultLanguageStrings : ILanguageStrings
		{
			/// <summary>
			/// Implements the translate method for the ILanguageStrings.
			/// </summary>
			/// <param name="defaultString">The string to get the translation for.</param>
			/// <returns>The translated string.</returns>
			[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string",
				Justification="Name of method defined by the interface.")]
			public string Translate(string defaultString)
			{
				// Everything from the last '<' onward is dropped, so "Mean<7498>" becomes "Mean".
				// A '<' at index 0 is not treated as a marker (textEnd must be greater than 0), so
				// such a string comes back whole. A null input throws here.
				int textEnd = defaultString.LastIndexOf('<');
				string newString;
				if (textEnd > 0)
				{
					newString = defaultString.Substring(0, textEnd);
				}
				else
				{
					newString = defaultString;
				}
				return newString;
			}
		}

		/// <summary>
		/// Defines the parameters that control the chart mechanics.
		/// </summary>
		protected class ChartInformation
		{
			/// <summary>
			/// Gets or sets the characteristic type.
			/// </summary>
			/// <value>The characteristic type.</value>
			public CharacteristicType CharacteristicType { get; private set; }

			/// <summary>
			/// Gets or sets the type of the chart to plot.
			/// </summary>
			/// <value>The type of the chart to plot.</value>
			public ChartType ChartToPlot { get; private set; }

			/// <summary>
			/// Gets or sets the control limit source.
			/// </summary>
			/// <value>The control limit source.</value>
			public ControlLimitSource ControlLimitSource { get; private set; }

			/// <summary>
			/// Gets or sets the samples for control limit.
			/// </summary>
			/// <value>The samples for control limit.</value>
			public int? SamplesForControlLimit { get; private set; }

			/// <summary>
			/// Gets or sets the standard mean.
			/// </summary>
			/// <value>The standard mean.</value>
			public double? StandardMean { get; private set; }

			/// <summary>
			/// Gets or sets the standard deviation.
			/// </summary>
			/// <value>The standard deviation.</value>
			public double? StandardDeviation { get; private set; }

			/// <summary>
			/// Gets or sets the size of the normal sample.
			/// </summary>
			/// <value>The size of the normal sample.</value>
			public int NormalSampleSize { get; private set; }

			/// <summary>
			/// Gets or sets the number of defect opportunities.
			/// </summary>
			/// <value>The number of defect opportunities.</value>
			public int NumberOfDefectOpportunities { get; private set; }

			/// <summary>
			/// Gets or sets the QM specification identifier.
			/// </summary>
			/// <value>The QM specification identifier.</value>
			public int? QmSpecificationId { get; private set; }

			/// <summary>
			/// Gets or sets the moving average span.
			/// </summary>
			/// <value>The moving average span.</value>
			public int MovingAverageSpan { get; private set; }

			/// <summary>
			/// Initializes a new instance of the ChartInformation class.
			/// </summary>
			/// <param name="characteristicType">Type of the characteristic.</param>
			/// <param name="chartToPlot">The type of the chart to plot.</param>
			/// <param name="centerLineSource">The center line source.</param>
			/// <param name="samplesForControlLimits">The number of samples for control limits.</param>
			/// <param name="standardMean">The standard mean.</param>
			/// <param name="standardDeviation">The standard deviation.</param>
			/// <param name="normalSampleSize">Normal size of the sample.</param>
			/// <param name="numberOfDefectOpportunities">The number of defect opportunities.</param>
			/// <param name="qmSpecificationId">The QM specification id.</param>
			/// <param name="movingAverageSpan">The moving average span.</param>
			[SuppressMessage(
				"Microsoft.Design",
				"CA1026:DefaultParametersShouldNotBeUsed",
				Justification="Options used to stream line ConvertFromDataRow function.")]
			public ChartInformation(
				int characteristicType,
				int chartToPlot,
				int centerLineSource,
				int? samplesForControlLimits,
				double? standardMean,
				double? standardDeviation,
				int normalSampleSize,
				int numberOfDefectOpportunities,
				int? qmSpecificationId,
				int movingAverageSpan)
			{
				// The integer values are cast without range checks, so an unknown code from the
				// data source becomes an unnamed enum value.
				this.CharacteristicType= (CharacteristicType) characteristicType;
				this.ChartToPlot = (ChartType)chartToPlot;
				this.ControlLimitSource = (ControlLimitSource) centerLineSource;
				this.SamplesForControlLimit = samplesForControlLimits;
				this.StandardMean = standardMean;
				this.StandardDeviation = standardDeviation;
				this.NormalSampleSize = normalSampleSize;
				this.NumberOfDefectOpportunities = numberOfDefectOpportunities;
				this.QmSpecificationId = qmSpecificationId;
				this.MovingAverageSpan = movingAverageSpan;
			}
		}
	}
}
