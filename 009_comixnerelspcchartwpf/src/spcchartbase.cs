/*
 * Builds a two-panel statistical process control view on top of ChartView. A text table sits above
 * a primary chart and an optional secondary chart; it holds header strings, per-record sample
 * values, calculated statistics, process capability values, sample counts, alarm status and notes.
 * Each chart carries control-limit lines, limit labels, annotations and an optional side frequency
 * histogram. RebuildChartUsingCurrentData is the central path: it resets the object list, writes
 * the table from the SPCControlChartData in chartData, lays out each shown panel below the table's
 * last row, and then draws. AutoCalculatePrimaryControlLimits and
 * AutoCalculateSecondaryControlLimits fill the limit values and the per-record alarm indexes that
 * the table cells and alarm symbol colouring read, so they belong before a rebuild. Scroll events
 * restart a short timer, so a burst of them ends in one rebuild at the new window start.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
public class SPCChartBase : ChartView
{
    /// <summary>
    /// Values for chartAlarmEmphasisMode. EnhanceLineMarkerPlotSymbols acts only on
    /// ALARM_HIGHLIGHT_SYMBOL; any other value leaves every process-variable symbol with its
    /// default attributes.
    /// </summary>
    public const int ALARM_NO_HIGHLIGHT_SYMBOL = 0;
    public const int ALARM_HIGHLIGHT_SYMBOL = 1;
    /// <summary>
    /// Values for tableAlarmEmphasisMode, read by PreAdjustTextForAlarmEmphasis and
    /// PostAdjustTextForAlarmEmphasis for every table cell. They share the numbers 0 and 1 with the
    /// symbol constants above, so a value only means something for the property it is assigned to.
    /// TEXT recolours the cell text, BAR sets the first table background colour, and OUTLINE sets
    /// the second background colour with a 2.0 line width.
    /// </summary>
    public const int ALARM_HIGHLIGHT_NONE = 0;
    public const int ALARM_HIGHLIGHT_TEXT = 1;
    public const int ALARM_HIGHLIGHT_OUTLINE = 3;
    public const int ALARM_HIGHLIGHT_BAR = 2;

    /// <summary>
    /// Holds all samples, calculated values, control limit records and alarm arrays. It stays null
    /// after the parameterless constructor until InitSPCChartBase runs, and most methods below test
    /// it and do nothing while it is null.
    /// </summary>
    internal SPCControlChartData chartData;
    /// <summary>
    /// Placeholder so that ChartTable returns an object before the first build. InitChart replaces
    /// it with a table constructed with this control, and the Display methods write into that
    /// replacement.
    /// </summary>
    internal SPCGeneralizedTableDisplay chartTable = new SPCGeneralizedTableDisplay();

    /// <summary>
    /// The two chart panels, created in InitDefaults. Later InitDefaults calls reset them in place
    /// rather than replacing them, so a reference taken from PrimaryChart or SecondaryChart keeps
    /// pointing at the panel in use unless the setter swaps it.
    /// </summary>
    internal SPCChartObjects primaryChart;
    internal SPCChartObjects secondaryChart;

    /// <summary>
    /// Normalized edges of the plot region. The X pair is set by the user and stays fixed.
    /// InitChartObjects recomputes the four Y values on every rebuild from the table's last row, so
    /// these initial Y numbers only matter before the first layout.
    /// </summary>
    internal double graphStartPosX = 0.12;
    internal double graphStopPosX = 0.9;
    internal double graphStartPosY1 = .465;
    internal double graphStopPosY1 = 0.7;
    internal double graphStartPosY2 = 0.75;
    internal double graphStopPosY2 = 0.95;

    /// <summary>
    /// Layout gaps: graphTopTableOffset is the space under the table, graphBottomPos the common
    /// bottom of both charts, interGraphMargin the gap between the two charts, and
    /// bottomLabelMargin the space kept under each chart. tableStartPosY is the first table row
    /// position, which InitializeChartTable copies into the table.
    /// </summary>
    internal double graphTopTableOffset = 0.02;
    internal double graphBottomPos = .9;
    internal double interGraphMargin = 0.075;
    internal double tableStartPosY = 0.0;
    internal double bottomLabelMargin = .015;
    internal double scrollBarBottomPosition = 0.995;
    internal int scrollBarPixelHeight = 15;
    /// <summary>
    /// Set by InitChart. RebuildChartUsingCurrentData calls InitChart only while this is false, so
    /// the table object is created once per control; Copy clears it so that a copy builds its own
    /// table.
    /// </summary>
    internal bool chartInitialized = false;
    internal bool enableDataToolTip = true;
    internal bool enableNotesToolTip = true;
    internal bool enableAlarmStatusToolTip = true;
    /// <summary>
    /// Switches for the row blocks that DisplayTableData writes. A false value drops that block,
    /// and every later block and the charts below start higher, because the chart top follows the
    /// table's last row.
    /// </summary>
    internal bool enableInputStringsDisplay = true;
    internal bool enableCategoryValues = true;
    internal bool enableTotalSamplesValues = true;
    internal bool enableTimeValues = true;
    internal bool enableCalculatedValues = true;
    internal bool enableProcessCapabilityValues = true;
    internal bool enableNotes = true;
    internal bool enableAlarmStatusValues = true;
    /// <summary>
    /// Sets how many header rows DisplayInputStringItems writes. 0 writes none, and LEVEL3 adds the
    /// specification, unit, gage and zero-equals items.
    /// </summary>
    internal int headerStringsLevel = (int)SPCHeaderStringLevels.LEVEL2;
    internal int spcChartType = (int)com.ixnerel.spcchartwpf.SPCChartType.XBAR_AND_RANGE;
    /// <summary>
    /// When false, the visible window is always the newest NumRecordsPerChart records. When true,
    /// the scrollbar value chooses the first visible record.
    /// </summary>
    internal bool enableScrollBar = false;
    /// <summary>
    /// One-shot delay timer. Each scroll event restarts it, and its Tick handler rebuilds and then
    /// stops it, so a burst of scroll events produces one rebuild.
    /// </summary>
    internal System.Windows.Threading.DispatcherTimer timer1 = new System.Windows.Threading.DispatcherTimer();
    internal int scrollbarPos = 0;
    /// <summary>
    /// Sigma multiplier handed to the chartData limit calculations. AssignLimitValue then picks
    /// from the three entries of the lcl and ucl arrays filled there.
    /// </summary>
    internal double defaultControlLimitSigma = 3.0;
    internal int tableAlarmEmphasisMode = 0;
    internal int chartAlarmEmphasisMode = 0;
    /// <summary>
    /// Table background state. PreAdjustTextForAlarmEmphasis saves it before recolouring an alarmed
    /// cell, and PostAdjustTextForAlarmEmphasis writes it back after the cell is added. Only one
    /// saved copy exists, so each Pre call must be matched by its Post call before the next cell.
    /// </summary>
    internal int oldBGMode = 0;
    internal Color oldBgColor1 = Colors.White;
    internal Color oldBgColor2 = Colors.White;
    /// <summary>
    /// 1 labels the x axis with record time stamps and 2 with chartData.axisUserDefinedStrings; any
    /// other value keeps numeric axis labels. Either string mode works only when xScaleMode is
    /// GENERIC, because IsXAxisStringMode requires both conditions.
    /// </summary>
    internal int xAxisStringLabelMode = 0;
    internal int xAxisLabelRotation = 0;
    /// <summary>
    /// TIME plots records against their time stamps and GENERIC plots them against batch numbers.
    /// InitGraphDefaults, the dataset builders and InitChartObjects all branch on this value, so
    /// change it before a rebuild, not between its steps.
    /// </summary>
    internal int xScaleMode = CartesianCoordinates.TIME;
    /// <summary>
    /// Added to the scrollbar Maximum computed in RebuildChartUsingCurrentData; 0 leaves the
    /// computed value unchanged.
    /// </summary>
    internal int hScrollBarMaxValueAdjust = 0;
    /// <summary>
    /// Empty keeps the default time label format. A non-empty string applies to the time axis
    /// labels and to time-stamp string labels on a GENERIC axis.
    /// </summary>
    internal string xAxisCustomDateTimeFormatString = "";
    internal int xAxisOverlapLabelMode = AxisLabels.OVERLAPPINGLABELS_SHOW;
    /// <summary>
    /// Table area covered by the column alarm rectangles. DisplayTableData captures the start
    /// values before the time row and the end values after the notes row.
    /// </summary>
    internal double columnStartXPos = 0.0;
    internal double columnStartYPos = 0.0;
    internal double columnEndXPos = 1.0;
    internal double columnEndYPos = 1.0;
    internal bool enableColumnAlarmToolTip = true;
    internal bool gridsOnTop = false;

    /// <summary>
    /// Static settings shared by every instance of the control. The alarm status strings are looked
    /// up from SPCChartStrings once, when the type is first used.
    /// </summary>
    internal static string defaultChartFontString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.chartFont);
    private static bool trialVersion = false;
    /// <summary>
    /// Evaluated once by the static initializer, so InitDLLList runs before any instance exists;
    /// the stored value is always true.
    /// </summary>
    internal static bool initDllListFlag = InitDLLList();
    internal static string highAlarmStatusString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.highAlarmStatus);
    internal static string lowAlarmStatusString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.lowAlarmStatus);
    /// <summary>
    /// Prefixes that CheckAlarmDisplayStatus puts before the alarm status row text of the primary
    /// and secondary chart. Both start empty, so by default a cell shows only the limit's own
    /// status text.
    /// </summary>
    internal static string primaryChartStatusString = "";
    internal static string secondaryChartStatusString = "";

	/// <summary>
	/// Only when the static trialVersion flag is set, passes the full path of this assembly's first
	/// module to ChartView.AddDLL. The flag is private and initialized to false, so the body
	/// returns true without calling AddDLL.
	/// </summary>
	private static bool InitDLLList()
	{
		if (SPCChartBase.trialVersion)
		{
			string fn = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			ChartView.AddDLL(fn);
		}
		return true;
	}

    /// <summary>
    /// Copies layout fractions, display switches, modes and alarm emphasis settings from source
    /// onto this control after base.Copy. chartData, the table and the two chart panels are not
    /// copied. Neither are xScaleMode, tableStartPosY, gridsOnTop, enableColumnAlarmToolTip or the
    /// column positions. A null source leaves this control unchanged.
    /// </summary>
    public void Copy(SPCChartBase source)
    {
        if (source != null)
        {
            base.Copy(source);
            this.graphStartPosX = source.graphStartPosX;
            this.graphStopPosX = source.graphStopPosX;
            this.graphStartPosY1 = source.graphStartPosY1;
            this.graphStopPosY1 = source.graphStopPosY1;
            this.graphStartPosY2 = source.graphStartPosY2;
            this.graphStopPosY2 = source.graphStopPosY2;
            this.graphTopTableOffset = source.graphTopTableOffset;
            this.graphBottomPos = source.graphBottomPos;
            this.interGraphMargin = source.interGraphMargin;
            this.bottomLabelMargin = source.bottomLabelMargin;
            this.scrollBarBottomPosition = source.scrollBarBottomPosition;
            this.scrollBarPixelHeight = source.scrollBarPixelHeight;
            this.enableDataToolTip = source.enableDataToolTip;
            this.enableNotesToolTip = source.enableNotesToolTip;
            this.enableAlarmStatusToolTip = source.enableAlarmStatusToolTip;
            this.enableInputStringsDisplay = source.enableInputStringsDisplay;
            this.enableCategoryValues = source.enableCategoryValues;
            this.enableTotalSamplesValues = source.enableTotalSamplesValues;
            this.enableTimeValues = source.enableTimeValues;
            this.enableCalculatedValues = source.enableCalculatedValues;
            this.enableProcessCapabilityValues = source.enableProcessCapabilityValues;
            this.enableNotes = source.enableNotes;
            this.enableAlarmStatusValues = source.enableAlarmStatusValues;
            this.headerStringsLevel = source.headerStringsLevel;
            this.spcChartType = source.spcChartType;
            // Forces the next RebuildChartUsingCurrentData to run InitChart, so this control gets
            // a table of its own.
            this.chartInitialized = false;
            this.enableScrollBar = source.enableScrollBar;
            // A new timer is created rather than shared, and only the interval is copied. Its Tick
            // handler therefore rebuilds this control, and scrolling the source does not trigger
            // it.
            this.timer1 = new System.Windows.Threading.DispatcherTimer();
            this.timer1.Interval = source.timer1.Interval;
            this.timer1.Tick += new EventHandler(timer1_Tick);
            this.scrollbarPos = source.scrollbarPos;
            this.defaultControlLimitSigma = source.defaultControlLimitSigma;
            this.tableAlarmEmphasisMode = source.tableAlarmEmphasisMode;
            this.chartAlarmEmphasisMode = source.chartAlarmEmphasisMode;
            this.oldBGMode = source.oldBGMode;
            this.oldBgColor1 = source.oldBgColor1;
            this.oldBgColor2 = source.oldBgColor2;
            this.xAxisStringLabelMode = source.xAxisStringLabelMode;
            this.xAxisLabelRotation = source.xAxisLabelRotation;
            this.xAxisOverlapLabelMode = source.xAxisOverlapLabelMode;
            this.hScrollBarMaxValueAdjust = source.hScrollBarMaxValueAdjust;
            this.xAxisCustomDateTimeFormatString = source.xAxisCustomDateTimeFormatString;
        }
    }

    /// <summary>
    /// Forwards to chartData.ResetSPCChartData through the ChartData property. There is no null
    /// test, so call it only after InitSPCChartBase has created the data object.
    /// </summary>
    public void ResetSPCChartData()
    {
        this.ChartData.ResetSPCChartData();
    }

    /// <summary>
    /// Points the panel's shared fields (pPhysTransform1, xAxis, xAxisLab) at either its time-based
    /// or its cartesian objects, according to xScaleMode. It binds both backgrounds to that
    /// transform and creates fresh plot objects for the process variable series.
    /// InitOptionalChartObjects and InitChartObjects use the transform chosen here, so this must
    /// run before them.
    /// </summary>
    private void InitGraphDefaults(SPCChartObjects chartobjects)
    {
         // Normalizes the panel position: any value other than PRIMARY_CHART becomes
         // SECONDARY_CHART, so later checks compare against one constant.
         int charttype = chartobjects.ChartPosition;
        if (charttype == SPCChartObjects.PRIMARY_CHART)
        {
            chartobjects.chartPosition = SPCChartObjects.PRIMARY_CHART;
        }
        else
        {
            chartobjects.chartPosition = SPCChartObjects.SECONDARY_CHART;
        }

        if (this.xScaleMode == CartesianCoordinates.TIME)
        {
            chartobjects.pPhysTransform1 = chartobjects.pTimeTransform1;
            chartobjects.xAxis = chartobjects.xTimeAxis;
            chartobjects.xAxisLab = chartobjects.xTimeAxisLab;
        }
        else
        {
            chartobjects.pPhysTransform1 = chartobjects.pCartesianTransform1;
            chartobjects.xAxis = chartobjects.xLinearAxis;
            // In GENERIC mode with string label mode 1 or 2, the x axis uses the string label
            // object instead of numeric labels.
            if (this.IsXAxisStringMode())
                chartobjects.xAxisLab = chartobjects.xStringAxisLab;
            else
                chartobjects.xAxisLab = chartobjects.xLinearAxisLab;
        }

        chartobjects.graphBackground.InitBackground(chartobjects.pPhysTransform1, WorkingCoordinates.BACKGROUND_USE_GRAPH_SIZE, chartobjects.DefaultGraphBackgroundColor);
        chartobjects.plotBackground.InitBackground(chartobjects.pPhysTransform1, WorkingCoordinates.BACKGROUND_USE_PLOT_SIZE, chartobjects.DefaultPlotBackgroundColor);

        // Bar or symbol width for the series. GENERIC mode keeps 0.7 of one batch step. Other
        // modes scale 0.7 by the calendar width of one time increment, so with
        // timeIncrementMinutes of 10 the width is 0.7 of a ten-minute span. With no chartData yet,
        // the plain 0.7 is kept.
        double plotwidth = 0.7;
        if (this.xScaleMode != CartesianCoordinates.GENERIC)
        {
            if (chartData != null)
                plotwidth = 0.7 * ChartCalendar.GetCalendarWidthValue(ChartCalendar.MINUTE, chartData.timeIncrementMinutes);
        }

        // In time mode the generic dataset field is pointed at the time dataset, so the plot
        // created next draws the time series.
        if (this.xScaleMode != CartesianCoordinates.GENERIC)
            chartobjects.processVariableData.plotSimpleDataset = chartobjects.processVariableData.plotTimeSimpleDataset;
        chartobjects.processVariableData.spcPlotObj = new SimpleVersaPlot(chartobjects.pPhysTransform1, chartobjects.processVariableData.plotSimpleDataset, chartobjects.processVariableData.plotSymbol, chartobjects.processVariableData.plotLineAttrib, chartobjects.processVariableData.plotSymbolAttrib, plotwidth);
        chartobjects.processVariableData.spcPlotObj.FastClipMode = ChartPlot.FASTCLIPMODE_OFF;

        // The second series is created only when enabled. Its symbols are left unfilled, while the
        // first series keeps its own fill setting.
        if (chartobjects.enableProcessVariableData2)
        {
            if (this.xScaleMode != CartesianCoordinates.GENERIC)
                chartobjects.processVariableData2.plotSimpleDataset = chartobjects.processVariableData2.plotTimeSimpleDataset;

            chartobjects.processVariableData2.spcPlotObj = new SimpleVersaPlot(chartobjects.pPhysTransform1, chartobjects.processVariableData2.plotSimpleDataset, chartobjects.processVariableData2.plotSymbol, chartobjects.processVariableData2.plotLineAttrib, chartobjects.processVariableData2.plotSymbolAttrib, plotwidth);
            chartobjects.processVariableData2.spcPlotObj.SymbolAttributes.FillFlag = false;
            chartobjects.processVariableData2.spcPlotObj.FastClipMode = ChartPlot.FASTCLIPMODE_OFF;
        }
    }

    /// <summary>
    /// Wires the scrollbar, timer and resize handlers, creates or resets both chart panels, and
    /// selects their coordinate objects. Each call subscribes the Scroll, Tick and SizeChanged
    /// handlers again. The parameterless constructor and InitSPCChartBase both call it.
    /// </summary>
    private void InitDefaults()
    {
        HScrollBar1.Scroll += new ScrollEventHandler(hScrollBar1_ValueChanged);
        // LargeChange also enters the scrollbar Maximum formula in RebuildChartUsingCurrentData,
        // so changing it shifts the scroll range.
        HScrollBar1.LargeChange = 10.0;
        HScrollBar1.SmallChange = 1.0;

        // A 100 ms delay between the last scroll event and the rebuild; HScrollBarDelay changes it
        // later.
        timer1.Interval = TimeSpan.FromMilliseconds(100.0);
        timer1.Tick += new EventHandler(timer1_Tick);
        // The scrollbar starts in the state given by enableScrollBar. RebuildChartUsingCurrentData
        // later turns it off whenever all records fit in one view.
        EnableHScrollBar1 = enableScrollBar;
        SizeChanged += new System.Windows.SizeChangedEventHandler(controlGrid_SizeChanged);
        // Existing panels are reinitialized instead of replaced, so user references and settings
        // objects stay the same instances.
        if (primaryChart == null)
            primaryChart = new SPCChartObjects(this, SPCChartObjects.PRIMARY_CHART);
        else
            primaryChart.InitSPCChartObjects();
        if (secondaryChart == null)
            secondaryChart = new SPCChartObjects(this, SPCChartObjects.SECONDARY_CHART);
        else
            secondaryChart.InitSPCChartObjects();

        // Runs after both panels exist, because it reads and assigns their transform, axis and
        // plot fields.
        this.InitGraphDefaults(primaryChart);
        this.InitGraphDefaults(secondaryChart);
    }

    /// <summary>
    /// Leaves chartData null. Nothing is drawn with data until InitSPCChartBase is called with the
    /// chart type and sizes.
    /// </summary>
    public SPCChartBase()
    {
        InitDefaults();
    }

    /// <summary>
    /// Sets the chart type, builds the data store, creates or resets the panels, and finally
    /// creates the per-category and control-limit plot objects. The last step needs
    /// chartData.NumSampleCategories and the transforms chosen by InitDefaults, so this order is
    /// required.
    /// </summary>
    public void InitSPCChartBase(int charttype, int numcategories, int numsamplespersubgroup, int numdatapointsinview, double timeincrementminutes)
    {
        spcChartType = charttype;
        // The data store takes numdatapointsinview before numsamplespersubgroup, the reverse of
        // this method's parameter order.
        chartData = new SPCControlChartData(spcChartType, numcategories, numdatapointsinview, numsamplespersubgroup, timeincrementminutes);
        InitDefaults();
        InitOptionalChartObjects(primaryChart);
        InitOptionalChartObjects(secondaryChart);
    }

    public SPCChartBase(int charttype, int numcategories, int numsamplespersubgroup, int numdatapointsinview, double timeincrementminutes)
    {
        // Delegates everything to InitSPCChartBase. This constructor chains to the base
        // constructor, not to the parameterless one, so InitDefaults runs once here.
        InitSPCChartBase(charttype, numcategories, numsamplespersubgroup, numdatapointsinview, timeincrementminutes);
    }

    /// <summary>
    /// Appends one marker plot per sample category to the panel's sampledDataData list, then builds
    /// a line plot and label for every control limit. Entries are appended, not replaced, so each
    /// call lengthens the list.
    /// </summary>
    private void InitOptionalChartObjects(SPCChartObjects chartobjects)
    {
        for (int cat = 0; cat < chartData.NumSampleCategories; cat++)
        {
            chartobjects.sampledDataData.Add(new SPCControlPlotObjectData(SPCControlPlotObjectData.MARKER_PLOT));
            SPCControlPlotObjectData objdata = chartobjects.GetSampledDataData(cat);
            SimpleDataset dataset = objdata.plotSimpleDataset;
            // Uses the transform picked by InitGraphDefaults, with symbol settings only; fast
            // clipping is switched off, as for every other plot built in this class.
            SimpleVersaPlot o = new SimpleVersaPlot(chartobjects.pPhysTransform1, dataset, objdata.plotSymbol, objdata.plotSymbolAttrib);
            (chartobjects.GetSampledDataData(cat)).spcPlotObj = o;
            o.FastClipMode = ChartPlot.FASTCLIPMODE_OFF;
        }
        for (int i = 0; i < chartobjects.ControlLimitData.Count; i++)
        {
            SPCControlPlotObjectData objdata = chartobjects.GetControlLimitData(i);
            // Builds the line plot for each limit. The label is then placed at the right end of
            // the x scale, with a vertical justification of 0.
            this.MakeControlLinePlot(chartobjects.pPhysTransform1, objdata);
            this.UpdateControlLimitLabel(chartobjects.pPhysTransform1, objdata, TextConstants.RIGHT, 0);
        }
    }

    /// <summary>
    /// Writes all table rows for the visible window in a fixed order: header strings, time, sample
    /// categories, calculated values, process capability, sample counts, alarm status, notes. Each
    /// block moves chartTable.CurrentRowPosition down. InitChartObjects places the first chart just
    /// below the final row, so dropping rows gives the charts more height.
    /// </summary>
    void DisplayTableData()
    {
        if (chartData != null)
        {
            // The stop index is exclusive and never passes the last record. With 120 records, a
            // start of 100 and 50 records per chart, it becomes min(120, 150) = 120, so only 20
            // columns are filled.
            chartData.datatableStopIndex = Math.Min(chartData.CurrentNumberRecords, chartData.datatableStartIndex + chartData.NumRecordsPerChart);

            if (this.enableInputStringsDisplay)
            {
                DisplayInputStringItems();
            }
            // The column block starts after the header rows, so the alarm rectangles cover only
            // the per-record rows.
            this.columnStartXPos = this.graphStartPosX;
            this.columnStartYPos = chartTable.CurrentRowPosition;

            if (this.enableTimeValues)
            {
                DisplayTimeValues();
            }

            if (this.enableCategoryValues)
            {
                DisplayCategoryValues();
            }

            if (this.enableCalculatedValues)
            {
                DisplayCalculatedValues();
            }

            if (this.enableProcessCapabilityValues)
            {
                DisplayProcessCapabilityValues();
            }

            if (this.enableTotalSamplesValues)
            {
                DisplayTotalSamples();
            }

            if (this.enableAlarmStatusValues)
            {
                DisplayAlarmStatusValues();
            }

            if (this.enableNotes)
            {
                DisplayNotesValues();
            }
            // After the notes row, these mark the lower right corner of the column block used for
            // the alarm rectangles.
            this.columnEndXPos = this.chartTable.CurrentColumnPosition;
            this.columnEndYPos = this.chartTable.CurrentRowPosition;
            this.CalculateColumnAlarmRectangles();
        }
    }

    /// <summary>
    /// Builds one rectangle per visible column, spanning from columnStartYPos to columnEndYPos, and
    /// hands them to the column alarm tooltip. Column i starts at graphStartPosX + i *
    /// NumericColumnSpacing, so with 0.12 and 0.02, column 3 spans x 0.18 to 0.20.
    /// NumRecordsPerChart rectangles are made even when fewer records are visible.
    /// </summary>
    void CalculateColumnAlarmRectangles()
    {
        Rectangle2D rect1 = new Rectangle2D();

        double xpos = this.graphStartPosX;
        double ypos = this.columnStartYPos;
        double height = (this.columnEndYPos - this.columnStartYPos);

        if (this.enableColumnAlarmToolTip)
        {
            // The tooltip object is created on first use and kept on chartData. Its rectangle list
            // is emptied before refilling, so it matches the current window.
            if (chartData.ColumnAlarmToolTips == null)
                chartData.ColumnAlarmToolTips = new ColumnAlarmToolTip(this, System.Windows.Input.MouseButton.Left);

            chartData.ColumnAlarmToolTips.SetChartObjComponent(this);
            // Registered on every rebuild; RebuildChartUsingCurrentData calls
            // MouseListeners.ResetArrayList before this runs.
            MouseListeners.AddMouseListener(chartData.ColumnAlarmToolTips);
            chartData.ColumnAlarmToolTips.ColumnRectangleList.Clear();
            for (int i = 0; i < this.chartData.NumRecordsPerChart; i++)
            {
                rect1 = new Rectangle2D(xpos + i * chartTable.NumericColumnSpacing, ypos, chartTable.NumericColumnSpacing, height);
                chartData.ColumnAlarmToolTips.AddColumnRectangleItem(rect1);
            }
        }
        // Applied whenever the tooltip exists, so turning the option off also disables a tooltip
        // made by an earlier rebuild.
        if (chartData.ColumnAlarmToolTips != null)
            chartData.ColumnAlarmToolTips.SetEnable(this.enableColumnAlarmToolTip);


    }

    /// <summary>
    /// Creates the table bound to this control and sizes it. In design mode it stops after marking
    /// the chart initialized, so no data rows are written by this call.
    /// </summary>
    protected void InitChart()
    {
        this.primaryChart.textTemplate.SetTextBgColor(Color.FromRgb(255, 255, 204));// LightYellow
        this.primaryChart.textTemplate.SetTextBgMode(true);
        // Clear any previous values in the table.
        Rectangle2D rect1 = new Rectangle2D(graphStartPosX, graphStartPosY1, graphStopPosX - graphStartPosX, graphStopPosY1 - graphStartPosY1);
        // Replaces any earlier table object; settings made on the previous table object are not
        // carried over.
        chartTable = new SPCGeneralizedTableDisplay(this);
        this.InitializeChartTable();
        chartInitialized = true;
        // The design-mode check comes after chartInitialized is set, so
        // RebuildChartUsingCurrentData does not call InitChart again.
        if (this.IsDesignMode)
            return;
        DisplayTableData();
    }

    /// <summary>
    /// Spreads the visible records evenly across the plot width, so each table column lines up with
    /// the data point positions. With graphStartPosX 0.12, graphStopPosX 0.9 and 40 records per
    /// chart, the spacing is 0.78 / 39 = 0.02. With one record per chart the divisor is zero, and
    /// the double result is infinite.
    /// </summary>
    void InitializeChartTable()
    {
        if (chartData != null)
        {
            chartTable.NumericColumnSpacing = (graphStopPosX - graphStartPosX) / (chartData.numRecordsPerChart - 1);
            // Sub-minute sampling needs seconds in the time row, so the time template switches to
            // hour-minute-second.
            if (chartData.timeIncrementMinutes < 1.0)
                chartTable.TimeItemTemplate.TimeFormat = ChartCalendar.HOUR_MINUTE_SECOND;
        }
        // Time items use the same width as numeric items, so all rows share column boundaries. The
        // row cursor restarts at tableStartPosY.
        chartTable.TimeColumnSpacing = chartTable.NumericColumnSpacing;
        chartTable.StartRowPosition = tableStartPosY;
        chartTable.CurrentRowPosition = tableStartPosY;
    }

    /// <summary>
    /// True only when the transform reports CARTESIAN_TIME_COORDINATES. UpdateControlLine and
    /// AddControlLine use it to choose between time and numeric datasets.
    /// </summary>
    public bool IsTimeScale(PhysicalCoordinates ptransform)
    {
        bool returnvalue = false;
        if (ptransform.GetChartObjType() == ChartObj.CARTESIAN_TIME_COORDINATES)
            returnvalue = true;
        return returnvalue;
    }

    /// <summary>
    /// Binds the limit plot to the dataset that matches the transform, time or numeric, and copies
    /// the step mode. For filled plots, the fill base is the value of the first control limit
    /// record of the same panel, when that record exists.
    /// </summary>
    protected void UpdateControlLine(PhysicalCoordinates ptransform, SPCControlPlotObjectData plotobjdata)
    {
        if (IsTimeScale(ptransform))
            plotobjdata.spcPlotObj.SetDataset(plotobjdata.plotTimeSimpleDataset);
        else
            plotobjdata.spcPlotObj.SetDataset(plotobjdata.plotSimpleDataset);
        plotobjdata.spcPlotObj.StepMode = plotobjdata.plotLineStepMode;
        if (plotobjdata.spcPlotObj.ChartObjAttributes.FillFlag)
        {
            if (ChartData != null)
            {
                SPCControlPlotObjectData data = (SPCControlPlotObjectData)plotobjdata.parentChartObjects.controlLimitData[0];
                SPCControlLimitRecord record = data.controlLimitRecord;
                if (record != null)
                    plotobjdata.spcPlotObj.FillBaseValue = record.controlLimitValue;
            }
        }
    }

    /// <summary>
    /// Creates the limit line plot on the time dataset with line attributes only. UpdateControlLine
    /// later rebinds it to the numeric dataset when the transform is not time-based. Nothing is
    /// built while chartData is null.
    /// </summary>
    public void MakeControlLinePlot(PhysicalCoordinates ptransform, SPCControlPlotObjectData plotobjdata)
    {
        if (ChartData != null)
        {
            plotobjdata.spcPlotObj = new SimpleVersaPlot(ptransform, plotobjdata.plotTimeSimpleDataset, plotobjdata.plotLineAttrib);
            plotobjdata.spcPlotObj.StepMode = plotobjdata.plotLineStepMode;
            plotobjdata.spcPlotObj.FastClipMode = ChartPlot.FASTCLIPMODE_OFF;
            if (plotobjdata.spcPlotObj.ChartObjAttributes.FillFlag)
            {
                SPCControlPlotObjectData data = (SPCControlPlotObjectData)plotobjdata.parentChartObjects.controlLimitData[0];
                // A fill on the secondary panel takes its base from the second entry of its
                // control limit list instead of the first.
                if (data.parentChartObjects.chartPosition == SPCChartObjects.SECONDARY_CHART)
                    data = (SPCControlPlotObjectData)plotobjdata.parentChartObjects.controlLimitData[1];

                SPCControlLimitRecord record = data.controlLimitRecord;
                if (record != null)
                    plotobjdata.spcPlotObj.FillBaseValue = record.controlLimitValue;
            }
        }
    }

    /// <summary>
    /// Builds a two-point horizontal line at LimitValue spanning the current x scale. For a limit
    /// of 10.5 on a numeric scale from 0 to 50, the points are (0, 10.5) and (50, 10.5). On a time
    /// scale the ends are the scale's start and stop times.
    /// </summary>
    protected void AddControlLine(PhysicalCoordinates ptransform, SPCControlPlotObjectData plotobjdata)
    {
        double[] tempy ={ plotobjdata.LimitValue, plotobjdata.LimitValue };
        double[] tempx;
        if (IsTimeScale(ptransform))
        {
            TimeCoordinates t = (TimeCoordinates)ptransform;
            ChartCalendar[] tempt ={ t.TimeScaleStart, t.TimeScaleStop };
            plotobjdata.plotTimeSimpleDataset = new TimeSimpleDataset(plotobjdata.LimitString, tempt, tempy);
            plotobjdata.spcPlotObj = new SimpleVersaPlot(t, plotobjdata.plotTimeSimpleDataset, plotobjdata.plotLineAttrib);
        }
        else
        {
            tempx = new double[2] { ptransform.ScaleStartX, ptransform.ScaleStopX };
            plotobjdata.plotSimpleDataset = new SimpleDataset(plotobjdata.LimitString, tempx, tempy);
            plotobjdata.spcPlotObj = new SimpleVersaPlot(ptransform, plotobjdata.plotSimpleDataset, plotobjdata.plotLineAttrib);
        }
    }

    /// <summary>
    /// Writes LimitString, an equals sign and the formatted value into the limit's label, placed at
    /// the right end of the x scale at the limit's y value. Nothing happens when labelLimit is
    /// false. Labels of limits outside the y scale are switched off.
    /// </summary>
    public void UpdateControlLimitLabel(PhysicalCoordinates ptransform, SPCControlPlotObjectData controllimitdata, int xjust, int yjust)
    {
        if (controllimitdata.labelLimit)
        {
            StringLabel label = controllimitdata.LineLabelObj;
            double xrightbound = ptransform.ScaleStopX;
            double temp = primaryChart.yAxis2.AxisMajorTickLength;
            int decpos = controllimitdata.labelDecs;
            // Automatic decimals are two more than the primary y-axis labels use, so axis labels
            // with 1 decimal give 3 in the limit label. The primary chart's axis is used for both
            // panels.
            if (decpos == ChartObj.DECIMAL_POINT_AUTO)
                decpos = primaryChart.yAxisLab.AxisLabelsDecimalPos + 2;
            string tempstring = ChartSupport.NumToString(controllimitdata.LimitValue, ValueLabel.DECIMAL_POINT_USER_SPECIFIED, decpos, "");
            tempstring = controllimitdata.LimitString + "=" + tempstring;
            // On-line labels keep the caller's justification. With LOWERALIGN they also take the y
            // part of the limit's label nudge.
            if (controllimitdata.labelPosition == SPCControlPlotObjectData.LABELONLINE)
            {
                label.InitChartText(ptransform, controllimitdata.labelFont, tempstring, xrightbound, controllimitdata.LimitValue, ChartObj.NO_ASSOCIATION, xjust, yjust, 0);
                // Only labels that are currently ON are tested; a label whose limit lies outside
                // ScaleMinY..ScaleMaxY is turned OFF.
                if (label.ChartObjEnable == ChartObj.ON)
                    label.ChartObjEnable = (controllimitdata.LimitValue >= ptransform.ScaleMinY && controllimitdata.LimitValue <= ptransform.ScaleMaxY) ? ChartObj.ON : ChartObj.OFF;
                label.ChartObjAttributes = controllimitdata.LabelAttrib;
                if (yjust == TextConstants.LOWERALIGN)
                    label.TextNudge.Y = controllimitdata.ControlLimitLabelNudge.Y;
            }
            else
            {
                // Off-line labels are forced to left and centre justification. They are shifted
                // right by the yAxis2 major tick length plus the x nudge, which moves them past
                // the right axis ticks.
                xjust = TextConstants.LEFT;
                yjust = TextConstants.CENTER;
                label.InitChartText(ptransform, controllimitdata.labelFont, tempstring, xrightbound, controllimitdata.LimitValue, ChartObj.NO_ASSOCIATION, xjust, yjust, 0);
                if (label.ChartObjEnable == ChartObj.ON)
                    label.ChartObjEnable = (controllimitdata.LimitValue >= ptransform.ScaleMinY && controllimitdata.LimitValue <= ptransform.ScaleMaxY) ? ChartObj.ON : ChartObj.OFF;
                label.ChartObjAttributes = controllimitdata.LabelAttrib;
                label.TextNudge.X = temp + controllimitdata.ControlLimitLabelNudge.X;
            }
        }
    }

    /// <summary>
    /// Called before each table cell is added. It acts when the record has an alarm (the primary
    /// index first, otherwise the secondary) whose limit type is not LIMIT_NONE and which has a
    /// plot object. It then saves the table background and, in BAR or OUTLINE mode, switches to
    /// x-aligned rectangles in the limit's symbol colour. PostAdjustTextForAlarmEmphasis tests the
    /// same conditions and restores the saved state.
    /// </summary>
    protected void PreAdjustTextForAlarmEmphasis(int sampleindex, int mode)
    {
        Color linecolor = Colors.Black;
        int primaryindex = chartData.primaryControlLimitAlarms[sampleindex];
        int secondaryindex = chartData.secondaryControlLimitAlarms[sampleindex];
        if (secondaryindex != ChartCalcEngine.NO_ALARM || primaryindex != ChartCalcEngine.NO_ALARM)
        {
            int index = 0;
            if (primaryindex != ChartCalcEngine.NO_ALARM)
                index = primaryindex;
            else if (secondaryindex != ChartCalcEngine.NO_ALARM)
                index = secondaryindex;
            SPCControlLimitRecord limit = (SPCControlLimitRecord)chartData.controlLimitValues[index];
            if (limit.controlLimitType != SPCControlLimitRecord.LIMIT_NONE)
            {
                SPCControlPlotObjectData plotobj = limit.SPCPlotObjectData;
                if (plotobj != null)
                {
                    // The plot line colour is read first but replaced at once; the limit's symbol
                    // colour is the one used.
                    linecolor = plotobj.LinePlot.LineColor;
                    linecolor = limit.SymbolColor;
                    oldBGMode = chartTable.TableBackgroundMode;
                    oldBgColor1 = chartTable.BackgroundColor1;
                    oldBgColor2 = chartTable.BackgroundColor2;
                    switch (mode)
                    {
                        case ALARM_HIGHLIGHT_TEXT:
                            // nothing needed for text class
                            break;
                        case ALARM_HIGHLIGHT_BAR:
                            // BAR sets the first background colour, with a 1.0 line width.
                            chartTable.TableBackgroundMode = SPCGeneralizedTableDisplay.TABLE_BG_RECTANGLE_XALIGNED;
                            chartTable.BackgroundColor1 = linecolor;
                            chartTable.BackgroundLineWidth = 1.0;
                            break;
                        // OUTLINE sets the second background colour, with a 2.0 line width.
                        case ALARM_HIGHLIGHT_OUTLINE:
                            chartTable.TableBackgroundMode = SPCGeneralizedTableDisplay.TABLE_BG_RECTANGLE_XALIGNED;
                            chartTable.BackgroundColor2 = linecolor;
                            chartTable.BackgroundLineWidth = 2.0;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills one alarm status cell, or two when seclabel is given. ShortString gets the status row
    /// text and LongString the alarm note for the tooltip, set separately for primary and secondary
    /// alarms. Returns the controlLimitValues index of the primary alarm, else of the secondary
    /// alarm, else 0. prilabel must not be null, because its fields are set unconditionally at the
    /// end.
    /// </summary>
    protected int CheckAlarmDisplayStatus(int sampleindex, NotesLabel prilabel, NotesLabel seclabel)
    {
        Color primarybg = Colors.White;
        Color secondarybg = Colors.White;
        string primaryalarmstatus = ChartText.DEFAULTSTRING;
        string secondaryalarmstatus = ChartText.DEFAULTSTRING;
        string alarmstatusstring = lowAlarmStatusString;
        int limitindex = 0;
        int primaryindex = ChartCalcEngine.NO_ALARM;
        int secondaryindex = ChartCalcEngine.NO_ALARM;
        if (seclabel == null)
            alarmstatusstring = lowAlarmStatusString;
        primaryindex = chartData.primaryControlLimitAlarms[sampleindex];
        secondaryindex = chartData.secondaryControlLimitAlarms[sampleindex];
        if (secondaryindex != ChartCalcEngine.NO_ALARM || primaryindex != ChartCalcEngine.NO_ALARM)
        {
            SPCControlLimitRecord limit = (SPCControlLimitRecord)chartData.controlLimitValues[primaryindex];
            if (primaryindex != ChartCalcEngine.NO_ALARM)
            {
                if (prilabel != null)
                {
                    // LongString carries the full alarm note, built from the record's time and
                    // limit, for the alarm status tooltip.
                    prilabel.LongString = chartData.GetAlarmNotesString(sampleindex, chartData.GetTimeValue(sampleindex), limit);
                    alarmstatusstring = limit.alarmStatusRowString;
                    if (alarmstatusstring == "")
                        alarmstatusstring = ChartText.DEFAULTSTRING;
                }
            }
            if (secondaryindex != ChartCalcEngine.NO_ALARM)
            {
                if (seclabel != null)
                {
                    seclabel.LongString = chartData.GetAlarmNotesString(sampleindex, chartData.GetTimeValue(sampleindex), (SPCControlLimitRecord)chartData.controlLimitValues[secondaryindex]);
                    alarmstatusstring = limit.alarmStatusRowString;
                    if (alarmstatusstring == "")
                        alarmstatusstring = ChartText.DEFAULTSTRING;
                }
            }

            // Display alarm conditions, if any. If a primary alarm occurs,
            // change the primary text background color to the symbol color for
            // emphasis.
            if (chartData.IsPrimaryChartAlarm(primaryindex))
            {
                // The primary status text is the primary prefix plus the row string chosen above,
                // or the default string when that row string is empty.
                primaryalarmstatus = primaryChartStatusString + alarmstatusstring;
                primarybg = limit.spcPlotObjectData.LinePlot.LineColor;
            }

            // Display secondary chart alarm conditions, if any.
            if ((seclabel != null) && secondaryChart.DisplayChart && chartData.IsSecondaryChartAlarm(secondaryindex))
            {
                // The secondary cell takes its text and colour from the secondary alarm's own
                // limit record, so limit is reassigned here.
                limit = (SPCControlLimitRecord)chartData.controlLimitValues[secondaryindex];
                alarmstatusstring = limit.alarmStatusRowString;
                secondaryalarmstatus = secondaryChartStatusString + alarmstatusstring;
                secondarybg = limit.spcPlotObjectData.LinePlot.LineColor;
            }
        }
        // Background colours are stored, but TextBgMode is set false, so these colours do not show
        // as a label background.
        prilabel.ShortString = primaryalarmstatus;
        prilabel.TextBgColor = primarybg;
        prilabel.TextBgMode = false;

        if (seclabel != null)
        {
            seclabel.ShortString = secondaryalarmstatus;
            seclabel.TextBgColor = secondarybg;
            seclabel.TextBgMode = false;
        }
        // Primary alarms take precedence for the returned index; 0 is returned when neither panel
        // has an alarm.
        if (primaryindex != ChartCalcEngine.NO_ALARM)
            limitindex = primaryindex;
        else if (secondaryindex != ChartCalcEngine.NO_ALARM)
            limitindex = secondaryindex;
        return limitindex;
    }

    /// <summary>
    /// Called right after each table cell is added, with the label that cell produced. In TEXT mode
    /// it recolours that label with the alarm limit's symbol colour. In BAR and OUTLINE modes it
    /// restores the background saved by PreAdjustTextForAlarmEmphasis and resets the line width to
    /// 1.0. NONE and unknown modes change nothing.
    /// </summary>
    protected void PostAdjustTextForAlarmEmphasis(ChartLabel text, int sampleindex, int mode)
    {
        Color linecolor = text.LineColor;
        int index = chartData.primaryControlLimitAlarms[sampleindex];
        if (index == ChartCalcEngine.NO_ALARM)
            index = chartData.secondaryControlLimitAlarms[sampleindex];
        if (index != ChartCalcEngine.NO_ALARM)
        {
            SPCControlLimitRecord limit = (SPCControlLimitRecord)chartData.controlLimitValues[index];
            SPCControlPlotObjectData plotobj = limit.SPCPlotObjectData;
            if (limit.controlLimitType != SPCControlLimitRecord.LIMIT_NONE && plotobj != null)
            {
                linecolor = plotobj.LinePlot.LineColor;
                linecolor = limit.SymbolColor;

                switch (mode)
                {
                    case ALARM_HIGHLIGHT_NONE:  /* no alarm emphasis */
                        break;
                    case ALARM_HIGHLIGHT_TEXT: /* use linecolor to color the alarm condition text */
                        text.LineColor = linecolor;
                        text.TextBgMode = false;
                        break;
                    case ALARM_HIGHLIGHT_OUTLINE:
                    case ALARM_HIGHLIGHT_BAR:
                        chartTable.TableBackgroundMode = (int)oldBGMode;
                        chartTable.BackgroundColor1 = oldBgColor1;
                        chartTable.BackgroundColor2 = oldBgColor2;
                        chartTable.BackgroundLineWidth = 1.0;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    // Display sampled data values 
    protected void DisplayCategoryValues()
    {
        // Writes one row per sample category: its description in the header column, then one value
        // per visible record, each wrapped in the alarm emphasis pair.
        if (chartData != null)
        {
            string string1 = "";
            int j;
            SPCSampledValueRecord x;
            double xpos1 = graphStartPosX;
            int displaydecs = this.chartData.DefectiveDecimalPrecision;
            int numsamplecategories = this.chartData.NumSampleCategories;
            for (int i = 0; i < numsamplecategories; i++)
            {
                x = (SPCSampledValueRecord)chartData.sampledValues[i];
                // With automatic precision, decimals come from the mean of the first category
                // only. displaydecs is then no longer AUTO, so later categories reuse that number.
                if (displaydecs == ChartObj.DECIMAL_POINT_AUTO)
                {
                    double val = x.GetCalculatedValueStatistic(ChartCalcEngine.MEAN);
                    displaydecs = SPCControlChartData.CalcRangeBasedDecimalPos(val);
                }
                chartTable.IncrementRow(1);
                string1 = x.ValueDescription;
                chartTable.AddStringItem(string1);
                chartTable.CurrentColumnPosition = xpos1;
                for (j = chartData.datatableStartIndex; j < chartData.datatableStopIndex; j++)
                {
                    PreAdjustTextForAlarmEmphasis(j, this.tableAlarmEmphasisMode);
                    ChartLabel text = null;
                    // Invalid samples are shown as INVALID_STRING, centred in a cell one column
                    // wide, instead of a number.
                    if (chartData.IsSampledValueValid(i, j))
                        text = chartTable.AddNumericItem(chartData.GetSampledValue(i, j), displaydecs);
                    else
                        text = chartTable.AddStringItem(TableDisplayDoublePlotData.INVALID_STRING,chartTable.NumericColumnSpacing,TextConstants.CENTER);
                    PostAdjustTextForAlarmEmphasis(text, j, this.tableAlarmEmphasisMode);
                }
            }
        }
    }

    /// <summary>
    /// One row holding the subgroup sample count of each visible record.
    /// </summary>
    protected void DisplayTotalSamples()
    {
        if (chartData != null)
        {
            chartTable.IncrementRow(1);
            chartTable.AddStringItem(chartData.numberSamplesValueRowHeader);
            chartTable.CurrentColumnPosition = graphStartPosX;
            for (int i = chartData.datatableStartIndex; i < chartData.datatableStopIndex; i++)
            {
                PreAdjustTextForAlarmEmphasis(i, this.tableAlarmEmphasisMode);
                ChartLabel text = chartTable.AddCalculatedItem((double)chartData.numberSamplesPerSubgroup[i]);
                PostAdjustTextForAlarmEmphasis(text, i, this.tableAlarmEmphasisMode);
            }
        }
    }

    /// <summary>
    /// One row holding the time stamp of each visible record, formatted by the table's time
    /// template.
    /// </summary>
    protected void DisplayTimeValues()
    {
        if (chartData != null)
        {
            chartTable.IncrementRow(1);
            chartTable.AddStringItem(chartData.timeValueRowHeader);
            chartTable.CurrentColumnPosition = graphStartPosX;
            for (int i = chartData.datatableStartIndex; i < chartData.datatableStopIndex; i++)
            {
                PreAdjustTextForAlarmEmphasis(i, this.tableAlarmEmphasisMode);
                ChartLabel text = chartTable.AddTimeItem(chartData.GetTimeValue(i));
                PostAdjustTextForAlarmEmphasis(text, i, this.tableAlarmEmphasisMode);
            }
        }
    }

    /// <summary>
    /// Writes the alarm status row and, when enabled, registers each cell with the alarm status
    /// tooltip. When the secondary chart is shown, each record gets two half-width cells, primary
    /// then secondary. That row starts a quarter column left of graphStartPosX, so with a spacing
    /// of 0.02 it starts at 0.115 with cells 0.01 wide. Otherwise each record gets one full-width
    /// cell.
    /// </summary>
    protected void DisplayAlarmStatusValues()
    {
        if (chartData != null)
        {
            chartTable.IncrementRow(0);
            chartTable.AddStringItem(chartData.alarmStatusValueRowHeader);
            if (secondaryChart.DisplayChart)
                chartTable.CurrentColumnPosition = graphStartPosX - chartTable.NumericColumnSpacing / 4.0;
            else
                chartTable.CurrentColumnPosition = graphStartPosX;

            // The tooltip object is kept on chartData and reused. Its list is emptied so it holds
            // only the cells of this rebuild.
            if (this.enableAlarmStatusToolTip)
            {
                if (chartData.AlarmStatusToolTips == null)
                    chartData.AlarmStatusToolTips = new AlarmStatusToolTip(this, System.Windows.Input.MouseButton.Left);

                chartData.AlarmStatusToolTips.SetChartObjComponent(this);
                MouseListeners.AddMouseListener(chartData.AlarmStatusToolTips);
                chartData.AlarmStatusToolTips.AlarmList.Clear();
            }
            // SetEnable is called whenever the tooltip object exists, whether or not tooltips
            // were set up in the block above.
            if (chartData.AlarmStatusToolTips != null)
                chartData.AlarmStatusToolTips.SetEnable(this.enableAlarmStatusToolTip);

            for (int j = chartData.datatableStartIndex; j < chartData.datatableStopIndex; j++)
            {
                PreAdjustTextForAlarmEmphasis(j, this.tableAlarmEmphasisMode);
                if (secondaryChart.DisplayChart)
                {
                    NotesLabel prilabel = chartTable.AddNotesItem(ChartText.DEFAULTSTRING, ChartText.EMPTYSTRING, chartTable.NumericColumnSpacing / 2.0, TextConstants.CENTER);
                    NotesLabel seclabel = chartTable.AddNotesItem(ChartText.DEFAULTSTRING, ChartText.EMPTYSTRING, chartTable.NumericColumnSpacing / 2.0, TextConstants.CENTER);
                    this.CheckAlarmDisplayStatus(j, prilabel, seclabel);
                    PostAdjustTextForAlarmEmphasis(prilabel, j, this.tableAlarmEmphasisMode);
                    PostAdjustTextForAlarmEmphasis(seclabel, j, this.tableAlarmEmphasisMode);
                    // Cells go to the tooltip only when tooltips are on; otherwise the enable flag
                    // set above keeps an existing tooltip off.
                    if (enableAlarmStatusToolTip)
                    {
                        chartData.AlarmStatusToolTips.AddAlarmStatusObject(prilabel);
                        chartData.AlarmStatusToolTips.AddAlarmStatusObject(seclabel);
                    }
                }
                else
                {
                    NotesLabel prilabel = chartTable.AddNotesItem(ChartText.DEFAULTSTRING, ChartText.EMPTYSTRING, chartTable.NumericColumnSpacing, TextConstants.CENTER);
                    this.CheckAlarmDisplayStatus(j, prilabel, null);
                    PostAdjustTextForAlarmEmphasis(prilabel, j, this.tableAlarmEmphasisMode);
                    if (enableAlarmStatusToolTip)
                        chartData.AlarmStatusToolTips.AddAlarmStatusObject(prilabel);
                }
            }
        }
    }

    /// <summary>
    /// Writes the notes row. Each visible record shows the yes or no short string, depending on
    /// whether its note is non-empty, and keeps the full note as the long string for the notes
    /// tooltip.
    /// </summary>
    void DisplayNotesValues()
    {
        if (chartData != null)
        {
            string shortstring = "";
            string longstring = "";
            chartTable.IncrementRow(0);
            chartTable.AddStringItem(chartData.NotesHeader);
            chartTable.CurrentColumnPosition = graphStartPosX;
            if (enableNotesToolTip)
            {
                if (chartData.NotesToolTips == null)
                    chartData.NotesToolTips = new NotesToolTip(this,MouseButton.Left);

                chartData.NotesToolTips.SetChartObjComponent(this);
                MouseListeners.AddMouseListener(chartData.NotesToolTips);
                chartData.NotesToolTips.NotesList.Clear();
                // The tooltip receives chartData.notesString again on each rebuild.
                chartData.NotesToolTips.NotesString = chartData.notesString;
            }
            if (chartData.NotesToolTips != null)
                chartData.NotesToolTips.SetEnable(this.enableNotesToolTip);

            for (int i = chartData.datatableStartIndex; i < chartData.datatableStopIndex; i++)
            {
                longstring = chartData.GetNotesString(i);
                if (longstring.Length > 0)
                    shortstring = NotesToolTip.DefaultShortStringYes;
                else
                    shortstring = NotesToolTip.DefaultShortStringNo;
                PreAdjustTextForAlarmEmphasis(i, this.tableAlarmEmphasisMode);
                NotesLabel text = chartTable.AddNotesItem(shortstring, longstring, chartTable.NumericColumnSpacing, TextConstants.CENTER);
                PostAdjustTextForAlarmEmphasis(text, i, this.tableAlarmEmphasisMode);
                // StringIndex stores the record index i, not the column within the window; with a
                // window starting at 70, the first cell gets 70.
                text.StringIndex = i;
                if (enableNotesToolTip)
                    chartData.NotesToolTips.AddNotesObject(text);
            }
        }
    }

    /// <summary>
    /// Writes one row per calculated value series, with each cell wrapped in the alarm emphasis
    /// pair. Automatic decimals come from the first series' mean and are reused for the rest, as in
    /// DisplayCategoryValues.
    /// </summary>
    void DisplayCalculatedValues()
    {
        if (chartData != null)
        {
            string tempstr;
            int j;
            SPCCalculatedValueRecord x;
            int numcalcvalues = chartData.NumCalculatedValues;
            int displaydecs = this.chartData.CalculatedValueDecimalPrecision;
            for (int i = 0; i < numcalcvalues; i++)
            {
                x = chartData.GetCalculatedValueRecord(i);
                if (displaydecs == ChartObj.DECIMAL_POINT_AUTO)
                {
                    double val = x.GetCalculatedValueStatistic(ChartCalcEngine.MEAN);
                    displaydecs = SPCControlChartData.CalcRangeBasedDecimalPos(val);
                }
                chartTable.IncrementRow(1);
                tempstr = x.ValueDescription;
                chartTable.AddStringItem(tempstr);
                chartTable.CurrentColumnPosition = graphStartPosX;
                for (j = chartData.datatableStartIndex; j < chartData.datatableStopIndex; j++)
                {
                    PreAdjustTextForAlarmEmphasis(j, this.tableAlarmEmphasisMode);
                    ChartLabel text = chartTable.AddCalculatedItem(chartData.GetCalculatedValue(i, j), displaydecs);
                    PostAdjustTextForAlarmEmphasis(text, j, this.tableAlarmEmphasisMode);
                }
            }
        }
    }

    /// <summary>
    /// Writes one row per process capability series. Automatic precision always becomes 3 decimals
    /// here, with no rule based on the data.
    /// </summary>
    void DisplayProcessCapabilityValues()
    {
        if (chartData != null)
        {
            string tempstr;
            int j;
            SPCProcessCapabilityRecord x;
            int numvalues = chartData.NumProcessCapabilityValues;
            int displaydecs = this.chartData.ProcessCapabilityDecimalPrecision;
            for (int i = 0; i < numvalues; i++)
            {
                x = chartData.GetProcessCapabilityRecord(i);
                if (displaydecs == ChartObj.DECIMAL_POINT_AUTO)
                    displaydecs = 3;
                chartTable.IncrementRow(1);
                tempstr = x.ValueDescription;
                chartTable.AddStringItem(tempstr);
                chartTable.CurrentColumnPosition = graphStartPosX;
                for (j = chartData.datatableStartIndex; j < chartData.datatableStopIndex; j++)
                {
                    PreAdjustTextForAlarmEmphasis(j, this.tableAlarmEmphasisMode);
                    ChartLabel text = chartTable.AddProcessCapabilityItem(chartData.GetProcessCapabilityValue(i, j), displaydecs);
                    PostAdjustTextForAlarmEmphasis(text, j, this.tableAlarmEmphasisMode);
                }
            }
        }
    }

    /// <summary>
    /// Writes the header text rows. Level 1 gives a title, part number and chart number row plus a
    /// date row. Level 2 and above add a part name and operation row and an operator and machine
    /// row. Level 3 adds specification limits, unit of measure, gage and zero-equals items to those
    /// rows. The &gt;= tests rely on LEVEL1 &lt; LEVEL2 &lt; LEVEL3, and a level below LEVEL1
    /// writes nothing.
    /// </summary>
    void DisplayInputStringItems()
    {
        if (chartData != null && this.HeaderStringsLevel >= (int)SPCHeaderStringLevels.LEVEL1)
        {
            chartTable.IncrementRow(0);
            // The first item of each header row gets two text columns of width; the other items
            // use the default width.
            chartTable.AddStringItem(chartData.titleHeader + chartData.title, chartTable.TextColumnSpacing * 2.0);
            chartTable.AddStringItem(chartData.partNumberHeader + chartData.partNumber);
            chartTable.AddStringItem(chartData.chartNumberHeader + chartData.chartNumber);

            if (this.HeaderStringsLevel >= (int)SPCHeaderStringLevels.LEVEL2)
            {
                chartTable.IncrementRow(0);
                chartTable.AddStringItem(chartData.partNameHeader + chartData.partName, chartTable.TextColumnSpacing * 2.0);
                chartTable.AddStringItem(chartData.operationHeader + chartData.operation);
                if (this.HeaderStringsLevel == (int)SPCHeaderStringLevels.LEVEL3)
                    chartTable.AddStringItem(chartData.specificationLimitsHeader + chartData.specificationLimits);
                if (this.HeaderStringsLevel == (int)SPCHeaderStringLevels.LEVEL3)
                    chartTable.AddStringItem(chartData.unitOfMeasureHeader + chartData.unitOfMeasure);
                chartTable.IncrementRow(0);
                chartTable.AddStringItem(chartData.operatorHeader + chartData.theOperator, chartTable.TextColumnSpacing * 2.0);
                chartTable.AddStringItem(chartData.machineHeader + chartData.machine);
                if (this.HeaderStringsLevel == (int)SPCHeaderStringLevels.LEVEL3)
                    chartTable.AddStringItem(chartData.gageHeader + chartData.gage);
                if (this.HeaderStringsLevel == (int)SPCHeaderStringLevels.LEVEL3)
                    chartTable.AddStringItem(chartData.zeroEqualsHeader + chartData.zeroEquals);
            }
            chartTable.IncrementRow(0);
            chartTable.AddStringItem(chartData.dateHeader + chartData.dateString, chartTable.TextColumnSpacing * 2.0);
        }
    }

    /// <summary>
    /// Builds a panel's side histogram. The bins are the panel's yAxis1 tick values, the data are
    /// the Y values of the process variable dataset, and the histogram sits left of the plot with
    /// the panel's y scale. It reads CurrentNumberRecords points from that dataset, so
    /// InitializeChartDataset and InitChartObjects must run first.
    /// </summary>
    void InitializeFrequencyHistogram(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            double[] freqvalues;
            int numvalues = chartData.CurrentNumberRecords;
            int numfreqcategories = 1;
            double[] dataarray = new double[numvalues];
            double tempy1 = 1.0;
            if (chartobjects == null)
                return;
            tempy1 = chartobjects.yAxis1.AxisMax - chartobjects.yAxis1.AxisMin;
            double tempdelta = chartobjects.yAxis1.AxisTickSpace;
            // One bin value per axis tick, both ends included. An axis from 0 to 10 with ticks
            // every 2 gives (10 / 2) + 1 = 6 values: 0, 2, 4, 6, 8 and 10.
            numfreqcategories = (int)(tempy1 / tempdelta) + 1;
            freqvalues = new double[numfreqcategories];
            for (int j = 0; j < numfreqcategories; j++)
                freqvalues[j] = chartobjects.yAxis1.AxisMin + j * chartobjects.yAxis1.AxisTickSpace;
            PhysicalCoordinates pt = chartobjects.pPhysTransform1;
            if (xScaleMode == CartesianCoordinates.TIME)
            {
                for (int i = 0; i < numvalues; i++)
                    dataarray[i] = chartobjects.processVariableData.plotTimeSimpleDataset[i].Y;
            }
            else
            {
                for (int i = 0; i < numvalues; i++)
                    dataarray[i] = chartobjects.processVariableData.plotSimpleDataset[i].Y;
            }
            double startpos = chartobjects.histogramStartPos;
            // The histogram runs from histogramStartPos to histogramOffset left of the plot, and
            // is never narrower than 0.02. With a start of 0.0, graphStartPosX 0.2 and an offset
            // of 0.05, it spans 0.0 to 0.15.
            double stoppos = Math.Max(startpos + 0.02, this.graphStartPosX - chartobjects.histogramOffset);
            Rectangle2D graphborder = pt.GraphBorderFrame;
            chartobjects.frequencyHistogramChart.ChartOrientation = ChartObj.AXIS_HORZ;
            chartobjects.frequencyHistogramChart.InitFrequencyHistogram(freqvalues, dataarray);
            chartobjects.frequencyHistogramChart.GraphBorder = new Rectangle2D(startpos, graphborder.Y, stoppos - startpos, graphborder.Height);
            chartobjects.frequencyHistogramChart.ResetOnDraw = false;
            chartobjects.frequencyHistogramChart.AutoNormalCurve = true;
            chartobjects.frequencyHistogramChart.BuildChart(this);

            chartobjects.frequencyHistogramChart.YAxis.ChartObjEnable = ChartObj.OFF;
            chartobjects.frequencyHistogramChart.YAxisLab.ChartObjEnable = ChartObj.OFF;
            chartobjects.frequencyHistogramChart.YAxisTitle.ChartObjEnable = ChartObj.OFF;
            chartobjects.frequencyHistogramChart.XAxisTitle.ChartObjEnable = ChartObj.OFF;
            // Copying the panel's y scale lines each bin up with the same values on the main
            // chart. The x scale is kept non-negative and then inverted, so counts grow toward the
            // left.
            chartobjects.frequencyHistogramChart.CoordinateSystem.ScaleStartY = pt.ScaleStartY;
            chartobjects.frequencyHistogramChart.CoordinateSystem.ScaleStopY = pt.ScaleStopY;
            chartobjects.frequencyHistogramChart.CoordinateSystem.ScaleStartX = Math.Max(0.0, chartobjects.frequencyHistogramChart.CoordinateSystem.ScaleStartX);
            chartobjects.frequencyHistogramChart.CoordinateSystem.InvertScaleX();

            chartobjects.frequencyHistogramChart.XAxis.CalcAutoAxis();

            chartobjects.frequencyHistogramChart.XAxis.AxisIntercept = pt.ScaleStartY;
            chartobjects.frequencyHistogramChart.YAxis.CalcAutoAxis();

            chartobjects.frequencyHistogramChart.FrequencyHistogramPlot.ShowDatapointValue = false;

            chartobjects.frequencyHistogramChart.MainTitle.ChartObjEnable = ChartObj.OFF;
            chartobjects.frequencyHistogramChart.GraphBackground.ChartObjEnable = ChartObj.OFF;
            // The histogram's titles, y axis, y labels and background are hidden, and its own data
            // tooltip is disabled.
            chartobjects.frequencyHistogramChart.Datatooltip.SetEnable(false);
        }
    }

    /// <summary>
    /// Calculates limits and alarm indexes for the primary panel, then the secondary; nothing
    /// happens while chartData is null.
    /// </summary>
    public void AutoCalculateControlLimits()
    {
        if (chartData != null)
        {
            this.AutoCalculatePrimaryControlLimits();
            this.AutoCalculateSecondaryControlLimits();
        }
    }

    /// <summary>
    /// Sets a limit's value from the calculated arrays according to its limit kind. Indexes 0, 1
    /// and 2 of lcl and ucl hold the 1, 2 and 3 sigma limits. With a target of 10, lcl {9, 8, 7}
    /// and ucl {11, 12, 13}, a UCL_2SIGMA limit gets 12 and LCL_3SIGMA gets 7. Kinds not listed
    /// keep their current value.
    /// </summary>
    void AssignLimitValue(SPCControlPlotObjectData pobjdata, double target, double[] lcl, double[] ucl)
    {
        int type = pobjdata.SPCControlLimitType;
        switch (type)
        {
            case SPCControlPlotObjectData.TARGET:
                pobjdata.LimitValue = target;
                break;
            case SPCControlPlotObjectData.LCL_1SIGMA:
                pobjdata.LimitValue = lcl[0];
                break;
            case SPCControlPlotObjectData.LCL_2SIGMA:
                pobjdata.LimitValue = lcl[1];
                break;
            case SPCControlPlotObjectData.LCL_3SIGMA:
                pobjdata.LimitValue = lcl[2];
                break;
            // LCL_USER and UCL_USER are the zero-sigma rule lines, which lie on the target.
            case SPCControlPlotObjectData.LCL_USER:
                pobjdata.LimitValue = target;
                break;
            case SPCControlPlotObjectData.UCL_1SIGMA:
                pobjdata.LimitValue = ucl[0];
                break;
            case SPCControlPlotObjectData.UCL_2SIGMA:
                pobjdata.LimitValue = ucl[1];
                break;
            case SPCControlPlotObjectData.UCL_3SIGMA:
                pobjdata.LimitValue = ucl[2];
                break;
            case SPCControlPlotObjectData.UCL_USER:
                pobjdata.LimitValue = target;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// True for the listed attribute chart types. The limit methods treat these as having a
    /// subgroup size that varies per record, and recompute the limits for every record.
    /// </summary>
    public bool IsVariableSampleSizeControlChart()
    {
        bool ret = false;
        if (spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.U
            || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.NP
            || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.P
            || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.C
            || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.PRECONTROL_ATTRIBUTES
            || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.NPUltraPlane
            || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.PUltraPlane
            || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.CUltraPlane)
            ret = true;
        return ret;
    }

    /// <summary>
    /// First obtains an overall target and sigma arrays, then visits every primary control limit.
    /// For variable sample size charts, each limit is recomputed per record with that record's
    /// subgroup size, appended to the limit history and checked against the calculated value.
    /// Otherwise, calculated and inactive limits get a constant history and are checked per record.
    /// Hits go into primaryControlLimitAlarms, which the table and symbol colouring read during the
    /// next rebuild.
    /// </summary>
    public void AutoCalculatePrimaryControlLimits()
    {
        if (chartData != null)
        {
            double target = 0.0;
            double[] lcl = new double[3];
            double[] ucl = new double[3];
            double twosigma = 1.0;
            double limitsigma = 1.0;
            double limit2width = 0.0;
            // The first call uses the first record's subgroup size with true as its last argument;
            // the per-record calls below pass false.
            if (this.IsVariableSampleSizeControlChart())
                chartData.GetPrimaryControlLimits_VSS(primaryChart.chartValueIndex, secondaryChart.chartValueIndex, defaultControlLimitSigma, out target, out twosigma, out limitsigma, lcl, ucl, chartData.numberSamplesPerSubgroup[0], true);
            else
                chartData.GetPrimaryControlLimits(primaryChart.chartValueIndex, secondaryChart.chartValueIndex, defaultControlLimitSigma, out target, lcl, ucl);
            for (int i = 0; i < primaryChart.ControlLimitData.Count; i++)
            {
                SPCControlPlotObjectData pobjdata = primaryChart.GetControlLimitData(i);
                AssignLimitValue(pobjdata, target, lcl, ucl);
                // limitSigma2 stores the difference between the first and second UCL entries, and
                // centerlineValue stores the target.
                limit2width = ucl[0] - ucl[1];
                pobjdata.ControlLimitRecord.limitSigma2 = limit2width;
                pobjdata.ControlLimitRecord.centerlineValue = target;
                // Reset runs before the per-record loop, which then appends one history value per
                // record, so the limit can change from record to record as the subgroup size
                // changes.
                if (IsVariableSampleSizeControlChart())
                {
                    pobjdata.Reset();
                    // The alarm array is reset only while handling the first limit (i == 0), so
                    // later limits add to the same per-record results instead of wiping them.
                    if (i == 0)
                        chartData.primaryControlLimitAlarms.InitializeArray(ChartCalcEngine.NO_ALARM);
                    for (int j = 0; j < chartData.CurrentNumberRecords; j++)
                    {
                        chartData.UpdateIndex = j;
                        chartData.sampleSubgroupSize_VSS = chartData.numberSamplesPerSubgroup[j];
                        chartData.GetPrimaryControlLimits_VSS(primaryChart.chartValueIndex, secondaryChart.chartValueIndex, defaultControlLimitSigma, out target, out twosigma, out limitsigma, lcl, ucl, chartData.sampleSubgroupSize_VSS, false);
                        AssignLimitValue(pobjdata, target, lcl, ucl);
                        SPCControlLimitRecord limitrecord = pobjdata.ControlLimitRecord;
                        limitrecord.AddControlLimitHistoryValue(limitrecord.ControlLimitValue);
                        if (limitrecord.controlLimitType > SPCControlLimitRecord.LIMIT_NONE && j < chartData.CurrentNumberRecords)
                        {
                            double testvalue = chartData.GetCalculatedValue(primaryChart.chartValueIndex, j);
                            bool outofcontrol = limitrecord.CheckAlarm(testvalue);
                            if (outofcontrol)
                            {
                                // When several limits fire on one record, an LSL hit replaces the
                                // stored alarm only if its limit value is lower, and a USL hit
                                // only if higher. Types from LIMIT_TARGET to LIMIT_ULIMIT1SIGMA
                                // are recorded only when the record has no alarm yet. With LSL
                                // limits at 8 and 7 both crossed, the one at 7 is kept.
                                if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_LSL)
                                {
                                    if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) < chartData.GetControlLimitValue(chartData.primaryControlLimitAlarms[j]) || chartData.primaryControlLimitAlarms[j] == 0)
                                        chartData.primaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                }
                                else if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_USL)
                                {
                                    if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) > chartData.GetControlLimitValue(chartData.primaryControlLimitAlarms[j]) || chartData.primaryControlLimitAlarms[j] == 0)
                                        chartData.primaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                }
                                else if (limitrecord.ControlLimitType >= SPCControlLimitRecord.LIMIT_TARGET && limitrecord.ControlLimitType <= SPCControlLimitRecord.LIMIT_ULIMIT1SIGMA && chartData.primaryControlLimitAlarms[j] == ChartCalcEngine.NO_ALARM)
                                    chartData.primaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                // With autoLogAlarmsAsNotes set, every hit is added to that
                                // record's notes, so a record that crosses two limits gets two
                                // notes even if only one is kept as its alarm index.
                                if (chartData.autoLogAlarmsAsNotes)
                                    chartData.AddAlarmToNotes(j, chartData.GetTimeValue(j), limitrecord);
                            }
                        }
                    }
                }
                else if (pobjdata.limitMode == SPCControlPlotObjectData.LIMIT_MODE_CALCULATED || pobjdata.limitMode == SPCControlPlotObjectData.LIMIT_MODE_INACTIVE)
                {
                    // Fixed-size charts handle only limits in calculated or inactive mode;
                    // user-mode limits keep their history and are not checked here.
                    SPCControlLimitRecord limitrecord = pobjdata.ControlLimitRecord;
                    if (i == 0)
                        chartData.primaryControlLimitAlarms.InitializeArray(ChartCalcEngine.NO_ALARM);
                    // Skips limit records whose chart object is the secondary panel.
                    if (limitrecord.spcChartObject.chartPosition != SPCChartObjects.SECONDARY_CHART)
                    {
                        // Every history slot gets the current limit value, so the line is flat.
                        // Slots at or beyond CurrentNumberRecords are filled but not checked.
                        for (int j = 0; j < limitrecord.ControlLimitValues.Length; j++)
                        {
                            limitrecord.SetControlLimitHistoryValue(j, limitrecord.ControlLimitValue);
                            if (limitrecord.controlLimitType > SPCControlLimitRecord.LIMIT_NONE)
                            {
                                // For PRECONTROL_ATTRIBUTES the first record (j == 0) is never
                                // checked; every other chart type checks all records.
                                if (spcChartType != (int)com.ixnerel.spcchartwpf.SPCChartType.PRECONTROL_ATTRIBUTES || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.PRECONTROL_ATTRIBUTES && j > 0)
                                {
                                    if (j < chartData.CurrentNumberRecords)
                                    {
                                        double testvalue = 0.0;
                                        // A limit with its own calculatedValueSrc is tested
                                        // against that series; any other limit is tested against
                                        // the panel's chartValueIndex series.
                                        if (limitrecord.calculatedValueSrc != null)
                                        {
                                            testvalue = limitrecord.calculatedValueSrc.CalculatedValues[j];
                                        }
                                        else
                                            testvalue = chartData.GetCalculatedValue(primaryChart.chartValueIndex, j);
                                        bool outofcontrol = limitrecord.CheckAlarm(testvalue, j);
                                        if (outofcontrol)
                                        {
                                            if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_LSL)
                                            {
                                                if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) < chartData.GetControlLimitValue(chartData.primaryControlLimitAlarms[j]) || chartData.primaryControlLimitAlarms[j] == 0)
                                                    chartData.primaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                            }
                                            else if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_USL)
                                            {
                                                if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) > chartData.GetControlLimitValue(chartData.primaryControlLimitAlarms[j]) || chartData.primaryControlLimitAlarms[j] == 0)
                                                    chartData.primaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                            }
                                            else if (limitrecord.ControlLimitType >= SPCControlLimitRecord.LIMIT_TARGET && limitrecord.ControlLimitType <= SPCControlLimitRecord.LIMIT_ULIMIT1SIGMA && chartData.primaryControlLimitAlarms[j] == ChartCalcEngine.NO_ALARM)
                                                chartData.primaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                            if (chartData.autoLogAlarmsAsNotes)
                                                chartData.AddAlarmToNotes(j, chartData.GetTimeValue(j), limitrecord);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds a y range that fits both the plotted data and the limit values. It rebuilds the panel
    /// datasets, which refills autoScaleArrayList, and adds two-point datasets covering the minimum
    /// to maximum history of the two listed limit entries. It then autoscales over all of them and
    /// stores the result in minY and maxY, which InitializeTimeChart and InitializeBatchChart
    /// apply.
    /// </summary>
    public void AutoScaleChartYRange(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            double[] xvalues = new double[2];
            InitializeChartDataset(chartobjects);
            PhysicalCoordinates pd;
            // This temporary transform only supplies the x extent given to the limit datasets; the
            // transform is replaced further down.
            if (xScaleMode == CartesianCoordinates.GENERIC)
            {
                pd = new CartesianCoordinates();
                pd.AutoScale(chartobjects.processVariableData.plotSimpleDataset);
            }
            else
            {
                pd = new TimeCoordinates();
                pd.AutoScale(chartobjects.processVariableData.plotTimeSimpleDataset);
            }
            xvalues[0] = pd.ScaleStartX;
            xvalues[1] = pd.ScaleStopX;
            SPCControlPlotObjectData lobj = chartobjects.GetControlLimitData(SPCControlPlotObjectData.LINE_UCL);
            SPCControlPlotObjectData uobj = chartobjects.GetControlLimitData(SPCControlPlotObjectData.LINE_LCL);
            // Only entries that exist and are enabled add their history range to the autoscale
            // set.
            if ((lobj != null) && lobj.Enable)
            {
                double[] templcl = lobj.ControlLimitRecord.ControlLimitValues;
                double min = ChartSupport.GetMinimum(templcl);
                double max = ChartSupport.GetMaximum(templcl);
                double[] yvalues = new double[2] { min, max };
                SimpleDataset tempset = new SimpleDataset("lcl", xvalues, yvalues);
                chartobjects.autoScaleArrayList.Add(tempset);
            }
            if ((uobj != null) && uobj.Enable)
            {
                double[] tempulcl = uobj.ControlLimitRecord.ControlLimitValues;
                double min = ChartSupport.GetMinimum(tempulcl);
                double max = ChartSupport.GetMaximum(tempulcl);
                double[] yvalues = new double[2] { min, max };
                SimpleDataset tempset2 = new SimpleDataset("lcl", xvalues, yvalues);
                chartobjects.autoScaleArrayList.Add(tempset2);
            }
            // Copies the ArrayList into an array for AutoScale, which runs on a fresh cartesian
            // transform to get the combined y range.
            SimpleDataset[] tempyautoscaleds = new SimpleDataset[chartobjects.autoScaleArrayList.Count];
            for (int i = 0; i < chartobjects.autoScaleArrayList.Count; i++)
                tempyautoscaleds[i] = (SimpleDataset)chartobjects.autoScaleArrayList[i];
            pd = new CartesianCoordinates();
            pd.AutoScale(tempyautoscaleds);
            chartobjects.minY = pd.ScaleMinY;
            chartobjects.maxY = pd.ScaleMaxY;
        }
    }

    public void AutoScalePrimaryChartYRange()
    {
        if (chartData != null)
            AutoScaleChartYRange(primaryChart);
    }

    /// <summary>
    /// Fills a panel's time-based datasets from chartData. x is each record's time stamp, and y is
    /// the calculated or sampled value chosen by chartValueSource and chartValueIndex; the optional
    /// second series uses index + 1. Each dataset built is also added to autoScaleArrayList, which
    /// AutoScaleChartYRange uses for the y range.
    /// </summary>
    void InitializeChartTimeDataset(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            double[] yvalues;
            ChartCalendar[] xvalues;
            int numpts = chartData.CurrentNumberRecords;
            yvalues = new double[numpts];
            xvalues = new ChartCalendar[numpts];
            chartobjects.autoScaleArrayList.Clear();
            for (int i = 0; i < numpts; i++)
            {
                xvalues[i] = chartData.GetTimeValue(i);
                if (chartobjects.chartValueSource == SPCChartObjects.CALCULATED_VALUE_SOURCE)
                    yvalues[i] = chartData.GetCalculatedValue(chartobjects.chartValueIndex, i);
                else
                    yvalues[i] = chartData.GetSampledValue(chartobjects.chartValueIndex, i);
            }
            chartobjects.processVariableData.plotTimeSimpleDataset.InitDataset("Averages", xvalues, yvalues);
            // The generic dataset field is pointed at the time dataset, so code reading either
            // field sees the same series.
            chartobjects.processVariableData.plotSimpleDataset = chartobjects.processVariableData.plotTimeSimpleDataset;
            chartobjects.autoScaleArrayList.Add(chartobjects.processVariableData.plotTimeSimpleDataset);
            if (chartobjects.enableProcessVariableData2)
            {
                for (int i = 0; i < numpts; i++)
                {
                    xvalues[i] = chartData.GetTimeValue(i);
                    if (chartobjects.chartValueSource == SPCChartObjects.CALCULATED_VALUE_SOURCE)
                        yvalues[i] = chartData.GetCalculatedValue(chartobjects.chartValueIndex + 1, i);
                    else
                        yvalues[i] = chartData.GetSampledValue(chartobjects.chartValueIndex + 1, i);
                }
                chartobjects.processVariableData2.plotTimeSimpleDataset.InitDataset("Averages", xvalues, yvalues);
                chartobjects.processVariableData2.plotSimpleDataset = chartobjects.processVariableData2.plotTimeSimpleDataset;
                chartobjects.autoScaleArrayList.Add(chartobjects.processVariableData2.plotTimeSimpleDataset);
            }
            // Measurement mode clears the autoscale list first, so the individual measurements and
            // the limits, not the averaged series, set the y range.
            if (chartobjects.plotMeasurementValues)
            {
                chartobjects.autoScaleArrayList.Clear();
                for (int j = 0; j < chartobjects.SampledDataData.Count; j++)
                {
                    DoubleArray ysub = new DoubleArray();
                    TimeArray xsub = new TimeArray();
                    for (int i = 0; i < numpts; i++)
                    {
                        // Samples equal to double.MaxValue or marked invalid are left out, so a
                        // category dataset can have fewer points than there are records.
                        if (chartData.GetSampledValue(j, i) != double.MaxValue && chartData.IsSampledValueValid(j, i))
                        {
                            xsub.Add(chartData.GetTimeValue(i));
                            ysub.Add(chartData.GetSampledValue(j, i));
                        }
                    }
                    xvalues = xsub.GetElements();
                    yvalues = ysub.GetElements();
                    SPCControlPlotObjectData plotobj = chartobjects.GetSampledDataData(j);
                    TimeSimpleDataset tempset = new TimeSimpleDataset("Measurements", xvalues, yvalues);
                    plotobj.plotTimeSimpleDataset = tempset;
                    plotobj.plotSimpleDataset = plotobj.plotTimeSimpleDataset;
                    chartobjects.autoScaleArrayList.Add(tempset);
                }
            }
            yvalues = new double[numpts];
            xvalues = new ChartCalendar[numpts];
            for (int j = 0; j < chartobjects.ControlLimitData.Count; j++)
            {
                SPCControlPlotObjectData plotobj = chartobjects.GetControlLimitData(j);
                // Inactive and user-mode limits keep their existing datasets. The others get one
                // point per record, taken from the limit history.
                if (plotobj.limitMode != SPCControlPlotObjectData.LIMIT_MODE_INACTIVE && plotobj.limitMode != SPCControlPlotObjectData.LIMIT_MODE_USER)
                {
                    double[] limitvalues = new double[numpts];
                    for (int i = 0; i < numpts; i++)
                    {
                        xvalues[i] = chartData.GetTimeValue(i);
                        limitvalues[i] = plotobj.ControlLimitRecord.GetControlLimitHistoryValue(i);
                    }
                    plotobj.plotTimeSimpleDataset = new TimeSimpleDataset("Limit", xvalues, limitvalues);
                    plotobj.plotSimpleDataset = plotobj.plotTimeSimpleDataset;
                    chartobjects.autoScaleArrayList.Add(plotobj.plotTimeSimpleDataset);
                }
            }
        }
    }

    /// <summary>
    /// Same steps as InitializeChartTimeDataset, but with batch numbers as x values, for GENERIC
    /// scale mode.
    /// </summary>
    void InitializeChartSimpleDataset(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            double[] yvalues;
            double[] xvalues;
            int numpts = chartData.CurrentNumberRecords;
            yvalues = new double[numpts];
            xvalues = new double[numpts];
            chartobjects.autoScaleArrayList.Clear();
            for (int i = 0; i < numpts; i++)
            {
                xvalues[i] = chartData.GetBatchNumberValue(i);
                if (chartobjects.chartValueSource == SPCChartObjects.CALCULATED_VALUE_SOURCE)
                    yvalues[i] = chartData.GetCalculatedValue(chartobjects.chartValueIndex, i);
                else
                    yvalues[i] = chartData.GetSampledValue(chartobjects.chartValueIndex, i);
            }
            chartobjects.processVariableData.plotSimpleDataset.InitDataset("Averages", xvalues, yvalues);
            chartobjects.autoScaleArrayList.Add(chartobjects.processVariableData.plotSimpleDataset);
            if (chartobjects.enableProcessVariableData2)
            {
                for (int i = 0; i < numpts; i++)
                {
                    xvalues[i] = chartData.GetBatchNumberValue(i);
                    if (chartobjects.chartValueSource == SPCChartObjects.CALCULATED_VALUE_SOURCE)
                        yvalues[i] = chartData.GetCalculatedValue(chartobjects.chartValueIndex + 1, i);
                    else
                        yvalues[i] = chartData.GetSampledValue(chartobjects.chartValueIndex + 1, i);
                }
                chartobjects.processVariableData2.plotSimpleDataset.InitDataset("Averages", xvalues, yvalues);
                chartobjects.autoScaleArrayList.Add(chartobjects.processVariableData2.plotSimpleDataset);
            }
            if (chartobjects.plotMeasurementValues)
            {
                chartobjects.autoScaleArrayList.Clear();
                for (int j = 0; j < chartobjects.SampledDataData.Count; j++)
                {
                    DoubleArray ysub = new DoubleArray();
                    DoubleArray xsub = new DoubleArray();
                    for (int i = 0; i < numpts; i++)
                    {
                        if (chartData.GetSampledValue(j, i) != double.MaxValue && chartData.IsSampledValueValid(j, i))
                        {
                            xsub.Add(chartData.GetBatchNumberValue(i));
                            ysub.Add(chartData.GetSampledValue(j, i));
                        }
                    }
                    xvalues = xsub.GetElements();
                    yvalues = ysub.GetElements();
                    SPCControlPlotObjectData plotobj = chartobjects.GetSampledDataData(j);
                    SimpleDataset tempset = new SimpleDataset("Measurements", xvalues, yvalues);
                    plotobj.plotSimpleDataset = tempset;
                    chartobjects.autoScaleArrayList.Add(tempset);
                }
            }
            yvalues = new double[numpts];
            xvalues = new double[numpts];
            for (int j = 0; j < chartobjects.ControlLimitData.Count; j++)
            {
                SPCControlPlotObjectData plotobj = chartobjects.GetControlLimitData(j);
                if (plotobj.limitMode != SPCControlPlotObjectData.LIMIT_MODE_INACTIVE && plotobj.limitMode != SPCControlPlotObjectData.LIMIT_MODE_USER)
                {
                    double[] limitvalues = new double[numpts];
                    for (int i = 0; i < numpts; i++)
                    {
                        xvalues[i] = chartData.GetBatchNumberValue(i);
                        limitvalues[i] = plotobj.ControlLimitRecord.GetControlLimitHistoryValue(i);
                    }
                    plotobj.plotSimpleDataset = new SimpleDataset("UCL Data", xvalues, limitvalues);
                    chartobjects.autoScaleArrayList.Add(plotobj.plotSimpleDataset);
                }
            }
        }
    }

    void InitializeChartDataset(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            if (xScaleMode == CartesianCoordinates.GENERIC)
                InitializeChartSimpleDataset(chartobjects);
            else
                InitializeChartTimeDataset(chartobjects);
        }
    }

    /// <summary>
    /// True only in GENERIC scale with string label mode 1 or 2.
    /// </summary>
    bool IsXAxisStringMode()
    {
        bool returnvalue = false;
        if (xScaleMode == CartesianCoordinates.GENERIC && (xAxisStringLabelMode == 2 || xAxisStringLabelMode == 1))
            returnvalue = true;
        return returnvalue;
    }

    /// <summary>
    /// Without the scrollbar, picks a window ending near the newest records and sets chartStartTime
    /// to the first record's time. With 120 records and 50 per chart, start = max(0, 120 - 50 - 1)
    /// = 69 and stop = min(119, 69 + 49) = 118. With the scrollbar on, the indexes set by
    /// RescaleGraphsToScrollbar are left alone.
    /// </summary>
    void InitializeStartTimeIndexes(SPCChartObjects chartobjects)
    {
        if (!enableScrollBar)
        {
            chartData.datatableStartIndex = Math.Max(0, chartData.CurrentNumberRecords - chartData.numRecordsPerChart - 1);
            chartData.datatableStopIndex = Math.Min(chartData.CurrentNumberRecords - 1, chartData.datatableStartIndex + chartData.numRecordsPerChart - 1);
            chartData.chartStartTime = chartData.GetTimeValue(0);
        }
    }

    /// <summary>
    /// Sets a panel's time window. Without the scrollbar, when more points exist than fit, the
    /// start moves forward from chartStartTime by (points - perChart - 1) increments. The stop is
    /// perChart - 1 increments after the start. With 5-minute steps, 120 points and 50 per chart,
    /// the start is 345 minutes after the first record and the stop 245 minutes after the start.
    /// </summary>
    void InitializeTimeChart(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            TimeCoordinates pt = chartobjects.pTimeTransform1;
            chartobjects.pPhysTransform1 = pt;
            this.InitializeStartTimeIndexes(chartobjects);
            // The scale set by AutoScale here is replaced right after by the explicit start, stop
            // and y limits taken from minY and maxY.
            pt.AutoScale(chartobjects.processVariableData.plotTimeSimpleDataset);
            ChartCalendar tempcal1 = (ChartCalendar)chartData.chartStartTime.Clone();
            if (!enableScrollBar && chartobjects.processVariableData.plotTimeSimpleDataset.NumberDatapoints > chartData.NumRecordsPerChart)
            {
                if (chartData.timeIncrementMinutes >= 1.0)
                {
                    // Increments of a minute or more are truncated to whole minutes, so 1.5
                    // becomes 1. Shorter increments use whole seconds, so 0.5 gives 30.
                    int tempi = (int)chartData.timeIncrementMinutes;
                    tempcal1.Add(ChartCalendar.MINUTE, tempi * (chartobjects.processVariableData.plotTimeSimpleDataset.NumberDatapoints - chartData.NumRecordsPerChart - 1));
                }
                else
                {
                    int temps = (int)(chartData.timeIncrementMinutes * 60.0);
                    tempcal1.Add(ChartCalendar.SECOND, temps * (chartobjects.processVariableData.plotTimeSimpleDataset.NumberDatapoints - chartData.NumRecordsPerChart - 1));
                }
            }
            ChartCalendar tempcal2 = (ChartCalendar)tempcal1.Clone();
            if (chartData.timeIncrementMinutes >= 1.0)
            {
                int tempj = (int)chartData.timeIncrementMinutes;
                tempcal2.Add(ChartCalendar.MINUTE, tempj * (chartData.numRecordsPerChart - 1));
            }
            else
            {
                int temps = (int)(chartData.timeIncrementMinutes * 60.0);
                tempcal2.Add(ChartCalendar.SECOND, temps * (chartData.numRecordsPerChart - 1));
            }
            pt.SetTimeScaleStart(tempcal1);
            pt.SetTimeScaleStop(tempcal2);
            pt.SetScaleStartY(chartobjects.minY);
            pt.SetScaleStopY(chartobjects.maxY);
        }
    }

    /// <summary>
    /// Sets up a panel's data tooltip when enabled. Y values get two more decimals than the primary
    /// y-axis labels. X values use a zero-decimal number for batch numbers, or the time template
    /// otherwise. The enable flag is applied in both cases, so a disabled tooltip is switched off.
    /// </summary>
    void InitializeDataToolTips(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            if (enableDataToolTip)
            {
                if (primaryChart.yAxisLab != null)
                {
                    int tempdecs = primaryChart.yAxisLab.AxisLabelsDecimalPos + 2;
                    NumericLabel yvalueNumericLabel = (NumericLabel)chartobjects.datatooltip.YValueTemplate;
                    yvalueNumericLabel.DecimalPos = tempdecs;
                }
                if (xScaleMode == CartesianCoordinates.GENERIC)
                {
                    chartobjects.XValueTemplate.DecimalPos = 0;
                    chartobjects.datatooltip.SetXValueTemplate(chartobjects.XValueTemplate);
                }
                else
                    chartobjects.datatooltip.SetXValueTemplate(chartobjects.xTimeValueTemplate);
                chartobjects.datatooltip.SetChartObjComponent(this);
                MouseListeners.AddMouseListener(chartobjects.datatooltip);
            }
            chartobjects.datatooltip.SetEnable(enableDataToolTip);
        }
    }

    /// <summary>
    /// Without the scrollbar, shows the newest records: with 120 records and 50 per chart the
    /// window runs from 70 up to 120 exclusive, and the panel's batch axis starts at 70. With fewer
    /// records than fit, the window starts at 0.
    /// </summary>
    void InitializeStartBatchIndexes(SPCChartObjects chartobjects)
    {
        if (!enableScrollBar)
        {
            chartData.datatableStartIndex = Math.Max(0, chartData.CurrentNumberRecords - chartData.numRecordsPerChart);
            chartData.datatableStopIndex = Math.Min(chartData.CurrentNumberRecords, chartData.datatableStartIndex + chartData.NumRecordsPerChart);
            chartobjects.batchStartValue = chartData.datatableStartIndex;
        }
    }

    /// <summary>
    /// Sets a panel's batch-number x range: it starts at the window start and ends perChart - 1
    /// increments later. Starting at 70 with an increment of 1 and 50 per chart gives 70 to 119.
    /// The y range comes from minY and maxY.
    /// </summary>
    void InitializeBatchChart(SPCChartObjects chartobjects)
    {
        if (chartData != null)
        {
            CartesianCoordinates pt = chartobjects.pCartesianTransform1;
            chartobjects.pPhysTransform1 = pt;
            pt.AutoScale(chartobjects.processVariableData.plotSimpleDataset);
            // In scrollbar mode this start is kept; otherwise InitializeStartBatchIndexes replaces
            // it with the start of the newest records.
            chartobjects.batchStartValue = chartData.datatableStartIndex;
            this.InitializeStartBatchIndexes(chartobjects);
            chartobjects.batchStopValue = chartobjects.batchStartValue + chartobjects.batchIncrement * (chartData.numRecordsPerChart - 1);
            pt.SetScaleStartX(chartobjects.batchStartValue);
            pt.SetScaleStopX(chartobjects.batchStopValue);
            pt.SetScaleStartY(chartobjects.minY);
            pt.SetScaleStopY(chartobjects.maxY);
        }
    }

    /// <summary>
    /// Gives every record of the process variable plots its own symbol attributes. In
    /// ALARM_HIGHLIGHT_SYMBOL mode it then recolours visible records that have an alarm for this
    /// panel with the alarm limit's symbol colour. spcPlotObj is cast to SimpleLineMarkerPlot, so
    /// the plot must be of that type, and both series' plots are written.
    /// </summary>
    void EnhanceLineMarkerPlotSymbols(SPCChartObjects chartobjects)
    {
        ChartAttribute symbolattrib = (ChartAttribute)((SimpleLineMarkerPlot)chartobjects.processVariableData.spcPlotObj).SymbolAttributes.Clone();
        chartobjects.processVariableData.spcPlotObj.InitSegmentAttributes(symbolattrib, chartData.CurrentNumberRecords);
        ChartAttribute symbolattrib2 = (ChartAttribute)((SimpleLineMarkerPlot)chartobjects.processVariableData.spcPlotObj).SymbolAttributes.Clone();
        // The second series' segment attributes are cloned from the first series' symbol
        // attributes.
        chartobjects.processVariableData2.spcPlotObj.InitSegmentAttributes(symbolattrib2, chartData.CurrentNumberRecords);
        if (chartAlarmEmphasisMode == ALARM_HIGHLIGHT_SYMBOL)
        {
            bool alarmdetected = false;
            for (int j = chartData.datatableStartIndex; j < chartData.datatableStopIndex; j++)
            {
                symbolattrib = (ChartAttribute)((SimpleLineMarkerPlot)chartobjects.processVariableData.spcPlotObj).SymbolAttributes.Clone();
                symbolattrib2 = (ChartAttribute)((SimpleLineMarkerPlot)chartobjects.processVariableData.spcPlotObj).SymbolAttributes.Clone();
                alarmdetected = false;
                // The primary panel reads primaryControlLimitAlarms; any other panel reads
                // secondaryControlLimitAlarms.
                if (chartobjects.chartPosition == SPCChartObjects.PRIMARY_CHART)
                {
                    SPCControlLimitRecord limit = (SPCControlLimitRecord)chartData.controlLimitValues[chartData.primaryControlLimitAlarms[j]];
                    SPCControlPlotObjectData plotobj = limit.SPCPlotObjectData;
                    if (limit.controlLimitType != SPCControlLimitRecord.LIMIT_NONE && plotobj != null)
                    {
                        symbolattrib2.FillColor = symbolattrib.FillColor = plotobj.LinePlot.LineColor;
                        symbolattrib2.FillColor = symbolattrib.FillColor = limit.SymbolColor;
                        alarmdetected = true;
                    }
                }
                else
                {
                    SPCControlLimitRecord limit = (SPCControlLimitRecord)chartData.controlLimitValues[chartData.secondaryControlLimitAlarms[j]];
                    SPCControlPlotObjectData plotobj = limit.SPCPlotObjectData;
                    if (limit.controlLimitType != SPCControlLimitRecord.LIMIT_NONE && plotobj != null)
                    {
                        symbolattrib2.FillColor = symbolattrib.FillColor = plotobj.LinePlot.LineColor;
                        symbolattrib2.FillColor = symbolattrib.FillColor = limit.SymbolColor;
                        alarmdetected = true;
                    }
                }
                if (alarmdetected)
                {
                    // The outline colour is set to the fill colour, so the whole symbol shows the
                    // alarm colour.
                    symbolattrib.PrimaryColor = symbolattrib.FillColor;
                    symbolattrib2.PrimaryColor = symbolattrib2.FillColor;
                    chartobjects.processVariableData.spcPlotObj.SetSegmentAttributes(j, symbolattrib);
                    chartobjects.processVariableData2.spcPlotObj.SetSegmentAttributes(j, symbolattrib2);
                }
            }
        }
    }

    /// <summary>
    /// Lays out one panel below the table and adds its backgrounds, axes, labels, titles, grids,
    /// series, limit lines and annotations to the view. It reads chartTable.CurrentRowPosition, so
    /// DisplayTableData must run first.
    /// </summary>
    void InitChartObjects(SPCChartObjects chartobjects)
    {
        double extraplotspace = this.bottomLabelMargin;
        if (chartData != null)
        {
            ChartView g = this;
            if (xScaleMode == CartesianCoordinates.GENERIC)
                this.InitializeBatchChart(chartobjects);
            else
            {
                this.InitializeTimeChart(chartobjects);
                // Time axes get 0.02 more space below the plot than batch axes.
                extraplotspace += .02;
            }
            // Worked layout: a table ending at 0.30 with an offset of 0.02 starts the plot at
            // 0.32, and with a bottom of 0.9 the height is 0.58. In time mode the extra space is
            // 0.035. A single chart ends at 0.865. With two charts, the first ends at 0.32 + 0.29
            // - 0.0375 = 0.5725 and the second spans 0.6475 to 0.865.
            graphStartPosY1 = chartTable.CurrentRowPosition + graphTopTableOffset;
            double graphheight = graphBottomPos - graphStartPosY1;
            // Chart y-axis layout must be determined before calling initializeChartDataset()
            if (!secondaryChart.displayChart)
                graphStopPosY1 = graphStartPosY1 + graphheight - extraplotspace;
            else
                graphStopPosY1 = graphStartPosY1 + graphheight / 2.0 - interGraphMargin / 2.0;
            graphStartPosY2 = graphStopPosY1 + interGraphMargin;
            graphStopPosY2 = graphBottomPos - extraplotspace;
            if (chartobjects.chartPosition == SPCChartObjects.SECONDARY_CHART)
                chartobjects.pPhysTransform1.SetGraphBorderDiagonal(graphStartPosX, graphStartPosY2, graphStopPosX, graphStopPosY2);
            else
                chartobjects.pPhysTransform1.SetGraphBorderDiagonal(graphStartPosX, graphStartPosY1, graphStopPosX, graphStopPosY1);
            // Only the primary panel adds the graph background; both panels add their plot
            // backgrounds.
            if (chartobjects.chartPosition == SPCChartObjects.PRIMARY_CHART)
                g.AddChartObject(chartobjects.graphBackground);
            g.AddChartObject(chartobjects.plotBackground);
            chartobjects.xAxis.InitAxis(chartobjects.pPhysTransform1, ChartObj.AXIS_HORZ);
            chartobjects.xAxis.CalcAutoAxis();
            if (IsXAxisStringMode())
            {
                // String labels need one tick per batch, so the linear axis tick spacing is set to
                // 1.
                chartobjects.xLinearAxis.AxisTickSpace = 1.0;
                chartobjects.xAxis.AxisMinorTicksPerMajor = ChartObj.ON;
            }
            g.AddChartObject(chartobjects.xAxis);
            chartobjects.yAxis1.InitAxis(chartobjects.pPhysTransform1, ChartObj.AXIS_VERT);
            chartobjects.yAxis1.CalcAutoAxis();
            g.AddChartObject(chartobjects.yAxis1);
            chartobjects.yAxis2.InitAxis(chartobjects.pPhysTransform1, ChartObj.AXIS_VERT);
            chartobjects.yAxis2.CalcAutoAxis();
            // The second y axis sits at the right end of the x scale with its ticks pointing
            // above. UpdateControlLimitLabel offsets off-line limit labels by its tick length.
            chartobjects.yAxis2.AxisIntercept = chartobjects.pPhysTransform1.GetScaleStopX();
            chartobjects.yAxis2.AxisTickDir = TextConstants.ABOVE;
            g.AddChartObject(chartobjects.yAxis2);
            if (IsXAxisStringMode())
                chartobjects.xAxisLab = chartobjects.xStringAxisLab;
            chartobjects.xAxisLab.SetBaseAxis(chartobjects.xAxis);
            chartobjects.xAxisLab.CalcAutoAxisLabels();
            if (xScaleMode == CartesianCoordinates.TIME)
            {
                chartobjects.xTimeAxisLab.CustomTimeCrossoverFormatString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.defaultDateFormat);
                if (xAxisCustomDateTimeFormatString.Length > 0)
                    chartobjects.xTimeAxisLab.CustomTimeFormatString = xAxisCustomDateTimeFormatString;
            }
            // Modify the X-Axis String array to contain the sample number value
            if (IsXAxisStringMode())
            {
                // One label per batch in the window, both ends included, so batches 70 to 119 give
                // 50 strings.
                int numaxispoints = chartobjects.batchStopValue - chartobjects.batchStartValue + 1;
                string[] temps = new string[numaxispoints];
                if (xAxisStringLabelMode == 2)
                {
                    // chartData.axisUserDefinedStrings must hold an entry for every batch up to
                    // batchStopValue.
                    for (int j = 0; j < numaxispoints; j++)
                        temps[j] = chartData.axisUserDefinedStrings[chartobjects.batchStartValue + j];
                }
                else if (xAxisStringLabelMode == 1)
                {
                    // A clone of the table's time template formats each time stamp, so the table's
                    // own template is not changed.
                    TimeLabel tempt = (TimeLabel)chartTable.TimeItemTemplate.Clone();
                    for (int j = 0; j < numaxispoints; j++)
                    {
                        ChartCalendar temptime = chartData.timeStampValues[chartobjects.batchStartValue + j];
                        tempt.TimeValue = temptime;
                        if (xAxisCustomDateTimeFormatString.Length > 0)
                            tempt.SetCustomTimeFormatString(xAxisCustomDateTimeFormatString);
                        temps[j] = tempt.GetTextString();
                    }
                }
                else
                {
                    for (int j = 0; j < numaxispoints; j++)
                    {
                        int temp1 = chartobjects.batchStartValue + j;
                        temps[j] = temp1.ToString();
                    }
                }
                chartobjects.xStringAxisLab.SetAxisLabelsStrings(temps, temps.Length);
                chartobjects.xAxisLab.SetTextRotation(xAxisLabelRotation);
                chartobjects.xAxisLab.SetOverlapLabelMode(xAxisOverlapLabelMode);
                chartobjects.xAxis.SetAxisTickOrigin(chartobjects.pPhysTransform1.ScaleMinX);
            }
            g.AddChartObject(chartobjects.xAxisLab);
            chartobjects.yAxisLab.SetBaseAxis(chartobjects.yAxis1);
            chartobjects.yAxisLab.CalcAutoAxisLabels();
            g.AddChartObject(chartobjects.yAxisLab);
            string temp = chartData.GetYAxisTitle(chartobjects.chartValueSource, chartobjects.chartValueIndex);
            if (chartobjects.enableProcessVariableData2)
            {
                // With a second series, the title reads as the second series' title, a bar, then
                // the first series' title.
                temp = chartData.GetYAxisTitle(chartobjects.chartValueSource, chartobjects.chartValueIndex + 1) + "  |  " + temp;
            }
            chartobjects.yAxisTitle.SetTitleAxis(chartobjects.yAxis1);
            chartobjects.yAxisTitle.TextString = temp;
            g.AddChartObject(chartobjects.yAxisTitle);
            chartobjects.xAxisTitle.SetTitleAxis(chartobjects.xAxis);
            g.AddChartObject(chartobjects.xAxisTitle);
            chartobjects.xGrid.InitGrid(chartobjects.xAxis, chartobjects.yAxis1, ChartObj.AXIS_HORZ, 0);
            // When gridsOnTop is set, both grids are placed at ChartObj.FRONT.
            if (gridsOnTop)
                chartobjects.xGrid.ZOrder = ChartObj.FRONT;
            g.AddChartObject(chartobjects.xGrid);
            chartobjects.yGrid.InitGrid(chartobjects.xAxis, chartobjects.yAxis1, ChartObj.AXIS_VERT, 0);
            if (gridsOnTop)
                chartobjects.yGrid.ZOrder = ChartObj.FRONT;
            g.AddChartObject(chartobjects.yGrid);
            chartobjects.mainTitle.ChartObjScale = chartobjects.pPhysTransform1;
            chartobjects.mainTitle.TitleType = TitleObj.TITLE;
            g.AddChartObject(chartobjects.mainTitle);
            chartobjects.footer.ChartObjScale = chartobjects.pPhysTransform1;
            chartobjects.footer.TitleType = TitleObj.FOOTNOTE;
            g.AddChartObject(chartobjects.footer);
            chartobjects.subHead.ChartObjScale = chartobjects.pPhysTransform1;
            chartobjects.subHead.TitleType = TitleObj.SUBTITLE;
            g.AddChartObject(chartobjects.subHead);
            // Added before EnhanceLineMarkerPlotSymbols sets its per-record symbol attributes.
            g.AddChartObject(chartobjects.processVariableData.spcPlotObj);
            EnhanceLineMarkerPlotSymbols(chartobjects);
            if (chartobjects.enableProcessVariableData2)
                g.AddChartObject(chartobjects.processVariableData2.spcPlotObj);
            if (chartobjects.plotMeasurementValues)
            {
                for (int j = 0; j < chartobjects.SampledDataData.Count; j++)
                {
                    SPCControlPlotObjectData plotobj = chartobjects.GetSampledDataData(j);
                    SimpleDataset sampledset = (SimpleDataset)plotobj.plotSimpleDataset;
                    SimpleVersaPlot spcplobj = chartobjects.GetSampledDataData(j).spcPlotObj;
                    spcplobj.SetDataset(sampledset);
                    g.AddChartObject(spcplobj);
                }
            }
            // Every limit has its label placed and its line rebound to the panel transform before
            // both are added, so limits follow the current scale.
            for (int j = 0; j < chartobjects.ControlLimitData.Count; j++)
            {
                SPCControlPlotObjectData plotobj = chartobjects.GetControlLimitData(j);
                this.UpdateControlLimitLabel(chartobjects.pPhysTransform1, plotobj, TextConstants.RIGHT, 0);
                this.UpdateControlLine(chartobjects.pPhysTransform1, plotobj);
                AddChartObject(plotobj.spcPlotObj);
                AddChartObject(plotobj.LineLabelObj);
            }
            // Annotations are cloned on each rebuild and bound to the panel's transform; the
            // stored objects themselves are not added.
            for (int i = 0; i < chartobjects.annotationArray.Count; i++)
            {
                ChartText temptext1 = (ChartText)chartobjects.annotationArray[i];
                ChartText tempclone = (ChartText)temptext1.Clone();
                tempclone.ChartObjScale = chartobjects.pPhysTransform1;
                g.AddChartObject(tempclone);
            }
            // Only the primary panel sets up data tooltips.
            if (chartobjects.chartPosition == SPCChartObjects.PRIMARY_CHART)
                InitializeDataToolTips(chartobjects);

        }
    }

    /// <summary>
    /// Mirrors AutoCalculatePrimaryControlLimits for the secondary panel, writing
    /// secondaryControlLimitAlarms and testing the secondary chartValueIndex series. Unlike the
    /// primary version, the fixed-size branch does not check the limit record's chart position.
    /// </summary>
    public void AutoCalculateSecondaryControlLimits()
    {
        if (chartData != null)
        {
            double target = 0.0;
            double[] lcl = new double[3];
            double[] ucl = new double[3];
            double twosigma = 1.0;
            double limitsigma = 1.0;
            double limit2width = 0.0;
            if (IsVariableSampleSizeControlChart())
                chartData.GetSecondaryControlLimits_VSS(primaryChart.chartValueIndex, secondaryChart.chartValueIndex, defaultControlLimitSigma, out target, out twosigma, out limitsigma, lcl, ucl, chartData.numberSamplesPerSubgroup[0], true);
            else
                chartData.GetSecondaryControlLimits(primaryChart.chartValueIndex, secondaryChart.chartValueIndex, defaultControlLimitSigma, out target, lcl, ucl);
            for (int i = 0; i < secondaryChart.ControlLimitData.Count; i++)
            {
                SPCControlPlotObjectData pobjdata = secondaryChart.GetControlLimitData(i);
                AssignLimitValue(pobjdata, target, lcl, ucl);
                limit2width = ucl[0] - ucl[1];
                pobjdata.ControlLimitRecord.limitSigma2 = limit2width;
                pobjdata.ControlLimitRecord.centerlineValue = target;
                if (IsVariableSampleSizeControlChart())
                {
                    pobjdata.Reset();
                    if (i == 0)
                        chartData.secondaryControlLimitAlarms.InitializeArray(ChartCalcEngine.NO_ALARM);
                    for (int j = 0; j < chartData.CurrentNumberRecords; j++)
                    {
                        chartData.UpdateIndex = j;
                        chartData.sampleSubgroupSize_VSS = chartData.numberSamplesPerSubgroup[j];
                        chartData.GetSecondaryControlLimits_VSS(primaryChart.chartValueIndex, secondaryChart.chartValueIndex, defaultControlLimitSigma, out target, out twosigma, out limitsigma, lcl, ucl, chartData.sampleSubgroupSize_VSS, false);
                        AssignLimitValue(pobjdata, target, lcl, ucl);
                        SPCControlLimitRecord limitrecord = pobjdata.ControlLimitRecord;
                        limitrecord.AddControlLimitHistoryValue(limitrecord.ControlLimitValue);
                        if (limitrecord.controlLimitType > SPCControlLimitRecord.LIMIT_NONE && j < chartData.CurrentNumberRecords)
                        {
                            double testvalue = chartData.GetCalculatedValue(secondaryChart.chartValueIndex, j);
                            bool outofcontrol = limitrecord.CheckAlarm(testvalue);
                            if (outofcontrol)
                            {
                                if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_LSL)
                                {
                                    if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) < chartData.GetControlLimitValue(chartData.secondaryControlLimitAlarms[j]) || chartData.secondaryControlLimitAlarms[j] == 0)
                                        chartData.secondaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                }
                                else if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_USL)
                                {
                                    if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) > chartData.GetControlLimitValue(chartData.secondaryControlLimitAlarms[j]) || chartData.secondaryControlLimitAlarms[j] == 0)
                                        chartData.secondaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                }
                                else if (limitrecord.ControlLimitType >= SPCControlLimitRecord.LIMIT_TARGET && limitrecord.ControlLimitType <= SPCControlLimitRecord.LIMIT_ULIMIT1SIGMA && chartData.secondaryControlLimitAlarms[j] == ChartCalcEngine.NO_ALARM)
                                    chartData.secondaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                if (chartData.autoLogAlarmsAsNotes)
                                    chartData.AddAlarmToNotes(j, chartData.GetTimeValue(j), limitrecord);
                            }
                        }
                    }
                }
                else if (pobjdata.limitMode == SPCControlPlotObjectData.LIMIT_MODE_CALCULATED || pobjdata.limitMode == SPCControlPlotObjectData.LIMIT_MODE_INACTIVE)
                {
                    SPCControlLimitRecord limitrecord = pobjdata.ControlLimitRecord;
                    if (i == 0)
                        chartData.secondaryControlLimitAlarms.InitializeArray(ChartCalcEngine.NO_ALARM);
                    for (int j = 0; j < limitrecord.ControlLimitValues.Length; j++)
                    {
                        limitrecord.SetControlLimitHistoryValue(j, limitrecord.ControlLimitValue);
                        if (limitrecord.controlLimitType > SPCControlLimitRecord.LIMIT_NONE)
                        {
                            if (spcChartType != (int)com.ixnerel.spcchartwpf.SPCChartType.PRECONTROL_ATTRIBUTES || spcChartType == (int)com.ixnerel.spcchartwpf.SPCChartType.PRECONTROL_ATTRIBUTES && j > 0)
                            {
                                if (j < chartData.CurrentNumberRecords)
                                {
                                    double testvalue = 0.0;
                                    if (limitrecord.calculatedValueSrc != null)
                                    {
                                        testvalue = limitrecord.calculatedValueSrc.CalculatedValues[j];
                                    }
                                    else
                                        testvalue = chartData.GetCalculatedValue(secondaryChart.chartValueIndex, j);
                                    bool outofcontrol = limitrecord.CheckAlarm(testvalue, j);
                                    if (outofcontrol)
                                    {
                                        if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_LSL)
                                        {
                                            if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) < chartData.GetControlLimitValue(chartData.secondaryControlLimitAlarms[j]) || chartData.secondaryControlLimitAlarms[j] == 0)
                                                chartData.secondaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                        }
                                        else if (limitrecord.ControlLimitType == SPCControlLimitRecord.LIMIT_USL)
                                        {
                                            if (chartData.GetControlLimitValue(limitrecord.spcControlLimitIndex) > chartData.GetControlLimitValue(chartData.secondaryControlLimitAlarms[j]) || chartData.secondaryControlLimitAlarms[j] == 0)
                                                chartData.secondaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                        }
                                        else if (limitrecord.ControlLimitType >= SPCControlLimitRecord.LIMIT_TARGET && limitrecord.ControlLimitType <= SPCControlLimitRecord.LIMIT_ULIMIT1SIGMA && chartData.secondaryControlLimitAlarms[j] == ChartCalcEngine.NO_ALARM)
                                            chartData.secondaryControlLimitAlarms[j] = limitrecord.spcControlLimitIndex;
                                        if (chartData.autoLogAlarmsAsNotes)
                                            chartData.AddAlarmToNotes(j, chartData.GetTimeValue(j), limitrecord);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void AutoScaleSecondaryChartYRange()
    {
        if (chartData != null)
            AutoScaleChartYRange(secondaryChart);
    }

    /// <summary>
    /// Adds a text label anchored at a data point. x is the batch number in GENERIC mode, or the
    /// record time in milliseconds otherwise, and y is the value the panel plots for that record.
    /// LOWERALIGN plus the panel's annotation nudge centres the text above the point, and the text
    /// is clipped to the plot. Returns the last list index, which is the new entry unless chartData
    /// is null and nothing was added.
    /// </summary>
    public int AddAnnotation(SPCChartObjects chartobjects, int datapointindex, string text)
    {
        if (chartData != null)
        {
            double tempx;
            if (xScaleMode == CartesianCoordinates.GENERIC)
                tempx = chartData.GetBatchNumberValue(datapointindex);
            else
                tempx = chartData.GetTimeValue(datapointindex).GetCalendarMsecs();
            double tempy = 0.0;
            if (chartobjects.chartValueSource == SPCChartObjects.CALCULATED_VALUE_SOURCE)
                tempy = chartData.GetCalculatedValue(chartobjects.chartValueIndex, datapointindex);
            else
                tempy = chartData.GetSampledValue(chartobjects.chartValueIndex, datapointindex);
            ChartText temptext = new ChartText(SPCChartObjects.AnnotationFont, text);
            temptext.SetLocation(tempx, tempy, ChartObj.CARTESIAN_GRAPHCOORD);
            temptext.XJust = TextConstants.CENTER;
            temptext.YJust = TextConstants.LOWERALIGN;
            temptext.TextNudge.Y = chartobjects.annotationNudge.Y;
            temptext.ChartObjClipping = ChartObj.CLIP;
            chartobjects.annotationArray.Add(temptext);
        }
        return chartobjects.annotationArray.Count - 1;
    }

    /// <summary>
    /// Any chart value other than PRIMARY_CHART targets the secondary panel; returns 0 when
    /// chartData is null.
    /// </summary>
    public int AddAnnotation(int chart, int datapointindex, string text)
    {
        int retval = 0;
        if (chartData != null)
        {
            if (chart == SPCChartObjects.PRIMARY_CHART)
                retval = AddAnnotation(primaryChart, datapointindex, text);
            else
                retval = AddAnnotation(secondaryChart, datapointindex, text);
        }
        return retval;
    }

    /// <summary>
    /// Works like the string overload, but stores the caller's ChartText object itself in the list
    /// after setting its location, justification, nudge and clipping.
    /// </summary>
    public int AddAnnotation(SPCChartObjects chartobjects, int datapointindex, ChartText textobj)
    {
        if (chartData != null)
        {
            double tempx;
            if (xScaleMode == CartesianCoordinates.GENERIC)
                tempx = chartData.GetBatchNumberValue(datapointindex);
            else
                tempx = chartData.GetTimeValue(datapointindex).GetCalendarMsecs();
            double tempy = 0.0;
            if (chartobjects.chartValueSource == SPCChartObjects.CALCULATED_VALUE_SOURCE)
                tempy = chartData.GetCalculatedValue(chartobjects.chartValueIndex, datapointindex);
            else
                tempy = chartData.GetSampledValue(chartobjects.chartValueIndex, datapointindex);
            textobj.SetLocation(tempx, tempy, ChartObj.CARTESIAN_GRAPHCOORD);
            textobj.XJust = TextConstants.CENTER;
            textobj.YJust = TextConstants.LOWERALIGN;
            textobj.TextNudge.Y = chartobjects.annotationNudge.Y;
            textobj.ChartObjClipping = ChartObj.CLIP;
            chartobjects.annotationArray.Add(textobj);
        }
        return chartobjects.annotationArray.Count - 1;
    }

    public int AddAnnotation(int chart, int datapointindex, ChartText textobj)
    {
        int retval = 0;
        if (chart == SPCChartObjects.PRIMARY_CHART)
            retval = AddAnnotation(primaryChart, datapointindex, textobj);
        else
            retval = AddAnnotation(secondaryChart, datapointindex, textobj);
        return retval;
    }

    /// <summary>
    /// Anchors textobj at an explicit time and value, with x always taken as calendar milliseconds
    /// as on a time scale. Only the location is set; justification, nudge and clipping stay as the
    /// caller left them. No chartData check is made.
    /// </summary>
    public int AddAnnotation(SPCChartObjects chartobjects,ChartCalendar x, double y, ChartText textobj)
    {
        textobj.SetLocation(x.GetCalendarMsecs(), y, ChartObj.CARTESIAN_GRAPHCOORD);
        return chartobjects.annotationArray.Add(textobj);
    }

    /// <summary>
    /// Any chart value other than PRIMARY_CHART targets the secondary panel.
    /// </summary>
    public int AddAnnotation(int chart, ChartCalendar x, double y, ChartText textobj)
    {
        int retval = 0;
        if (chart == SPCChartObjects.PRIMARY_CHART)
            retval = AddAnnotation(primaryChart, x, y, textobj);
        else
            retval = AddAnnotation(secondaryChart, x, y, textobj);
        return retval;
    }

    /// <summary>
    /// Full rebuild from chartData. In order: the pre hook runs, mouse listeners are cleared, the
    /// table is created once, and the table and object list are reset. Then the visible window is
    /// chosen, the table is written, and each shown panel is laid out with its histogram. Finally
    /// the scrollbar is sized and the post hook runs. Draw runs even when chartData is null.
    /// </summary>
    public void RebuildChartUsingCurrentData()
    {
        if (chartData != null)
        {
            PreAddCustomChartObjects();
            MouseListeners.ResetArrayList();
            if (!chartInitialized)
                InitChart();
            // Table defaults and column spacing are reapplied on every rebuild.
            chartTable.InitDefaults();
            InitializeChartTable();
            // All chart objects are added again below after this reset; PostAddCustomChartObjects
            // runs after them.
            ResetChartObjectList();
            // The window is set before the table is written, because every Display method reads
            // datatableStartIndex and datatableStopIndex.
            if (enableScrollBar)
                RescaleGraphsToScrollbar((int)HScrollBar1.Value);
            else
                InitializeStartBatchIndexes(primaryChart);
            DisplayTableData();
            if (primaryChart.displayChart)
            {
                InitializeChartDataset(primaryChart);
                InitChartObjects(primaryChart);
            }
            // A histogram is built only for a panel that is itself shown.
            if (primaryChart.displayFrequencyHistogram && primaryChart.displayChart)
                InitializeFrequencyHistogram(primaryChart);
            if (secondaryChart.displayChart)
            {
                InitializeChartDataset(secondaryChart);
                InitChartObjects(secondaryChart);
            }
            if (secondaryChart.displayFrequencyHistogram && secondaryChart.displayChart)
                InitializeFrequencyHistogram(secondaryChart);
            // The scrollbar is enabled only when scrolling is on and the records exceed one
            // window.
            EnableHScrollBar1 = enableScrollBar && chartData.CurrentNumberRecords > chartData.NumRecordsPerChart;
            // With 120 records, 50 per chart, LargeChange 10 and no adjustment, Maximum = 120 - 50
            // + 10 + 0 - 1 = 79. Otherwise Maximum is the record count, but at least 1.
            if (EnableHScrollBar1)
                HScrollBar1.Maximum = chartData.CurrentNumberRecords - chartData.NumRecordsPerChart + HScrollBar1.LargeChange + hScrollBarMaxValueAdjust - 1.0;
            else
                HScrollBar1.Maximum = Math.Max(1, chartData.CurrentNumberRecords);
            PostAddCustomChartObjects();
        }
        Draw();
    }

    /// <summary>
    /// Rebuilds at the current scrollbar value, then stops the timer, so it fires once per restart.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
        int value = (int)HScrollBar1.Value;
        scrollTable(value);
        timer1.Stop();
    }

    /// <summary>
    /// A resize only redraws the existing objects; it does not rebuild the table or the layout.
    /// </summary>
    private void controlGrid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
    {
        base.Draw();
    }

    /// <summary>
    /// Override point called at the start of each rebuild that has data, before listeners and
    /// objects are reset.
    /// </summary>
    public virtual void PreAddCustomChartObjects()
    {
    }

    /// <summary>
    /// Override point called after all chart objects are added and before Draw.
    /// </summary>
    public virtual void PostAddCustomChartObjects()
    {
    }

    /// <summary>
    /// Starts the window at scrollpos. With 120 records, 50 per chart and a position of 30, the
    /// window runs from 30 up to 80 exclusive, and chartStartTime becomes record 30's time.
    /// scrollpos must be a valid record index for GetTimeValue.
    /// </summary>
    public void RescaleGraphsToScrollbar(int scrollpos)
    {
        if (chartData != null)
        {
            chartData.datatableStartIndex = scrollpos;
            chartData.chartStartTime = chartData.GetTimeValue(scrollpos);
            chartData.datatableStopIndex = Math.Min(chartData.CurrentNumberRecords, chartData.datatableStartIndex + chartData.NumRecordsPerChart);
        }
    }

    /// <summary>
    /// Each scroll event restarts the timer, so the rebuild happens HScrollBarDelay milliseconds
    /// after the last event of a drag.
    /// </summary>
    private void hScrollBar1_ValueChanged(object sender, ScrollEventArgs e)
    {
        timer1.Stop();
        timer1.Start();
    }

    /// <summary>
    /// Stores the position, sets the window and rebuilds. datatableStartIndex is assigned value
    /// again after RescaleGraphsToScrollbar has already set it.
    /// </summary>
    private void scrollTable(int value)
    {
        scrollbarPos = value;
        if (chartData != null)
        {
            RescaleGraphsToScrollbar(value);
            chartData.datatableStartIndex = value;
            RebuildChartUsingCurrentData();
        }
    }

    /// <summary>
    /// Passes straight through to ChartView.Draw; subclasses can override it.
    /// </summary>
    public override void Draw()
    {
        base.Draw();
    }

    /// <summary>
    /// Turns off the header strings and most table rows, chooses which panels and histograms show,
    /// sets the plot margins, and puts the title on the first shown panel. With histograms the plot
    /// starts at 0.2 instead of 0.075, leaving room for them on the left. Takes effect at the next
    /// rebuild.
    /// </summary>
    public void UseNoTable(bool primary, bool secondary, bool histograms, string title)
    {
        HeaderStringsLevel = 0;
        EnableInputStringsDisplay = false;
        EnableCategoryValues = false;
        EnableCalculatedValues = false;
        EnableTotalSamplesValues = false;
        EnableNotes = false;
        EnableTimeValues = false;
        EnableAlarmStatusValues = false;
        PrimaryChart.DisplayChart = primary;
        SecondaryChart.DisplayChart = secondary;
        PrimaryChart.DisplayFrequencyHistogram = histograms;
        SecondaryChart.DisplayFrequencyHistogram = histograms;
        if (!histograms)
            GraphStartPosX = 0.075;
        else
            GraphStartPosX = 0.2;
        GraphStopPosX = 0.85;
        GraphTopTableOffset = 0.1;
        GraphBottomPos = 0.9;
        if (primary)
        {
            PrimaryChart.MainTitle.TextString = title;
            PrimaryChart.MainTitle.ChartObjEnable = ChartObj.ON;
        }
        else if (secondary)
        {
            SecondaryChart.MainTitle.TextString = title;
            SecondaryChart.MainTitle.ChartObjEnable = ChartObj.ON;
        }
    }

    ///<summary>Property get: Returns the SPCControlChartData object.
    ///
    //// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public SPCControlChartData ChartData
    {
        get
        {
            return chartData;
        }
    }

    ///<summary>Property get: Returns the SPCGeneralizedTableDisplay object.
    ///
    //// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public SPCGeneralizedTableDisplay ChartTable
    {
        get { return chartTable; }
    }

    ///<summary>Property get and set: Returns(sets) the primary chart object.
    ///
    //// Note: This property provides direct access to chart attributes so that users 
    //// can change things like colors, titles, background colors, line styles etc. directly.
    //// See the ChartObjects class for more information on chart object properties.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public SPCChartObjects PrimaryChart
    {
        get { return primaryChart; }
        set { primaryChart = value; }
    }

    ///<summary>Property get and set: Returns(sets) the secondary chart object.
    /// 
    //// Note: This property provides direct access to chart attributes so that users 
    //// can change things like colors, titles, background colors, line styles etc. directly.
    //// See the ChartObjects class for more information on chart object properties.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public SPCChartObjects SecondaryChart
    {
        get { return secondaryChart; }
        set { secondaryChart = value; }
    }

    ///<summary>Property get and set: Returns(sets) the starting normalized
    /// (0.0 to 1.0) x-axis location of the plot region.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphStartPosX
    {
        get { return graphStartPosX; }
        set { graphStartPosX = value; }
    }

    ///<summary>Property get and set: Returns(sets) the stopping normalized
    /// (0.0 to 1.0) x-axis location of the plot region.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphStopPosX
    {
        get { return graphStopPosX; }
        set { graphStopPosX = value; }
    }

    ///<summary>Property get and set: Returns(sets) the position of the top row of the chart table.
    ///
    ///The default starting position is set to 0.0.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double TableStartPosY
    {
        get { return tableStartPosY; }
        set { tableStartPosY = value; }
    }

    ///<summary>Property get: Returns the starting normalized
    /// (0.0 to 1.0) y-axis position of the plot region in chart 1.
    ///
    //// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphStartPosY1
    {
        // The value from the latest InitChartObjects layout; it changes whenever the table height
        // changes.
        get { return graphStartPosY1; }
    }

    ///<summary>Property get: Returns the stopping normalized
    /// (0.0 to 1.0) y-axis position of the plot region in chart 1.
    ///
    //// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphStopPosY1
    {
        get { return graphStopPosY1; }
    }

    ///<summary>Property get: Returns the starting normalized
    /// (0.0 to 1.0) y-axis position of the plot region in chart 2.
    ///
    //// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphStartPosY2
    {
        get { return graphStartPosY2; }
    }

    ///<summary>Property get: Returns the stopping normalized
    /// (0.0 to 1.0) y-axis position of the plot region in chart 2.
    ///
    //// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphStopPosY2
    {
        get { return graphStopPosY2; }
    }

    ///<summary>Property get and set: Returns(sets) the normalized
    /// (0.0 to 1.0) offset between the bottom of the table and the top of the chart.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphTopTableOffset
    {
        get { return graphTopTableOffset; }
        set { graphTopTableOffset = value; }
    }

    ///<summary>Property get and set: Returns(sets) the stopping normalized
    /// (0.0 to 1.0) location of both charts.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double GraphBottomPos
    {
        get { return graphBottomPos; }
        set { graphBottomPos = value; }
    }

    ///<summary>Property get and set: Returns(sets) the normalized
    /// (0.0 to 1.0) height of the region between the top and bottom charts.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double InterGraphMargin
    {
        get { return interGraphMargin; }
        set { interGraphMargin = value; }
    }

    ///<summary>Property get and set: Returns(sets) the normalized
    /// (0.0 to 1.0) height of the empty space below the top and bottom charts.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double BottomLabelMargin
    {
        get { return bottomLabelMargin; }
        set { bottomLabelMargin = value; }
    }

    ///<summary>Property get and set: Returns(sets) the normalized
    /// (0.0 to 1.0) vertical location of the horizontal scroll bar.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double ScrollBarBottomPosition
    {
        get { return scrollBarBottomPosition; }
        set { scrollBarBottomPosition = value; }
    }

    ///<summary>Property get and set: Returns(sets) the horizontal scroll bar
    /// height in pixels.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int ScrollBarPixelHeight
    {
        get { return scrollBarPixelHeight; }
        set { scrollBarPixelHeight = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether data
    /// tooltips are enabled.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableDataToolTip
    {
        get { return enableDataToolTip; }
        set { enableDataToolTip = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether note 
    /// tooltips are enable.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableNotesToolTip
    {
        get { return enableNotesToolTip; }
        set { enableNotesToolTip = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether alarm 
    /// status tooltips are enable.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableAlarmStatusToolTip
    {
        get { return enableAlarmStatusToolTip; }
        set { enableAlarmStatusToolTip = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether user input
    /// header strings are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableInputStringsDisplay
    {
        get { return enableInputStringsDisplay; }
        set { enableInputStringsDisplay = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether the
    /// sample category values are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableCategoryValues
    {
        get { return enableCategoryValues; }
        set { enableCategoryValues = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether the
    /// total samples values are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableTotalSamplesValues
    {
        get { return enableTotalSamplesValues; }
        set { enableTotalSamplesValues = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether the
    /// time values are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableTimeValues
    {
        get { return enableTimeValues; }
        set { enableTimeValues = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether the
    /// calculated values are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableCalculatedValues
    {
        get { return enableCalculatedValues; }
        set { enableCalculatedValues = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether the
    /// process capability values are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableProcessCapabilityValues
    {
        get { return enableProcessCapabilityValues; }
        set { enableProcessCapabilityValues = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether the
    /// alarm status table values are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableAlarmStatusValues
    {
        get { return enableAlarmStatusValues; }
        set { enableAlarmStatusValues = value; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean value of whether the
    /// notes values are displayed on the chart output.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableNotes
    {
        get { return enableNotes; }
        set { enableNotes = value; }
    }

    ///<summary>Property get and set: Returns(sets) an integer value of
    /// header string levels: 0 = no headers, 1=basic, 2=typical, 3=expert.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int HeaderStringsLevel
    {
        get { return headerStringsLevel; }
        set { headerStringsLevel = value; }
    }

    /// <summary>
    /// Changing this after InitSPCChartBase updates only the value read by
    /// IsVariableSampleSizeControlChart and the pre-control checks; chartData keeps the type it was
    /// built with.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int SPCChartType
    {
        get { return spcChartType; }
        set { spcChartType = value; }
    }

    ///<summary>Property get: Returns a boolean value of true if the
    /// graphics objects are initialized or false if they have not been
    /// initialized.
    ///
    /// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool ChartInitialized
    {
        get { return chartInitialized; }
    }

    ///<summary>Property get and set: Returns(sets) a boolean of whether the
    /// horizontal scroll bar is enabled.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableScrollBar
    {
        get { return enableScrollBar; }
        set { enableScrollBar = value; }
    }

    ///<summary>Property get and set: Returns(sets) the default control
    /// limit sigma.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public double DefaultControlLimitSigma
    {
        get { return defaultControlLimitSigma; }
        set { defaultControlLimitSigma = value; }
    }

    ///<summary>Property get and set: Returns(sets) the x axis scaling to
    /// either be a generic scale (CartesianCoordinates.GENERIC), or time based
    /// (CartesianCoordinates.TIME).</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int XScaleMode
    {
        get { return xScaleMode; }
        set { xScaleMode = value; }
    }

    ///<summary>Property get: Returns the multi mouse event listener object.
    ///
    //// Note: This is a read only property.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public MultiMouseListener MultipleMouseListener
    {
        get { return MouseListeners; }
    }

    ///<summary>Property get and set: Returns(set) the chart font string.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public static string DefaultChartFontString
    {
        get
        {
            return defaultChartFontString;
        }
        set
        {
            // A null assignment is ignored, and the previous font string is kept.
            if (value != null)
                defaultChartFontString = value;
        }
    }

    /// <summary>
    /// Returns a statistic of a calculated value series, or 0.0 when the index is not below the
    /// series count or the record is null. chartData must exist.
    /// </summary>
    public double GetCalculatedValueHistoryStatistic(int index, int stattype)
    {
        double ret = 0.0;
        if (index < chartData.calculatedValues.Count)
        {
            SPCCalculatedValueRecord rec = chartData.GetCalculatedValueRecord(index);
            if (rec != null)
                ret = rec.GetCalculatedValueStatistic(stattype);
        }
        return ret;
    }

    ///<summary>Property get and set: Returns(sets) an integer value to specify
    /// the alarm status conditions that will be used to highlight table values.
    /// Four modes are currently supported: ALARM_HIGHLIGHT_NONE,
    /// ALARM_HIGHLIGHT_TEXT, ALARM_HIGHLIGHT_BAR and ALARM_HIGHLIGHT_OUTLINE.</summary> 
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int TableAlarmEmphasisMode
    {
        get { return tableAlarmEmphasisMode; }
        set { tableAlarmEmphasisMode = value; }
    }

    /// <summary>
    /// Only ALARM_HIGHLIGHT_SYMBOL has an effect, in EnhanceLineMarkerPlotSymbols.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int ChartAlarmEmphasisMode
    {
        get { return chartAlarmEmphasisMode; }
        set { chartAlarmEmphasisMode = value; }
    }

    /// <summary>
    /// Reads as false, and ignores writes, while chartData is null.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool AutoLogAlarmsAsNotes
    {
        get
        {
            return (chartData != null && chartData.autoLogAlarmsAsNotes);
        }
        set
        {
            if (chartData != null)
                chartData.autoLogAlarmsAsNotes = value;
        }
    }

    /// <summary>
    /// Static, so a change applies to every instance.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public static string HighAlarmStatusString
    {
        get { return highAlarmStatusString; }
        set { highAlarmStatusString = value; }
    }

    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public static string LowAlarmStatusString
    {
        get { return lowAlarmStatusString; }
        set { lowAlarmStatusString = value; }
    }

    /// <summary>
    /// Used only in GENERIC scale: 1 labels with time stamps and 2 with user strings; other values
    /// keep numeric labels.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int XAxisStringLabelMode
    {
        get { return xAxisStringLabelMode; }
        set { xAxisStringLabelMode = value; }
    }

    /// <summary>
    /// Applied only to string-mode x-axis labels in InitChartObjects.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int XAxisLabelRotation
    {
        get { return xAxisLabelRotation; }
        set { xAxisLabelRotation = value; }
    }

    /// <summary>
    /// Delay, in whole milliseconds, between the last scroll event and the rebuild. Values below 1
    /// are raised to 1, and the getter truncates fractions.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int HScrollBarDelay
    {
        get { return (int)timer1.Interval.TotalMilliseconds; }
        set { timer1.Interval = TimeSpan.FromMilliseconds(Math.Max(1, value)); }
    }


    /// <summary>
    /// Added to the scrollbar Maximum in RebuildChartUsingCurrentData; a value of 5 raises the
    /// earlier example's 79 to 84.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int HScrollBarMaxValueAdjust
    {
        get { return hScrollBarMaxValueAdjust; }
        set { hScrollBarMaxValueAdjust = value; }
    }

    /// <summary>
    /// Applied only to string-mode x-axis labels in InitChartObjects.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int XAxisOverlapLabelMode
    {
        get { return xAxisOverlapLabelMode; }
        set { xAxisOverlapLabelMode = value; }
    }

    /// <summary>
    /// Empty keeps the default time format. Otherwise it applies to time axis labels and to
    /// time-stamp string labels.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public string XAxisCustomDateTimeFormatString
    {
        get { return xAxisCustomDateTimeFormatString; }
        set { xAxisCustomDateTimeFormatString = value; }
    }

    /// <summary>
    /// Read by CalculateColumnAlarmRectangles on each rebuild; false also disables an existing
    /// column tooltip.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool EnableColumnAlarmToolTip
    {
        get { return enableColumnAlarmToolTip; }
        set { enableColumnAlarmToolTip = value; }
    }

    /// <summary>
    /// Read by InitChartObjects; true puts both grids at ChartObj.FRONT.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public bool GridsOnTop
    {
        get { return gridsOnTop; }
        set { gridsOnTop = value; }
    }
}		// end of class SPCChartBase


// end of file
}
