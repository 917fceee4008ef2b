/*
 * Defines an exception type for chart-sample errors that adds nothing to Exception; its four
 * constructors pass the message, the inner exception or the serialization data straight to the
 * base class.
 */
using System;
using System.Runtime.Serialization;

namespace NordaLix.Controls.SpcChart.ViewModel
{
	[Serializable]
	public class ChartSampleException : Exception
	{
		public ChartSampleException() {}

		public ChartSampleException(string message) : base(message) {}

		public ChartSampleException(string message, Exception innerException) : base(message, innerException) {}

		protected ChartSampleException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
