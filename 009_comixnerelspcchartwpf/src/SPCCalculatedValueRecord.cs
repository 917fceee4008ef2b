/*
 * Turns each group of raw chart samples into one calculated value for an SPC chart and keeps the
 * history of those values. SetCalculatedValue picks a formula by calculationType, appends the
 * result to calculatedValues with a true entry in validValueFlags, and keeps the group as
 * mostRecentSampledValues. EWMA, CUSUM, moving average and moving range or sigma read the previous
 * calculatedValue or a rolling buffer, so groups must arrive in time order. Variable sample size
 * types also record group sizes in samplesPerGroup, which CalculateHistoryStatistic uses as
 * weights. Process capability records hand the work to an attached SPCProcessCapabilityRecord.
 */
using System;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
	/// <summary>
	/// SPCCalculatedValueRecord
	/// </summary>
	public class SPCCalculatedValueRecord : ChartObj
    {
       
       /// <summary>
       /// The codes are not contiguous, and each switch below matches them by value. The history
       /// statistic methods handle only some of them and return 0.0 for the rest.
       /// </summary>
       public const int SPC_CUSTOM_CALC = 0; // user-defined calculation
       public const int SPC_SUM_CALC = 11; // sum all chart values
       public const int SPC_MEAN_CALC = 12; // average of chart values
       public const int SPC_MEDIAN_CALC = 13; // median of chart values
       public const int SPC_RANGE_CALC = 14; // Max-Min of chart values
       public const int SPC_STD_DEVIATION_CALC = 15; // standard deviation
       public const int SPC_VARIANCE_CALC = 16; // variance
       public const int SPC_MIN_CALC = 17; // minimum chart value
       public const int SPC_MAX_CALC = 18; // maximum chart value
       public const int SPC_MEAN_VSS_CALC =19; // average of chart values - variable sample size
       public const int SPC_STD_DEVIATION_VSS_CALC = 20; // standard deviation - variable sample size
       public const int SPC_EWMA_CALC = 21; // exponentially weighted moving average
       public const int SPC_MA_CALC = 22; // moving average
       public const int SPC_CUSUM_CPLUS_CALC = 23; // upper cumulative sum
       public const int SPC_CUSUM_CMINUS_CALC = 24; // lower cumulative sum
       public const int SPC_INDIVIDUAL_COPY_VALUE = 30; // copy the chart value to calculated value
       public const int SPC_INDIVIDUAL_RANGE_CALC = 31; // current chart value - previous chart value
       public const int SPC_INDIVIDUAL_ABS_RANGE_CALC = 32; // absolute value of range
       public const int SPC_PERCENT_DEFECTIVE_PARTS_CALC = 33; // percent of defective parts
       public const int SPC_FRACTION_DEFECTIVE_PARTS_CALC = 34; // fraction of defective parts
       public const int SPC_TOTAL_DEFECTIVE_PARTS_CALC = 35; // total number defective parts
       public const int SPC_PERCENT_DEFECTS_CALC = 36; // percentage of defects
       public const int SPC_FRACTION_DEFECTS_CALC = 37; // fraction of defects
       public const int SPC_TOTAL_DEFECTS_CALC = 38; // total number of defects
       public const int SPC_MEAN_N_MINUS_1_CALC = 39; // sum of chart values / (N-1)
       public const int SPC_FRACTION_DEFECTIVE_PARTS_VSS_CALC = 40; // fraction defective parts - variable sample size
       public const int SPC_PERCENT_DEFECTIVE_PARTS_VSS_CALC = 41; // percent of defective parts - variable sample size
       public const int SPC_FRACTION_DEFECTS_VSS_CALC = 42; // fraction of defects - variable sample size
       public const int SPC_NUMBER_DEFECTS_PER_MILLION_CALC = 43; // number of defects per million = fraction of defects x 1,000,000
       public const int SPC_MR_CALC = 50; // moving range
       public const int SPC_MS_CALC = 51; // moving standard deviation
       public const int SPC_RANGE_VSS_CALC = 53; // range chart special for VSS situations
       public const int SPC_PROCESS_CAPABILITY_CALC = 54; // process capability calculations
    	/// <summary>
    	/// Stays null until the first SetCalculatedValue call. The individual range cases test for
    	/// null, so the first group gives a range of 0.0.
    	/// </summary>
    	internal DoubleArray mostRecentSampledValues = null;
		/// <summary>
		/// Holds the newest result. EWMA and CUSUM read it as the previous value before it is
		/// overwritten at the end of SetCalculatedValue.
		/// </summary>
		internal double calculatedValue = 0.0;
		internal string valueDescription = "";
		/// <summary>
		/// The parameterless constructor keeps this default, so a bare record computes group means.
		/// </summary>
		internal int calculationType = SPC_MEAN_CALC;
		/// <summary>
		/// calculatedValues and validValueFlags are always appended together, which keeps their
		/// positions in step for GetCalculatedValueStatistic and Delete.
		/// </summary>
		internal DoubleArray calculatedValues = new DoubleArray();
        /// <summary>
        /// Only the variable sample size cases append here. Its positions line up with
        /// calculatedValues only when every call made so far used such a type.
        /// </summary>
        internal IntArray samplesPerGroup = new IntArray();
        internal BoolArray validValueFlags = new BoolArray();
        internal double ewma_Lambda = 0.2; // ewma lambda
        internal double ewma_StartingValue = 1.0; // starting value for the EWMA
        /// <summary>
        /// The window length shared by maBuffer and mrBuffer. Once a buffer holds more than ma_w
        /// entries, its oldest entry is dropped.
        /// </summary>
        internal int ma_w = 5; // value determined by the number of moving averages
        internal DoubleArray maBuffer = new DoubleArray();
        internal DoubleArray mrBuffer = new DoubleArray();
        /// <summary>
        /// cusumKValue and processMean together set the reference that each CUSUM step measures
        /// against: processMean + k for the upper sum and processMean - k for the lower sum.
        /// </summary>
        internal double cusumKValue = 0.5; // cusum k-value (slack value)
        internal double processMean = 10.0; // process mean x-double-bar
        internal double processSigma = 1.0; // process standard deviation
        /// <summary>
        /// Part of the divisor of the defects per million formula. The property setter keeps it at
        /// 1 or more.
        /// </summary>
        internal int defectOpportunitiesPerUnit = 1; // number of defect opportunities per unit
        internal SPCProcessCapabilityRecord processCapabilitySrc = null; // process capability source calculation
       /// <summary>
       /// Links both ways. The record points at src, and src.calculatedValueWrapper points back at
       /// this record. A null src throws when its field is assigned.
       /// </summary>
       public SPCCalculatedValueRecord(SPCProcessCapabilityRecord src, string description)
       {
          calculationType =SPC_PROCESS_CAPABILITY_CALC;
          processCapabilitySrc = src;
           src.calculatedValueWrapper = this;
          valueDescription = description;
       }
       public SPCCalculatedValueRecord(int calctype, string description)
        {
            calculationType = calctype;
            valueDescription = description;
        }
		/// <summary>
		/// Used by Clone, which fills every field through Copy afterwards.
		/// </summary>
		public SPCCalculatedValueRecord()
        {
        }
        /// <summary>
        /// Arrays and buffers are cloned, but the process capability record is shared by reference.
        /// Its back-reference keeps pointing at the source record, not at this copy. A null source
        /// leaves this record unchanged.
        /// </summary>
        public void Copy(SPCCalculatedValueRecord source)
        {
            if(source != null)
            {
               valueDescription = source.valueDescription;
			   calculationType = source.calculationType;
               mostRecentSampledValues = source.mostRecentSampledValues != null ? (DoubleArray)source.mostRecentSampledValues.Clone() : null;
			   calculatedValues = (DoubleArray)source.calculatedValues.Clone();
               samplesPerGroup = (IntArray)source.samplesPerGroup.Clone();
               validValueFlags = (BoolArray)source.validValueFlags.Clone();
			   calculatedValue = source.calculatedValue;
               processCapabilitySrc = source.processCapabilitySrc;
               ewma_Lambda = source.ewma_Lambda;
               ewma_StartingValue = source.ewma_StartingValue;
               ma_w = source.ma_w;
               maBuffer =  (DoubleArray)source.maBuffer.Clone();
               mrBuffer =  (DoubleArray)source.mrBuffer.Clone();
               cusumKValue = source.cusumKValue;
               processMean = source.processMean;
               processSigma = source.processSigma;
               defectOpportunitiesPerUnit = source.defectOpportunitiesPerUnit;
            }
        }
        /// <summary>
        /// Builds a new record and copies this one into it, so the history and buffers go with it.
        /// </summary>
        public override Object Clone()
        {
        	SPCCalculatedValueRecord newObj = new SPCCalculatedValueRecord();
            newObj.Copy(this);
            return newObj;
        }
        /// <summary>
        /// Clears the sample history, the group sizes and the flags. It leaves calculatedValue,
        /// maBuffer, mrBuffer and all settings as they are. After a reset, EWMA starts again from
        /// ewma_StartingValue because calculatedValues is empty.
        /// </summary>
        public void Reset()
        {
            if(mostRecentSampledValues != null)
            {
                mostRecentSampledValues = null;
            }
			if(calculatedValues != null)
			{
                calculatedValues.Clear();
            }
            if(samplesPerGroup != null)
            {
                samplesPerGroup.Clear();
            }
            if(validValueFlags != null)
            {
                validValueFlags.Clear();
            }
        }
        /// <summary>
        /// This removes the newest calculated value and its flag. It returns the removed index, or
        /// 0 when the history is empty, so a return of 0 is ambiguous. The matching samplesPerGroup
        /// entry is removed too; the moving buffers are left untouched.
        /// </summary>
        public int Delete()
        {
            if(calculatedValues.Length <= 0)
            {
                return 0;
            }
            int lastelement = calculatedValues.Length-1;
            calculatedValues.Delete(lastelement);
            validValueFlags.Delete(lastelement);
            // samplesPerGroup can be shorter than calculatedValues because only the variable
            // sample size types add to it. The bound check keeps a delete from touching a missing
            // entry.
            if(lastelement < samplesPerGroup.Length)
            {
                samplesPerGroup.Delete(lastelement);
            }
            return lastelement;
        }
        /// <summary>
        /// Reduces one group v to a single value by calculationType and records it. Proportions
        /// here divide by v.Length. The overload that takes totalsamples divides by that count
        /// instead. Types with no case store 0.0.
        /// </summary>
        public double SetCalculatedValue(DoubleArray v)
        {
            double val = 0.0;
			int len = v.Length;
			switch(calculationType)
			{
                case SPC_SUM_CALC:
                   val = SPCArrayStatistics.GetSum(v); break;
                case SPC_MEAN_CALC:
                case SPC_MEAN_VSS_CALC:
				 val = SPCArrayStatistics.GetMean(v); 
                   if(calculationType == SPC_MEAN_VSS_CALC)
                   {
                       samplesPerGroup.Add(v.Length);
                   }
                   break;
                case SPC_MEAN_N_MINUS_1_CALC:
                   // Divides the group sum by one less than the group size. For example, a sum of
                   // 12 over 4 values gives 12/3 = 4.
                   val = SPCArrayStatistics.GetSum(v)/(v.Length-1); 
                   break;
                case SPC_MEDIAN_CALC:
                   val = SPCArrayStatistics.GetMedian(v); break;
                case SPC_RANGE_CALC:
                   val = SPCArrayStatistics.GetRange(v); break;
                case SPC_STD_DEVIATION_CALC:
                case SPC_STD_DEVIATION_VSS_CALC:
				 val = SPCArrayStatistics.GetStandardDeviation(v);
                    if(calculationType == SPC_STD_DEVIATION_VSS_CALC)
                    {
                        samplesPerGroup.Add(v.Length);
                    }
                   break;
                case SPC_RANGE_VSS_CALC:
				 val = SPCArrayStatistics.GetRange(v);
                    samplesPerGroup.Add(v.Length);
                   break;
                case SPC_VARIANCE_CALC:
                   val = SPCArrayStatistics.GetVariance(v); break;
                case SPC_MIN_CALC:
                   val = ChartSupport.GetMinimum(v); break;
                case SPC_MAX_CALC:
                   val = ChartSupport.GetMaximum(v); break;
                // Blends the group mean with the previous EWMA result. With lambda 0.2, starting
                // value 1.0 and a group mean of 6, the result is 0.2*6 + 0.8*1 = 2.0. A next mean
                // of 7 gives 0.2*7 + 0.8*2 = 3.0.
                case SPC_EWMA_CALC:
                   val = SPCArrayStatistics.GetMean(v);
                   // An empty history means there is no previous result yet, so the configured
                   // starting value stands in for it.
                   if(calculatedValues.Length == 0)
                    {
                        val = ewma_Lambda*val + (1.0-ewma_Lambda)*ewma_StartingValue;
                    }
                    else
                    {
                        val = ewma_Lambda*val + (1.0-ewma_Lambda)*calculatedValue;
                    }
                    break;
                // Keeps the last ma_w group means and returns their average. With ma_w 5 and means
                // 1 to 6, the buffer ends as [2,3,4,5,6] and the result is 4.
                case SPC_MA_CALC:
                 val = SPCArrayStatistics.GetMean(v);
                 maBuffer.Add(val);
                    if(maBuffer.Length > ma_w)
                    {
                        maBuffer.Delete(0);
                    }
                   val = SPCArrayStatistics.GetMean(maBuffer);
                   break;
               // Pushes the range of each group and returns the range of the buffered ranges.
               // Group ranges 2, 5 and 3 give buffer [2,5,3] and a result of 3.
               case SPC_MR_CALC:
                   val = SPCArrayStatistics.GetRange(v);
                   mrBuffer.Add(val);
                   if(mrBuffer.Length > ma_w)
                   {
                       mrBuffer.Delete(0);
                   }
                   val = SPCArrayStatistics.GetRange(mrBuffer);
                   break;
                // Pushes each group's standard deviation into mrBuffer, the same buffer moving
                // range uses, then returns the deviation of the last ma_w of those values.
                case SPC_MS_CALC:
                    val = SPCArrayStatistics.GetStandardDeviation(v);
                    mrBuffer.Add(val);
                   if(mrBuffer.Length > ma_w)
                   {
                       mrBuffer.Delete(0);
                   }
                   val = SPCArrayStatistics.GetStandardDeviation(mrBuffer);
                   break;
                // Upper CUSUM accumulates the amount by which the mean exceeds processMean + k,
                // and never drops below 0. With mean 10 and k 0.5, a group mean of 11 gives 0.5. A
                // following mean of 12 gives 12 - 10.5 + 0.5 = 2.0.
                case SPC_CUSUM_CPLUS_CALC:
                    val = SPCArrayStatistics.GetMean(v);
                   val = Math.Max(0.0,val-(processMean+cusumKValue)+calculatedValue);
                   break;
                // Lower CUSUM is stored as a negative number, so Math.Abs recovers the running
                // size. With mean 10 and k 0.5, a group mean of 9 gives -0.5. A following mean of
                // 8 gives -(10 - 0.5 - 8 + 0.5) = -2.0.
                case SPC_CUSUM_CMINUS_CALC:
                    val = SPCArrayStatistics.GetMean(v);
                   val = -Math.Max(0.0,processMean-cusumKValue-val+Math.Abs(calculatedValue));
                   break;
                case SPC_INDIVIDUAL_COPY_VALUE:
                   val = v[0]; break;
                case SPC_INDIVIDUAL_RANGE_CALC:
                    // Compares only the first element of this group with the first element of the
                    // previous group.
                    if(mostRecentSampledValues != null)
                    {
                       val = v[0]-mostRecentSampledValues[0]; 
                    }
                   break;
                case SPC_INDIVIDUAL_ABS_RANGE_CALC:
                    if(mostRecentSampledValues != null)
                    {
                       val = v[0]-mostRecentSampledValues[0]; 
                    }
                   val = Math.Abs(val); 
                   break;
                // The last element of v is taken as the defective count and len as the number of
                // parts. With 50 parts and a last element of 3, the result is 100*3/50 = 6.
                case SPC_PERCENT_DEFECTIVE_PARTS_CALC:
                   val = 100*v[len-1]/len; break;
                case SPC_FRACTION_DEFECTIVE_PARTS_CALC:
                   val = (double)v[len-1]/len; break;
                case SPC_FRACTION_DEFECTIVE_PARTS_VSS_CALC:
                   val = (double)v[len-1]/len;
                    samplesPerGroup.Add(v.Length);
                    break;
                case SPC_PERCENT_DEFECTIVE_PARTS_VSS_CALC:
                   val = 100*v[len-1]/len;
                    samplesPerGroup.Add(v.Length);
                    break;
                case SPC_TOTAL_DEFECTIVE_PARTS_CALC:
                   val = v[len-1]; break;
                // Sums the defect counts over the group. With 50 parts and defects summing to 4,
                // the result is 100*4/50 = 8 percent.
                case SPC_PERCENT_DEFECTS_CALC:
                   val = 100*SPCArrayStatistics.GetSum(v)/len; break;
                case SPC_FRACTION_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetSum(v)/len; break;
                case SPC_FRACTION_DEFECTS_VSS_CALC:
                   val = SPCArrayStatistics.GetSum(v)/len;
                    samplesPerGroup.Add(v.Length);
                    break;
                case SPC_TOTAL_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetSum(v); break;
                // Scales defects per opportunity to a million. A sum of 2 over 50 units with 1
                // opportunity each gives 1000000*2/50 = 40000.
                case SPC_NUMBER_DEFECTS_PER_MILLION_CALC:
                   val = (double)1000000*SPCArrayStatistics.GetSum(v)/(defectOpportunitiesPerUnit*len); break;
                // The capability record computes the value. With no record attached, 0.0 is
                // stored.
                case SPC_PROCESS_CAPABILITY_CALC:
                   if(processCapabilitySrc != null)
                   {
                      val = processCapabilitySrc.SetProcessCapabilityValue(v);
                   }
                   break;
            }
			// Updated only after the switch, so the individual range cases above still see the
			// previous group.
			mostRecentSampledValues = (DoubleArray)v.Clone();
			calculatedValue = val;
			calculatedValues.Add(calculatedValue);
            validValueFlags.Add(true);
			return val;
        }
        /// <summary>
        /// Appends a value computed elsewhere. It leaves mostRecentSampledValues and both buffers
        /// untouched.
        /// </summary>
        internal void SaveCalculatedValue(double value)
        {
          calculatedValue = value;
          calculatedValues.Add(calculatedValue);
          validValueFlags.Add(true);
        }
        /// <summary>
        /// Computes a statistic over a history array v, usually the calculated values. The variable
        /// sample size cases read samplesPerGroup by position, so each index of v must have a
        /// matching group size.
        /// </summary>
        public double CalculateHistoryStatistic(DoubleArray v, int calctype)
        {
            double val = 0.0;
            switch(calctype)
            {
                case SPC_SUM_CALC:
                   val = SPCArrayStatistics.GetSum(v); break;
                case SPC_MEAN_CALC: 
                   val = SPCArrayStatistics.GetMean(v); break;
                // Weights each group mean by its size. Means 10 with n=4 and 13 with n=2 give (40
                // + 26)/6 = 11.
                case SPC_MEAN_VSS_CALC:
                    double tempsum = 0.0;
                    double totalsum = 0.0;
                    for(int i=0; i<v.Length; i++)
                    {
                        tempsum += (v[i]*samplesPerGroup[i]);
                        totalsum += samplesPerGroup[i];
                    }
                    val = tempsum/(double)totalsum; 
                    break;
                case SPC_MEAN_N_MINUS_1_CALC:
                   val = SPCArrayStatistics.GetSum(v)/(v.Length-1); 
                   break;
                case SPC_MEDIAN_CALC:
                   val = SPCArrayStatistics.GetMedian(v); break;
                case SPC_RANGE_CALC:
                   val = SPCArrayStatistics.GetRange(v); break;
                case SPC_STD_DEVIATION_CALC: 
                   val = SPCArrayStatistics.GetStandardDeviation(v); break;
                // Pools the group deviations. Each squared deviation is weighted by n-1 and
                // divided by the total of n-1 over all groups. Deviations 2 with n=5 and 1 with
                // n=3 give (4*4 + 1*2)/(8-2) = 3, whose square root is about 1.732.
                case SPC_STD_DEVIATION_VSS_CALC:
                 	double wtstdsum = 0.0;
					double wtstd = 0.0;
					double wtn = 0.0;
					for(int l = 0; l < v.Length; l++)
					{
						wtstdsum += (v[l]*v[l]*(samplesPerGroup[l]-1));
						wtn += samplesPerGroup[l];
					}
					wtstd = wtn - v.Length;
					// When every group has size 1, the degrees of freedom total zero and the
					// result stays 0.0.
					if(wtstd != 0.0)
                    {
					    val = Math.Sqrt(wtstdsum/wtstd);
                    }
                    break;
                case SPC_RANGE_VSS_CALC:
                 	double wtrsum = 0.0;
					double wtr = 0.0;
					double wtn2 = 0.0;
					for(int l1 = 0; l1 < v.Length; l1++)
					{
						// This uses the same pooled weighting and square root as the VSS
						// deviation. It applies the formula to range values rather than
						// deviations.
						wtrsum += (v[l1]*v[l1]*(samplesPerGroup[l1]-1));
						wtn2 += samplesPerGroup[l1];
					}
					wtr = wtn2 - v.Length;
					if(wtr != 0.0)
                    {
					    val = Math.Sqrt(wtrsum/wtr);
                    }
                    break;
                case SPC_VARIANCE_CALC:
                   val = SPCArrayStatistics.GetVariance(v); break;
                case SPC_MIN_CALC:
                   val = ChartSupport.GetMinimum(v); break;
                case SPC_MAX_CALC:
                   val = ChartSupport.GetMaximum(v); break;
                case SPC_PERCENT_DEFECTIVE_PARTS_CALC:
                   // History values are already percentages per group, so the mean alone is
                   // already a percent.
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_FRACTION_DEFECTIVE_PARTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                // Weights each group's fraction by its size, which gives total defectives over
                // total parts. Fractions 0.1 with n=50 and 0.2 with n=100 give (5 + 20)/150 ≈
                // 0.167.
                case SPC_FRACTION_DEFECTIVE_PARTS_VSS_CALC:
                	double wtdefsum = 0.0;
					double wtdef = 0.0;
					double wtn3 = 0.0;
					for(int l2 = 0; l2 < v.Length; l2++)
					{
						wtdefsum += (v[l2]*samplesPerGroup[l2]);
						wtn3 += samplesPerGroup[l2];
					}
					wtdef = wtn3;
					if(wtdef != 0.0)
                    {
					    val = (double)wtdefsum/wtdef;
                    }
                    break;
                case SPC_PERCENT_DEFECTIVE_PARTS_VSS_CALC:
                   // A size-weighted mean of percentages is itself a percentage, so the fraction
                   // formula is reused unchanged.
                   val = CalculateHistoryStatistic(v,SPC_FRACTION_DEFECTIVE_PARTS_VSS_CALC); break;
                // History values are per-group counts, so the mean is the average count per group.
                case SPC_TOTAL_DEFECTIVE_PARTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_PERCENT_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_FRACTION_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_FRACTION_DEFECTS_VSS_CALC:
                    double wtdefectsum = 0.0;
					double wtdefect = 0.0;
					double wtn4 = 0.0;
					for(int l3 = 0; l3 < v.Length; l3++)
					{
						wtdefectsum += (v[l3]*samplesPerGroup[l3]);
						wtn4 += samplesPerGroup[l3];
					}
					wtdefect = wtn4;
					if(wtdefect != 0.0)
                    {
					    val = (double)wtdefectsum/wtdefect; 
                    }
                    break;
                case SPC_TOTAL_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_NUMBER_DEFECTS_PER_MILLION_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_PROCESS_CAPABILITY_CALC:
                   if(processCapabilitySrc != null)
                   {
                      val = processCapabilitySrc.SetProcessCapabilityValue(v);
                   }
                   break;
                }
          return val;
        }
        /// <summary>
        /// Has no access to instance state. Every variable sample size type therefore falls back to
        /// the unweighted mean, deviation or range. Process capability and the time-based types
        /// such as EWMA get no case and return 0.0.
        /// </summary>
        public static double CalculateHistoryStatisticStatic(DoubleArray v, int calctype)
        {
            double val = 0.0;
            switch(calctype)
            {
                case SPC_SUM_CALC:
                   val = SPCArrayStatistics.GetSum(v); break;
                case SPC_MEAN_CALC: 
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_MEAN_VSS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_MEAN_N_MINUS_1_CALC:
                   val = SPCArrayStatistics.GetSum(v)/(v.Length-1); 
                   break;
                case SPC_MEDIAN_CALC:
                   val = SPCArrayStatistics.GetMedian(v); break;
                case SPC_RANGE_CALC:
                   val = SPCArrayStatistics.GetRange(v); break;
                case SPC_STD_DEVIATION_CALC: 
                   val = SPCArrayStatistics.GetStandardDeviation(v); break;
                case SPC_STD_DEVIATION_VSS_CALC:
                   val = SPCArrayStatistics.GetStandardDeviation(v); break;
                case SPC_RANGE_VSS_CALC:
                   val = SPCArrayStatistics.GetRange(v); break;
                case SPC_VARIANCE_CALC:
                   val = SPCArrayStatistics.GetVariance(v); break;
                case SPC_MIN_CALC:
                   val = ChartSupport.GetMinimum(v); break;
                case SPC_MAX_CALC:
                   val = ChartSupport.GetMaximum(v); break;
                case SPC_PERCENT_DEFECTIVE_PARTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_FRACTION_DEFECTIVE_PARTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_FRACTION_DEFECTIVE_PARTS_VSS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_PERCENT_DEFECTIVE_PARTS_VSS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_TOTAL_DEFECTIVE_PARTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_PERCENT_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_FRACTION_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_FRACTION_DEFECTS_VSS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_TOTAL_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                case SPC_NUMBER_DEFECTS_PER_MILLION_CALC:
                   val = SPCArrayStatistics.GetMean(v); break;
                }
          return val;
        }
        /// <summary>
        /// Works like the single-argument overload, except that proportions divide by totalsamples
        /// and the variable sample size types record totalsamples as the group size.
        /// SPC_MEAN_N_MINUS_1_CALC has no case here and stores 0.0.
        /// </summary>
        public double SetCalculatedValue(DoubleArray v, int totalsamples)
        {
            double val = 0.0;
			int len = v.Length;
			switch(calculationType)
			{
                case SPC_SUM_CALC:
                   val = SPCArrayStatistics.GetSum(v); break;
                case SPC_MEAN_CALC:
                case SPC_MEAN_VSS_CALC:
				 val = SPCArrayStatistics.GetMean(v); 
                   if(calculationType == SPC_MEAN_VSS_CALC)
                   {
                       samplesPerGroup.Add(v.Length);
                   }
                   break;
                case SPC_MEDIAN_CALC:
                   val = SPCArrayStatistics.GetMedian(v); break;
                case SPC_RANGE_CALC:
                   val = SPCArrayStatistics.GetRange(v); break;
                case SPC_STD_DEVIATION_CALC:
                case SPC_STD_DEVIATION_VSS_CALC:
				 val = SPCArrayStatistics.GetStandardDeviation(v);
                    if(calculationType == SPC_STD_DEVIATION_VSS_CALC)
                    {
                        samplesPerGroup.Add(v.Length);
                    }
                   break;
                case SPC_RANGE_VSS_CALC:
				 val = SPCArrayStatistics.GetRange(v);
                    samplesPerGroup.Add(v.Length);
                   break;
                case SPC_VARIANCE_CALC:
                   val = SPCArrayStatistics.GetVariance(v); break;
                case SPC_MIN_CALC:
                   val = ChartSupport.GetMinimum(v); break;
                case SPC_MAX_CALC:
                   val = ChartSupport.GetMaximum(v); break;
                case SPC_EWMA_CALC:
                   val = SPCArrayStatistics.GetMean(v);
                   if(calculatedValues.Length == 0)
                    {
                        val = ewma_Lambda*val + (1.0-ewma_Lambda)*ewma_StartingValue;
                    }
                    else
                    {
                        val = ewma_Lambda*val + (1.0-ewma_Lambda)*calculatedValue;
                    }
                    break;
                case SPC_MA_CALC:
                 val = SPCArrayStatistics.GetMean(v);
                 maBuffer.Add(val);
                    if(maBuffer.Length > ma_w)
                    {
                        maBuffer.Delete(0);
                    }
                   val = SPCArrayStatistics.GetMean(maBuffer);
                   break;
               // Buffers each group's first value, not its range. The result is the spread of the
               // last ma_w individual readings. Readings 5, 8 and 6 give 8 - 5 = 3.
               case SPC_MR_CALC:
                   val = v[0];
                   mrBuffer.Add(val);
                   if(mrBuffer.Length > ma_w)
                   {
                       mrBuffer.Delete(0);
                   }
                   val = SPCArrayStatistics.GetRange(mrBuffer);
                   break;
                // Buffers each group's first value and returns the standard deviation of the last
                // ma_w of them.
                case SPC_MS_CALC:
                    val = SPCArrayStatistics.GetStandardDeviation(v);
                    val = v[0];
                    mrBuffer.Add(val);
                   if(mrBuffer.Length > ma_w)
                   {
                       mrBuffer.Delete(0);
                   }
                   val = SPCArrayStatistics.GetStandardDeviation(mrBuffer);
                   break;
                case SPC_CUSUM_CPLUS_CALC:
                    val = SPCArrayStatistics.GetMean(v);
                   val = Math.Max(0.0,val-(processMean+cusumKValue)+calculatedValue);
                   break;
                case SPC_CUSUM_CMINUS_CALC:
                    val = SPCArrayStatistics.GetMean(v);
                   val = -Math.Max(0.0,processMean-cusumKValue-val+Math.Abs(calculatedValue));
                   break;
                case SPC_INDIVIDUAL_RANGE_CALC:
                    if(mostRecentSampledValues != null)
                    {
                       val = v[0]-mostRecentSampledValues[0]; 
                    }
                   break;
                case SPC_INDIVIDUAL_COPY_VALUE:
                   val = v[0]; break;
                case SPC_INDIVIDUAL_ABS_RANGE_CALC:
                    if(mostRecentSampledValues != null)
                    {
                       val = v[0]-mostRecentSampledValues[0]; 
                    }
                   val = Math.Abs(val); 
                   break;
                // The last element of v is taken as the defective count, divided by totalsamples.
                // A count of 4 with totalsamples 200 gives 100*4/200 = 2.
                case SPC_PERCENT_DEFECTIVE_PARTS_CALC:
                   val = 100*v[len-1]/totalsamples; break;
                case SPC_FRACTION_DEFECTIVE_PARTS_CALC:
                   val = (double)v[len-1]/totalsamples; break;
                case SPC_FRACTION_DEFECTIVE_PARTS_VSS_CALC:
                   val = (double)v[len-1]/totalsamples;
                    samplesPerGroup.Add(totalsamples);
                    break;
                case SPC_PERCENT_DEFECTIVE_PARTS_VSS_CALC:
                   val = 100*v[len-1]/totalsamples;
                    samplesPerGroup.Add(totalsamples);
                    break;
                case SPC_TOTAL_DEFECTIVE_PARTS_CALC:
                   val = v[len-1]; break;
                case SPC_PERCENT_DEFECTS_CALC:
                   val = 100*SPCArrayStatistics.GetSum(v)/totalsamples; break;
                case SPC_FRACTION_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetSum(v)/totalsamples; break;
                case SPC_FRACTION_DEFECTS_VSS_CALC:
                   val = SPCArrayStatistics.GetSum(v)/totalsamples;
                    samplesPerGroup.Add(totalsamples);
                    break;
                case SPC_TOTAL_DEFECTS_CALC:
                   val = SPCArrayStatistics.GetSum(v); break;
                // Same scaling as the other overload, with totalsamples as the unit count. A sum
                // of 3 over 1500 samples with 2 opportunities each gives 3000000/3000 = 1000.
                case SPC_NUMBER_DEFECTS_PER_MILLION_CALC:
                   val = (double)1000000*SPCArrayStatistics.GetSum(v)/(defectOpportunitiesPerUnit*totalsamples); break;
                case SPC_PROCESS_CAPABILITY_CALC:
                   if(processCapabilitySrc != null)
                   {
                      val = processCapabilitySrc.SetProcessCapabilityValue(v);
                   }
                   break;
            }
			mostRecentSampledValues = (DoubleArray)v.Clone();
			calculatedValue = val;
			calculatedValues.Add(calculatedValue);
            validValueFlags.Add(true);
			return val;
        }
        /// <summary>
        /// Collects only the values flagged valid, in order, and passes them to
        /// CalculateHistoryStatistic with stattype. With no values stored, the list passed on is
        /// empty.
        /// </summary>
        public double GetCalculatedValueStatistic(int stattype)
        {
            double stat = 0.0;
            DoubleArray vals = new DoubleArray();
            for(int i=0; i<calculatedValues.Length; i++)
            {
                if(validValueFlags[i] == true)
                {
                    vals.Add(calculatedValues[i]);
                }
            }
            stat = CalculateHistoryStatistic(vals,stattype);
            return stat;
        }
/// <summary>
/// When a capability record is attached, its current value is returned instead of the local
/// history.
/// </summary>
public double CalculatedValue
{
get 
{
   double cval = 0.0;
   if(processCapabilitySrc != null)
   {
      cval = processCapabilitySrc.currentValue;
   }
   else
   {
       cval = calculatedValue;
   }
   return cval;
}
set 
{
   calculatedValue = value; 
    // This setter appends to the history and adds a matching validValueFlags entry.
    calculatedValues.Add(calculatedValue); 
    validValueFlags.Add(true);
}
}
/// <summary>
/// Reads from the attached capability record when there is one. The setter only overwrites
/// positions that already exist in calculatedValues: extra input values are ignored and a shorter
/// input leaves the tail as it was.
/// </summary>
public double[] CalculatedValues
{
	get 
    {
        double[] vals = null;
        if(processCapabilitySrc != null)
        {
            vals = processCapabilitySrc.currentValues.GetElements();
        }
        else
        {
		    vals = calculatedValues.GetElements();
        }
		return vals; 
    }
    set 
    {
		for(int c = 0; c < value.Length; c++)
		{
			if(c < calculatedValues.Length)
			{
				calculatedValues[c] = value[c];
			}
		}
    }
}
public string ValueDescription
{
get 
{
return valueDescription;
}
set 
{
valueDescription = value; 
}
}
public int CalculationType
{
get 
{
return calculationType;
}
set 
{
calculationType = value; 
}
}
    /// <summary>
    /// An index outside the flag array counts as valid.
    /// </summary>
    public bool IsValueValid(int index)
    {
            bool isdef = true;
            if((index >= 0)&&(index < validValueFlags.Length))
		    {
	            isdef = validValueFlags[index];
		    }
		    return isdef;
     }
 /// <summary>
 /// The setter, like the CalculatedValues setter, only overwrites existing positions and never
 /// changes the length.
 /// </summary>
 public int[] SamplesPerGroup
    {
        get { return samplesPerGroup.GetElements(); }
        set {
        for(int c = 0; c < value.Length; c++)
		{
			if(c < samplesPerGroup.Length)
			{
				samplesPerGroup[c] = value[c];
			}
		}
        }
    }
    /// <summary>
    /// Returns the live array. Setting an entry to false excludes that value from
    /// GetCalculatedValueStatistic.
    /// </summary>
    public BoolArray ValidValueFlags
    {
        get { return validValueFlags; }
    }
public double[] MostRecentSampledValues
{
	get 
    {
		return mostRecentSampledValues.GetElements(); 
    }
    // Overwrites only positions that exist in the stored group, so the group size stays the same.
    set 
    {
		for(int c = 0; c < value.Length; c++)
		{
			if(c < mostRecentSampledValues.Length)
			{
				mostRecentSampledValues[c] = value[c];
			}
		}
    }
}
    public double EWMA_Lambda
    {
        get { return ewma_Lambda; }
        set { ewma_Lambda = value; }
    }
    public double EWMA_StartingValue
    {
        get { return ewma_StartingValue; }
        set { ewma_StartingValue = value; }
    }
    public int MA_w
    {
        get { return ma_w; }
        // Replaces maBuffer with an empty one, so means gathered under the old window are
        // discarded.
        set { ma_w = value; maBuffer = new DoubleArray(); }
    }
    public SPCProcessCapabilityRecord ProcessCapabilitySrc
    {
        get { return processCapabilitySrc; }
        set { processCapabilitySrc = value;}
    }
    public int DefectOpportunitiesPerUnit
    {
        get { return defectOpportunitiesPerUnit; }
        // Values below 1 become 1. For example, 0 or -3 is stored as 1, which keeps the
        // opportunity count positive in the defects per million divisor.
        set { defectOpportunitiesPerUnit = Math.Max(1,value); }
    }
	}
}
