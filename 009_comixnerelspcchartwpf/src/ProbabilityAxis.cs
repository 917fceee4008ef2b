/*
 * Lays out and draws an axis for a normal probability plot. The constructors and
 * InitProbabilityAxis take a ProbabilityCoordinates scale, optionally invert a clone of it along
 * the axis direction, and pass its range to InitAxis. CalcAutoAxis then lets ProbabilityAutoScale
 * settle the final range, tick origin and label decimal position, and CalcAutoAxisIntercept places
 * the axis on the start or stop edge of the other direction. Draw clamps the range into
 * ProbabilityScale's allowable limits and runs the error check. It then rebuilds a fixed set of
 * ticks at probability values and adds the resulting path to the chart when the object is enabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using com.ixnerel.chart2dwpf;
namespace com.ixnerel.spcchartwpf
{
    /// <summary>  
    /// @~English The ProbabilityAxis class is a subclass of Axis. It adds all the members needed
    /// to draw the X and Y axes of Normal probability plots.
    /// @~Chinese ProbabilityAxis类是Axis类的子类。它增加了正态概率图坐标轴的坐标刻度和标签类成员函数
    /// </summary>
    /// <seealso cref="Axis"/>
    public class ProbabilityAxis : Axis
    {
        /// <summary>
        /// When true, the inverting constructors and InitProbabilityAxis invert the scale along
        /// this axis. The intercept then moves to the stop edge of the other direction and the
        /// ticks turn into the chart area.
        /// </summary>
        internal bool probabilityInversion = false;
        /// <summary>
        /// sigmaAxis is cloned rather than shared, so source.sigmaAxis must not be null.
        /// </summary>
        public void Copy(ProbabilityAxis source)
        {
            if (source != null)
            {
                base.Copy(source);
                probabilityTickFormat = source.probabilityTickFormat;
                probabilityInversion = source.probabilityInversion;
                sigmaAxis = (LinearAxis)source.sigmaAxis.Clone();
            }
        }
        internal int probabilityTickFormat = Axis.DECIMAL;
        internal LinearAxis sigmaAxis = new LinearAxis();
        public ProbabilityAxis()
        {
            InitDefaults();
        }
        private void InitDefaults()
        {
            ChartObjType = CHARTOBJ_NORMALPROBABILITY_AXIS;
        }
        public override int ErrorCheck(int nerror)
        {
            int localerr = CHARTOBJ_NOERROR;

            localerr = base.ErrorCheck(nerror);
            if ((localerr != CHARTOBJ_NOERROR) && (nerror != CHARTOBJ_NOERROR))
                return (localerr);

            return (localerr);
        }
        public override Object Clone()
        {
            ProbabilityAxis newobj = new ProbabilityAxis();
            newobj.Copy(this);
            return (newobj);
        }
        /// <summary>
        /// Puts the range in order, clamps each end into ProbabilityScale's allowable limits and,
        /// if the ends then coincide, uses the full allowable range. The equality test runs after
        /// clamping, so two values both above the maximum collapse onto it and are then widened to
        /// the full range. If either end changed, the tick origin moves to the new minimum: AxisMin
        /// .9 and AxisMax .1 become .1 and .9, and because .9 differs from .1 the origin becomes
        /// .1.
        /// </summary>
        private void FixAxisValues()
        {
            double min1;
            double max1;
            min1 = AxisMin;
            max1 = AxisMax;
            AxisMin = Math.Min(min1, max1);
            AxisMax = Math.Max(min1, max1);
            if (AxisMin < ProbabilityScale.MinAllowableValue)
                AxisMin = ProbabilityScale.MinAllowableValue;
            if (AxisMax > ProbabilityScale.MaxAllowableValue)
                AxisMax = ProbabilityScale.MaxAllowableValue;
            // if both values are equal use the full allowable range
            if (AxisMin == AxisMax)
            {
                AxisMin = ProbabilityScale.MinAllowableValue;
                AxisMax = ProbabilityScale.MaxAllowableValue;
            }

            if ((min1 != AxisMin) || (max1 != AxisMax))
                AxisTickOrigin = AxisMin;
        }
        /// <summary>
        /// Initializes the axis using the specified coordinate system, axis type and inversion flag.
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="axtype"></param>
        /// <param name="axisinversion"></param>
        public void InitProbabilityAxis(ProbabilityCoordinates transform, int axtype, bool axisinversion)
        {
            // The clone is taken first so that any inversion is applied to the clone and not to
            // transform.
            ProbabilityCoordinates tempscale = (transform != null) ? (ProbabilityCoordinates)transform.Clone() : null;
            InitDefaults();
            probabilityInversion = axisinversion;
            // With a null transform the inversion flag is still stored, but InitAxis and
            // CalcAutoAxis are not run.
            if (transform == null)
                return;

            if (probabilityInversion)
            {
                if (axtype == Axis.X_AXIS)
                {
                    tempscale.InvertScaleX();
                }
                else
                {
                    tempscale.InvertScaleY();
                }
            }
            // Start and stop are read from tempscale after any inversion. CalcAutoAxis then
            // replaces them with the range worked out by ProbabilityAutoScale.
            InitAxis(tempscale, axtype, tempscale.GetStart(axtype), tempscale.GetStop(axtype));
            CalcAutoAxis();
        }
        /// <summary>
        /// Constructor using the specified coordinate system and axis type.
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="axtype"></param>
        public ProbabilityAxis(ProbabilityCoordinates transform, int axtype)
        {
            InitDefaults();
            if (transform == null)
                return;

            // Unlike the inverting overloads, this one hands transform to InitAxis directly
            // without cloning it, and probabilityInversion stays false.
            InitAxis(transform, axtype, transform.GetStart(axtype), transform.GetStop(axtype));
            CalcAutoAxis();
        }
        /// <summary>
        /// Constructor using the specified coordinate system, axis type and inversion flag.
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="axtype"></param>
        /// <param name="axisinversion"></param>
        public ProbabilityAxis(ProbabilityCoordinates transform, int axtype, bool axisinversion)
        {
            ProbabilityCoordinates tempscale = (transform != null) ? (ProbabilityCoordinates)transform.Clone() : null;

            InitDefaults();
            probabilityInversion = axisinversion;
            if (transform == null)
                return;

            if (probabilityInversion)
            {
                if (axtype == Axis.X_AXIS)
                {
                    tempscale.InvertScaleX();
                }
                else
                {
                    tempscale.InvertScaleY();
                }
            }
            InitAxis(tempscale, axtype, tempscale.GetStart(axtype), tempscale.GetStop(axtype));
            CalcAutoAxis();
        }
        /// <summary> 
        /// Constructor using the specified coordinate system, axis type and axis range.
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="axtype"></param>
        /// <param name="minval"></param>
        /// <param name="maxval"></param>
        public ProbabilityAxis(ProbabilityCoordinates transform, int axtype, double minval, double maxval)

        {
            InitDefaults();

            if (transform == null)
                return;

            // The given range, not the scale's start and stop, feeds both InitAxis and the
            // autoscale through CalcAutoAxis(minval, maxval).
            InitAxis(transform, axtype, minval, maxval);
            CalcAutoAxis(minval, maxval);
        }
        /// <summary>
        /// An X axis crosses at the Y start and a Y axis at the X start, or at the stop edge when
        /// the axis is inverted. Without inversion, AxisTickDir keeps whatever value it already
        /// had.
        /// </summary>
        private void CalcAutoAxisIntercept()
        {
            if (AxisType == X_AXIS)
            {
                if (!probabilityInversion)
                {
                    SetAxisIntercept(ChartObjScale.GetStartY());
                }
                else
                {
                    SetAxisIntercept(ChartObjScale.GetStopY());
                }
            }
            else
            {
                if (!probabilityInversion)
                {
                    SetAxisIntercept(ChartObjScale.GetStartX());
                }
                else
                {
                    SetAxisIntercept(ChartObjScale.GetStopX());
                }
            }


            if (probabilityInversion)
            {
                AxisTickDir = INTO_CHART_AREA;
            }
        }
        /// <summary>
        /// Order matters here: the axis is re-initialized with the autoscaled range before the
        /// intercept and ticks, which read ChartObjScale and AxisType, are set.
        /// </summary>
        public override void CalcAutoAxis()
        {
            ProbabilityAutoScale autoaxis = new ProbabilityAutoScale(ChartObjScale, AxisType, 0);
            autoaxis.CalcChartAutoScaleTransform();
            InitAxis(ChartObjScale, AxisType, autoaxis.GetFinalMin(), autoaxis.GetFinalMax());
            CalcAutoAxisIntercept();
            SetAxisTicks(autoaxis.GetLabelsOrigin(), probabilityTickFormat);
            if (AxisLabelsObj != null)
                AxisLabelsObj.SetAxisLabelsDecimalPos(autoaxis.GetAxisLabelsDecimalPos());
        }
        // ROUTINE WHERE THE MIN, MAX CONTROL CONSTANT(S) SPECIFY A SPECIFIC RANGE
        // THIS IS WHERE THE TICK ORIGIN IS SET TO THE MIN VALUE.
        public void CalcAutoAxis(double rmin, double rmax)
        {
            // Follows the same steps as CalcAutoAxis(), but ProbabilityAutoScale starts from rmin
            // and rmax instead of the current scale.
            ProbabilityAutoScale autoaxis = new ProbabilityAutoScale(rmin, rmax, AxisType, 0);

            autoaxis.CalcChartAutoScaleTransform();
            InitAxis(ChartObjScale, AxisType, autoaxis.GetFinalMin(), autoaxis.GetFinalMax());
            CalcAutoAxisIntercept();
            SetAxisTicks(autoaxis.GetLabelsOrigin(), probabilityTickFormat);
            if (AxisLabelsObj != null)
                AxisLabelsObj.SetAxisLabelsDecimalPos(autoaxis.GetAxisLabelsDecimalPos());
        }

        /// <summary>
        /// The format is passed through ChartSupport.ClampInt, with DATETIME_REGULAR_y and
        /// PROB_PLOT_DECIMAL as bounds, before it is stored.
        /// </summary>
        public void SetAxisTicks(double tickorigin, int tickformat)
        {
            AxisTickOrigin = tickorigin;
            probabilityTickFormat = ChartSupport.ClampInt(tickformat, DATETIME_REGULAR_y,
                    PROB_PLOT_DECIMAL);
        }
        public void SetAxisTicks(double origin, int tickformat, double minorticklength,
                double majorticklength, int tickdir)
        {
            AxisTickOrigin = origin;
            probabilityTickFormat = ChartSupport.ClampInt(tickformat,
                    DATETIME_REGULAR_y, PROB_PLOT_DECIMAL);
            AxisMinorTickLength = minorticklength;
            AxisMajorTickLength = majorticklength;
            AxisTickDir = tickdir;
        }
        /// <summary>
        /// The scale takes this axis's attributes first. The tick list is then rebuilt before
        /// DrawAxis writes the axis into path.
        /// </summary>
        private void DrawProbabilityAxis(System.Windows.Media.PathGeometry path)
        {
            ChartObjScale.SetCurrentAttributes(ChartObjAttributes);
            DefineProbabilityAxisTicks();
            DrawAxis(path);
        }

        /// <summary>
        /// Returns ChartConstants.DECIMALPOS_USEFORMAT for every axis state, independent of the
        /// CalcAxisLabelsDecimalPos(double) overload below.
        /// </summary>
        public override int CalcAxisLabelsDecimalPos()
        {
            int calcdecimalpos = ChartConstants.DECIMALPOS_USEFORMAT;
            return calcdecimalpos;
        }


        /// <summary>
        /// Each tick is computed with ChartMajorObj.TICK_OUTWARD passed to CalcCartesianTickPoint,
        /// then added with its value and type.
        /// </summary>
        private void CreateTickAt(double p1, int ticktype)
        {
            Point2D tickstart = new Point2D();
            Point2D tickfinish = new Point2D();
            CalcCartesianTickPoint(p1, ticktype, tickstart, tickfinish, ChartMajorObj.TICK_OUTWARD);
            AddAxisTick(tickstart, tickfinish, p1, ticktype);
        }
        /// <summary>
        /// Adds count ticks at majortickstart plus one, two, and so on up to count increments,
        /// summed by repeated addition. For .1, .01 and 9 this gives .11 through .19.
        /// </summary>
        private void AddMinorTicks(double majortickstart, double increment, int count)
        {
            double currenttickval = majortickstart;
            for (int i = 0; i < count; i++)
            {
                currenttickval += increment;
                CreateTickAt(currenttickval, Axis.AXIS_MINOR_TICK_INDEX);
            }
        }
        /// <summary>
        /// Builds 19 major ticks from .002 to .998, with minor ticks filling the gap after each
        /// one. For example, .2 with .02 and 4 adds .22, .24, .26 and .28, stopping one step short
        /// of the next major at .3. Likewise .9 with .01 and 4 adds .91 to .94 before .95. The
        /// whole set is created regardless of AxisMin and AxisMax.
        /// </summary>
        private void DefineProbabilityAxisTicks()
        {
            ResetAxisTicks();

            //  create major ticks for Y axis
            CreateTickAt(.002, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.002, ProbabilityScale.MinAllowableValue, 2);

            CreateTickAt(.005, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.005, ProbabilityScale.MinAllowableValue, 4);

            CreateTickAt(.01, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.01, .002, 4);

            CreateTickAt(.02, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.02, .01, 2);

            CreateTickAt(.05, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.05, .01, 4);

            CreateTickAt(.1, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.1, .01, 9);

            CreateTickAt(.2, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.2, .02, 4);

            CreateTickAt(.3, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.3, .02, 4);

            CreateTickAt(.4, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.4, .02, 4);

            CreateTickAt(.5, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.5, .02, 4);

            CreateTickAt(.6, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.6, .02, 4);

            CreateTickAt(.7, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.7, .02, 4);

            CreateTickAt(.8, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.8, .01, 9);

            CreateTickAt(.9, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.9, .01, 4);

            CreateTickAt(.95, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.95, .01, 2);

            CreateTickAt(.98, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.98, .002, 4);

            CreateTickAt(.99, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.99, ProbabilityScale.MinAllowableValue, 4);

            CreateTickAt(.995, Axis.AXIS_MAJOR_TICK_INDEX);
            AddMinorTicks(.995, ProbabilityScale.MinAllowableValue, 2);

            CreateTickAt(.998, Axis.AXIS_MAJOR_TICK_INDEX);


        }

        /// <summary>
        /// Returns 1 for values below .0999 or above .9901 and 0 otherwise. So .05 gives 1, .5
        /// gives 0, .99 gives 0 because it is not above .9901, and .995 gives 1.
        /// </summary>
        public int CalcAxisLabelsDecimalPos(double r)
        {
            int calcdecimalpos;
            calcdecimalpos = 0;
            if (r < .0999)
                calcdecimalpos = 1;
            else if (r > (.9901))
                calcdecimalpos = 1;
            else
                calcdecimalpos = 0;
            return (calcdecimalpos);
        }
        /// <summary>
        /// The range is fixed before the error check so that the check sees ordered, clamped
        /// values. The path is drawn even when the object is disabled but is added only when
        /// enabled, and ThePath is cleared afterwards.
        /// </summary>
        public override void Draw()
        {
            FixAxisValues();
            if (ErrorCheck(CHARTOBJ_NOERROR) != CHARTOBJ_NOERROR)
                return;
            PrePlot();
            DrawProbabilityAxis(ThePath);

            if (GetChartObjEnable() == CHARTOBJ_ENABLE)
            {
                AddPathToShapeCollection(ChartObjAttributes);
                AddToDrawingSurface();
            }
            ThePath = null;
        }


        public override AxisLabels GetCompatibleAxisLabels()
        {
            return (new NumericAxisLabels(this));
        }
        public override bool CheckIntersection(Point2D testpoint, NearestPointData np)
        {
            return (DefaultCheckIntersection(testpoint, np));
        }

        public void SetProbabilityTickFormat(int tickformat)
        {
            probabilityTickFormat = ChartSupport.ClampInt(tickformat,
                   DATETIME_REGULAR_y, PROB_PLOT_DECIMAL);
        }
        public int GetProbabilityTickFormat()
        {
            return (probabilityTickFormat);
        }
        /// <summary>
        /// Unlike SetAxisTicks and SetProbabilityTickFormat, this setter stores the value without
        /// passing it through ClampInt.
        /// </summary>
        public int ProbabilityTickFormat
        {
            get { return probabilityTickFormat; }
            set { probabilityTickFormat = value; }
        }
    }
}
