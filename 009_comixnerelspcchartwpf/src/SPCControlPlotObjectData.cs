using System;
using System.Linq;
using System.Text;
using System.Windows.Media;

using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// Container for the objects (limit line, control symbols, control line segments) that make up either the target line or the upper control limit line, lower control limit line, or the upper or lower limit line on a line chart. 
    /// </summary>
    public class SPCControlPlotObjectData : ChartObj
    {
        public const int SPC_CONTROL_LABEL_INSIDE_PLOTAREA = 0;
        public const int SPC_CONTROL_LABEL_OUTSIDE_PLOTAREA = 1;
        /// <summary>
        /// The label sits on the limit line, inside the plot area.
        /// </summary>
        public const int LABELONLINE = SPC_CONTROL_LABEL_INSIDE_PLOTAREA;
        /// <summary>
        /// Marker plot of the sampled values.
        /// </summary>
        public const int MARKER_PLOT = SPCControlParameters.SAMPLE_DATA;
        /// <summary>
        /// Limit types (SPCControlLimitType) that a calculated limit value is assigned by: the
        /// target, the lines at 1, 2 and 3 sigma, and the zero-sigma rule lines, which lie on the
        /// target.
        /// </summary>
        public const int TARGET = SPCChartObjects.SPC_CONTROL_TARGET;
        public const int LCL_3SIGMA = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_3;
        public const int UCL_3SIGMA = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_3;
        public const int LCL_2SIGMA = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_2;
        public const int UCL_2SIGMA = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_2;
        public const int LCL_1SIGMA = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_1;
        public const int UCL_1SIGMA = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_1;
        public const int LCL_USER = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_0;
        public const int UCL_USER = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_0;
        /// <summary>
        /// Positions of the default lower and upper limit lines in a chart's control limit data
        /// (position 0 is the target).
        /// </summary>
        public const int LINE_LCL = 1;
        public const int LINE_UCL = 2;
        /// <summary>
        /// Limit modes (limitMode, SPCChartObjects.ControlLineMode). Calculated limits are worked
        /// out again from the data and drawn with their history; inactive (not visible) limits are
        /// worked out but not drawn; user limits keep their value.
        /// </summary>
        public const int LIMIT_MODE_CALCULATED = SPCChartObjects.CONTROL_LINE_FIXED;
        public const int LIMIT_MODE_INACTIVE = SPCChartObjects.CONTROL_LINE_NOTVISIBLE;
        public const int LIMIT_MODE_USER = SPCChartObjects.CONTROL_LINE_DISABLE;
        internal ChartAttribute defaultSamplePlotLineAttrib = new ChartAttribute(System.Windows.Media.Colors.Blue, 1.0, DashStyles.Solid);
        internal ChartAttribute defaultMeasuredPlotLineAttrib = new ChartAttribute(System.Windows.Media.Colors.Green, 2.0, DashStyles.Solid);
        internal ChartAttribute defaultLCLPlotLineAttrib = new ChartAttribute(SPCControlLimitRecord.defaultLowAlarmColor, 3.0, DashStyles.Solid);
        internal ChartAttribute defaultTargetPlotLineAttrib = new ChartAttribute(SPCControlLimitRecord.defaultTargetColor, 3.0, DashStyles.Solid);
        internal ChartAttribute defaultUCLPlotLineAttrib = new ChartAttribute(SPCControlLimitRecord.defaultHighAlarmColor, 3.0, DashStyles.Solid);
        internal int defaultMeasuredDataPlotSymbol = 11;
        internal int defaultSampledDataPlotSymbol = 5;
        internal ChartFont labelFont = new ChartFont(SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.chartFont), 10.0, System.Windows.FontStyles.Normal, System.Windows.FontWeights.Bold);
        internal ChartAttribute plotLineAttrib = new ChartAttribute(System.Windows.Media.Colors.Green, 3.0, DashStyles.Solid);
        internal ChartAttribute labelAttrib = new ChartAttribute(System.Windows.Media.Colors.Black, 1.0, DashStyles.Solid);
        internal ChartAttribute plotSymbolAttrib = new ChartAttribute(System.Windows.Media.Colors.Blue, 1.0, DashStyles.Solid, System.Windows.Media.Colors.Blue);
        internal int plotSymbol = 11;
        internal int defaultPlotSymbolSize = 10;
        internal int spcControlLimitType = 2;
        /// <summary>
        /// -1 is the default number of decimals for the label.
        /// </summary>
        internal int labelDecs = -1;
        internal TimeSimpleDataset plotTimeSimpleDataset = new TimeSimpleDataset();
        internal SimpleDataset plotSimpleDataset = new SimpleDataset();
        internal int plotType = 2;
        internal SimpleVersaPlot spcPlotObj = new SimpleVersaPlot();
        internal StringLabel lineLabelObj = new StringLabel();
        internal int labelPosition = SPCControlPlotObjectData.SPC_CONTROL_LABEL_OUTSIDE_PLOTAREA;
        internal int limitMode = 1;
        internal bool labelLimit = true;
        /// <summary>
        /// The label is nudged by 2 horizontally and 4 vertically by default.
        /// </summary>
        internal Point2D controlLimitLabelNudge = new Point2D(2, 4);
        internal double controlLimitSigmaLevel = SPCControlParameters.defaultControlLimitSigmaLevel;
        internal bool enable = true;
        internal int plotLineStepMode;
        internal SPCChartObjects parentChartObjects;
        internal SPCControlLimitRecord controlLimitRecord;
        /// <summary>
        /// The attribute, dataset, plot and nudge objects are cloned, but labelFont is assigned by
        /// reference, so both copies share one font. The enable flag, sigma level, label object,
        /// parent objects and control limit record are not copied at all; a copy keeps its own
        /// values for these.
        /// </summary>
        public void Copy(SPCControlPlotObjectData source)
        {
            // A null source leaves this instance unchanged rather than throwing.
            if (source != null)
            {
                base.Copy((ChartObj)source);
                defaultSamplePlotLineAttrib = (ChartAttribute)source.defaultSamplePlotLineAttrib.Clone();
                defaultMeasuredPlotLineAttrib = (ChartAttribute)source.defaultMeasuredPlotLineAttrib.Clone();
                defaultLCLPlotLineAttrib = (ChartAttribute)source.defaultLCLPlotLineAttrib.Clone();
                defaultTargetPlotLineAttrib = (ChartAttribute)source.defaultTargetPlotLineAttrib.Clone();
                defaultUCLPlotLineAttrib = (ChartAttribute)source.defaultUCLPlotLineAttrib.Clone();
                plotLineAttrib = (ChartAttribute)source.plotLineAttrib.Clone();
                labelAttrib = (ChartAttribute)source.labelAttrib.Clone();
                plotSymbolAttrib = (ChartAttribute)source.plotSymbolAttrib.Clone();
                labelFont = source.labelFont;
                defaultMeasuredDataPlotSymbol = source.defaultMeasuredDataPlotSymbol;
                defaultSampledDataPlotSymbol = source.defaultSampledDataPlotSymbol;
                plotSymbol = source.plotSymbol;
                defaultPlotSymbolSize = source.defaultPlotSymbolSize;
                plotLineStepMode = source.plotLineStepMode;
                labelDecs = source.labelDecs;
                plotTimeSimpleDataset = (TimeSimpleDataset)source.plotTimeSimpleDataset.Clone();
                plotSimpleDataset = (SimpleDataset)source.plotSimpleDataset.Clone();
                spcPlotObj = (SimpleVersaPlot)source.spcPlotObj.Clone();
                labelPosition = source.labelPosition;
                spcControlLimitType = source.spcControlLimitType;
                limitMode = source.limitMode;
                labelLimit = source.labelLimit;
                controlLimitLabelNudge = (Point2D)source.controlLimitLabelNudge.Clone();
            }
        }

        /// <summary>
        /// Empties both datasets and resets the limit record. It throws if no control limit record
        /// was given, as happens with the constructors that take only a limit type.
        /// </summary>
        public void Reset()
        {
            plotTimeSimpleDataset.ResetBuffer();
            plotSimpleDataset.ResetBuffer();
            controlLimitRecord.Reset();
        }
        /// <summary>
        /// Produces a new instance whose fields come from Copy. So it starts with the default limit
        /// type and sigma level, has no parent or limit record, and is enabled.
        /// </summary>
        public override Object Clone()
        {
            SPCControlPlotObjectData newobj = new SPCControlPlotObjectData();

            newobj.Copy(this);

            return newobj;
        }

        /// <summary>
        /// Initializes a new instance with the default control limit type and the default control limit sigma level. 
        /// </summary>
        public SPCControlPlotObjectData()
        {
            InitSPCControlPlotObjectData(2, SPCControlParameters.defaultControlLimitSigmaLevel);
        }

        /// <summary>
        /// Initializes a new instance with the specified parent chart objects, control limit record, SPC chart limitType and control limit sigma level. 
        /// </summary>
        /// <param name="chartobjects">The parent chart objects.</param>
        /// <param name="controllimitrecord">The control limit record holding the limit value and text.</param>
        /// <param name="limittype">A Primary or Secondary chart selected SPCControlLimitType constant.</param>
        /// <param name="sigmalevel">A value indicating the number of standard deviations from the target value that the particular control limit for this chart is to be computed at. Can be any number but typically 1,2,3 (e.g 3 is to do 3 sigma limits).</param>
        public SPCControlPlotObjectData(SPCChartObjects chartobjects, SPCControlLimitRecord controllimitrecord, int limittype, double sigmalevel)
        {
            InitSPCControlPlotObjectData(chartobjects, controllimitrecord, limittype, sigmalevel);
        }
        public SPCControlPlotObjectData(int limittype)
        {
            InitSPCControlPlotObjectData(limittype, SPCControlParameters.defaultControlLimitSigmaLevel);
        }
        public SPCControlPlotObjectData(int limittype, double sigmalevel)
        {
            InitSPCControlPlotObjectData(limittype, sigmalevel);
        }

        /// <summary>
        /// Initializes a new instance with the specified SPC chart limitType and control limit sigma level. 
        /// </summary>
        /// <param name="limittype">A Primary or Secondary chart selected SPCControlLimitType constant.</param>
        /// <param name="sigmalevel">A value indicating the number of standard deviations from the target value that the particular control limit for this chart is to be computed at. Can be any number but typically 1,2,3 (e.g 3 is to do 3 sigma limits).</param>
        public void InitSPCControlPlotObjectData(int limittype, double sigmalevel)
        {
            spcControlLimitType = limittype;
            controlLimitSigmaLevel = sigmalevel;

            switch (spcControlLimitType)
            {
                case SPCControlParameters.MEASURED_DATA:
                    plotLineAttrib.Copy(defaultMeasuredPlotLineAttrib);
                    // The symbol takes the measured line's colour first, and its fill then takes
                    // the same primary colour. With the defaults, the symbols are filled green.
                    plotSymbolAttrib.Copy(defaultMeasuredPlotLineAttrib);
                    plotSymbolAttrib.FillFlag = true;
                    plotSymbolAttrib.FillColor = plotSymbolAttrib.PrimaryColor;
                    plotSymbolAttrib.SymbolSize = defaultPlotSymbolSize;
                    plotSymbol = defaultMeasuredDataPlotSymbol;
                    break;
                case SPCControlParameters.TARGETX_PLOT:
                    // Target lines set no symbol attributes, so plotSymbolAttrib keeps the blue
                    // defaults from its field.
                    plotLineAttrib.Copy(defaultTargetPlotLineAttrib);


                    break;
                case SPCControlParameters.LCLX_PLOT:
                case SPCControlParameters.LCLR_PLOT:
                // All lower-limit variants share one line style. The sigma level passed in is
                // stored but has no effect on the styling here.
                case SPCControlParameters.LCLRM2_PLOT:
                case SPCControlParameters.LCLRMR4_PLOT:
                case SPCControlParameters.LCLRS3_PLOT:
                    plotLineAttrib.Copy(defaultLCLPlotLineAttrib);

                    break;
                case SPCControlParameters.UCLX_PLOT:
                case SPCControlParameters.UCLR_PLOT:
                case SPCControlParameters.UCLRM2_PLOT:
                case SPCControlParameters.UCLRMR4_PLOT:
                case SPCControlParameters.UCLRS3_PLOT:
                    plotLineAttrib.Copy(defaultUCLPlotLineAttrib);

                    break;
                case SPCControlParameters.SAMPLE_DATA:
                    plotLineAttrib.Copy(defaultSamplePlotLineAttrib);
                    plotSymbolAttrib.Copy(defaultSamplePlotLineAttrib);
                    plotSymbolAttrib.FillFlag = true;
                    plotSymbolAttrib.FillColor = plotSymbolAttrib.PrimaryColor;
                    plotSymbolAttrib.SymbolSize = defaultPlotSymbolSize;
                    plotSymbol = defaultSampledDataPlotSymbol;

                    break;
            }
        }
        /// <summary>
        /// Same styling as the two-argument overload, but it also stores the limit record and
        /// parent. LimitValue, LimitString and Reset need that record to be non-null.
        /// </summary>
        public void InitSPCControlPlotObjectData(SPCChartObjects chartobjects, SPCControlLimitRecord controllimitrecord, int limittype, double sigmalevel)
        {
            // The record is kept by reference, so changes through LimitValue or LimitString are
            // seen by every holder of the same record.
            controlLimitRecord = controllimitrecord;
            parentChartObjects = chartobjects;
            spcControlLimitType = limittype;
            controlLimitSigmaLevel = sigmalevel;

            switch (spcControlLimitType)
            {
                case SPCControlParameters.MEASURED_DATA:
                    plotLineAttrib.Copy(defaultMeasuredPlotLineAttrib);
                    plotSymbolAttrib.Copy(defaultMeasuredPlotLineAttrib);
                    plotSymbolAttrib.FillFlag = true;
                    plotSymbolAttrib.FillColor = plotSymbolAttrib.PrimaryColor;
                    plotSymbolAttrib.SymbolSize = defaultPlotSymbolSize;
                    plotSymbol = defaultMeasuredDataPlotSymbol;
                    break;
                case SPCControlParameters.TARGETX_PLOT:
                    plotLineAttrib.Copy(defaultTargetPlotLineAttrib);


                    break;
                case SPCControlParameters.LCLX_PLOT:
                case SPCControlParameters.LCLR_PLOT:
                case SPCControlParameters.LCLRM2_PLOT:
                case SPCControlParameters.LCLRMR4_PLOT:
                case SPCControlParameters.LCLRS3_PLOT:
                    plotLineAttrib.Copy(defaultLCLPlotLineAttrib);

                    break;
                case SPCControlParameters.UCLX_PLOT:
                case SPCControlParameters.UCLR_PLOT:
                case SPCControlParameters.UCLRM2_PLOT:
                case SPCControlParameters.UCLRMR4_PLOT:
                case SPCControlParameters.UCLRS3_PLOT:
                    plotLineAttrib.Copy(defaultUCLPlotLineAttrib);

                    break;
                case SPCControlParameters.SAMPLE_DATA:
                    plotLineAttrib.Copy(defaultSamplePlotLineAttrib);
                    plotSymbolAttrib.Copy(defaultSamplePlotLineAttrib);
                    plotSymbolAttrib.FillFlag = true;
                    plotSymbolAttrib.FillColor = plotSymbolAttrib.PrimaryColor;
                    plotSymbolAttrib.SymbolSize = defaultPlotSymbolSize;
                    plotSymbol = defaultSampledDataPlotSymbol;

                    break;
            }
        }


        /// <summary>
        /// Gets or sets the default ChartAttribute object that specifies plot attributes, such as line style and color, fill style and color, and line width.
        /// </summary>
        public ChartAttribute DefaultSamplePlotLineAttrib
        {
            get { return this.defaultSamplePlotLineAttrib; }
            set { this.defaultSamplePlotLineAttrib = value; }
        }
        /// <summary>
        /// Gets or sets the default ChartAttribute object that specifies plot attributes, such as line style and color, fill style and color, and line width.
        /// </summary>
        public ChartAttribute DefaultMeasuredPlotLineAttrib
        {
            get { return this.defaultMeasuredPlotLineAttrib; }
            set { this.defaultMeasuredPlotLineAttrib = value; }
        }
        /// <summary>
        /// Gets or sets the default ChartAttribute object that specifies plot attributes, such as line style and color, fill style and color, and line width.
        /// </summary>
        public ChartAttribute DefaultLCLPlotLineAttrib
        {
            get { return this.defaultLCLPlotLineAttrib; }
            set { this.defaultLCLPlotLineAttrib = value; }
        }
        /// <summary>
        /// Gets or sets the default ChartAttribute object that specifies plot attributes, such as line style and color, fill style and color, and line width.
        /// </summary>
        public ChartAttribute DefaultTargetPlotLineAttrib
        {
            get { return this.defaultTargetPlotLineAttrib; }
            set { this.defaultTargetPlotLineAttrib = value; }
        }
        /// <summary>
        /// Gets or sets the default ChartAttribute object that specifies plot attributes, such as line style and color, fill style and color, and line width.
        /// </summary>
        public ChartAttribute DefaultUCLPlotLineAttrib
        {
            get { return this.defaultUCLPlotLineAttrib; }
            set { this.defaultUCLPlotLineAttrib = value; }
        }

        /// <summary>
        /// Gets or sets the default plot symbol type used to plot the measured data. 
        /// </summary>
        public int DefaultMeasuredDataPlotSymbol
        {
            get { return this.defaultMeasuredDataPlotSymbol; }
            set { this.defaultMeasuredDataPlotSymbol = value; }
        }
        /// <summary>
        /// Gets or sets the default plot symbol type used to plot the sampled data. 
        /// </summary>
        public int DefaultSampledDataPlotSymbol
        {
            get { return this.defaultSampledDataPlotSymbol; }
            set { this.defaultSampledDataPlotSymbol = value; }
        }
        /// <summary>
        /// Gets or sets the ChartFont object used for the limit label.
        /// </summary>
        public ChartFont LabelFont
        {
            get { return this.labelFont; }
            set { this.labelFont = value; }
        }
        /// <summary>
        /// Gets or sets the ChartAttribute object that specifies line attributes, such as line style and color and line width.
        /// </summary>
        public ChartAttribute PlotLineAttrib
        {
            get { return this.plotLineAttrib; }
            set { this.plotLineAttrib = value; }
        }
        /// <summary>
        /// Gets or sets the ChartAttribute object that specifies textual label attributes, such as text color, font shape (italic, bold, etc.), and font size. 
        /// </summary>
        public ChartAttribute LabelAttrib
        {
            get { return this.labelAttrib; }
            set { this.labelAttrib = value; }
        }
        /// <summary>
        /// Gets or sets the ChartAttribute object that specifies 2D symbolic plot datapoint attributes, such as data symbol color and the size of the data symbol. 
        /// </summary>
        public ChartAttribute PlotSymbolAttrib
        {
            get { return this.plotSymbolAttrib; }
            set { this.plotSymbolAttrib = value; }
        }
        /// <summary>
        /// Gets or sets the plot symbol type used to plot the data points. 
        /// </summary>
        public int PlotSymbol
        {
            get { return this.plotSymbol; }
            set { this.plotSymbol = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating the default size of the plot symbol, equal to the plot symbol width in pixels. Default = 10
        /// </summary>
        public int DefaultPlotSymbolSize
        {
            get { return this.defaultPlotSymbolSize; }
            set { this.defaultPlotSymbolSize = value; }
        }
        /// <summary>
        /// Gets or sets the line style for the line between plot data points.
        /// </summary>
        public int PlotLineStepMode
        {
            get { return this.plotLineStepMode; }
            set { this.plotLineStepMode = value; }
        }
        /// <summary>
        /// Gets or sets a limit value as a double data item.
        /// </summary>
        public double LimitValue
        {
            get { return this.controlLimitRecord.ControlLimitValue; }
            set { this.controlLimitRecord.ControlLimitValue = value; }
        }
        /// <summary>
        /// Gets or sets a limit value as a formatted string.
        /// </summary>
        public String LimitString
        {
            get { return this.controlLimitRecord.ControlLimitText; }
            set { this.controlLimitRecord.ControlLimitText = value; }
        }
        /// <summary>
        /// Gets or sets the number places past the decimal point for the label used for the descriptive char. Default = -1.
        /// </summary>
        public int LabelDecs
        {
            get { return this.labelDecs; }
            set { this.labelDecs = value; }
        }
        /// <summary>
        /// Gets the PlotDataset object used to store the 2D plot region datapoints and to generate the scaled, displayable, plot region endpoint array used to draw the control limits.
        /// </summary>
        public TimeSimpleDataset PlotTimeSimpleDataset
        {
            get { return this.plotTimeSimpleDataset; }
        }
        /// <summary>
        /// Gets the PlotDataset object used to store the 2D plot region datapoints and to generate the scaled, displayable, plot region endpoint array used to draw the control limits.
        /// </summary>
        public SimpleDataset PlotSimpleDataset
        {
            get { return this.plotSimpleDataset; }
        }
        /// <summary>
        /// Gets the SimpleVersaPlot object used to draw the control limit as an x-y plot plot on a line chart. 
        /// </summary>
        public SimpleVersaPlot LinePlot
        {
            get { return this.spcPlotObj; }
        }
        /// <summary>
        /// Gets the SimpleVersaPlot object used to draw the control limit as an x-y plot plot on a bar chart. 
        /// </summary>
        public SimpleVersaPlot BarPlot
        {
            get { return this.spcPlotObj; }
        }
        /// <summary>
        /// Gets the SimpleVersaPlot object used to draw the control limit as an x-y plot plot on a scatter chart. 
        /// </summary>
        public SimpleVersaPlot ScatterPlot
        {
            get { return this.spcPlotObj; }
        }
        /// <summary>
        /// Gets the SimpleVersaPlot object used to draw the control limit as an x-y plot. 
        /// </summary>
        public SimpleVersaPlot SPCPlotObj
        {
            get { return this.spcPlotObj; }
        }
        /// <summary>
        /// Gets the SimpleVersaPlot object used to draw the control limit as an x-y plot plot on a linemarker chart. 
        /// </summary>
        public SimpleVersaPlot LineMarkerPlot
        {
            get { return this.spcPlotObj; }
        }
        /// <summary>
        /// Gets or sets the labelposition of the limit labels. Values are SPC_CONTROL_LABEL_INSIDE_PLOTAREA or SPC_CONTROL_LABEL_OUTSIDE_PLOTAREA. Default = SPC_CONTROL_LABEL_OUTSIDE_PLOTAREA. 
        /// </summary>
        public int LabelPosition
        {
            get { return this.labelPosition; }
            set { this.labelPosition = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating the control limit value returned by this instance. Returns one of the values in the  SPCControlLimitType enumerated list.
        /// </summary>
        public int SPCControlLimitType
        {
            get { return this.spcControlLimitType; }
            set { this.spcControlLimitType = value; }
        }
        /// <summary>
        /// Gets or sets a value that determines whether the chart should use user-entered limits, compute control limits from chart data, or perform timeseries alarming.
        /// </summary>
        public int LimitMode
        {
            get { return this.limitMode; }
            set { this.limitMode = value; }
 
        }
        /// <summary>
        /// Gets or sets a value that determines whether the chart should should label the control limit lines. 
        /// </summary>
        public bool LabelLimit
        {
            get { return this.labelLimit; }
            set { this.labelLimit = value; }
 
        }
        /// <summary>
        /// Gets or sets a value that determines the Point2D object containing the x and y location used to nudge the control limit label horizontally and vertically.
        /// </summary>
        public Point2D ControlLimitLabelNudge
        {
            get { return this.controlLimitLabelNudge; }
            set { this.controlLimitLabelNudge = value; }

        }
        /// <summary>
        /// Gets or sets a value indicating the number of standard deviations from the target value that the particular control limit for this chart is to be computed at. Can be any number but typically 1,2,3 (e.g 3 is to do 3 sigma limits). 
        /// </summary>
        public double ControlLimitSigmaLevel
        {
            get { return this.controlLimitSigmaLevel; }
            set { this.controlLimitSigmaLevel = value; }

        }

        /// <summary>
        /// Gets or sets a value used to determine whether a limit should be active or not. If false, the limit will not be shown.
        /// </summary>
        public bool Enable
        {
            get { return this.enable; }
            // Setting the flag also switches both the plot and the label object on or off, using 1
            // and 0. Replacing LineLabelObj later does not apply the current flag to the new
            // label.
            set
            {
                this.enable = value;
                if (enable)
                {
                    LinePlot.ChartObjEnable = 1;
                    LineLabelObj.ChartObjEnable = 1;
                }
                else
                {
                    LinePlot.ChartObjEnable = 0;
                    LineLabelObj.ChartObjEnable = 0;
                }
            }
        }
        public SPCControlLimitRecord ControlLimitRecord
        {
            get { return this.controlLimitRecord; }
            set { this.controlLimitRecord = value; }
        }
        public SPCChartObjects ParentChartObjects
        {
            get { return this.parentChartObjects; }
            set { this.parentChartObjects = value; }
        }
        public StringLabel LineLabelObj
        {
            get { return this.lineLabelObj; }
            set { this.lineLabelObj = value; }
        }
    }
}
