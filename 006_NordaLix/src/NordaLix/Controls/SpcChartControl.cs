/*
 * A Windows Forms user control that hosts a WPF SPC chart in an ElementHost, with a title label
 * above it and an error label over it. Its public properties and its three public methods forward
 * to a view model that the public constructor builds with this control, a model and a sample
 * factory. The view model then calls back through the internal virtual members to create, label,
 * fill, scale and rebuild the chart, or to show an error instead. Most callbacks dereference
 * _spcControl, so CreateVariableChart or CreateAttributeChart must run before them and again after
 * ClearChart; IsSpcChartActive reports whether a chart exists. When the window handle is
 * destroyed, the view model is shut down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Fact.Common;
using com.ixnerel.chart2dwpf;
using com.ixnerel.spcchartwpf;
using NordaLix.Controls.SpcChart.Model;
using NordaLix.Controls.SpcChart.ViewModel;

namespace NordaLix.Controls
{
	public class SpcChartControl : UserControl
	{
		#region Member Variables
		/// <summary>
		/// Receives every property get and set and every public method call; it is assigned only in
		/// the public constructor.
		/// </summary>
		private SpcChartViewModel _viewModel;

		/// <summary>
		/// The current chart. It is null until CreateVariableChart or CreateAttributeChart runs and
		/// after ClearChart; every Set, Add, Scale and Rebuild callback dereferences it.
		/// </summary>
		private SPCChartBase _spcControl;

		// Rule 0 Primary Chart
		internal readonly int Rule0PrimaryUpperIndex = 2;
		/// <summary>
		/// These values match the record indices that SetPrimaryChartLabels writes: 1 is the lower
		/// limit and 2 is the upper limit, with 0 as the center line.
		/// </summary>
		internal readonly int Rule0PrimaryLowerIndex = 1;

		// Rule 0 Secondary Chart
		internal readonly int Rule0SecondaryUpperIndex = 5;
		/// <summary>
		/// These values match SetSecondaryChartLabels: 3 is the center line, 4 is the lower limit
		/// and 5 is the upper limit, continuing after the primary chart's three records.
		/// </summary>
		internal readonly int Rule0SecondaryLowerIndex = 4;
		#endregion

		public SpcChartControl()
		{
			// The view model is constructed before InitializeComponent, so the labels and the
			// chart host do not exist yet while its constructor runs with this control.
			_viewModel = new SpcChartViewModel(this, new SpcChartModel(), new ChartSampleFactory());

			InitializeComponent();

			// Ties the view model's lifetime to the window handle, not to Dispose; see
			// SpcChartControl_HandleDestroyed.
			HandleDestroyed += SpcChartControl_HandleDestroyed;
		}

		/// <summary>
		/// Builds neither the view model nor the child controls, so the forwarding properties and
		/// the non-overridden callbacks have nothing to work on in an instance made this way.
		/// </summary>
		internal SpcChartControl(bool isTesting)
		{
		}

        #region Public Properties

		/// <summary>
		/// Every property in this region only reads or writes the view model property of the same
		/// name, so any validation, defaults or chart refresh on change come from there.
		/// Browsable(true) with a Category shows the property in the designer grid, and
		/// DefaultValue stops the designer from serializing a matching value.
		/// </summary>
		[DefaultValue(null)]
		[Category("Quality Management")]
		[Description("Sets the name of the characteristic to be charted")]
		[Browsable(true)]
		public string CharacteristicNameFilter
		{
			get { return _viewModel.CharacteristicNameFilter;}
			set { _viewModel.CharacteristicNameFilter = value; }
		}

		[Browsable(true)]
		[DefaultValue(null)]
		[Category("Quality Management")]
		[Description("Sets the title for the chart.")]
		public string ChartTitle
		{
			get { return _viewModel.ChartTitle; }
			set { _viewModel.ChartTitle = value; }
		}

		[Description("Sets the type of chart to display.")]
		[Category("Quality Management")]
		[DefaultValue(ChartType.Default)]
		[Browsable(true)]
		public ChartType ChartType
		{
			get { return _viewModel.ChartType; }
			set { _viewModel.ChartType = value; }
		}

		[Description("Indicates whether or not the primary chart is displayed.")]
		[Browsable(true)]
		[Category("Quality Management")]
		[DefaultValue(true)]
		public bool ShowPrimaryChart
		{
			get { return _viewModel.ShowPrimaryChart; }
			set { _viewModel.ShowPrimaryChart = value; }
		}

		[Category("Quality Management")]
		[Description("Indicates whether or not the secondary chart is displayed.  Will be ignored if the chart only has a primary chart and does not show a secondary chart.")]
		[DefaultValue(true)]
		[Browsable(true)]
		public bool ShowSecondaryChart
		{
			get { return _viewModel.ShowSecondaryChart; }
			set { _viewModel.ShowSecondaryChart = value; }
		}

		[Description("Indicates whether or not a histogram will be shown for the primary chart.")]
		[DefaultValue(false)]
		[Browsable(true)]
		[Category("Quality Management")]
		public bool ShowPrimaryHistogram
		{
			get { return _viewModel.ShowPrimaryHistogram; }
			set { _viewModel.ShowPrimaryHistogram = value; }
		}

		[Description("Indicates whether or not a histogram will be shown for the secondary chart.  Will be ignored if the chart only has a primary chart and does not show a secondary chart.")]
		[Category("Quality Management")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool ShowSecondaryHistogram
		{
			get { return _viewModel.ShowSecondaryHistogram; }
			set { _viewModel.ShowSecondaryHistogram = value; }
		}

		[Description("Sets the number of points displayed at a time on a chart.")]
		[DefaultValue(18)]
		[Browsable(true)]
		[Category("Quality Management")]
		public int PointsPerPage
		{
			get { return _viewModel.PointsPerPage; }
			set { _viewModel.PointsPerPage = value; }
		}

		[Browsable(true)]
		[Category("Quality Management")]
		[DefaultValue(18)]
		[Description("Indicates whether or not measurement values will be plotted on the primary chart.")]
		public bool PlotPrimaryMeasurementValues
		{
			get { return _viewModel.PlotPrimaryMeasurementValues; }
			set { _viewModel.PlotPrimaryMeasurementValues = value; }
		}

		[DefaultValue(5)]
		[Description("Sets the rate (in minutes) at which the datebase will be polled for changes to the chart data.")]
		[Browsable(true)]
		[Category("Quality Management")]
		public int RefreshRate
		{
			get { return _viewModel.RefreshRate; }
			set { _viewModel.RefreshRate = value; }
		}

		/// <summary>
		/// This property and the filter properties below are hidden from the designer grid, so they
		/// can only be set in code at run time.
		/// </summary>
		[Browsable(false)]
		public String SiteNameFilter
		{
			get { return _viewModel.SiteNameFilter; }
			set { _viewModel.SiteNameFilter = value; }
		}

		[Browsable(false)]
		public String EntityNameFilter
		{
			get { return _viewModel.EntityNameFilter; }
			set { _viewModel.EntityNameFilter = value; }
		}

		[Browsable(false)]
		public int? EntityIdFilter
		{
			get { return _viewModel.EntityIdFilter; }
			set { _viewModel.EntityIdFilter = value; }
		}

		[Browsable(false)]
		public String ItemIdFilter
		{
			get { return _viewModel.ItemIdFilter; }
			set { _viewModel.ItemIdFilter = value; }
		}

		[Browsable(false)]
		public int? ItemCategoryIdFilter
		{
			get { return _viewModel.ItemCategoryIdFilter; }
			set { _viewModel.ItemCategoryIdFilter = value; }
			
		}

		[Browsable(false)]
		public string ItemCategoryNameFilter
		{
			get { return _viewModel.ItemCategoryNameFilter; }
			set { _viewModel.ItemCategoryNameFilter = value; }

		}

		[Browsable(false)]
		public String WorkOrderIdFilter
		{
			get { return _viewModel.WorkOrderIdFilter;}
			set { _viewModel.WorkOrderIdFilter = value;}
		}

		[Browsable(false)]
		public String OperationIdFilter
		{
			get { return _viewModel.OperationIdFilter; }
			set { _viewModel.OperationIdFilter = value; }
		}

		[Browsable(false)]
		public String ProcessIdFilter
		{
			get { return _viewModel.ProcessIdFilter; }
			set { _viewModel.ProcessIdFilter = value; }
		}

		[Browsable(false)]
		public String SegmentRequirementIdFilter
		{
			get { return _viewModel.SegmentRequirementIdFilter; }
			set { _viewModel.SegmentRequirementIdFilter = value; }
		}

		[Browsable(false)]
		public String SegmentResponseIdFilter
		{
			get { return _viewModel.SegmentResponseIdFilter; }
			set { _viewModel.SegmentResponseIdFilter = value; }
		}

		[Browsable(false)]
		public String Spare1Filter
		{
			get { return _viewModel.Spare1Filter; }
			set { _viewModel.Spare1Filter = value; }
		}

		[Browsable(false)]
		public String Spare2Filter
		{
			get { return _viewModel.Spare2Filter; }
			set { _viewModel.Spare2Filter = value; }
		}

		[Browsable(false)]
		public String Spare3Filter
		{
			get { return _viewModel.Spare3Filter; }
			set { _viewModel.Spare3Filter = value; }
		}

		[Browsable(false)]
		public String Spare4Filter
		{
			get { return _viewModel.Spare4Filter; }
			set { _viewModel.Spare4Filter = value; }
		}

		[Browsable(false)]
		public DateTime? StartTimeFilter
		{
			get { return _viewModel.StartTimeFilter; }
			set { _viewModel.StartTimeFilter = value; }
		}

		[Browsable(false)]
		public DateTime? EndTimeFilter
		{
			get { return _viewModel.EndTimeFilter; }
			set { _viewModel.EndTimeFilter = value; }
		}

		[Browsable(false)]
		public int? NumberOfPointsFilter
		{
			get { return _viewModel.NumberOfPointsFilter; }
			set { _viewModel.NumberOfPointsFilter = value; }
		}

		[Browsable(false)]
		public ILanguageStrings LanguageStrings
		{
			get { return _viewModel.LanguageStrings;}
			set { _viewModel.LanguageStrings = value;}
		}

		/// <summary>
		/// This property is read only: it exposes view-model state that callers can check, for
		/// example to enable a button, but cannot set.
		/// </summary>
		[Browsable(false)]
		public bool ResetFiltersEnabled
		{
			get { return _viewModel.ResetFiltersEnabled; }
		}

		[Browsable(false)]
		public bool DisplayChartEnabled
		{
			get { return _viewModel.DisplayChartEnabled;}
		}

		#endregion

		#region Public Methods

		// Methods added to change state of filters and force refresh and redisplay charts.
		// Called by action buttons 

		public void ClearFilters()
		{
			// Forwards to the view model. Any filter state change and redraw happen there and
			// reach the chart through the callbacks below.
			_viewModel.ClearFilters();
		}

		public void ResetFilters()
		{
			_viewModel.ResetFilters();
		}

		public void DisplayChart()
		{
			_viewModel.DisplayChart();
		}

		#endregion

		#region Code for access from the viewmodel

		[Browsable(false)]
		internal virtual bool IsDesignMode
		{
			// Wraps the protected DesignMode in an internal virtual property so the view model can
			// ask for it and a subclass can override it.
			get{return DesignMode;}
		}

		internal virtual bool IsSpcChartActive
		{
			get { return _spcControl != null; }
		}

		internal virtual void ClearChart()
		{
			// Detaches the WPF chart from the host before dropping the reference. Until a Create
			// method runs again, IsSpcChartActive is false and the chart callbacks have no chart
			// to use.
			chartHost.Child = null;
			_spcControl = null;
		}

		internal virtual void SetChartTitle(string chartTitle)
		{
			_chartTitleLabel.Text = chartTitle;
		}

		internal virtual void SetShowPrimaryChart(bool showPrimaryChart)
		{
			// This and the following display setters write straight to the library chart, so they
			// need an active chart.
			_spcControl.PrimaryChart.DisplayChart = showPrimaryChart;
		}

		internal virtual void SetShowSecondaryChart(bool showSecondaryChart)
		{
			_spcControl.SecondaryChart.DisplayChart = showSecondaryChart;
		}

		internal virtual void SetShowPrimaryHistogram(bool showPrimaryHistogram)
		{
			_spcControl.PrimaryChart.DisplayFrequencyHistogram = showPrimaryHistogram;
		}

		internal virtual void SetShowSecondaryHistogram(bool showSecondaryHistogram)
		{
			_spcControl.SecondaryChart.DisplayFrequencyHistogram = showSecondaryHistogram;
		}

		internal virtual void SetPlotPrimaryMeasurementValues(bool plotPrimaryMeasurementValues)
		{
			_spcControl.PrimaryChart.PlotMeasurementValues = plotPrimaryMeasurementValues;
		}

		internal virtual void ShowErrorText(string errorMessage)
		{
			// The host is hidden because the error label lies inside the host's area and behind it
			// in z-order. HideErrorText does not make the host visible again; only RebuildChart
			// does.
			chartHost.Visible = false;
			errorText.Text = errorMessage;
			errorText.Visible = true;
		}

		internal virtual void HideErrorText()
		{
			errorText.Visible = false;
		}

		internal virtual void RebuildChart()
		{
			chartHost.Visible = true;
			// Makes the host visible before the library rebuilds from the data already added. This
			// is the step that ends an error display.
			_spcControl.RebuildChartUsingCurrentData();
		}

		internal virtual void CreateVariableChart(IxneRelChartType chartType, int maximumSampleSize,
		                                          int pointsPerPage)
		{
			// QCSPC WPF 3.0 removes "calling the destructor" from the control,
			// so there is no need to destroy the current chart if one is in use.

			_spcControl = new SPCBatchVariableControlChart();
			// The preferred size is copied from the host's size at creation time. It is converted
			// from Windows Forms integer pixels to a WPF size and is not updated here when the
			// host resizes later.
			_spcControl.PreferredSize = new System.Windows.Size(chartHost.Size.Width, chartHost.Size.Height);
			// Each call replaces the host's child and the field with a new chart. The library init
			// call and InitializeChart then run on the chart that is already hosted.
			chartHost.Child = _spcControl;
			((SPCBatchVariableControlChart)_spcControl).InitSPCBatchVariableControlChart((int)chartType,
			                                                                                    maximumSampleSize,
			                                                                                    pointsPerPage);
			InitializeChart();
		}

		internal virtual void CreateAttributeChart(IxneRelChartType chartType, int maximumSampleSize,
		                                           int pointsPerPage)
		{
			// Same sequence as CreateVariableChart, but the attribute init call takes an extra
			// argument, fixed at 1, between the chart type and the maximum sample size.
			_spcControl = new SPCBatchAttributeControlChart();
			_spcControl.PreferredSize = new System.Windows.Size(chartHost.Size.Width, chartHost.Size.Height);
			chartHost.Child = _spcControl;
			((SPCBatchAttributeControlChart)_spcControl).InitSPCBatchAttributeControlChart((int)chartType, 1,
			                                                                                      maximumSampleSize,
			                                                                                      pointsPerPage);
			InitializeChart();
		}

		/// <summary>
		/// Settings shared by both chart kinds. It must run after the library init call in each
		/// Create method, because it adjusts the chart that call configured.
		/// </summary>
		private void InitializeChart()
		{
			// The plot area spans 0.125 to 0.85 horizontally, and a scroll bar is enabled so that
			// points beyond one page can be reached.
			_spcControl.GraphStartPosX = 0.125;
			_spcControl.GraphStopPosX = 0.85;
			_spcControl.EnableScrollBar = true;
			_spcControl.HeaderStringsLevel = 2;

			// Get rid of unnecessary QCSPC headings.
			//    _operator = & operate time
			//    part no & spec limits
			// Building the graph and putting these values in, would involve additional memory and processing that are
			// never used,  since they are being set to NULL.
			_spcControl.ChartData.OperatorHeader = null;
			_spcControl.ChartData.TheOperator = null;
			_spcControl.ChartData.PartNumberHeader = null;
			_spcControl.ChartData.PartNumber = null;
			_spcControl.ChartData.SpecificationLimitsHeader = null;
			_spcControl.ChartData.SpecificationLimits = null;

			// Do not display labels on the center line, UCL and LCL.  These values
			// will be displayed in the label, so there will be a redundant display
			// if the line labels are not removed.
			_spcControl.EnableCategoryValues = false;

			// Allow only first alarm for a given point to show up on the list.
			// Reduces chance of multiple alarms from a single point being displayed
			// on the graph.
			_spcControl.ChartAlarmEmphasisMode = 1;

			// Allow only the execution of the condition that created the limit line to
			// be evaluated when a control limit is added to the graph. This will speed
			// up evaluation time when large numbers of samples are added.
			SPCControlLimitRecord.ControlRuleEnteringPointTest = true;
		}

		/// <summary>
		/// Each title setter writes a header and value pair into the chart's header data, which
		/// InitializeChart enables with HeaderStringsLevel 2.
		/// </summary>
		internal virtual void SetCharacteristicTitle(string characteristicHeader, string characteristic)
		{
			_spcControl.ChartData.TitleHeader = characteristicHeader;
			_spcControl.ChartData.Title = characteristic;
		}

		internal virtual void SetItemTitle(string itemHeader, string item)
		{
			_spcControl.ChartData.PartNameHeader = itemHeader;
			_spcControl.ChartData.PartName = item;
		}

		internal virtual void SetChartTypeTitle(string chartHeader, string chartName)
		{
			_spcControl.ChartData.ChartNumberHeader = chartHeader;
			_spcControl.ChartData.ChartNumber = chartName;
		}

		internal virtual void SetOperationTitle(string operationHeader, string operationId)
		{
			_spcControl.ChartData.OperationHeader = operationHeader;
			_spcControl.ChartData.Operation = operationId;
		}

		internal virtual void SetEntityTitle(string entityHeader, string entityName)
		{
			_spcControl.ChartData.MachineHeader = entityHeader;
			_spcControl.ChartData.Machine = entityName;
		}

		internal virtual void SetDateTitle(string date)
		{
			_spcControl.ChartData.DateString = date;
		}

		internal virtual void SetPrimaryChartLabels(string centerLineLabel, string lowerControLimitLabel,
		                                            string upperControlLimitLabel)
		{
			// The primary chart's built-in limit records are 0 for the center line, 1 for the
			// lower limit and 2 for the upper limit. The secondary chart's records follow at 3, 4
			// and 5.
			SPCControlLimitRecord recordCenterLine = _spcControl.ChartData.GetControlLimitRecord(0);
			recordCenterLine.ControlLimitText = centerLineLabel;
			SPCControlLimitRecord recordLowerControlLimit = _spcControl.ChartData.GetControlLimitRecord(1);
			recordLowerControlLimit.ControlLimitText = lowerControLimitLabel;
			SPCControlLimitRecord recordUpperControlLimit = _spcControl.ChartData.GetControlLimitRecord(2);
			recordUpperControlLimit.ControlLimitText = upperControlLimitLabel;
		}

		internal virtual void SetSecondaryChartLabels(string centerLineLabel, string lowerControLimitLabel,
		                                              string upperControlLimitLabel)
		{
			SPCControlLimitRecord recordCenterLine = _spcControl.ChartData.GetControlLimitRecord(3);
			recordCenterLine.ControlLimitText = centerLineLabel;
			SPCControlLimitRecord recordLowerControlLimit = _spcControl.ChartData.GetControlLimitRecord(4);
			recordLowerControlLimit.ControlLimitText = lowerControLimitLabel;
			SPCControlLimitRecord recordUpperControlLimit = _spcControl.ChartData.GetControlLimitRecord(5);
			recordUpperControlLimit.ControlLimitText = upperControlLimitLabel;
		}

		internal virtual void SetPrimaryControlLimits(double mean, double standardDeviation)
		{
			// The first argument selects the chart: 0 here for the primary chart and 1 in
			// SetSecondaryControlLimits.
			_spcControl.ChartData.UpdateControlLimitsUsingMeanAndSigma(0, mean, standardDeviation);
		}

		internal virtual void SetSecondaryControlLimits(double mean, double standardDeviation)
		{
			_spcControl.ChartData.UpdateControlLimitsUsingMeanAndSigma(1, mean, standardDeviation);
		}

		internal virtual void AddChartSample(int sampleCount, DateTime timeStamp, double[] sampleMeasurements)
		{
			// Wraps the timestamp and measurement array in the library's calendar and array types
			// before adding one sample record with the given sample count.
			ChartCalendar cc = new ChartCalendar(timeStamp);
			DoubleArray measures = new DoubleArray(sampleMeasurements);
			_spcControl.ChartData.AddNewSampleRecord(sampleCount, cc, measures);
		}

		internal virtual void CalculateControlLimits()
		{
			// Lets the library compute the limits from the samples already added, as an
			// alternative to setting them from a known mean and sigma.
			_spcControl.AutoCalculateControlLimits();
		}

		internal virtual void ScaleAxis()
		{
			// Both Y ranges are scaled from the current data, including the secondary range when
			// that chart is not shown.
			_spcControl.AutoScalePrimaryChartYRange();
			_spcControl.AutoScaleSecondaryChartYRange();
		}

		internal virtual void SetSampleSize(int sampleSize)
		{
			// SPC requires both of the following. If one is left
			// at a zero value, you will get NAN exceptions when a sample is added.
			// This seems to be how things should be set for some charts.
			_spcControl.ChartData.SampleSubgroupSize = sampleSize;
			_spcControl.ChartData.SampleSubgroupSize_VSS = sampleSize;
		}

		internal virtual void SetDefaultChartString(DefaultStrings stringId, string stringValue)
		{
			// Casts the enum by its numeric value into the library's string enum, so each
			// DefaultStrings member must have the same number as the intended library string. The
			// library string table is static and shared by all charts.
			SPCChartStrings.SetString((SPCChartStrings.SPCStringEnum)stringId, stringValue);
		}

		internal virtual void SetNumberofDefectOpportunites(int numberOfDefectOpportunities)
		{
			// Written directly to the chart data; it is only set when the view model calls this
			// method.
			_spcControl.ChartData.DefectOpportunitiesPerUnit = numberOfDefectOpportunities;
		}

		internal virtual void SetMovingAverageSpan(int movingAverageSpan)
		{
			// This has only an indirect effect on the use of the chart
			// by the user. The description as found in the original API documentation
			// for this control is:
			//
			//  "Sets the number of samples used when calculating the moving
			//   average. The MovingAverageSpan is only relevant when either the
			//   EWMA or CUSUM charts are displayed. If a chart is not associated
			//   with a moving average span then this property will have no
			//   effect on the chart."
			// Yet, this has an effect on ALL charts (i.e. leaving it at 5 if a TD_* chart is used
			// results in a strange warning about assumption of 5 not being met)
			// This warning goes away if this is set to the same value as the
			// SampleSubgroupSize_VSS macro.

			_spcControl.ChartData.MA_w = movingAverageSpan;
		}

		internal virtual void DisableDefaultControlRulesForPrimaryChart()
		{
			// Uses the same call as DisableDefaultControlRulesForSecondaryChart, applied here to
			// the primary chart.
			_spcControl.PrimaryChart.EnableDefaultLimits(false, true);
		}

		internal virtual void DisableDefaultControlRulesForSecondaryChart()
		{
			_spcControl.SecondaryChart.EnableDefaultLimits(false, true);
		}

		internal virtual int ActivateControlRuleForPrimaryChart(ControlRuleGroup controlRuleGroup,
		                                                        ControlRuleId controlRuleId)
		{
			// The index is one less than AddControlRule's return value; for example, a return of 7
			// gives 6. This index is the form that SetControlRuleLimitText and
			// SetControlRuleSymbolColor accept through GetControlLimitRecord.
			int controlLimitIndex = _spcControl.PrimaryChart.AddControlRule((int)controlRuleGroup,
			                                                                      (int)controlRuleId) - 1;
			return controlLimitIndex;
		}

		internal virtual int ActivateControlRuleForSecondaryChart(ControlRuleGroup controlRuleGroup,
		                                                          ControlRuleId controlRuleId)
		{
			int controlLimitIndex = _spcControl.SecondaryChart.AddControlRule((int)controlRuleGroup,
			                                                                        (int)controlRuleId) - 1;
			return controlLimitIndex;
		}

		internal virtual void SetControlRuleLimitText(int limitIndex, string limitText)
		{
			// The index comes from ActivateControlRule, or is one of the fixed indices 0 to 5 used
			// for the center line and limit records.
			_spcControl.ChartData.GetControlLimitRecord(limitIndex).ControlLimitText = limitText;
		}

		internal virtual void SetControlRuleSymbolColor(int limitIndex, System.Windows.Media.Color color)
		{
			_spcControl.ChartData.GetControlLimitRecord(limitIndex).SymbolColor = color;
		}

		internal virtual double GetScrollPosition()
		{
			// Reads and writes the chart's horizontal scroll bar value directly, so a value read
			// here can be written back to a chart later.
			return _spcControl.HScrollBar1.Value;
		}

		internal virtual void SetScrollPosition(double scrollPosition)
		{
			_spcControl.HScrollBar1.Value = scrollPosition;
		}

		internal virtual void SetControlRuleEnteringPointTest(bool value)
		{
			SPCControlLimitRecord.ControlRuleEnteringPointTest = value;
		}

		#endregion

		private void SpcChartControl_HandleDestroyed(object sender, EventArgs e)
		{
			// The view model is shut down here, not in Dispose, so its lifetime follows the window
			// handle.
			_viewModel.Shutdown();
		}



		#region Designer-generated code

		// ReSharper disable InconsistentNaming

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _chartTitleLabel;
		private System.Windows.Forms.Label errorText;
		private System.Windows.Forms.Integration.ElementHost chartHost;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer components container is disposed here; the view model and the
			// hosted chart are not.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both the chart host and the error label start hidden, so nothing shows until
		/// RebuildChart or ShowErrorText runs. The host is added first, which puts it at the front
		/// of the z-order. Because the error label at y 184 lies inside the host's area from 24 to
		/// 400, the host must be hidden before the error can be seen.
		/// </summary>
		private void InitializeComponent()
		{
			this._chartTitleLabel = new System.Windows.Forms.Label();
			this.errorText = new System.Windows.Forms.Label();
			this.chartHost = new System.Windows.Forms.Integration.ElementHost();
			this.SuspendLayout();
			//
			// _chartTitleLabel
			//
			this._chartTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._chartTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._chartTitleLabel.Location = new System.Drawing.Point(0, 0);
			this._chartTitleLabel.Name = "_chartTitleLabel";
			this._chartTitleLabel.Size = new System.Drawing.Size(559, 23);
			this._chartTitleLabel.TabIndex = 1;
			this._chartTitleLabel.Text = "Chart Title";
			this._chartTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// errorText
			//
			this.errorText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.errorText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.errorText.Location = new System.Drawing.Point(0, 184);
			this.errorText.Name = "errorText";
			this.errorText.Size = new System.Drawing.Size(559, 23);
			this.errorText.TabIndex = 2;
			this.errorText.Text = "Error Text";
			this.errorText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.errorText.Visible = false;
			//
			// chartHost
			//
			this.chartHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chartHost.Location = new System.Drawing.Point(0, 24);
			this.chartHost.Name = "chartHost";
			this.chartHost.Size = new System.Drawing.Size(556, 376);
			this.chartHost.TabIndex = 3;
			this.chartHost.Visible = false;
			this.chartHost.Child = null;
			//
			// SpcChartControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chartHost);
			this.Controls.Add(this.errorText);
			this.Controls.Add(this._chartTitleLabel);
			this.Name = "SpcChartControl";
			this.Size = new System.Drawing.Size(559, 403);
			this.ResumeLayout(false);

		}

	}

	// ReSharper restore InconsistentNaming
    #endregion
}
