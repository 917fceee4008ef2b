using System;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
	{
		/// <summary>
		/// Arguments indicating mouse event details when the SPCDataTooltip event occurs.
		/// </summary> 
		public class SPCDataToolTipEventArgs : EventArgs
		{
		/// <summary>
		/// Holds the caller's array itself, not a copy.
		/// </summary>
		internal SPCSampledValueRecord[] sampleValues=null;

		private void InitDefaults()
			{
			}

		/// <summary>
		/// Method to check if an object has a valid configuration
		/// </summary>  
		/// <returns>Error code</returns>
		public int ErrorCheck(int nerror)
			{
			int nstatus=0;
			return nstatus;
			}
		/// <summary>
		/// Copy method
		/// </summary>  
		public void Copy(SPCDataToolTipEventArgs source)
			{
			if(source!=null)
				{
				// The array reference is shared with the source, so changes to its elements show
				// in both. The time stamp is not taken from the source.
				sampleValues=source.sampleValues;
				sampleIndex=source.sampleIndex;
				}
			}

		/// <summary>
		/// With the default constructor this is the time the object was created.
		/// </summary>
		internal DateTime timeStamp=DateTime.Now;
		internal int sampleIndex=-1;  // it is -1 if mouse is out of bounds of the data

		/// <summary>
		/// Default constructor
		/// </summary>
		public SPCDataToolTipEventArgs() {}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sv"></param>
		/// <param name="timestamp"></param>
		/// <param name="index"></param>
		public SPCDataToolTipEventArgs( SPCSampledValueRecord[] sv, DateTime timestamp, int index)
			{
			sampleValues=sv;
			timeStamp=timestamp;
			sampleIndex=index;
			}
		/// <summary>
		/// The SampleValues array that was used to draw the data inside of the tooltip
		/// </summary>
		public SPCSampledValueRecord[] SampleValues
			{	
			get{return(sampleValues);} 	
			set{sampleValues=value;}
			}
		/// <summary>
		/// The time stamp inside of the tooltip
		/// </summary>
		public DateTime TimeStamp
			{	
			get{return(timeStamp);} 	
			set{timeStamp=value;}
			}
		/// <summary>
		/// The index into the SPCSample object's data record that the mouse is hovering over (index is -1 if the mouse is off the chart).
		/// </summary>
		public int SampleIndex
			{	
			get{return(sampleIndex);} 	
			set{sampleIndex=value;}
			}
		}
}
