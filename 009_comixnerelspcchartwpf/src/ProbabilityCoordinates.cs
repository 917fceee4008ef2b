using System;
using System.Windows;

using System.Windows.Media.Converters;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// A type that represents a specialized set of coordinates for plotting probability 
    /// data (Weibull, Normal, or Lognormal) and inherits from a PhysicalCoordinates type.
    /// Class PhysicalCoordinates is an abstract base type for coordinates that relate values of 
    /// data to their geometric location on a plotting surface. <br>
    /// 
    /// This class overrides the transformation methods of the base class so you are not required
    /// to code the transformation calculations explicitly.
    /// 
    /// Refer to  PhysicalCoordinates for additional info.
    /// </summary>
    [Serializable()]
    public class ProbabilityCoordinates : PhysicalCoordinates
    {
        /// <summary>
        /// Rounding modes for AutoScale(dataset, x mode, y mode) on a linear or log x axis and a
        /// normal probability y axis: the same mode 2 that AutoScale(dataset) uses. The probability
        /// axis always spans the full allowed range (ProbabilityAutoScale).
        /// </summary>
        public const int LIN_LOG_X_AXIS = 2;
        public const int PROB_NORM_Y_AXIS = 2;

        /// <summary>
        /// By default the x axis uses transform 0, which is linear, and the y axis uses transform
        /// 3, which is a probability scale.
        /// </summary>
        void InitDefaults()
        {     
            SetProbabilityScaleTransforms(0, 3);
            ChartObjType = 1187;
        }
        
        /// <summary>
        ///  Returns a value that indicates if there are errors in the PhysicalCoordinates
        /// type.<p>
        ///     Error codes:<p>
        ///         0=no errors; &lt; 0 x axis error, &gt;0, y axis error<p>
        /// </summary>
        ///<param name="nerror"> The current error count.</param>
        /// <returns>
        ///  The number of errors on the PhysicalCoordinates type.
        /// </returns>
        public override int ErrorCheck(int nerror)
        {
            int lretval = 0;
            // No checks are added here; the error count comes entirely from the base class.
            lretval = base.ErrorCheck(nerror);
            return lretval;
        }
        
        /// <summary>
        /// Copy method for the ProbabilityCoordinates type.
        /// </summary>
        /// <param name="source">The ProbabilityCoordinates object to be copied.</param>
        public void Copy(ProbabilityCoordinates source)
        {
            // A null source is ignored and leaves this instance unchanged.
            if(source != null)
                base.Copy((PhysicalCoordinates)source);
        }
        
        /// <summary>
        /// Copy method for the ProbabilityCoordinates type.
        /// </summary>
        /// <param name="source">
        /// Object to be copied.
        /// </param>
        public override void Copy(object source)
        {
            // A non-null source that is not a ProbabilityCoordinates makes the cast throw
            // InvalidCastException.
            if(source != null)
                Copy((ProbabilityCoordinates)source);
        }
        
        /// <summary>
        /// Clone method for the ProbabilityCoordinates type.
        /// </summary>
        public override System.Object Clone()
        {
            // The new instance first gets its default transforms, and then Copy replaces its state
            // with this instance's.
            ProbabilityCoordinates cf = new ProbabilityCoordinates();
            cf.Copy(this);
            return cf;
        }
        /// <summary>
        /// Constructor for the ProbabilityCoordinates type.
        /// </summary>
        public ProbabilityCoordinates()
        {
            InitDefaults();
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified dataset, using the 
        ///  round mode supplied by the user<p>
        ///  SEE: AutoScale class
        ///  <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        /// <param name="dataset">The ChartDataset with the datapoints that will determine the scale.</param>
        /// <param name="nroundmodex">An integer specifying the rounding mode for the x-axis range.</param>
        /// <param name="nroundmodey">An integer specifying the rounding mode for the x-axis range.</param>
        public override void AutoScale( ChartDataset dataset, int nroundmodex, int nroundmodey)
        {
            CalcAutoScale(dataset, nroundmodex, nroundmodey);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified dataset, using the default 
        /// round mode of ROUND_NEAR_1_0.
        /// 
        /// SEE: AutoScale class<p> /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///        /// <p>
        /// </summary>
        ///<param name="dataset">The ChartDataset with the datapoints that will determine the scale.</param>
        public override void AutoScale( ChartDataset dataset)
        {
            // Round mode 2 is used for both axes whenever the caller does not pass a round mode.
            CalcAutoScale(dataset, 2, 2);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified dataset array, using the 
        /// default round mode of ROUND_NEAR_1_0.
        /// 
        /// SEE: AutoScale class
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        /// <param name="datasets">The ChartDataset array with the datapoints that will determine the scale.</param>
        public override void AutoScale( ChartDataset[] datasets)
        {
            CalcAutoScale(datasets, 2, 2);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified dataset array, using the
        /// round mode supplied by the user<p>
        ///  SEE: AutoScale class
        /// <p> /// 
        ///  <b>See Also:</b><br>
        /// PhysScale
        /// <p>
        /// </summary>
        /// <param name="datasets">The ChartDataset array with the datapoints that will determine the scale.</param>
        /// <param name="nroundmodex">An integer specifying the rounding mode for the x-axis range.</param>
        /// <param name="nroundmodey">An integer specifying the rounding mode for the x-axis range.</param>
        public override void AutoScale(ChartDataset[] datasets, int nroundmodex, int nroundmodey)
        {
            CalcAutoScale(datasets, nroundmodex, nroundmodey);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified SimpleDataset, using the 
        /// round mode supplied by the user<p>
        ///  SEE: AutoScale class 
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        /// <param name="dataset">The SimpleDataset with the datapoints that will determine the scale.</param>
        /// <param name="nroundmodex">An integer specifying the rounding mode for the x-axis range.</param>
        /// <param name="nroundmodey">An integer specifying the rounding mode for the x-axis range.</param>
        public void AutoScale( SimpleDataset dataset, int nroundmodex,  int nroundmodey)
        {
            // A SimpleDataset is scaled as a ChartDataset, so all dataset overloads share one
            // calculation.
            CalcAutoScale((ChartDataset)dataset, nroundmodex, nroundmodey);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified SimpleDataset, using the 
        /// default round mode of ROUND_NEAR_1_0.
        /// 
        /// SEE: AutoScale class
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        ///<param name="dataset">The SimpleDataset with the datapoints that will determine the scale.</param>
        public void AutoScale(SimpleDataset dataset)
        {
            CalcAutoScale((ChartDataset)dataset, 2, 2);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified SimpleDataset array, using the 
        /// round mode supplied by the user
        /// 
        /// SEE: AutoScale class
        /// <p> /// 
        ///  <b>See Also:</b><br>
        /// PhysScale
        ///  <p>
        /// </summary>
        /// <param name="datasets">The SimpleDataset array with the datapoints that will determine the scale.</param>
        /// <param name="nroundmodex">An integer specifying the rounding mode for the x-axis range.</param>
        /// <param name="nroundmodey">An integer specifying the rounding mode for the x-axis range.</param>
        public void AutoScale(SimpleDataset[] datasets, int nroundmodex, int nroundmodey)
        {
            // The array cast relies on array covariance, so no new array is created.
            CalcAutoScale((ChartDataset[])datasets, nroundmodex, nroundmodey);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified SimpleDataset array, using the 
        /// default round mode of ROUND_NEAR_1_0.
        /// 
        /// SEE: AutoScale class<p> /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        ///<param name="datasets">The SimpleDataset array with the datapoints that will determine the scale.</param>
        public void AutoScale(SimpleDataset[] datasets)
        {
            CalcAutoScale((ChartDataset[])datasets, 2, 2);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified GroupDataset, using the 
        /// round mode supplied by the user
        ///  SEE: AutoScale class<p> /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        /// <param name="dataset">The GroupDataset with the datapoints that will determine the scale.</param>
        /// <param name="nroundmodex">An integer specifying the rounding mode for the x-axis range.</param>
        /// <param name="nroundmodey">An integer specifying the rounding mode for the x-axis range.</param>
        public void AutoScale( GroupDataset dataset, int nroundmodex,  int nroundmodey)
        {
            CalcAutoScale((ChartDataset)dataset, nroundmodex, nroundmodey);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified GroupDataset, using the 
        /// round mode supplied by the user
        /// </summary>
        /// <param name="dataset">The GroupDataset with the datapoints that will determine the scale.</param>
        /// <param name="nroundmode">An integer specifying the rounding mode for both the x-axis and y-axis range.</param>
        public void AutoScale(GroupDataset dataset, int nroundmode)
        {
            CalcAutoScale((ChartDataset)dataset, nroundmode, nroundmode);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified GroupDataset, using the 
        /// default round mode of ROUND_NEAR_1_0.
        /// 
        /// SEE: AutoScale class
        /// <p> /// 
        ///  <b>See Also:</b><br>
        /// PhysScale
        ///  <p>
        /// </summary>
        ///<param name="dataset">The GroupDataset with the datapoints that will determine the scale.</param>
        public void AutoScale(GroupDataset dataset)
        {
            CalcAutoScale((ChartDataset)dataset, 2, 2);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified GroupDataset array, using the 
        /// round mode supplied by the user<p>
        ///  SEE: AutoScale class
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        /// <param name="datasets">The GroupDataset array with the datapoints that will determine the scale.</param>
        /// <param name="nroundmodex">An integer specifying the rounding mode for the x-axis range.</param>
        /// <param name="nroundmodey">An integer specifying the rounding mode for the x-axis range.</param>
        public void AutoScale(GroupDataset[] datasets, int nroundmodex, int nroundmodey)
        {
            CalcAutoScale((ChartDataset[])datasets, nroundmodex, nroundmodey);
        }
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the minimum and maximum values of the specified GroupDataset array, using the 
        /// default round mode of ROUND_NEAR_1_0.
        /// 
        /// SEE: AutoScale class
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  PhysScale
        ///  <p>
        /// </summary>
        ///<param name="datasets">The GroupDataset array with the datapoints that will determine the scale.</param>
        public void AutoScale(GroupDataset[] datasets)
        {
            CalcAutoScale((ChartDataset[])datasets, 2, 2);
        }
        
        /// <summary>
        /// Each axis gets an AutoScale object that matches its own scale type, which lets a
        /// probability axis or a log axis round its limits in its own way. Index 0 selects x values
        /// and index 1 selects y values.
        /// </summary>
        void CalcAutoScale(ChartDataset dataset, int nroundmodeX, int nroundmodeY)
        {
            AutoScale AutoScaleX = XScale.GetCompatibleAutoScale();                   // AutoScale for X axis
            AutoScale AutoScaleY = YScale.GetCompatibleAutoScale();                   // AutoScale for Y axis
            AutoScaleX.SetChartAutoScale(dataset, 0, nroundmodeX );
            AutoScaleX.CalcChartAutoScaleDataset();
            AutoScaleY.SetChartAutoScale(dataset, 1, nroundmodeY );
            AutoScaleY.CalcChartAutoScaleDataset();			
            // SetPhysScale takes its arguments in the order x minimum, y minimum, x maximum, y
            // maximum, not grouped by axis.
            SetPhysScale(AutoScaleX.GetFinalMin(),
                AutoScaleY.GetFinalMin(),
                AutoScaleX.GetFinalMax(), 
                AutoScaleY.GetFinalMax());  // set the chart's physical bounds
            AutoScaleX = null;
            AutoScaleY = null;
        }
        
        void CalcAutoScale(ChartDataset[] datasets, int nroundmodeX, int nroundmodeY)
        {
            // A null array throws here, before any scale is touched.
            int ndatasets = datasets.Length;
            AutoScale AutoScaleX = XScale.GetCompatibleAutoScale();                   // AutoScale for X axis
            AutoScale AutoScaleY = YScale.GetCompatibleAutoScale();                   // AutoScale for Y axis
            AutoScaleX.SetChartAutoScale(datasets, 0, nroundmodeX );
            AutoScaleX.CalcChartAutoScaleDatasets();
            AutoScaleY.SetChartAutoScale(datasets, 1, nroundmodeY );
            AutoScaleY.CalcChartAutoScaleDatasets();			
            SetPhysScale(AutoScaleX.GetFinalMin(),
                AutoScaleY.GetFinalMin(),
                AutoScaleX.GetFinalMax(), 
                AutoScaleY.GetFinalMax());  // set the chart's physical bounds
            AutoScaleX = null;
            AutoScaleY = null;
        }
        
        /// <summary>
        /// Get a compatible axis const for the specified axis
        /// </summary>
        ///<param name="axis">PhysicalCoordinates.AXIS_XAXIS specifies the x-axis and PhysicalCoordinates.AXIS_YAXIS specifies the y-axis.</param>
        ///<returns>
        ///     An instance of the const::Axis type
        ///</returns>
        public override Axis GetCompatibleAxis(int axis)
        {
            Axis a;
            // Any value other than 0 is treated as the y axis.
            if(axis == 0)
                a = XScale.GetCompatibleAxis();
            else
                a = YScale.GetCompatibleAxis();
            // The axis type is stamped after creation, so the axis knows which side it belongs to.
            a.SetAxisType(axis);
            return a;
        }
        
        /// <summary>
        /// Constructor for the ProbabilityCoordinates type
        /// <p> /// 
		///  <b>See Also:</b><br>
		/// SetScaleTransforms,
		/// XScale, YScale,
		/// ProbabilityScale.SCALE_LINEAR, ProbabilityScale.SCALE_LOG,
		/// ProbabilityScale.SCALE_LOG, ProbabilityScale.SCALE_LINEAR<p>
		/// </summary>
		/// <param name="xscale">Type of scaling algorithm to use for x(horizontal) axis.(ProbabilityScale.SCALE_LINEAR or ProbabilityScale.SCALE_LOG)</param>
		/// <param name="yscale">Type of scaling algorithm to use for y(vertical) axis.(ProbabilityScale.SCALE_LINEAR or ProbabilityScale.SCALE_LOG)</param>
		public ProbabilityCoordinates(int xscale,int yscale)
        {
            // This constructor does not call InitDefaults, so ChartObjType keeps its base value.
            SetProbabilityScaleTransforms(xscale, yscale);
        }
        
        /// <summary>
        /// Constructor that allows user to initialize value bounds in addition
        /// to setting the scale transforms.
        /// <p> /// 
		///  <b>See Also:</b><br>
		/// SetScaleTransforms,
		/// SetCoordinateBounds,
		/// XScale, YScale,
		/// ProbabilityScale.SCALE_LINEAR, ProbabilityScale.SCALE_LOG,
		/// ProbabilityScale.SCALE_LOG, ProbabilityScale.SCALE_LINEAR
		/// <p>
		/// </summary>
		/// <param name="rX1">physical value for the left(minimum x) boundary of the chart</param>
		/// <param name="rY1">physical value for the bottom(minimum y) boundary of the chart</param>
		/// <param name="rX2">physical value for the right(maximum x) boundary of the chart</param>
		/// <param name="rY2">physical value for the top(maximum x)  boundary of the chart</param>
		public ProbabilityCoordinates(double rX1, double rY1, double rX2, double rY2)
        {
            // No scale transforms are set here, so the base class's scales are used.
            SetCoordinateBounds(rX1, rY1, rX2, rY2);
        }
        
        /// <summary>
        ///  Sets the type of transform to use for both axes.
        /// <p> /// 
		///  <b>See Also:</b><br>
		/// SCALE_LINEAR, SCALE_LOG
		/// <p>
		/// </summary>
		/// <param name="xscale">
		/// The type of scaling algorithm to use for the x (horizontal) axes.
		/// (SCALE_LINEAR or SCALE_LOG).
		/// </param>
		/// <param name="yscale">
		/// The type of scaling algorithm to use for the y (vertical) axes.
		/// (SCALE_LINEAR or SCALE_LOG).
		/// </param>
		public void SetProbabilityScaleTransforms(int xscale, int yscale)
        {
            SetProbabilityXScaleTransform(xscale);
            SetProbabilityYScaleTransform(yscale);
        }
        
        /// <summary>
        /// Sets the type of transform to use for the x(horizontal) axis.<p>
        /// <p> /// 
		///  <b>See Also:</b><br>
		/// SCALE_LINEAR, SCALE_LOG
		/// <p>
		/// </summary>
		/// <param name="xscale">The type of scaling algorithm to use for the x (horizontal) axis.
		/// (SCALE_LINEAR or SCALE_LOG).
		/// </param>
		public void SetProbabilityXScaleTransform(int xscale)
        {
			// Transform 1 is logarithmic over 1 to 100, transform 3 is probability over the
			// scale's allowable limits, and any other value falls back to linear over 0 to 100.
			if(xscale == 1) 
			{
            	XScale = new LogScale(1, 100);
			}
			else
			if(xscale == 3)
			{
				XScale = new ProbabilityScale(ProbabilityScale.MinAllowableValue, ProbabilityScale.MaxAllowableValue);
			}
			else 
			{
				// linear mode
                XScale = new LinearScale(0, 100);
			}
			// The new scale must be registered with the coordinate system, or the transforms would
			// keep using the previous scale.
			SetXScale(XScale);              // connect to this list
        }
        
        /// <summary>
        /// Sets the type of transform to use for the y(vertical) axis.<p>
        /// <p> /// 
		///  <b>See Also:</b><br>
		/// SCALE_LINEAR, SCALE_LOG<p>
		/// </summary>
		/// <param name="yscale">
		/// The type of scaling algorithm to use for the y (vertical) axis.
		/// (SCALE_LINEAR or SCALE_LOG).
		/// </param>
		public void SetProbabilityYScaleTransform(int yscale)
        {
            if(yscale == 1) 
            {
                YScale = new LogScale(1, 100);
            }
            else 
            {
            	if(yscale == 3)
            	{
					YScale = new ProbabilityScale(ProbabilityScale.MinAllowableValue, ProbabilityScale.MaxAllowableValue);
            	}
				else
				{
                // linear mode
                	YScale = new LinearScale(0, 100);
            }
            }
            SetYScale(YScale);              // connect to this list
        }
        
        
        /// <summary>
        /// Used to set the physical minimum and maximum values of both axes based on 
        /// the type(s) of data stored currently in the coordinate systems datasets,
        /// using the round mode supplied by the user
        /// 
        /// SEE: AutoScale class<p> /// <p> /// 
        ///  <b>See Also:</b><br>
        /// PhysScale
        /// <p>
        /// </summary>
        /// <param name="nroundmodeX">An integer specifying the rounding mode for the x-axis range.</param>
        /// <param name="nroundmodeY">An integer specifying the rounding mode for the x-axis range.</param>
        public override void AutoScale( int nroundmodeX,  int nroundmodeY)
        {
            AutoScale AutoScaleX = XScale.GetCompatibleAutoScale();                   // AutoScale for X axis
            AutoScale AutoScaleY = YScale.GetCompatibleAutoScale();                   // AutoScale for Y axis
            // This overload scales from the data already attached to this coordinate system rather
            // than from a dataset argument.
            AutoScaleX.SetChartAutoScale(this, 0, nroundmodeX );
            AutoScaleX.CalcChartAutoScaleTransform();
            AutoScaleY.SetChartAutoScale(this, 1, nroundmodeY );
            AutoScaleY.CalcChartAutoScaleTransform();			
            SetPhysScale(AutoScaleX.GetFinalMin(),
                AutoScaleY.GetFinalMin(),
                AutoScaleX.GetFinalMax(), 
                AutoScaleY.GetFinalMax());  // set the chart's physical bounds
            AutoScaleX = null;
            AutoScaleY = null;
        }
        
        /// <summary>
        /// Check for out of bounds point in derived class of cf
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  ChartSupport.BGoodValue
        ///  <p>
        /// </summary>
        ///<param name="x">X-axis value to check.</param>
        /// <param name="y">Y-axis value to check.</param>
        /// <returns>
        ///  True if the specified x,y values are a valid physical value.
        /// </returns>
        public override bool CheckValidPoint( double x,  double y)
        {
            bool bpoint;
            // Whether a point is valid depends only on the values themselves, not on the axis
            // bounds. This means non-positive values are not rejected here for the log or
            // probability scales.
            bpoint = ChartSupport.BGoodValue(x, y);
            return bpoint;
        }
    }
}
