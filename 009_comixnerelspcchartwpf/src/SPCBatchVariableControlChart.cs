namespace com.ixnerel.spcchartwpf
{
	///================================================================================================
	///<summary>This class encapsulates a specialized set of Shewhart variables chart types providing a common set of 
	///variables chart functionalitiy. An instance of the this type utilizes two instances of the
	///SPCPlotChartImpl type, PrimaryChart and SecondaryChart. Typically, the PrimaryChart draws the sampled values,
	///such as Xbar and the SecondaryChart draws a measure of the within subgroup variation, such as R.
	///The two charts share the same x-axis.</summary>
	public class SPCBatchVariableControlChart : SPCChartBase
	{
		/// <summary>
		/// Sets the layout shared by every chart type: both plots shown, graph area spanning 0.2 to
		/// 0.9 of the width. SetChartTypeSpecificValues runs after this and may narrow or hide
		/// parts of it.
		/// </summary>
		void InitDefaults()
		{
			EnableTotalSamplesValues = false;
			PrimaryChart.DisplayChart = true;
			SecondaryChart.DisplayChart = true;
			GraphStartPosX = 0.2;
			GraphStopPosX = 0.9;
		    // The default type is 2, so the parameterless constructor configures the chart for
		    // type 2.
		    SPCChartType = 2;
		    XScaleMode = 0;
		    _ = PrimaryChart;
		    _ = SecondaryChart;
		}
		
		/// <summary>
		/// Maps each chart type to its plot sources: the primary plot reads calculated value index
		/// 0 and the secondary plot index 1. Types not listed keep whatever InitDefaults set.
		/// </summary>
		void SetChartTypeSpecificValues(int charttype)
		{
			switch(charttype)
			{
				default:
					break;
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
				case 3:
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
				case 6:
					PrimaryChart.ChartValueSource = 1;
					PrimaryChart.ChartValueIndex = 0;
					SecondaryChart.ChartValueSource = 1;
					SecondaryChart.ChartValueIndex = 1;
					break;
				// Types 10 and 11 show only the primary plot, so the graph starts further left at
				// 0.12 to use the freed width.
				case 10:
					PrimaryChart.DisplayChart = true;
					SecondaryChart.DisplayChart = false;
					GraphStartPosX = 0.12;
					GraphStopPosX = 0.9;
					PrimaryChart.ChartValueSource = 1;
					PrimaryChart.ChartValueIndex = 0;
					break;
				case 11:
					PrimaryChart.DisplayChart = true;
					SecondaryChart.DisplayChart = false;
					GraphStartPosX = 0.12;
					GraphStopPosX = 0.9;
					PrimaryChart.ChartValueSource = 1;
					PrimaryChart.ChartValueIndex = 0;
					break;
				case 13:
					PrimaryChart.DisplayChart = true;
					SecondaryChart.DisplayChart = true;
					GraphStartPosX = 0.12;
					GraphStopPosX = 0.9;
					PrimaryChart.ChartValueSource = 1;
					PrimaryChart.ChartValueIndex = 0;
					SecondaryChart.ChartValueSource = 1;
					SecondaryChart.ChartValueIndex = 1;
					break;
				case 14:
					PrimaryChart.DisplayChart = true;
					SecondaryChart.DisplayChart = true;
					GraphStartPosX = 0.12;
					GraphStopPosX = 0.9;
					PrimaryChart.ChartValueSource = 1;
					PrimaryChart.ChartValueIndex = 0;
					SecondaryChart.ChartValueSource = 1;
					SecondaryChart.ChartValueIndex = 1;
					break;
				// Type 12 turns on the second primary data series and hides the secondary plot.
				// Its secondary source index is 2 rather than 1.
				case 12:
					PrimaryChart.DisplayChart = true;
					PrimaryChart.enableProcessVariableData2 = true;
					SecondaryChart.DisplayChart = false;
					GraphStartPosX = 0.12;
					GraphStopPosX = 0.9;
					PrimaryChart.ChartValueSource = 1;
					PrimaryChart.ChartValueIndex = 0;
					SecondaryChart.ChartValueSource = 1;
					SecondaryChart.ChartValueIndex = 2;
					break;				
			}
		}
				
        /// <summary>
        /// Constructor for the SPCBatchVariableControlChart.
        /// </summary>
		public SPCBatchVariableControlChart()
		{
		    // In the designer the constructor returns before any chart setup, so the instance
		    // stays unconfigured.
		    if (IsDesignMode)
		        return;
			InitDefaults();
			SetChartTypeSpecificValues(SPCChartType);
			InitChart();
		}
		
		///<summary>Constructor for the SPCBatchVariableControlChart.
		/// <p> /// 
		/// <b>See Also:</b><br>
		///     /// Constants:
		///     /// <ul>
		///     /// <li>SPCChartImpl>ChartTypeVariablesXBarR
		///     /// <li>SPCChartImpl>ChartTypeVariablesMedianR
		///     /// <li>SPCChartImpl>ChartTypeVariablesIndividualX
		///     /// <li>SPCChartImpl>ChartTypeVariablesMovingAverageMovingRange
		///     /// <li>SPCChartImpl>ChartTypeVariablesEwmaMovingRange
		///     /// </ul>
		///     /// <p>
		//////</summary>
		///<param name="charttype">The Shewhart XBarR Chart charttype to construct.</param>
		public SPCBatchVariableControlChart(int charttype)
		{
			InitDefaults();
			// SPCChartType must be assigned before the type-specific values are set, because that
			// step reads it.
			SPCChartType = charttype;
			SetChartTypeSpecificValues(SPCChartType);
			InitChart();
		}
        ///<summary>InitDefaults the Shewhart XBarR Chart to 1 sample per subgroup.
		/// <p> /// 
		/// <b>See Also:</b><br>
		///     /// doInitSPCChart,
		///     /// Constants:
		///     /// <ul>
		///     /// <li>SPCChartImpl>ChartTypeVariablesXBarR
		///     /// <li>SPCChartImpl>ChartTypeVariablesMedianR
		///     /// <li>SPCChartImpl>ChartTypeVariablesIndividualX
		///     /// <li>SPCChartImpl>ChartTypeVariablesMovingAverageMovingRange
		///     /// <li>SPCChartImpl>ChartTypeVariablesEwmaMovingRange
		///     /// </ul>
		///     /// <p>
		//////</summary>
		///<param name="charttype">The Shewhart XBarR Chart charttype to use.</param>
		public void InitSPCBatchVariableControlChart(int charttype)
		{
			SPCChartType = charttype;
			SetChartTypeSpecificValues(SPCChartType);
		    InitChart();
		}
		
		/// <summary>InitDefaults the Shewhart XBarR Chart.
        /// <p>
        /// <b>See Also:</b><br>
        /// ///     doInitSPCChart,///     
        /// <p> /// Constants:
        /// <ul>
        /// <li>ChartTypeVariablesXBarR
        /// <li>ChartTypeVariablesMedianR
        /// <li>ChartTypeVariablesIndividualX
        /// <li>ChartTypeVariablesMovingAverageMovingRange
        /// <li>ChartTypeVariablesEwmaMovingRange
        /// </ul>
        /// <p>
        /// </summary>
        /// <param name="charttype">The Shewhart XBarR Chart charttype to use.</param>
        /// <param name="numsamplespersubgroup">The number of samples per subgroup.</param>
        /// <param name="numdatapointsinview">The number of data points in view.</param>
		public void InitSPCBatchVariableControlChart(int charttype, int numsamplespersubgroup, int numdatapointsinview)
		{
			SPCChartType = charttype;
			SetChartTypeSpecificValues(SPCChartType);
			// Type 5 always uses one sample per subgroup; any value passed in is overridden.
			if(charttype == 5)
				numsamplespersubgroup = 1;
			InitSPCChartBase((int)SPCChartType,
				numsamplespersubgroup,
				numsamplespersubgroup,
				numdatapointsinview,
				1.0);	
			// Type 12 goes through the CUSUM setup with mean 0.0, k 0.5 and h 5.0. That setup
			// calls InitSPCChartBase and InitChart itself, so the else branch must not run for it.
			if(charttype == 12)
			{
				InitSPCBatchCusumControlChart(SPCChartType,
					               numsamplespersubgroup,
					               numdatapointsinview,
					               0.0,
					               .5,
					               5.0);		   
			}
			else
			{
				InitSPCChartBase((int)SPCChartType,
					numsamplespersubgroup,
					numsamplespersubgroup,
					numdatapointsinview,
					1.0);
				InitChart();			
			}	
		}
		
        /// <summary>
        /// Inits the batch SPC cusum control chart.
        /// </summary>
        /// <param name="charttype">Charttype.</param>
        /// <param name="numsamplespersubgroup">Numsamplespersubgroup.</param>
        /// <param name="numdatapointsinview">Numdatapointsinview.</param>
        /// <param name="mean">Mean.</param>
        /// <param name="kvalue">Kvalue.</param>
        /// <param name="hvalue">Hvalue.</param>
		public void InitSPCBatchCusumControlChart(int charttype,
			int numsamplespersubgroup, 
			int numdatapointsinview,
			double mean, 
			double kvalue, 
			double hvalue)
		{
			SPCChartType = charttype;
			SetChartTypeSpecificValues(SPCChartType);
			InitSPCChartBase((int)SPCChartType,
				numsamplespersubgroup,
				numsamplespersubgroup,
				numdatapointsinview,
				1.0);	
			// SPCChartData chartdata is set in InitSPCChartBase
			for(int i = 0; i < chartData.NumCalculatedValues; i++)
			{
				SPCCalculatedValueRecord cvalue = chartData.GetCalculatedValueRecord(i);
				cvalue.processMean = mean;
				cvalue.cusumKValue = kvalue;
			}

			chartData.processMean = mean; // set process mean to given value
			chartData.cusumKValue = kvalue;
			chartData.cusumHValue = hvalue;
			// The limits are symmetric around zero at plus and minus h. For example, h = 5.0 puts
			// them at 5.0 and -5.0, and slot 3 holds the process mean.
			ChartData.SetControlLimitValue(2, hvalue);
			ChartData.SetControlLimitValue(1, -hvalue);
			ChartData.SetControlLimitValue(3, mean);

			PrimaryChart.processVariableData.SPCPlotObj.PlotType = 3;
			PrimaryChart.processVariableData2.SPCPlotObj.PlotType = 3;
			
			// The control limit items are enabled only after InitChart, so InitChart cannot
			// overwrite these settings.
			InitChart();
						
			// The primary plot shows the two h limits but hides item 0, while the secondary plot
			// shows only item 0.
			PrimaryChart.EnableControlLimitItem(0, false);
			PrimaryChart.EnableControlLimitItem(1, true);
			PrimaryChart.EnableControlLimitItem(2, true);
				
			SecondaryChart.EnableControlLimitItem(0, true);
			SecondaryChart.EnableControlLimitItem(1, false);
			SecondaryChart.EnableControlLimitItem(2, false);
				
			((com.ixnerel.chart2dwpf.ChartText)PrimaryChart.YAxisTitle).TextString = "C-   C+";
		}

        /// <summary>
        /// Constructor for the SPCBatchVariableControlChart.
        /// </summary>
        /// <param name="charttype">The chart type to construct.</param>
        /// <param name="numsamplespersubgroup">The number of samples per subgroup.</param>
        /// <param name="numdatapointsinview">The number of data points in view.</param>
		public SPCBatchVariableControlChart(int charttype, int numsamplespersubgroup, int numdatapointsinview)
		{
			// InitDefaults runs before the type-specific setup so that the setup can override the
			// layout defaults.
			InitDefaults();
			InitSPCBatchVariableControlChart(charttype, numsamplespersubgroup, numdatapointsinview);
		}
	}
}
