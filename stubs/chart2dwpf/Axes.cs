// Stand-in for the charting base library com.ixnerel.chart2dwpf, which is not to be had here.
// It draws nothing. This file holds the axes, axis labels, axis titles, grids and backgrounds.
// They keep what is set on them; an axis also works out its range and tick spacing from its
// coordinate system, since the SPC library reads those back (for example to size histogram bins).
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace com.ixnerel.chart2dwpf
{
    public class Axis : GraphObj
    {
        public const int X_AXIS = 0;
        public const int Y_AXIS = 1;
        public const int AXIS_MAJOR_TICK_INDEX = 0;
        public const int AXIS_MINOR_TICK_INDEX = 1;
        public const int CHARTOBJ_NORMALPROBABILITY_AXIS = 9;
        // Tick directions.
        public const int TICK_DIR_NEGATIVE = 0;
        public const int INTO_CHART_AREA = 1;
        // Tick label formats, DATETIME_REGULAR_y to PROB_PLOT_DECIMAL.
        public const int DATETIME_REGULAR_y = 0;
        public const int DECIMAL = 1;
        public const int PROB_PLOT_DECIMAL = 2;

        private readonly List<double> tickValues = new List<double>();

        public int AxisType { get; set; }
        public double AxisMin { get; set; }
        public double AxisMax { get; set; } = 1.0;
        public double AxisIntercept { get; set; }
        public double AxisTickOrigin { get; set; }
        public double AxisTickSpace { get; set; } = 0.2;
        public int AxisMinorTicksPerMajor { get; set; } = 5;
        public double AxisMajorTickLength { get; set; } = 10.0;
        public double AxisMinorTickLength { get; set; } = 5.0;
        public int AxisTickDir { get; set; }
        public AxisLabels AxisLabelsObj { get; set; }

        public void SetAxisType(int axtype) { AxisType = axtype; }
        public void SetAxisIntercept(double intercept) { AxisIntercept = intercept; }
        public void SetAxisTickOrigin(double origin) { AxisTickOrigin = origin; }
        public void SetAxisTickDir(int dir) { AxisTickDir = dir; }

        public void InitAxis(PhysicalCoordinates transform, int axtype)
        {
            InitAxis(transform, axtype, transform.GetStart(axtype), transform.GetStop(axtype));
        }

        /// <summary>
        /// Puts the axis on transform from min to max, crossing the other axis at its start, with a
        /// tick step that splits the range into about five parts.
        /// </summary>
        public void InitAxis(PhysicalCoordinates transform, int axtype, double minval, double maxval)
        {
            ChartObjScale = transform;
            AxisType = axtype;
            AxisMin = Math.Min(minval, maxval);
            AxisMax = Math.Max(minval, maxval);
            AxisIntercept = transform.GetStart(axtype == X_AXIS ? Y_AXIS : X_AXIS);
            AxisTickSpace = AutoScale.TickStep(AxisMax - AxisMin);
            AxisTickOrigin = AxisMin;
        }

        /// <summary>
        /// Spans the axis over the current range of its coordinate system.
        /// </summary>
        public virtual void CalcAutoAxis()
        {
            if (ChartObjScale != null)
                InitAxis(ChartObjScale, AxisType);
        }

        /// <summary>
        /// The decimals that labels at the tick step need.
        /// </summary>
        public virtual int CalcAxisLabelsDecimalPos()
        {
            return AutoScale.DecimalsFor(AxisTickSpace);
        }

        public virtual AxisLabels GetCompatibleAxisLabels()
        {
            return new NumericAxisLabels(this);
        }

        public void ResetAxisTicks()
        {
            tickValues.Clear();
        }

        /// <summary>
        /// Places a tick's end points on the axis line at value; ticks have no drawn length here.
        /// </summary>
        public void CalcCartesianTickPoint(double value, int ticktype, Point2D start, Point2D finish, int tickdir)
        {
            if (AxisType == X_AXIS)
                start.SetLocation(value, AxisIntercept);
            else
                start.SetLocation(AxisIntercept, value);
            finish.SetLocation(start.X, start.Y);
        }

        public void AddAxisTick(Point2D start, Point2D finish, double value, int ticktype)
        {
            tickValues.Add(value);
        }

        public void DrawAxis(PathGeometry path)
        {
        }

        public void AddPathToShapeCollection(ChartAttribute attrib)
        {
        }

        public void AddToDrawingSurface()
        {
        }

        /// <summary>
        /// Nothing is drawn, so no point hits the axis.
        /// </summary>
        public bool DefaultCheckIntersection(Point2D testpoint, NearestPointData np)
        {
            return false;
        }
    }

    public class LinearAxis : Axis
    {
        public LinearAxis()
        {
        }

        /// <summary>
        /// An axis of type axtype on transform (which may still be null).
        /// </summary>
        public LinearAxis(PhysicalCoordinates transform, int axtype)
        {
            AxisType = axtype;
            if (transform != null)
                InitAxis(transform, axtype);
        }
    }

    public class TimeAxis : Axis
    {
    }

    /// <summary>
    /// The labels of an axis: format, decimals, strings and the time formats.
    /// </summary>
    public class AxisLabels : ChartText
    {
        public const int OVERLAPPINGLABELS_SHOW = 0;
        // Number formats: fixed decimals, and a 0..1 value shown as percent.
        public const int FLOATING_POINT_FIXED = 1;
        public const int PERCENTFORMAT = 5;

        internal Axis baseAxis;
        internal int axisLabelsDecimalPos = 1;
        internal string[] labelStrings = new string[0];

        public int AxisLabelsFormat { get; set; } = FLOATING_POINT_FIXED;
        public string CustomTimeFormatString { get; set; } = "";
        public string CustomTimeCrossoverFormatString { get; set; } = "";
        internal int OverlapLabelMode { get; set; }
        internal int TextRotation { get; set; }

        /// <summary>
        /// Labels axis; the axis then knows these as its labels.
        /// </summary>
        public void SetBaseAxis(Axis axis)
        {
            baseAxis = axis;
            if (axis != null)
            {
                axis.AxisLabelsObj = this;
                ChartObjScale = axis.ChartObjScale;
            }
        }

        /// <summary>
        /// Takes the decimals from the base axis' tick step, unless the axis leaves them to the format.
        /// </summary>
        public void CalcAutoAxisLabels()
        {
            if (baseAxis == null)
                return;
            ChartObjScale = baseAxis.ChartObjScale;
            int decimals = baseAxis.CalcAxisLabelsDecimalPos();
            if (decimals != ChartConstants.DECIMALPOS_USEFORMAT)
                axisLabelsDecimalPos = decimals;
        }

        public void SetAxisLabelsDecimalPos(int decimals) { axisLabelsDecimalPos = decimals; }
        public void SetAxisLabelsFormat(int format) { AxisLabelsFormat = format; }
        public void SetOverlapLabelMode(int mode) { OverlapLabelMode = mode; }
        public void SetTextRotation(int rotation) { TextRotation = rotation; }

        public void SetAxisLabelsStrings(string[] strings, int count)
        {
            labelStrings = new string[Math.Min(count, strings.Length)];
            Array.Copy(strings, labelStrings, labelStrings.Length);
        }
    }

    public class NumericAxisLabels : AxisLabels
    {
        public NumericAxisLabels()
        {
        }

        public NumericAxisLabels(Axis axis)
        {
            SetBaseAxis(axis);
        }

        public int AxisLabelsDecimalPos
        {
            get { return axisLabelsDecimalPos; }
            set { axisLabelsDecimalPos = value; }
        }

        public int AxisLabelsDir { get; set; }
    }

    public class StringAxisLabels : AxisLabels
    {
        public StringAxisLabels()
        {
        }

        public StringAxisLabels(Axis axis)
        {
            SetBaseAxis(axis);
        }
    }

    public class TimeAxisLabels : AxisLabels
    {
    }

    public class AxisTitle : ChartText
    {
        internal Axis titleAxis;

        public AxisTitle()
        {
        }

        public AxisTitle(Axis axis, ChartFont font, string title) : base(font, title)
        {
            SetTitleAxis(axis);
        }

        public void SetTitleAxis(Axis axis)
        {
            titleAxis = axis;
            ChartObjScale = axis.ChartObjScale;
        }
    }

    /// <summary>
    /// Grid lines along the ticks (MAJOR_TICK or MINOR_TICK) of one axis of an x/y axis pair.
    /// </summary>
    public class ChartGrid : GraphObj
    {
        public const int X_AXIS = 0;
        public const int Y_AXIS = 1;
        public const int MAJOR_TICK = 0;
        public const int MINOR_TICK = 1;

        internal Axis xAxis;
        internal Axis yAxis;
        internal int gridAxis;
        internal int gridTicks;

        public ChartGrid()
        {
        }

        public ChartGrid(Axis xaxis, Axis yaxis, int gridaxis, int gridticks)
        {
            InitGrid(xaxis, yaxis, gridaxis, gridticks);
        }

        public void InitGrid(Axis xaxis, Axis yaxis, int gridaxis, int gridticks)
        {
            xAxis = xaxis;
            yAxis = yaxis;
            gridAxis = gridaxis;
            gridTicks = gridticks;
            ChartObjScale = xaxis.ChartObjScale;
        }
    }

    /// <summary>
    /// A filled background of the whole graph (CHART_BACKGROUND) or of the plot area.
    /// </summary>
    public class Background : GraphObj
    {
        public const int CHART_BACKGROUND = WorkingCoordinates.BACKGROUND_USE_GRAPH_SIZE;
        public const int PLOT_BACKGROUND = WorkingCoordinates.BACKGROUND_USE_PLOT_SIZE;

        internal int backgroundType;

        public Background()
        {
        }

        public Background(PhysicalCoordinates transform, int type, Color color)
        {
            InitBackground(transform, type, color);
        }

        public void InitBackground(PhysicalCoordinates transform, int type, Color color)
        {
            ChartObjScale = transform;
            backgroundType = type;
            ChartObjAttributes = new ChartAttribute(color, 1.0, DashStyles.Solid, color);
        }
    }
}
