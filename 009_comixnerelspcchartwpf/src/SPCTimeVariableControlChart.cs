namespace com.ixnerel.spcchartwpf
{
    using com.ixnerel.chart2dwpf;

/// <summary>
/// Defines a time variable control chart, such as XmR or cumulative sum charts, selected by chart type.
/// </summary>
    public class SPCTimeVariableControlChart : SPCChartBase
    {
         /// <summary>
         /// Defaults shared by every constructor: both charts shown, chart type 2, X scale mode 2,
         /// primary Y range 0 to 40 and secondary maximum 30.
         /// </summary>
         private void InitDefaults()
        {
        EnableTotalSamplesValues=false;

        PrimaryChart.DisplayChart = true;
        SecondaryChart.DisplayChart = true;

        // move the x-axis start closer to 0 to see more plot data.(start of drawing)
        GraphStartPosX = 0.20;
        // moves the end of drawing position closer to the X axis. (end of drawing)
        GraphStopPosX = 0.9;

        // The default type, which the parameterless constructor then passes to
        // SetChartTypeSpecificValues.
        SPCChartType = 2;

        XScaleMode = 2;

        // PrimaryChart and SecondaryChart are already used above without a check, so these null
        // checks never change the outcome.
        if (PrimaryChart != null)
        {
          PrimaryChart.MaxY = 40;
          PrimaryChart.MinY = 0;
        }
        
        if (SecondaryChart != null) 
           SecondaryChart.MaxY=30;

        }

        /// <summary>
        /// Based on SPC Time Variable Control Chart selection, show either or both charts
        /// and assign default values.
        /// </summary>
        /// <param name="charttype">Chart type.</param>
        private void SetChartTypeSpecificValues(int charttype)
        {
            // For every handled type the primary chart takes value index 0 and the secondary chart
            // index 1, except type 12, whose secondary chart takes index 2; types 4, 7, 8, 9 and
            // unknown types keep earlier settings.
            switch (charttype)
            {

                case 1:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 1;
                    break;
                case 2:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 1;
                    break;
                case 5:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 1;
                    break;
                case 3:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 1;
                    break;
                case 6:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 1;
                    break;
                case 10:
                    // Single-chart types hide the secondary chart and start the plot at 0.12
                    // instead of 0.20, widening the plot area.
                    PrimaryChart.DisplayChart = true;
                    SecondaryChart.DisplayChart = false;
                    // due to no secondary chart displayed, move the x-axis start closer to 0 to see more plot data.
                    GraphStartPosX = 0.12;
                    // moves the end of drawing position closer to the X axis.
                    GraphStopPosX = 0.9;
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 11:
                    PrimaryChart.DisplayChart = true;
                    SecondaryChart.DisplayChart = false;
                    // due to no secondary chart displayed, move the x-axis start closer to 0 to see more plot data.
                    GraphStartPosX = 0.12;
                    // moves the end of drawing position closer to the X axis.
                    GraphStopPosX = 0.9;
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 13:
                    PrimaryChart.DisplayChart = true;
                    SecondaryChart.DisplayChart = true;
                    // move the x-axis start closer to 0 to see more plot data.
                    GraphStartPosX = 0.12;
                    // moves the end of drawing position closer to the X axis.
                    GraphStopPosX = 0.9;
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 1;
                    break;
                case 14:
                    PrimaryChart.DisplayChart = true;
                    SecondaryChart.DisplayChart = true;
                    // move the x-axis start closer to 0 to see more plot data.
                    GraphStartPosX = 0.12;
                    // moves the end of drawing position closer to the X axis.
                    GraphStopPosX = 0.9;
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 1;
                    break;
                case 12:
                    PrimaryChart.DisplayChart = true;
                    // Type 12 draws its second data series on the primary chart, since the
                    // secondary chart is hidden.
                    PrimaryChart.enableProcessVariableData2 = true;   // turn on secondary plot data on primary chart

                    SecondaryChart.DisplayChart = false;

                    // due to no secondary chart displayed, move the x-axis start closer to 0 to see more plot data.
                    GraphStartPosX = 0.12;
                    // moves the end of drawing position closer to the X axis.
                    GraphStopPosX = 0.9;

                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;

                    SecondaryChart.ChartValueSource = 1;
                    SecondaryChart.ChartValueIndex = 2;
                    break;
                case 4:
                case 7:
                case 8:
                case 9:
                default:
                   break;
            }
        }
        /// <summary>
        /// Default SPC Time Variable Control Chart constructor.
        /// </summary>
        public SPCTimeVariableControlChart()
        {
            InitDefaults();
            // The chart type must be set, and its values applied, before InitChart builds the
            // chart.
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
        /// <summary>
        /// SPC Time Variable Control Chart constructor.
        /// </summary>
        /// <param name="charttype">Chart type.</param>
        public SPCTimeVariableControlChart(int charttype)
        {
            InitDefaults();
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
        /// <summary>
        ///  Initialize the size of some of the held objects.
        /// </summary>
        /// <param name="charttype">Chart type.</param>
        public void InitSPCTimeVariableControlChart(int charttype)
        {
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }

        /// <summary>
        /// Initialize the SPC Time Variable Control Chart.
        /// </summary>
        /// <param name="charttype">Chart type.</param>
        /// <param name="numsamplespersubgroup">Number of samples per subgroup.</param>
        /// <param name="numdatapointsinview">Number of samples to display on chart in current view.</param>
        /// <param name="timeincrementminutes">Time increment in minutes.</param>
        public void InitSPCTimeVariableControlChart(int charttype, int numsamplespersubgroup,
            int numdatapointsinview, double timeincrementminutes)
        {
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);
            // Type 5 always uses one sample per subgroup, whatever the caller passes.
            if (charttype == 5)
                numsamplespersubgroup = 1;

            // Type 12 is set up as a cumulative sum chart with mean 0.0, k 0.5 and h 5.0.
            if (charttype == 12)
            {
                InitSPCTimeCusumControlChart(SPCChartType, numsamplespersubgroup,
                        numdatapointsinview, timeincrementminutes, 0.0, 0.5, 5.0);
                }
            else
            {
                // The subgroup size is passed twice, once for each of the two subgroup arguments.
                InitSPCChartBase(SPCChartType, numsamplespersubgroup, numsamplespersubgroup, numdatapointsinview, timeincrementminutes);
                InitChart();
            }
        }

        /// <summary>
        /// Start a cumulative sum plot for process data.
        /// </summary>
        /// <param name="charttype">Chart type.</param>
        /// <param name="numsamplespersubgroup">Number of samples per subgroup.</param>
        /// <param name="numdatapointsinview">Number of samples to display on chart in current view.</param>
        /// <param name="timeincrementminutes">Time increment in minutes.</param>
        /// <param name="mean">Input new mean to use for Cusum calculation. (No data recalculated if changed)</param>
        /// <param name="kvalue">Input new kvalue to use for Cusum calculation. (No data recalculated if changed)</param>
        /// <param name="hvalue">Input new hvalue to use for Cusum calculation. (No data recalculated if changed)</param>
        public void InitSPCTimeCusumControlChart(int charttype, int numsamplespersubgroup,
        int numdatapointsinview, double timeincrementminutes, double mean, double kvalue, double hvalue)
        {
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);

            InitSPCChartBase(SPCChartType, numsamplespersubgroup, numsamplespersubgroup, numdatapointsinview, timeincrementminutes);
            // The CUSUM parameters must be stored before the limits below are set.
            chartData.UpdateCusumParams(mean, kvalue, hvalue);
            // control limit lists can only be updated after UpdateCusumParams has been called.
            ChartData.SetControlLimitValue(2, hvalue);
            ChartData.SetControlLimitValue(1,-hvalue);
            ChartData.SetControlLimitValue(3, mean);
            PrimaryChart.processVariableData.SPCPlotObj.PlotType = 3;
            PrimaryChart.processVariableData2.SPCPlotObj.PlotType = 3;

            // InitChart runs before the limit items are enabled or disabled, so these settings are
            // applied to the chart it has just built.
            InitChart();
            // On the primary chart only items 1 and 2 are shown; on the secondary chart only item
            // 0 is shown.
            PrimaryChart.EnableControlLimitItem(0, false);
            PrimaryChart.EnableControlLimitItem(1, true);
            PrimaryChart.EnableControlLimitItem(2, true);

            SecondaryChart.EnableControlLimitItem(0, true);
            SecondaryChart.EnableControlLimitItem(1, false);
            SecondaryChart.EnableControlLimitItem(2, false);
            ((ChartText)PrimaryChart.YAxisTitle).TextString = "C-   C+";
        }

        /// <summary>
        /// SPC Time Variable Control Chart constructor.
        /// </summary>
        /// <param name="charttype">Chart type.</param>
        /// <param name="numsamplespersubgroup">Number of samples per subgroup.</param>
        /// <param name="numdatapointsinview">Number of samples to display on chart in current view.</param>
        /// <param name="timeincrementminutes">Time increment in minutes.</param>
        public SPCTimeVariableControlChart(int charttype, int numsamplespersubgroup,
            int numdatapointsinview, double timeincrementminutes)
        {
            // Goes through the same setup as the public method, so types 5 and 12 get the same
            // special handling here.
            InitDefaults();
            InitSPCTimeVariableControlChart(charttype, numsamplespersubgroup,
            numdatapointsinview, timeincrementminutes);
        }

    }
}
