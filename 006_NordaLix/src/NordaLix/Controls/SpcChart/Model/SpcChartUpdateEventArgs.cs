using System;
using System.Data;

namespace NordaLix.Controls.SpcChart.Model
{
    /// <summary>
    /// Carries the chart data picked up by a polling cycle
    /// </summary>
    internal class SpcChartUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Result of one polling call, passed as returned by the quality service.
        /// </summary>
        public DataSet Data { get; set; }
    }
}
