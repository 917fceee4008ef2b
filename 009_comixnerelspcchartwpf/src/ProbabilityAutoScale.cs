using System.Windows;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
    {
	/// <summary>
	/// Autoscales a probability axis. The final range is always the full allowed range of
	/// ProbabilityScale, whatever range the data has.
	/// </summary>
	public class ProbabilityAutoScale : AutoScale
	    {
			// Class to perform autoscaling of a probability axis

		private void InitDefaults()
			{ChartObjType=204;}

		public ProbabilityAutoScale()
			{InitDefaults(); }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataset"></param>
		/// <param name="naxis"></param>
		/// <param name="nmode"></param>
		public ProbabilityAutoScale(ChartDataset dataset, int naxis, int nmode)
			{
			InitDefaults();
			SetChartAutoScale(dataset, naxis, nmode);
			CalcChartAutoScaleDataset();
			}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="datasets"></param>
		/// <param name="naxis"></param>
		/// <param name="nmode"></param>
		public ProbabilityAutoScale(ChartDataset[] datasets, int naxis, int nmode)
			{
			InitDefaults();
			SetChartAutoScale(datasets, naxis, nmode);
			CalcChartAutoScaleDatasets();
			}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="transform"></param>
		public ProbabilityAutoScale(PhysicalCoordinates transform)
			{
			InitDefaults();
			TheChartCoordinates=transform;
			CalcChartAutoScaleTransform();
			}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="transform"></param>
		/// <param name="naxis"></param>
		/// <param name="nmode"></param>
		public ProbabilityAutoScale(PhysicalCoordinates transform, int naxis, int nmode)
			{
			InitDefaults();
			SetChartAutoScale(transform, naxis, nmode);
			CalcChartAutoScaleTransform();
			}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="rmin"></param>
		/// <param name="rmax"></param>
		/// <param name="naxis"></param>
		/// <param name="nmode"></param>
		public ProbabilityAutoScale(double rmin, double rmax, int naxis, int nmode)
			{
			InitDefaults();
			SetChartAutoScale(rmin, rmax, naxis, nmode);
			CalcChartAutoScaleInitialValues();
			}

		public void Copy(ProbabilityAutoScale source)
			{base.Copy((AutoScale) source);}

		/// <summary>
		/// Method to check if an object has a valid configuration
		/// </summary> 
		public override int ErrorCheck(int nerror)
			{
			int nstatus=0;
			nstatus=base.ErrorCheck(nerror);
			return nstatus;
			}

		public override object Clone()
			{
			ProbabilityAutoScale Copy=new ProbabilityAutoScale();
			Copy.Copy(this);
			return Copy;
			}

        /// <summary>
        /// Clamps rmin into the allowed range. A value below MinAllowableValue becomes
        /// MinAllowableValue, and one above MaxAllowableValue becomes MaxAllowableValue. Values
        /// already inside the range are returned as they are.
        /// </summary>
        private double CalcLogMin(double rmin, double rmax, int nroundmode)
            {
            if(rmin <ProbabilityScale.MinAllowableValue)
                rmin=ProbabilityScale.MinAllowableValue;
            if(rmin >ProbabilityScale.MaxAllowableValue)
                rmin=ProbabilityScale.MaxAllowableValue;
            return rmin;
            }

        /// <summary>
        /// Clamps rmax into the allowed range in the same way as CalcLogMin.
        /// </summary>
        private double CalcLogMax(double rmin, double rmax, int nroundmode)
            {
            if(rmax <ProbabilityScale.MinAllowableValue)
                rmax=ProbabilityScale.MinAllowableValue;
            if(rmax >ProbabilityScale.MaxAllowableValue)
                rmax=ProbabilityScale.MaxAllowableValue;
            return rmax;
            }

		/// <param name="raxmin"></param>
		/// <param name="raxmax"></param>
		/// <param name="nroundmode"></param>
		public override void CalcRoundAxisValues(double raxmin, double raxmax, int nroundmode)
			{
			MinValue=InitialMin=raxmin;
			MaxValue=InitialMax=raxmax;

			AdjustForZeroEndpoints(InitialMin, InitialMax);

			// make sure MinValue<MaxValue

			double temp;
			if(MinValue>MaxValue)
				{
				temp=MinValue;
				MinValue=MaxValue;
				MaxValue=temp;
				}

			// These assignments replace whatever the swap above produced, so raxmin and raxmax
			// only reach InitialMin and InitialMax. The axis always runs from MinAllowableValue to
			// MaxAllowableValue.
			MinValue=ProbabilityScale.MinAllowableValue;
			MaxValue=ProbabilityScale.MaxAllowableValue;

			FinalMin=MinValue;
			FinalMax=MaxValue;
			// Axis labels are counted from the bottom of the fixed range.
			LabelsOrigin=FinalMin;
			}
		}
	}
