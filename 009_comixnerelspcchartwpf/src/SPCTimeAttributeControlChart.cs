/*
 * Sets up a chart that shows only its primary chart, for one of a group of chart type codes. Every
 * constructor runs InitDefaults first. It then sets the chart type, applies
 * SetChartTypeSpecificValues for that type and calls InitChart last, so the value source and index
 * are in place before InitChart runs. The public InitSPCTimeAttributeControlChart methods repeat
 * this sequence without InitDefaults, so an existing instance keeps its layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace com.ixnerel.spcchartwpf
{
// A line chart of the controlled variable verus attribute time.
    public class SPCTimeAttributeControlChart : SPCChartBase
    {
        /// <summary>
        /// Fixes the layout: the primary chart is on, the secondary chart is off, and the graph
        /// spans 0.12 to 0.90 of the width. Chart type 21 is only a default, which constructors
        /// given a type overwrite.
        /// </summary>
        private void InitDefaults()
        {
            PrimaryChart.DisplayChart = true;

            SecondaryChart.DisplayChart = false;

            GraphStartPosX = 0.12;
            GraphStopPosX = 0.90;

            SPCChartType = 21;

            XScaleMode = 2;
        }
        /// <summary>
        /// Types 21 through 28 all read value source 1 at index 0, and type 30 reads value source 1
        /// at index 1; any other type leaves both values unchanged.
        /// </summary>
        private void SetChartTypeSpecificValues(int charttype)
        {
            switch (charttype)
            {
                case 21:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 22:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 23:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 25:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 24:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 26:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 28:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 27:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 0;
                    break;
                case 30:
                    PrimaryChart.ChartValueSource = 1;
                    PrimaryChart.ChartValueIndex = 1;
                    break;
            }
        }
        public SPCTimeAttributeControlChart() : base()
        {
            InitDefaults();
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
        public SPCTimeAttributeControlChart(int charttype)
        {
            InitDefaults();
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
    public void InitSPCTimeAttributeControlChart(int charttype)
        {
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
        /// <summary>
        /// The category count, samples per subgroup, points in view and time increment in minutes
        /// pass straight through to InitSPCTimeAttributeControlChart.
        /// </summary>
        public SPCTimeAttributeControlChart(int charttype, int numcategories, int numsamplespersubgroup, int numdatapointsinview, double timeincrementminutes)
        {
            InitDefaults();
            InitSPCTimeAttributeControlChart(charttype, numcategories, numsamplespersubgroup, numdatapointsinview, timeincrementminutes);
        }

        public void InitSPCTimeAttributeControlChart(int charttype, int numcategories, int numsamplespersubgroup, int numdatapointsinview, double timeincrementminutes)
        {
            SPCChartType = charttype;
            // InitSPCChartBase gets the type and sizes before the type-specific values are
            // applied, so those values are set after it has run.
            InitSPCChartBase(SPCChartType, numcategories, numsamplespersubgroup, numdatapointsinview, timeincrementminutes);
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
    }
}
