using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Ink;

using com.ixnerel.chart2dwpf;
namespace com.ixnerel.spcchartwpf
{
    /**********************SPCBatchAttributeControlChart*****************************************/
    /**
	<summary>
	@~English SPCBatchAttributeControlChart class implements a batch attribute control chart.
	</summary>
		*/
    public class SPCBatchAttributeControlChart : SPCChartBase
    {
        /// <summary>
        /// Batch attribute chart types. The p, u, c and np charts are the SPCChartType numbers that
        /// SPCControlChartData calculates; it treats the other types as p charts.
        /// </summary>
        public const int SPC_BATCH_P_CHART = (int)com.ixnerel.spcchartwpf.SPCChartType.P;
        public const int SPC_BATCH_u_CHART = (int)com.ixnerel.spcchartwpf.SPCChartType.U;
        public const int SPC_BATCH_C_CHART = (int)com.ixnerel.spcchartwpf.SPCChartType.C;
        public const int SPC_BATCH_nP_CHART = (int)com.ixnerel.spcchartwpf.SPCChartType.NP;
        public const int SPC_BATCH_lu_CHART = 41;
        public const int SPC_BATCH_uc_CHART = 42;
        public const int SPC_BATCH_uobar_CHART = 43;
        public const int SPC_BATCH_probit_CHART = 44;
        public const int SPC_BATCH_weibull_CHART = 45;
        public const int SPC_BATCH_gumbell_CHART = 46;

        /// <summary>
        /// Sets the primary-only layout, plot-area margins and P chart default shared by every
        /// constructor.
        /// </summary>
        private void InitDefaults()
        {
            // PrimaryChart is dereferenced here, so the null check further down can never be what
            // protects these lines.
            PrimaryChart.DisplayChart = true;
            SecondaryChart.DisplayChart = false;
            GraphStartPosX = .12;
            GraphStopPosX = .90;
            SPCChartType = SPC_BATCH_P_CHART;// default to P chart 
            // Indexing the X axis by sample number applies only when a primary chart exists.
            if (PrimaryChart != null)
                xScaleMode = SPCConstants.X_BY_INDEX;
        }
        /// <summary>
        /// Default data supply routines for the batch attribute chart types
        /// </summary>
        /// <param name="charttype"></param>
        private void SetChartTypeSpecificValues(int charttype)
        {
            // Every batch type except weibull and gumbell plots ATTRIBUTE_PBAR from the attribute
            // values; an unknown type falls through and leaves the source and index as they were.
            switch (charttype)
            {
                case SPC_BATCH_P_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_u_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_C_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_nP_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_lu_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_uc_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_uobar_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_probit_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    PrimaryChart.ChartValueIndex = SPCConstants.ATTRIBUTE_PBAR;
                    break;
                case SPC_BATCH_weibull_CHART:
                    PrimaryChart.ChartValueSource = SPCConstants.CHART_VALUE_ATTRIBUTE;
                    // Weibull reads attribute index 1 instead of the PBAR index used by the other
                    // types.
                    PrimaryChart.ChartValueIndex = 1;
                    break;
                // Gumbell leaves the value source and index at whatever they were before this
                // call.
                case SPC_BATCH_gumbell_CHART:
                    break;
            }
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public SPCBatchAttributeControlChart()
        {
            InitDefaults();
            // InitChart is not called here, so a chart built with this constructor needs one of
            // the InitSPCBatchAttributeControlChart overloads before use.
            SetChartTypeSpecificValues(SPCChartType);
        }
        /// <summary>
        /// Constructor for specific chart type
        /// </summary>
        public SPCBatchAttributeControlChart(int charttype)
        {
            InitDefaults();
            // The type must be stored before the type-specific values are set, because both that
            // switch and InitChart read SPCChartType.
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
        /// <summary>
        /// Initializer for when class is instantiated by the default SPCBatchAttributeControlChart() constructor
        /// </summary>
        /// <param name="charttype"></param>
        public void InitSPCBatchAttributeControlChart(int charttype)
        {
            SPCChartType = charttype;
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
        /// <summary>
        /// Initializer for when class is instantiated by the default SPCBatchAttributeControlChart() constructor, and control chart parameters are known.
        /// </summary>
        /// <param name="charttype"></param>
        /// <param name="numcategories"></param>
        /// <param name="numsamplespersubgroup"></param>
        /// <param name="numdatapointsinview"></param>
        public void InitSPCBatchAttributeControlChart(int charttype, int numcategories, int numsamplespersubgroup, int numdatapointsinview)
        {
            SPCChartType = charttype;
            // The base is sized for the categories, samples and view width before the per-type
            // value source is set, so the base setup cannot overwrite it.
            InitSPCChartBase(SPCChartType, numcategories, numsamplespersubgroup, numdatapointsinview, 1);
            SetChartTypeSpecificValues(SPCChartType);
            InitChart();
        }
        /// <summary>
        /// Constructor SPCBatchAttributeControlChart
        /// </summary>
        /// <param name="charttype"></param>
        /// <param name="numcategories"></param>
        /// <param name="numsamplespersubgroup"></param>
        /// <param name="numdatapointsinview"></param>
        public SPCBatchAttributeControlChart(int charttype, int numcategories, int numsamplespersubgroup, int numdatapointsinview)
        {
            // The shared defaults are applied first; the requested chart type then replaces the
            // P chart default.
            InitDefaults();
            InitSPCBatchAttributeControlChart(charttype, numcategories, numsamplespersubgroup, numdatapointsinview);
        }
    }
}
