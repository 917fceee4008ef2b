using System;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
	/// <summary>
	/// SPCSampledValueRecord is a  type that stores process data. Instances of this type are stored as items
	/// in an instance of the type SPCSampledValueList.<p>
	/// 
	/// The datum type is a metadata encapsulation of the sampled process value. It stores
	/// all the sampled values and a user supplied textual description of the value.<p>
    /// <p> /// 
	/// <b>See Also:</b><br>
	/// SPCSampledValueList <p>
	/// </summary>
    
    [Serializable()]
    public class SPCSampledValueRecord : ChartObj
    {
    
        /// <summary>
        /// The sample list is cloned, so the copy and the source never share a DoubleArray. A null
        /// source is ignored.
        /// </summary>
        public void Copy(SPCSampledValueRecord source)
        {
            if(source != null)
            {
                base.Copy((ChartObj)source);
                this.valueDescription = source.valueDescription;
                this.sampledValues = (DoubleArray)source.sampledValues.Clone();
                this.sampledValue = source.sampledValue;
            }
        }
        
        /// <summary>
        ///  Clone method for the SPCSampledValueRecord item.
        /// 
        /// <b>See Also:</b><br>
        /// Copy
        /// <p>
        /// </summary>
        /// <returns>
        /// A copy of the SPCSampledValueRecord object cast to an Object.
        /// </returns>
        public override Object Clone()
        {
            SPCSampledValueRecord cf = new SPCSampledValueRecord();
            cf.Copy(this);
            return cf;
        }
        
        /// <summary>
        ///  Clears the stored sampled values.
        /// 
        /// </summary>
        public void Reset()
        {
            // Only the stored samples are cleared; sampledValue keeps the last value that was set.
            if(sampledValues != null)
                sampledValues.Clear();
        }
        internal double sampledValue;
        internal string valueDescription = "";
        internal DoubleArray sampledValues = new DoubleArray();
        /// <summary>
        /// Constructor for the SPCSampledValueRecord object
        /// </summary>
        /// <param name="initialvalue">The sampled value</param>
        /// <param name="description">Description for the sampled value.</param>
        public SPCSampledValueRecord(double initialvalue, String description)
        {
            valueDescription = description;
            sampledValue = initialvalue; 
        }
        /// <summary>
        /// Constructor for the SPCSampledValueRecord object
        /// </summary>
        /// <param name="description">Description for the sampled value.</param>

        public SPCSampledValueRecord(String description)
        {
            valueDescription = description;
        }
        
        /// <summary>
        /// Constructor of the SPCSampledValueRecord item
        /// </summary>
        public SPCSampledValueRecord()
        {
        }

        /// <summary>
        /// Deletes the last sampledValue from the sampledValue array in
        /// the SPCSampledValueRecord object
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  doInitSPCChart, doInitSampledValueRecord,
        ///  SPCSampledValueList#Delete<p>
        /// </summary>
        /// <returns>
        ///  The index of the sampleValue array of the deleted element.
        /// </returns>
        public int Delete()
        {

            // An empty list returns 0, the same index as deleting the only element, so callers
            // cannot tell the two cases apart from the result.
            if(sampledValues.Length <= 0)
                return 0;
            int retval = sampledValues.Length-1;
            sampledValues.Delete(retval);
            return retval;
        }

        /// <summary>
        /// Sets the value of the sampledValue member and inserts it into
        /// the sampleValue array
        /// <p>
        ///  <b>See Also:</b><br>
        /// doInitSPCChart, doInitSampledValueRecord,
        /// SPCSampledValueList.Set<p>
        /// </summary>
        /// <param name="value">The sampledValue to set.</param>
        public void SetSampledValue(double value)
        {

            sampledValue = value;
            // Every set appends to the list, so setting the same value twice records two samples.
            sampledValues.Add(sampledValue);
        }
        
        /// <summary>
        /// Gets the array of the sampled values
        /// from the sampledValue array in
        /// the SPCSampledValueRecord object
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  cts.doInitSPCChart,cts.doInitSampledValueRecord<p>
        /// </summary>
        /// <returns>array(double[]) of sampled values from the sampleValue.
        /// </returns>
        public double[] SampledValues
        {
            get
            {
                // The returned array holds the elements at the time of the call, so later
                // additions do not appear in it.
                return sampledValues.GetElements();
            }
            set
            {
                // The setter only overwrites existing slots. Extra input values are dropped and
                // the list never grows; for example, with 3 stored samples, a 5-element array
                // changes only the first 3.
                for (int i = 0; i < value.Length; i++)
                {
                    if (i < sampledValues.Length)
                        sampledValues[i] = value[i];
                }
            }
        }
        
        /// <summary>
        /// Returns the calculated value of the statistic stattype for the array of
        /// sampled values.
        /// <p> /// 
        ///  <b>See Also:</b><br>
        /// CalculateHistoryStatistic<p>
        /// </summary>
        /// <param name="stattype">
        /// Statistic to calculate .<br>
        ///                          /// Constants:
        ///                          /// <pre>
        ///                          /// Range               = 1;
        ///                          /// StandardDeviation   = 2;
        ///                          /// Mean                = 3;
        ///                          /// Variance            = 4;
        ///                          /// Percentile          = 5;
        ///                          /// Median              = 6;
        ///                          /// EWMACalc            = 7;
        ///                          /// EWMVCalc            = 8;
        ///                          /// MovingAverageCalc   = 9;
        ///                          /// MovingVarianceCalc  = 10;
        ///                          ///  </pre>
        ///                          
        /// </param>
        /// <returns>
        /// The double value of the statistic.
        /// </returns>
        public double GetCalculatedValueStatistic(int stattype)
		{
			double retval = 0.0;
				// copy samples to a DoubleArray
				DoubleArray calcsamples = new DoubleArray();
				for(int i = 0; i < sampledValues.Length; i++)
				{
					calcsamples.Add(sampledValues[i]);
				}
				retval = SPCCalculatedValueRecord.CalculateHistoryStatisticStatic(calcsamples, stattype);
			return retval;
		}
        /// <summary>
        /// Sets/Gets the value of the sampledValue member and inserts it into
        /// the sampleValue array<p>
        /// <p> /// 
        ///  <b>See Also:</b><br>
        ///  ChartObj#Set<p>
        /// </summary>
        /// 
        public double SampledValue
        {
            get
            {
                return sampledValue;
            }
            // Like SetSampledValue, each assignment appends a new sample to the list rather than
            // replacing the last one.
            set
            {
                sampledValue = value;
                sampledValues.Add(sampledValue);
            }
        }

        /// <summary>
        /// Sets/Gets the textual description for the sampled value.
        /// </summary>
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

    }
    
}
