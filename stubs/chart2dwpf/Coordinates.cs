// Stand-in for the charting base library com.ixnerel.chart2dwpf, which is not to be had here.
// It draws nothing. This file holds the coordinate systems, the axis scales and the auto-scaling
// that the SPC library reads back: scale ranges really hold their values, auto-scaling rounds a
// data range out to tick multiples, and rectangles convert between position modes (device
// pixels, physical values, normalized plot area, normalized graph area).
using System;

namespace com.ixnerel.chart2dwpf
{
    /// <summary>
    /// Works out rounded axis limits for one axis from datasets, a coordinate system or a range.
    /// </summary>
    public class AutoScale : ChartObj
    {
        private ChartDataset[] datasets = new ChartDataset[0];
        private int axis;
        private int roundMode;
        private int decimalPos;

        public PhysicalCoordinates TheChartCoordinates { get; set; }
        public double InitialMin { get; set; }
        public double InitialMax { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double FinalMin { get; set; }
        public double FinalMax { get; set; }
        public double LabelsOrigin { get; set; }

        /// <summary>
        /// Scales axis naxis (0 x, 1 y) from a dataset, or from the range of a coordinate system.
        /// </summary>
        public void SetChartAutoScale(ChartObj source, int naxis, int nmode)
        {
            if (source is PhysicalCoordinates)
                TheChartCoordinates = (PhysicalCoordinates)source;
            else
                datasets = new ChartDataset[] { (ChartDataset)source };
            axis = naxis;
            roundMode = nmode;
        }

        public void SetChartAutoScale(ChartDataset[] datasets, int naxis, int nmode)
        {
            this.datasets = datasets;
            axis = naxis;
            roundMode = nmode;
        }

        public void SetChartAutoScale(double rmin, double rmax, int naxis, int nmode)
        {
            InitialMin = rmin;
            InitialMax = rmax;
            axis = naxis;
            roundMode = nmode;
        }

        public void CalcChartAutoScaleDataset()
        {
            CalcChartAutoScaleDatasets();
        }

        /// <summary>
        /// Scales to the good values of all datasets; with none, to 0..1.
        /// </summary>
        public void CalcChartAutoScaleDatasets()
        {
            double min = double.MaxValue, max = -double.MaxValue, dmin, dmax;
            foreach (ChartDataset ds in datasets)
            {
                if (ds != null && ds.GetRange(axis, out dmin, out dmax))
                {
                    min = Math.Min(min, dmin);
                    max = Math.Max(max, dmax);
                }
            }
            if (min > max)
            {
                min = 0.0;
                max = 1.0;
            }
            CalcRoundAxisValues(min, max, roundMode);
        }

        public void CalcChartAutoScaleInitialValues()
        {
            CalcRoundAxisValues(InitialMin, InitialMax, roundMode);
        }

        /// <summary>
        /// Scales to the current range of the coordinate system, or to the initial range without one.
        /// </summary>
        public void CalcChartAutoScaleTransform()
        {
            if (TheChartCoordinates == null)
                CalcChartAutoScaleInitialValues();
            else
                CalcRoundAxisValues(TheChartCoordinates.GetStart(axis), TheChartCoordinates.GetStop(axis), roundMode);
        }

        /// <summary>
        /// Orders the range and, unless the mode is AUTOAXES_EXACT, widens it to multiples of a
        /// 1, 2 or 5 tick step; for example 3.2..17.9 becomes 0..20 with labels from 0.
        /// </summary>
        public virtual void CalcRoundAxisValues(double raxmin, double raxmax, int nroundmode)
        {
            MinValue = InitialMin = raxmin;
            MaxValue = InitialMax = raxmax;
            AdjustForZeroEndpoints(InitialMin, InitialMax);
            if (MinValue > MaxValue)
            {
                double temp = MinValue;
                MinValue = MaxValue;
                MaxValue = temp;
            }
            double step = TickStep(MaxValue - MinValue);
            decimalPos = DecimalsFor(step);
            if (nroundmode == PhysicalCoordinates.AUTOAXES_EXACT)
            {
                FinalMin = MinValue;
                FinalMax = MaxValue;
                LabelsOrigin = Math.Ceiling(MinValue / step) * step;
            }
            else
            {
                FinalMin = Math.Floor(MinValue / step) * step;
                FinalMax = Math.Ceiling(MaxValue / step) * step;
                LabelsOrigin = FinalMin;
            }
        }

        /// <summary>
        /// Opens up an empty range: equal ends move apart by a tenth of their size, or by 1 at zero.
        /// </summary>
        public void AdjustForZeroEndpoints(double rmin, double rmax)
        {
            if (rmin != rmax)
                return;
            double delta = rmin == 0.0 ? 1.0 : Math.Abs(rmin) * 0.1;
            MinValue = rmin - delta;
            MaxValue = rmax + delta;
        }

        public double GetFinalMin() { return FinalMin; }
        public double GetFinalMax() { return FinalMax; }
        public double GetLabelsOrigin() { return LabelsOrigin; }
        public int GetAxisLabelsDecimalPos() { return decimalPos; }

        /// <summary>
        /// A 1, 2 or 5 times a power of ten step that splits range into about five parts.
        /// </summary>
        internal static double TickStep(double range)
        {
            if (!(range > 0) || double.IsInfinity(range))
                return 1.0;
            double raw = range / 5.0;
            double magnitude = Math.Pow(10.0, Math.Floor(Math.Log10(raw)));
            double f = raw / magnitude;
            return (f < 1.5 ? 1.0 : f < 3.0 ? 2.0 : f < 7.0 ? 5.0 : 10.0) * magnitude;
        }

        internal static int DecimalsFor(double step)
        {
            return Math.Max(0, -(int)Math.Floor(Math.Log10(step) + 1e-9));
        }
    }

    /// <summary>
    /// The transform of one axis; it names the auto-scaling and axis that fit it.
    /// </summary>
    public class ChartScale : ChartObj
    {
        internal double scaleMin;
        internal double scaleMax;

        internal ChartScale(double min, double max)
        {
            scaleMin = min;
            scaleMax = max;
        }

        public AutoScale GetCompatibleAutoScale()
        {
            return new AutoScale();
        }

        public Axis GetCompatibleAxis()
        {
            return new LinearAxis();
        }
    }

    public class LinearScale : ChartScale
    {
        public LinearScale(double min, double max) : base(min, max)
        {
        }
    }

    public class LogScale : ChartScale
    {
        public LogScale(double min, double max) : base(min, max)
        {
        }
    }

    /// <summary>
    /// A normal probability scale over (0, 1); its ends are kept at 0.001 and 0.999.
    /// </summary>
    public class ProbabilityScale : ChartScale
    {
        public const double MinAllowableValue = 0.001;
        public const double MaxAllowableValue = 0.999;

        public ProbabilityScale(double min, double max) : base(min, max)
        {
        }
    }

    public class UserCoordinates : ChartObj
    {
        internal ChartAttribute currentAttributes;

        public void SetCurrentAttributes(ChartAttribute attrib)
        {
            currentAttributes = attrib;
        }
    }

    /// <summary>
    /// Adds the graph border: the plot area as a rectangle in normalized graph coordinates.
    /// </summary>
    public class WorkingCoordinates : UserCoordinates
    {
        public const int BACKGROUND_USE_GRAPH_SIZE = 0;
        public const int BACKGROUND_USE_PLOT_SIZE = 1;

        private Rectangle2D graphBorderFrame = new Rectangle2D(0.15, 0.15, 0.7, 0.7);
        /// <summary>The size in pixels of the view last drawn with these coordinates.</summary>
        internal double deviceWidth = 1.0;
        internal double deviceHeight = 1.0;

        public Rectangle2D GraphBorderFrame
        {
            get { return graphBorderFrame; }
            set { graphBorderFrame = value; }
        }
    }

    /// <summary>
    /// Physical coordinates: the x and y values at the plot's left, right, bottom and top edges.
    /// </summary>
    public class PhysicalCoordinates : WorkingCoordinates
    {
        public const int AUTOAXES_EXACT = 0;
        public const int AUTOAXES_FAR = 2;

        public PhysicalCoordinates()
        {
            SetPhysScale(0.0, 0.0, 1.0, 1.0);
        }

        public double ScaleStartX { get; set; }
        public double ScaleStopX { get; set; }
        public double ScaleStartY { get; set; }
        public double ScaleStopY { get; set; }
        public ChartScale XScale { get; set; } = new LinearScale(0, 1);
        public ChartScale YScale { get; set; } = new LinearScale(0, 1);

        public double ScaleMinX { get { return Math.Min(ScaleStartX, ScaleStopX); } }
        public double ScaleMaxX { get { return Math.Max(ScaleStartX, ScaleStopX); } }
        public double ScaleMinY { get { return Math.Min(ScaleStartY, ScaleStopY); } }
        public double ScaleMaxY { get { return Math.Max(ScaleStartY, ScaleStopY); } }

        public void SetXScale(ChartScale scale) { XScale = scale; }
        public void SetYScale(ChartScale scale) { YScale = scale; }
        public void SetScaleStartX(double x) { ScaleStartX = x; }
        public void SetScaleStopX(double x) { ScaleStopX = x; }
        public void SetScaleStartY(double y) { ScaleStartY = y; }
        public void SetScaleStopY(double y) { ScaleStopY = y; }
        public double GetStartX() { return ScaleStartX; }
        public double GetStopX() { return ScaleStopX; }
        public double GetScaleStopX() { return ScaleStopX; }
        public double GetStartY() { return ScaleStartY; }
        public double GetStopY() { return ScaleStopY; }
        public int GetChartObjType() { return ChartObjType; }

        /// <summary>
        /// The start (or stop) of the x axis for 0 and of the y axis otherwise.
        /// </summary>
        public double GetStart(int axis) { return axis == 0 ? ScaleStartX : ScaleStartY; }
        public double GetStop(int axis) { return axis == 0 ? ScaleStopX : ScaleStopY; }

        public void SetPhysScale(double x1, double y1, double x2, double y2)
        {
            ScaleStartX = x1;
            ScaleStartY = y1;
            ScaleStopX = x2;
            ScaleStopY = y2;
        }

        public void SetCoordinateBounds(double x1, double y1, double x2, double y2)
        {
            SetPhysScale(x1, y1, x2, y2);
        }

        public void SetGraphBorderDiagonal(double x1, double y1, double x2, double y2)
        {
            Rectangle2D frame = new Rectangle2D();
            frame.SetFrameFromDiagonal(x1, y1, x2, y2);
            GraphBorderFrame = frame;
        }

        public void InvertScaleX()
        {
            SetPhysScale(ScaleStopX, ScaleStartY, ScaleStartX, ScaleStopY);
        }

        public void InvertScaleY()
        {
            SetPhysScale(ScaleStartX, ScaleStopY, ScaleStopX, ScaleStartY);
        }

        public virtual bool CheckValidPoint(double x, double y)
        {
            return ChartSupport.BGoodValue(x, y);
        }

        public virtual Axis GetCompatibleAxis(int axis)
        {
            return new LinearAxis(this, axis);
        }

        public virtual void Copy(object source)
        {
            CopyFields(this, source);
        }

        /// <summary>
        /// Rounds the current x and y ranges out with the given round modes.
        /// </summary>
        public virtual void AutoScale(int nroundmodex, int nroundmodey)
        {
            AutoScale ax = XScale.GetCompatibleAutoScale();
            AutoScale ay = YScale.GetCompatibleAutoScale();
            ax.SetChartAutoScale(this, 0, nroundmodex);
            ax.CalcChartAutoScaleTransform();
            ay.SetChartAutoScale(this, 1, nroundmodey);
            ay.CalcChartAutoScaleTransform();
            SetPhysScale(ax.FinalMin, ay.FinalMin, ax.FinalMax, ay.FinalMax);
        }

        /// <summary>
        /// Sets both ranges to cover all the datasets, rounded with the given round modes.
        /// </summary>
        public virtual void AutoScale(ChartDataset[] datasets, int nroundmodex, int nroundmodey)
        {
            AutoScale ax = XScale.GetCompatibleAutoScale();
            AutoScale ay = YScale.GetCompatibleAutoScale();
            ax.SetChartAutoScale(datasets, 0, nroundmodex);
            ax.CalcChartAutoScaleDatasets();
            ay.SetChartAutoScale(datasets, 1, nroundmodey);
            ay.CalcChartAutoScaleDatasets();
            SetPhysScale(ax.FinalMin, ay.FinalMin, ax.FinalMax, ay.FinalMax);
        }

        public virtual void AutoScale(ChartDataset[] datasets)
        {
            AutoScale(datasets, AUTOAXES_FAR, AUTOAXES_FAR);
        }

        public virtual void AutoScale(ChartDataset dataset, int nroundmodex, int nroundmodey)
        {
            AutoScale(new ChartDataset[] { dataset }, nroundmodex, nroundmodey);
        }

        public virtual void AutoScale(ChartDataset dataset)
        {
            AutoScale(new ChartDataset[] { dataset });
        }

        /// <summary>
        /// Converts rect from position mode source to position mode destination: 0 device pixels,
        /// 1 physical values, 2 normalized plot area, 3 normalized graph area (y down, 0..1).
        /// </summary>
        public Rectangle2D ConvertRect(int destination, Rectangle2D rect, int source)
        {
            double x1 = rect.X, y1 = rect.Y, x2 = rect.X + rect.Width, y2 = rect.Y + rect.Height;
            ToGraph(source, ref x1, ref y1);
            ToGraph(source, ref x2, ref y2);
            FromGraph(destination, ref x1, ref y1);
            FromGraph(destination, ref x2, ref y2);
            Rectangle2D result = new Rectangle2D();
            result.SetFrameFromDiagonal(x1, y1, x2, y2);
            return result;
        }

        private void ToGraph(int mode, ref double x, ref double y)
        {
            Rectangle2D f = GraphBorderFrame;
            if (mode == 0)
            {
                x /= deviceWidth;
                y /= deviceHeight;
                return;
            }
            if (mode == 1)
            {
                x = (x - ScaleStartX) / (ScaleStopX - ScaleStartX);
                y = 1.0 - (y - ScaleStartY) / (ScaleStopY - ScaleStartY);
            }
            if (mode == 1 || mode == 2)
            {
                x = f.X + x * f.Width;
                y = f.Y + y * f.Height;
            }
        }

        private void FromGraph(int mode, ref double x, ref double y)
        {
            Rectangle2D f = GraphBorderFrame;
            if (mode == 0)
            {
                x *= deviceWidth;
                y *= deviceHeight;
                return;
            }
            if (mode == 1 || mode == 2)
            {
                x = (x - f.X) / f.Width;
                y = (y - f.Y) / f.Height;
            }
            if (mode == 1)
            {
                x = ScaleStartX + x * (ScaleStopX - ScaleStartX);
                y = ScaleStartY + (1.0 - y) * (ScaleStopY - ScaleStartY);
            }
        }
    }

    public class CartesianCoordinates : PhysicalCoordinates
    {
        /// <summary>X scale modes: numbered batches or time.</summary>
        public const int GENERIC = 0;
        public const int TIME = 1;
    }

    /// <summary>
    /// Coordinates whose x values are calendar milliseconds.
    /// </summary>
    public class TimeCoordinates : PhysicalCoordinates
    {
        public TimeCoordinates()
        {
            ChartObjType = CARTESIAN_TIME_COORDINATES;
        }

        public ChartCalendar TimeScaleStart
        {
            get { return ChartCalendar.FromMsecs(ScaleStartX); }
        }

        public ChartCalendar TimeScaleStop
        {
            get { return ChartCalendar.FromMsecs(ScaleStopX); }
        }

        public void SetTimeScaleStart(ChartCalendar start)
        {
            ScaleStartX = start.GetCalendarMsecs();
        }

        public void SetTimeScaleStop(ChartCalendar stop)
        {
            ScaleStopX = stop.GetCalendarMsecs();
        }

        /// <summary>
        /// The time axis spans the data exactly; only y is rounded with the given mode.
        /// </summary>
        public override void AutoScale(ChartDataset[] datasets, int nroundmodex, int nroundmodey)
        {
            base.AutoScale(datasets, AUTOAXES_EXACT, nroundmodey);
        }
    }
}
