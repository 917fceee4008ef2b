namespace com.ixnerel.spcchartwpf {

using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using com.ixnerel.chart2dwpf; 

/// <summary>
/// <code>ProbabilityChart</code> is a complete chart object used to create
/// and plot a dataset using a probability coordinate system.
/// 
/// <image url="../../../../../charts/doc/files/ProbabilityChart.png" />
/// 
/// A typical instantiation of a Probability Plot chart consists
/// of the following components:
/// 
///      1. Background Color (ChartBackground)
///      2. X coordinate system and axes (LinearAxis)
///      3. Probability Y coordinate system including: probability and sigma axes (ProbabilityAxis, ProbabilitySigmaAxis)
///      4. Numerical labels (NumericAxisLabels)
///      5. Datapoints plotted as symbols (SimpleScatterPlot)
///      6. Axis titles for the X-axis and Y-axis (AxisTitle)
///      7. Grid lines for the X-axis and Y-axis (ChartGrid)
///      8. Chart header lines (ChartTitle)
///      9. Mouse Listener and Data ToolTips (DataToolTip)
///      
/// The creation of a Probability Plot chart can be adjusted by:
/// 
///   1. multiple-line header and footer with fonts, colors changed
///   2. colors of all the components can be changed
///   3. appearance and location of components such as tick marks, labels, axis title
///   4. font for the tick labels, axis title fonts can be changed
///      
///      
/// The actual drawing of Probability Plot chart objects is performed by an instance
/// of the ProbabilityChart class.
/// 
/// </summary>
public class ProbabilityChart : ChartView {

    internal SimpleDataset probabilityDataset = new SimpleDataset();
    internal DoubleArray xValues = new DoubleArray();
    internal DoubleArray yValues = new DoubleArray();

    internal ProbabilityCoordinates coordinateSystem = new ProbabilityCoordinates();

    internal Background graphBackground = new Background(null,
        Background.CHART_BACKGROUND, Colors.White);
    internal Background plotBackground = new Background( null,
            Background.PLOT_BACKGROUND, Colors.White);

    internal LinearAxis xAxis = new LinearAxis(null, Axis.X_AXIS);
    internal NumericAxisLabels xAxisLab = new NumericAxisLabels();
    internal ProbabilityAxis yAxis1 = new ProbabilityAxis(null, Axis.Y_AXIS);
    internal ProbabilityAxis yAxis2 = new ProbabilityAxis(null, Axis.Y_AXIS);
    internal NumericAxisLabels yAxisLab1 = new NumericAxisLabels();
    internal NumericAxisLabels yAxisLab2 = new NumericAxisLabels();
    internal ProbabilitySigmaAxis sigmaAxis = new ProbabilitySigmaAxis(null, Axis.Y_AXIS);
    internal NumericAxisLabels sigmaAxisLab = new NumericAxisLabels();

    internal AxisTitle yAxisTitle = new AxisTitle();
    internal AxisTitle xAxisTitle = new AxisTitle();

    internal ChartGrid yGrid = new ChartGrid();
    internal ChartGrid xGrid = new ChartGrid();


    internal ChartAttribute plotAttrib = new ChartAttribute(Colors.Blue,
            1.0,
            DashStyles.Solid,
            Colors.Blue);

    internal int symbolSize = 8;
    internal SimpleScatterPlot probabilityPlot = new SimpleScatterPlot();
    internal ChartTitle mainTitle = new ChartTitle();
    internal ChartTitle subHead = new ChartTitle();
    internal ChartTitle footer = new ChartTitle();

    internal DataToolTip datatooltip = new DataToolTip(null);
    internal NumericLabel xValueTemplate = new NumericLabel();
    internal NumericLabel yValueTemplate = new NumericLabel();
    internal ChartText textTemplate = new ChartText();
    internal ChartSymbol toolTipSymbol = new ChartSymbol();

    internal Rectangle2D defaultGraphBorder = new Rectangle2D(0.15, 0.15, 0.7, 0.7);

    /// <summary>
    /// When true, the input Y values are treated as percentages and divided by 100 before plotting.
    /// </summary>
    internal bool divideYBy100 = true;

    // When divideYBy100 = false the final Y probability values on the graph will range from 0 to 100. 
    // When divideYBy100 = true the final Y probability values on the graph will range from 0 to 1.
    // (Divide input data by 100 to convert from % to prob.)

    internal double autoScaleAdjustPercent = 0.05;

    /// Automatically do a reset of the chart object list at the start of the Draw method.
    internal bool resetOnDraw = true;

    internal String xAxisTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.probabilityChartXAxisTitle);
    internal String yAxisTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.probabilityChartYAxisTitle);
    internal String mainTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.probabilityChartMainTitle);

    /// <summary>
    /// Constructor, no parameters
    /// </summary>
    public ProbabilityChart()
    {

        // The parameterless constructor has no data; data can be supplied later through
        // InitProbabilityChart.
        InitDefaults();
    }


    /// <summary>
    /// Constructor, xvalues of the Plot data, yvalues of the Plot data         
    /// </summary>
    /// <param name="xvalues"> The X coordinates of the plot data points as an array containing double data.</param>
    /// <param name="yvalues"> The Y coordinates of the plot data points as an array containing double data. </param>
    public ProbabilityChart(double[] xvalues, double[] yvalues) {
        InitProbabilityChart(xvalues, yvalues);
    }

    /// <summary>
    /// Copies the settings and chart objects of the source chart into this chart.
    /// </summary>
    /// <param name="source"> The chart to copy from. </param>
    public void Copy(ProbabilityChart source)
    {
        // A null source leaves this chart unchanged. Every object is cloned, so later edits to
        // either chart do not affect the other.
        if( source != null) {
            // The base class state is copied first, and the fields that belong to this class are
            // then replaced with clones.
            base.Copy(source);
            this.probabilityDataset = (SimpleDataset) source.probabilityDataset.Clone();
            this.xValues = (DoubleArray) source.xValues.Clone();
            this.yValues = (DoubleArray) source.yValues.Clone();
            this.coordinateSystem = (ProbabilityCoordinates) source.coordinateSystem.Clone();
            this.graphBackground = (Background) source.graphBackground.Clone();
            this.plotBackground = (Background) source.plotBackground.Clone();
            this.xAxis = (LinearAxis) source.xAxis.Clone();
            this.xAxisLab = (NumericAxisLabels) source.xAxisLab.Clone();
            this.yAxis1 = (ProbabilityAxis) source.yAxis1.Clone();
            this.yAxis2 = (ProbabilityAxis) source.yAxis2.Clone();
            this.yAxisLab1 = (NumericAxisLabels) source.yAxisLab1.Clone();
            this.yAxisLab2 = (NumericAxisLabels) source.yAxisLab2.Clone();
            this.sigmaAxis = (ProbabilitySigmaAxis) source.sigmaAxis.Clone();
            this.sigmaAxisLab = (NumericAxisLabels) source.sigmaAxisLab.Clone();
            this.yAxisTitle = (AxisTitle) source.yAxisTitle.Clone();
            this.xAxisTitle = (AxisTitle) source.xAxisTitle.Clone();
            this.yGrid = (ChartGrid) source.yGrid.Clone();
            this.xGrid = (ChartGrid) source.xGrid.Clone();
            this.symbolSize = source.symbolSize;
            this.probabilityPlot = (SimpleScatterPlot) source.probabilityPlot.Clone();
            this.mainTitle = (ChartTitle) source.mainTitle.Clone();
            this.subHead = (ChartTitle) source.subHead.Clone();
            this.footer = (ChartTitle) source.footer.Clone();
            this.datatooltip = (DataToolTip) source.datatooltip.Clone();
            this.xValueTemplate = (NumericLabel) source.xValueTemplate.Clone();
            this.yValueTemplate = (NumericLabel) source.yValueTemplate.Clone();
            this.textTemplate = (ChartText) source.textTemplate.Clone();
            this.toolTipSymbol = (ChartSymbol) source.toolTipSymbol.Clone();
            this.defaultGraphBorder = (Rectangle2D) source.defaultGraphBorder.Clone();
            this.divideYBy100 = source.divideYBy100;
            this.autoScaleAdjustPercent = source.autoScaleAdjustPercent;
            // datasetInitFlag and plotAttrib are not copied, so this chart keeps its own dataset
            // state and plot attribute.
            this.resetOnDraw = source.resetOnDraw;
        }
    }

    /// <summary>
    /// Builds every chart object on the shared coordinateSystem. It runs after the data arrays are
    /// set but before any scaling; scaling happens later, in InitProbabilityDatasets.
    /// </summary>
    private void InitDefaults() {

    graphBackground = new Background(coordinateSystem, Background.CHART_BACKGROUND, Colors.White);

    plotBackground = new Background(coordinateSystem, Background.PLOT_BACKGROUND, Colors.White);

    xAxis = new LinearAxis(coordinateSystem, Axis.X_AXIS);
    yAxis1 = new ProbabilityAxis(coordinateSystem, Axis.Y_AXIS, false);
    yAxis2 = new ProbabilityAxis(coordinateSystem, Axis.Y_AXIS, true);

    sigmaAxis = new ProbabilitySigmaAxis(coordinateSystem, Axis.Y_AXIS);
    // This intercept comes from the scale before any data has been loaded; BuildChart sets it
    // again once the scale is known.
    sigmaAxis.AxisIntercept = coordinateSystem.GetStopX();
    sigmaAxis.AxisTickDir = Axis.TICK_DIR_NEGATIVE;
    sigmaAxis.AxisMajorTickLength = 40;
    sigmaAxisLab = new NumericAxisLabels(sigmaAxis);
    ((ChartText) sigmaAxisLab).SetTextFont(defaultSigmaFont);
    ((AxisLabels) sigmaAxisLab).SetAxisLabelsFormat(ChartText.CAT);

    xAxisLab = new NumericAxisLabels(xAxis);
    ((ChartText) xAxisLab).SetTextFont(defaultAxisLabelsFont);
    yAxisLab1 = new NumericAxisLabels(yAxis1);
    ((AxisLabels) yAxisLab1).AxisLabelsFormat = AxisLabels.PERCENTFORMAT;
    yAxisLab1.AxisLabelsDecimalPos = 1;
    ((ChartText) yAxisLab1).SetTextFont(defaultAxisLabelsFont);
    yAxisLab2 = new NumericAxisLabels(yAxis2);
    ((AxisLabels) yAxisLab2).AxisLabelsFormat = AxisLabels.PERCENTFORMAT;
    yAxisLab2.AxisLabelsDecimalPos = 1;
    ((ChartText) yAxisLab2).SetTextFont(defaultAxisLabelsFont);

    yAxisTitle = new AxisTitle(yAxis1, defaultAxisTitleFont, yAxisTitleString);
    xAxisTitle = new AxisTitle(xAxis, defaultAxisTitleFont, xAxisTitleString);

    // X grid lines follow the major ticks and Y grid lines follow the minor ticks; both grids use
    // yAxis1 for the Y scale.
    xGrid = new ChartGrid(xAxis, yAxis1, ChartGrid.X_AXIS, ChartGrid.MAJOR_TICK);
    yGrid = new ChartGrid(xAxis, yAxis1, ChartGrid.Y_AXIS, ChartGrid.MINOR_TICK);

    // The symbol size is read into plotAttrib only here, so a later change to SymbolSize has no
    // effect on a chart that is already built.
    plotAttrib.SetSymbolSize(symbolSize);
    probabilityPlot = new SimpleScatterPlot(coordinateSystem, probabilityDataset,
            ChartSymbol.SYMBOL_FILLED_CIRCLE, plotAttrib);

    mainTitle = new ChartTitle(coordinateSystem, defaultMainTitleFont,
            mainTitleString, ChartTitle.MAINTITLE,  ChartTitle.CENTER);

    subHead = new ChartTitle(coordinateSystem, defaultSubHeadFont,
            "",
            ChartTitle.SUBTITLE, ChartTitle.CENTER);

    footer = new ChartTitle(coordinateSystem, defaultFooterFont,  "",
                            ChartTitle.FOOTER,     ChartTitle.CENTER);
    // The resize mode is set on the base view before the tooltip is attached to this chart.
    base.SetResizeMode(ChartView.COPY_RESIZE);
    // Create DatatoolTip
    ((GraphObj)datatooltip).SetChartObjComponent(this);
    // Tooltip X values are shown with 3 fixed decimals and Y values with 5, which leaves room for
    // probability fractions such as 0.00135.
    xValueTemplate = new NumericLabel(defaultToolTipFont, AxisLabels.FLOATING_POINT_FIXED, 3) ;
    yValueTemplate = new NumericLabel(defaultToolTipFont, AxisLabels.FLOATING_POINT_FIXED, 5) ;
    textTemplate = new ChartText( defaultToolTipFont, "");
    textTemplate.SetTextBgColor( Color.FromRgb(255, 255, 204));
    textTemplate.SetTextBgMode(true);
    toolTipSymbol = new ChartSymbol( null,
            ChartSymbol.SQUARE, new ChartAttribute( Colors.Green) );
    toolTipSymbol.SetSymbolSize(10);
    datatooltip.SetTextTemplate(textTemplate);
    datatooltip.SetXValueTemplate(xValueTemplate);
    datatooltip.SetYValueTemplate(yValueTemplate);
    datatooltip.SetDataToolTipFormat(DataToolTip.XY_VALUE);
    datatooltip.SetToolTipSymbol(toolTipSymbol);
    datatooltip.SetEnable(true);
    }


    /// <summary>
    /// Utility method to initialize the Plot chart given the X data and Y data for the Plot.
    /// This method will be automatically called by constructors that have X and Y data values
    /// supplied as a parameter of the constructor.
    /// </summary>
    /// <param name="xvalues"> The X coordinates of the plot data points as an array containing double data.</param>
    /// <param name="yvalues"> The Y coordinates of the plot data points as an array containing double data. </param>
    public void InitProbabilityChart(double[] xvalues, double[] yvalues) {

        // The data is stored before InitDefaults runs. The dataset itself is not built until
        // InitProbabilityDatasets.
        xValues.SetElements(xvalues);
        yValues.SetElements(yvalues);
        // The next BuildChart builds the dataset from the new data.
        datasetInitFlag = false;
        InitDefaults();
        }

    /// <summary>
    /// Create a Probability Plot chart for this ChartView.
    /// </summary>
    public void BuildChart() {
        // Builds into this chart's own object list.
        BuildChart(this);
    }


    /// <summary>
    /// Initialize all the xvalues, yvalues and Probability data values.
    /// </summary>
  public void InitProbabilityDatasets() {
    // With no X or Y data this returns without setting datasetInitFlag, so each BuildChart call
    // tries again and the coordinate system keeps its earlier scale.
    if ((xValues.Length == 0) || (yValues.Length == 0))
      return;

    double[] yvals = yValues.GetElements();

    // yvals comes from GetElements and is divided in place; if that array is the one held by
    // yValues, every extra call to this method divides the stored Y values by 100 again. Example:
    // 50 becomes 0.5, then 0.005 on a second call.
    if (divideYBy100) {
      for (int i = 0; i < yvals.Length; i++)
        yvals[i] = yvals[i] / 100.0;
    }

    probabilityDataset.InitDataset("Probability Data", xValues.GetElements(), yvals);
    double dmin = probabilityDataset.GetDatasetMin(ChartDataset.X);
    double dmax = probabilityDataset.GetDatasetMax(ChartDataset.X);
    double ymin = probabilityDataset.GetDatasetMin(ChartDataset.Y);
    double ymax = probabilityDataset.GetDatasetMax(ChartDataset.Y);
    // The margin is taken from the span after dmin has already been widened, so the upper pad is
    // slightly larger than the lower one. Example: data 10..20 with 0.05 gives dmin = 9.5, then
    // dmax = 20 + 10.5*0.05 = 20.525.
    dmin = dmin - (dmax - dmin) * autoScaleAdjustPercent;
    dmax = dmax + (dmax - dmin) * autoScaleAdjustPercent;

  // AutoScale sets the full X and Y ranges from the dataset; the X start and stop are then
  // overwritten with the padded range, so this call must stay ahead of those two assignments.
  coordinateSystem.AutoScale(probabilityDataset, ProbabilityCoordinates.LIN_LOG_X_AXIS, ProbabilityCoordinates.PROB_NORM_Y_AXIS);
  coordinateSystem.ScaleStartX = dmin;
  coordinateSystem.ScaleStopX = dmax;

  ((PhysicalCoordinates)coordinateSystem).AutoScale(PhysicalCoordinates.AUTOAXES_FAR, PhysicalCoordinates.AUTOAXES_EXACT);
  // Once set, BuildChart no longer rebuilds the dataset or rescales, so new data placed in XValues
  // or YValues after the first build is not plotted unless this method is called directly.
  datasetInitFlag = true;
  }


    /// <summary>
    /// Prepare all the chart objects for the drawing engine to render.
    /// </summary>
    /// <param name="chartVu"> The platform defined ChartView the chart is being rendered to. </param>
    public void BuildChart(ChartView chartVu) {
        // The dataset is built only on the first build; later builds reuse the scale already
        // worked out.
        if(!datasetInitFlag)
            InitProbabilityDatasets();
        // Reset all the objects in the ChartView object list.
        if(resetOnDraw == true)
            chartVu.ResetChartObjectList();
        ((WorkingCoordinates)coordinateSystem).GraphBorderFrame = (Rectangle2D) defaultGraphBorder.Clone();
        // Objects are added in drawing order: backgrounds first, then axes, labels, titles, grids,
        // data, and the header and footer text last.
        chartVu.AddChartObject(graphBackground);
        chartVu.AddChartObject(plotBackground);
        xAxis.CalcAutoAxis();
        chartVu.AddChartObject(xAxis);
        // Both probability axes are set up again on every build so that they follow the current
        // scale; the flag passed in is the only difference between the two.
        yAxis1.InitProbabilityAxis(coordinateSystem, Axis.Y_AXIS, false);
        yAxis2.InitProbabilityAxis(coordinateSystem, Axis.Y_AXIS, true);
        chartVu.AddChartObject(yAxis1);
        chartVu.AddChartObject(yAxis2);
        sigmaAxis.CalcAutoAxis();
        // The sigma axis sits at the right edge of the plot area, so its intercept is read from
        // the scale after autoscaling, not from the value stored when the defaults were set up.
        sigmaAxis.AxisIntercept = coordinateSystem.GetStopX();
        sigmaAxis.AxisTickDir = Axis.TICK_DIR_NEGATIVE;
        chartVu.AddChartObject(sigmaAxis);
        chartVu.AddChartObject(sigmaAxisLab);
        chartVu.AddChartObject((GraphObj) xAxisLab);
        yAxisLab1.AxisLabelsDecimalPos = 1;
        chartVu.AddChartObject(yAxisLab1);
        yAxisLab2.AxisLabelsDecimalPos = 1;
        chartVu.AddChartObject(yAxisLab2);
        chartVu.AddChartObject(yAxisTitle);
        chartVu.AddChartObject(xAxisTitle);
        chartVu.AddChartObject(xGrid);
        chartVu.AddChartObject(yGrid);
        chartVu.AddChartObject(probabilityPlot);
        chartVu.AddChartObject(mainTitle);
        chartVu.AddChartObject(subHead);
        chartVu.AddChartObject(footer);
        // The data tooltip is made the mouse listener for the ChartView that is passed in, not
        // only for this chart.
        chartVu.SetCurrentMouseListener(datatooltip);
    }

    override public void Draw(){
        base.Draw();
    }

    /// <summary>
    ///  Default font for the axis labels for all the axes of the Plot chart.
    ///  <para />
    ///  The default value is defined as following:
    /// <code> com.ixnerel.chart2dwpf.ChartFont defaultAxisLabelsFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 10.0, FontStyles.Normal); </code>
    ///  The new default value of this static class variable can be set with an assignment statement.
    /// <para />For example:
    /// <code> DefaultAxisLabelsFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 12.0, FontStyles.Normal); </code>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static ChartFont DefaultAxisLabelsFont {
        get {        return defaultAxisLabelsFont;        }
        set {        defaultAxisLabelsFont = value;       }
    }

    /// <summary>
    ///  Default font for the axis title for all the axes of the Plot chart.
    ///  <para />
    ///  The default value is defined as following:
    /// <code> com.ixnerel.chart2dwpf.ChartFont defaultAxisTitleFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 10.0,  FontStyles.Normal, FontWeights.Bold); </code>
    ///  The new default value of this static class variable can be set with an assignment statement.
    /// <para />For example:
    /// <code> DefaultAxisTitleFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 12.0, FontStyles.Normal, FontWeights.Bold); </code>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static ChartFont DefaultAxisTitleFont {
        get {        return defaultAxisTitleFont;        }
        set {        defaultAxisTitleFont = value;       }
    }


    /// <summary>
    ///  Default font for the main header title of the Plot chart.
    ///  <para />
    ///  The default value is defined as following:
    /// <code> com.ixnerel.chart2dwpf.ChartFont defaultMainTitleFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 14.0, FontStyles.Normal, FontWeights.Bold); </code>
    ///  The new default value of this static class variable can be set with an assignment statement.
    /// <para />For example:
    /// <code> DefaultMainTitleFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 16.0, FontStyles.Normal, FontWeights.Bold); </code>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static ChartFont DefaultMainTitleFont {
        get {        return defaultMainTitleFont;        }
        set {        defaultMainTitleFont = value;       }
    }


    /// <summary>
    ///  Default font for the main sub-header labels of the Plot chart.
    ///  <para />
    ///  The default value is defined as following:
    /// <code> com.ixnerel.chart2dwpf.ChartFont defaultSubHeadFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 10.0, FontStyles.Normal, FontWeights.Bold); </code>
    ///  The new default value of this static class variable can be set with an assignment statement.
    /// <para />For example:
    /// <code> DefaultSubHeadFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 12.0, FontStyles.Normal, FontWeights.Bold); </code>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static ChartFont DefaultSubHeadFont {
        get {        return defaultSubHeadFont;        }
        set {        defaultSubHeadFont = value;       }
    }


    /// <summary>
    ///  Default font for the footer labels of the Plot chart.
    ///  <para />
    ///  The default value is defined as following:
    /// <code> com.ixnerel.chart2dwpf.ChartFont defaultFooterFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 10.0,  FontStyles.Normal, FontWeights.Bold); </code>
    ///  The new default value of this static class variable can be set with an assignment statement.
    /// <para />For example:
    /// <code> DefaultFooterFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 12.0, FontStyles.Normal, FontWeights.Bold); </code>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static ChartFont DefaultFooterFont {
        get {        return defaultFooterFont;        }
        set {        defaultFooterFont = value;       }
    }

    /// <summary>
    ///  Default font for the tooltip labels for data tooltips.
    ///  If the default font is changed, the new font must be set BEFORE the ProbabilityChart constructor call.
    ///  <para />
    ///  The default value is defined as following:
    /// <code> com.ixnerel.chart2dwpf.ChartFont defaultToolTipFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 10.0, FontStyles.Normal); </code>
    ///  The new default value of this static class variable can be set with an assignment statement.
    /// <para />For example:
    /// <code> DefaultToolTipFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 12.0, FontStyles.Normal); </code>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static ChartFont DefaultToolTipFont {
        get {        return defaultToolTipFont;        }
        // The tooltip templates read this font only in InitDefaults, so charts that already exist
        // keep the font they were given.
        set {        defaultToolTipFont = value;       }
    }

     /// <summary>
    ///  Default font for the sigma values of the Plot chart.
    ///  The default value is defined as following:
    /// <code> com.ixnerel.chart2dwpf.ChartFont defaultSigmaFont = new ChartFont("Symbol", 10.0,  FontStyles.Normal, FontWeights.Bold); </code>
    ///  The new default value of this static class variable can be set with an assignment statement.
    /// <para />For example:
    /// <code> DefaultSigmaFont = new ChartFont(SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont), 12.0, FontStyles.Normal, FontWeights.Bold); </code>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static ChartFont DefaultSigmaFont {
        get {        return defaultSigmaFont;        }
        set {        defaultSigmaFont = value;       }
    }


    /// <summary>
    /// The XValueTemplate variable defines a com.ixnerel.chart2dwpf.NumericLabel object
    /// that defines the appearance of XValue displayed in the detail datatooltip when the
    /// mouse hangs over a tooltip interactive location.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public NumericLabel XValueTemplate {
        get {        return xValueTemplate;        }
    }

    /// <summary>
    /// The YValueTemplate variable defines a com.ixnerel.chart2dwpf.NumericLabel object
    /// that defines the appearance of YValue displayed in the detail datatooltip when the
    /// mouse hangs over a tooltip interactive location.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public NumericLabel YValueTemplate {
        get {        return yValueTemplate;        }
    }

    /// <summary>
    /// The TextTemplate variable defines a com.ixnerel.chart2dwpf.ChartText object
    /// that defines the appearance of text displayed in the detail datatooltip when the
    /// mouse hangs over a tooltip interactive location.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartText TextTemplate {
        get {
            return textTemplate;
        }
    }


    /// <summary>
    /// Default physical rectangle containing the Plot.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Rectangle2D DefaultGraphBorder {
        get {        return defaultGraphBorder;        }
        // The value is copied on each BuildChart call, so a change takes effect at the next build.
        set {        defaultGraphBorder = value;       }
    }


    /// <summary>
    /// Special ChartAttribute object for the plot drawing colors, line widths and dash patterns for the Plot.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartAttribute PlotAttrib {
        get {        return plotAttrib;        }
    }


    /// <summary>
    /// Sets the symbol size in pixels for the symbols used to plot data.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SymbolSize {
        get {        return symbolSize;        }
        // This is read only when InitDefaults runs; changing it afterwards does not resize symbols
        // in a chart that is already built.
        set {        symbolSize = value;       }
    }


    /// <summary>
    /// Holds Probability data values
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SimpleDataset ProbabilityDataset {
        get {        return probabilityDataset;        }
    }



    /// <summary>
    /// Holds xValues data values
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DoubleArray XValues {
        get {        return xValues;        }
    }


    /// <summary>
    /// Holds Y values data values
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DoubleArray YValues {
        get {        return yValues;        }
    }


    /// <summary>
    /// The physical coordinate system for the Plot.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ProbabilityCoordinates CoordinateSystem {
        get {        return coordinateSystem;        }
    }

    /// <summary>
    /// ChartBackground object for the entire area of the chart ("the background").
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Background GraphBackground {
        get {        return graphBackground;        }
    }

    /// <summary>
    /// ChartBackground object for the plot area within the chart - "the area with the data".
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Background PlotBackground {
        get {        return plotBackground;        }
    }


    /// <summary>
    /// X linear Axis
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public LinearAxis XAxis {
        get {        return xAxis;        }
    }


    /// <summary>
    /// Y probability Left Axis
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ProbabilityAxis YAxis1 {
        get {        return yAxis1;        }
    }


    /// <summary>
    /// Second Y probability Axis
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ProbabilityAxis YAxis2 {
        get {        return yAxis2;        }
    }


    /// <summary>
    ///  Sigma axis
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ProbabilitySigmaAxis SigmaAxis {
        get {        return sigmaAxis;        }
    }



    /// <summary>
    /// Numeric Axis Labels for the Sigma Axis
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public NumericAxisLabels SigmaAxisLab {
        get {        return sigmaAxisLab;        }
    }

    /// <summary>
    /// Numeric Axis Labels for the x axis numeric values.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public NumericAxisLabels XAxisLab {
        get {        return xAxisLab;        }
    }

    /// <summary>
    /// Numeric Axis Labels for the Y1 axis numeric values.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public NumericAxisLabels YAxisLab1 {
        get {        return yAxisLab1;        }
    }

    /// <summary>
    /// Numeric Axis Labels for the Y2 axis numeric values.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public NumericAxisLabels YAxisLab2 {
        get {        return yAxisLab2;        }
    }


    /// <summary>
    /// Y-axis title.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AxisTitle YAxisTitle {
        get {        return yAxisTitle;        }
    }


    /// <summary>
    /// X-axis title.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AxisTitle XAxisTitle {
        get {        return xAxisTitle;        }
    }

    /// <summary>
    /// ChartGrid for the X-axis grid lines.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartGrid XGrid {
        get {        return xGrid;        }
    }

    /// <summary>
    /// ChartGrid for the Y-axis grid lines.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartGrid YGrid {
        get {        return yGrid;        }
    }

    /// <summary>
    /// Chart plot object.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SimpleScatterPlot ProbabilityPlot {
        get {        return probabilityPlot;        }
    }

    /// <summary>
    /// ChartTitle for the main title.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartTitle MainTitle {
        get {        return mainTitle;        }
    }

    /// <summary>
    /// ChartTitle for the subtitle(s).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartTitle SubHead {
        get {        return subHead;        }
    }

    /// <summary>
    /// ChartTitle for the footer(s).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartTitle Footer {
        get {        return footer;        }
    }


    /// <summary>
    /// The DataToolTip object for the chart.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataToolTip Datatooltip {
        get {        return datatooltip;        }
    }


    /// <summary>
    /// A ChartSymbol that serves as the data point marker for the tool tip.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChartSymbol ToolTipSymbol {
        get {        return toolTipSymbol;        }
    }


    /// <summary>
    /// Automatically do a reset of the chart object list at the start of the BuildChart method.
    /// <para />
    /// <example>
    /// Draw method code fragment that automatically calls BuildChart at the start of Draw.
    /// This will ensure that the object will always draw correctly in the platform view if it
    /// is re-drawn without being re-built in between Draw calls.
    /// <code>
    /// override public void Draw(){
    /// object.ResetOnDraw = true;
    /// object.BuildChart();
    /// base.Draw();
    /// }
    /// </code>
    /// </example>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ResetOnDraw {
        get {        return resetOnDraw;        }
        // When this is false, BuildChart adds its objects to the list without clearing it first,
        // so repeated builds add the same objects again.
        set {        resetOnDraw = value;       }
    }


      /// <summary>
    /// Default Chart Font string. Null values are ignored.
    /// <para />
    /// <example>
    /// <code>
    /// ProbabilityChart.DefaultChartFontString = "Verdana"
    /// </code>
    /// </example>
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static String DefaultChartFontString
    {
        get { return defaultChartFontString;}
        // A null value is ignored. The static fonts below read this string only once, when they
        // are first initialized, so setting it afterwards does not change them.
        set { if(value != null) defaultChartFontString = value; }
    }

    /// <summary>
    /// The string must be declared before the fonts that use it, because static fields are
    /// initialized in the order they appear in the text.
    /// </summary>
    internal static String defaultChartFontString = SPCChartStrings.GetString( SPCChartStrings.SPCStringEnum.chartFont);

    internal static ChartFont defaultAxisLabelsFont = new ChartFont(defaultChartFontString, 10.0, FontStyles.Normal);
    internal static ChartFont defaultAxisTitleFont = new ChartFont(defaultChartFontString, 10.0,  FontStyles.Normal, FontWeights.Bold);
    internal static ChartFont defaultMainTitleFont = new ChartFont( defaultChartFontString, 14.0, FontStyles.Normal, FontWeights.Bold);
    internal static ChartFont defaultSubHeadFont = new ChartFont( defaultChartFontString, 10.0, FontStyles.Normal, FontWeights.Bold);
    internal static ChartFont defaultFooterFont = new ChartFont( defaultChartFontString, 10.0,  FontStyles.Normal, FontWeights.Bold);
    internal static ChartFont defaultToolTipFont = new ChartFont( defaultChartFontString, 10.0, FontStyles.Normal);
    /// <summary>
    /// The sigma font names a fixed font family and does not use defaultChartFontString.
    /// </summary>
    internal static ChartFont defaultSigmaFont = new ChartFont("Symbol", 10.0,  FontStyles.Normal, FontWeights.Bold);
    internal bool datasetInitFlag = false;

}
}
