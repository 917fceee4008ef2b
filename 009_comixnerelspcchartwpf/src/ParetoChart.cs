/*
 * Builds a Pareto chart view in which category frequencies are drawn as bars, largest first, and
 * their running cumulative fraction is drawn as a line with markers on top. Data enters through
 * InitParetoChart or AddCategoryItem into the unsorted categoryValues and categoryStrings arrays.
 * BuildChart calls InitParetoChartsDatasets only while datasetInitFlag is false; that step sorts
 * copies of the arrays and fills frequencyDataset and cumulativeFreqDataset. BuildChart then
 * rescales coordinateSystem1 for the bars and coordinateSystem2 for the cumulative line so they
 * share one x range, and adds the axes, labels, titles and plots to the view. InitDefaults must
 * run before BuildChart, because it creates the axis, label, title and plot objects bound to the
 * two coordinate systems.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf 
{
	/// <summary>
	/// Keeps every part of the chart as a field, so callers can restyle it through the properties
	/// below before calling BuildChart.
	/// </summary>
	public class ParetoChart :  ChartView
	{
		// physical coordinate systems for charting area
		internal SimpleLineMarkerPlot lineMarkerPlot = null;

		// Data Series
		internal StringArray categoryStrings = new StringArray();
		/// <summary>
		/// Parallel to categoryStrings: the value and the label at one index belong to the same
		/// category, in insertion order, unsorted.
		/// </summary>
		internal DoubleArray categoryValues = new DoubleArray();

		/// <summary>
		/// Handed to the bar plot when InitDefaults creates it, as lineAttrib and symbolAttrib are
		/// handed to the line-marker plot.
		/// </summary>
		internal ChartAttribute barAttrib =
			new ChartAttribute(Colors.Black,	// Border Color
									1.0,						// Line Thickness
									DashStyles.Solid,	// Solid Line 
									Colors.LightBlue);  // Fill Color			

		internal ChartAttribute lineAttrib =
			new ChartAttribute(Colors.LightGreen,	// Border Color
									3.0,										// Line Thickness
									DashStyles.Solid);			// Solid Line 

		internal ChartAttribute symbolAttrib =
			new ChartAttribute(Colors.Red,     // Border Color
									3.0,															// Line Thickness
									DashStyles.Solid,								// Solid Line 
									Colors.Red);										// Fill Color			

		/// <summary>
		/// Filled by InitParetoChartsDatasets with the frequencies in descending order; the bar
		/// plot draws from it.
		/// </summary>
		internal SimpleDataset frequencyDataset = new SimpleDataset();
		/// <summary>
		/// Bars and the left axis use coordinateSystem1; the cumulative line and the right axis use
		/// coordinateSystem2, whose y range is fixed by scale2StartY and scale2StopY.
		/// </summary>
		internal CartesianCoordinates coordinateSystem1 = new CartesianCoordinates();
		/// <summary>
		/// These initial objects have no coordinate system; InitDefaults replaces each of them with
		/// one bound to coordinateSystem1 or coordinateSystem2.
		/// </summary>
		internal Background graphBackground = new Background(null, 0, Colors.White);
		internal Background plotBackground = new Background(null, 1, Colors.White);
		internal LinearAxis xAxis = new LinearAxis(null, 0);
		internal LinearAxis yAxis1 = new LinearAxis(null, 1);
		internal StringAxisLabels xAxisLab = new StringAxisLabels();

		internal NumericAxisLabels yAxisLab1 = new NumericAxisLabels();
		internal AxisTitle yAxisTitle1 = new AxisTitle();
		internal AxisTitle xAxisTitle = new AxisTitle();
		internal ChartGrid yGrid = new ChartGrid();
		internal SimpleBarPlot barPlot = new SimpleBarPlot();
		internal NumericLabel barDataValue = new NumericLabel();
		internal ChartTitle mainTitle = new ChartTitle();
		internal ChartTitle subHead = new ChartTitle();
		internal ChartTitle footer = new ChartTitle();
		internal DataToolTip datatooltip = new DataToolTip(null);
		internal SimpleDataset cumulativeFreqDataset = new SimpleDataset();
		internal CartesianCoordinates coordinateSystem2 = new CartesianCoordinates();
		internal LinearAxis yAxis2 = new LinearAxis(null, 1);
		internal AxisTitle yAxisTitle2 = new AxisTitle();
		internal NumericAxisLabels yAxisLab2 = new NumericAxisLabels();
		internal NumericLabel lineMarkerPlotDataValue = new NumericLabel();
		/// <summary>
		/// Spacing between bar x positions and the width passed to the bar plot in InitDefaults;
		/// InitParetoChartsDatasets sets it back to 1.0 before computing positions.
		/// </summary>
		internal double barWidth = 1;
		/// <summary>
		/// BuildChart gives a clone of this rectangle to both coordinate systems, so the bar layer
		/// and the line layer cover the same area.
		/// </summary>
		internal Rectangle2D graphBorder = new Rectangle2D(0.15, 0.15, 0.7, 0.7);

		/// <summary>
		/// Descending copies made by InitParetoChartsDatasets; the x axis labels are taken from
		/// sortedCategoryStrings so each label sits under its own bar.
		/// </summary>
		internal DoubleArray sortedCategoryValues = new DoubleArray();
		internal StringArray sortedCategoryStrings = new StringArray();

		/// <summary>
		/// Fixed y range for the cumulative fraction, applied after autoscaling; the default 0 to
		/// 1.1 leaves room above the final value of 1.0.
		/// </summary>
		internal double scale2StartY;
		internal double scale2StopY = 1.1;
		/// <summary>
		/// False means the datasets must be rebuilt from the category arrays on the next
		/// BuildChart.
		/// </summary>
		internal bool datasetInitFlag;
		/// <summary>
		/// When true, BuildChart clears the view's object list before adding this chart's objects.
		/// </summary>
		internal bool resetOnDraw = true;
// Strings in resource file

internal static String defaultChartFontString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.chartFont);
/// <summary>
/// Read once per instance; InitDefaults uses these strings as the axis titles and the main title.
/// </summary>
internal String xAxisTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.paretoChartXAxisTitle);
internal String yAxisTitleString1 = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.paretoChartYAxis1Title);
internal String yAxisTitleString2 = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.paretoChartYAxis2Title);
internal String mainTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.paretoChartMainTitle);

		/// <summary>
		/// Static, so they are shared by all instances; a new font set through a property reaches
		/// only charts whose InitDefaults runs after the change.
		/// </summary>
		internal static ChartFont defaultAxisLabelsFont =
			new ChartFont(defaultChartFontString, 10, FontStyles.Normal, FontWeights.Bold);

		internal static ChartFont defaultFooterFont =
			new ChartFont(defaultChartFontString, 10, FontStyles.Normal, FontWeights.Bold);

		internal static ChartFont defaultSubHeadFont =
			new ChartFont(defaultChartFontString, 10, FontStyles.Normal, FontWeights.Bold);

		internal static ChartFont defaultMainTitleFont =
			new ChartFont(defaultChartFontString, 14, FontStyles.Normal, FontWeights.Bold);

		internal static ChartFont defaultToolTipFont =
			new ChartFont(defaultChartFontString, 10, FontStyles.Normal);

		/// <summary>
		/// Creates an empty chart; categories are added with AddCategoryItem before BuildChart.
		/// </summary>
		public ParetoChart() : base()
		{
			InitDefaults();
		}

		/// <summary>
		/// Values and labels are paired by index; see InitParetoChart for shorter label arrays.
		/// </summary>
		public ParetoChart(double[] categoryitems, string[] stringitems) : base()
		{
			InitParetoChart(categoryitems, stringitems);
		}

		private void InitDefaults()
		{
			// setup default constructor components of Pareto chart object.

			// specify chart areas
			graphBackground = new Background(coordinateSystem1, // const GraphObj &gr,
				 0, Colors.White);

			plotBackground = new Background(coordinateSystem1, // const GraphObj &gr,
				 1, Colors.White);

			xAxis = new LinearAxis(coordinateSystem1,
				 // const GraphObj &gr,
				 0);
			// An origin of 0.5 and a spacing of 1 put a tick at 0.5, 1.5, 2.5 and so on, which are
			// the bar centres that InitParetoChartsDatasets computes.
			xAxis.AxisTickOrigin = 0.5;
			xAxis.AxisTickSpace = 1;
			xAxis.AxisMinorTicksPerMajor = 1;

			yAxis1 = new LinearAxis(coordinateSystem1,
				 // const GraphObj &gr,
				 1);

			// The right-hand axis belongs to coordinateSystem2, so its labels read in
			// cumulative-fraction units.
			yAxis2 = new LinearAxis(coordinateSystem2,
				 // const GraphObj &gr,
				 1);
			// At this point coordinateSystem1 has not been scaled to any data, so BuildChart sets
			// the intercept and tick direction again after rescaling.
			yAxis2.SetAxisIntercept((coordinateSystem1).ScaleMaxX);
			yAxis2.SetAxisTickDir(2);
			xAxisLab = new StringAxisLabels(xAxis);

			xAxisLab.SetColor(Colors.Black);

			yAxisLab1 = new NumericAxisLabels(yAxis1);
			yAxisLab1.SetAxisLabelsDecimalPos(0);

			yAxisLab2 = new NumericAxisLabels(yAxis2);
			yAxisLab2.SetColor(Colors.Black);
			yAxisLab2.SetAxisLabelsDecimalPos(0);
			yAxisLab2.SetAxisLabelsFormat(5);
			yAxisLab2.AxisLabelsDir = 2;

			// axis titles

			xAxisTitle = new AxisTitle(xAxis,
				 // const GraphObj &gr,
				 defaultAxisLabelsFont,	// const ChartFont &fontin,
				 xAxisTitleString);

			yAxisTitle1 = new AxisTitle(yAxis1,
				 // const GraphObj &gr,
				 defaultAxisLabelsFont,	// const ChartFont &fontin,
				 yAxisTitleString1);

			yAxisTitle2 = new AxisTitle(yAxis2,
				 // const GraphObj &gr,
				 defaultAxisLabelsFont,	// const ChartFont &fontin,
				 yAxisTitleString2);

			yAxisTitle2.YJust = 0;
			yGrid = new ChartGrid(xAxis,
				 // const GraphObj &grx,
				 yAxis1,							// const GraphObj &gry,
				 1,
				 0);

			lineMarkerPlot = new SimpleLineMarkerPlot(coordinateSystem2,
				 // const GraphObj &gr,
				 cumulativeFreqDataset,
				 // const SimpleDataset &ds,
				 11,		// type of plot - line, symbol
				 lineAttrib, symbolAttrib, 0, 0);

			// The cast requires the plot's label template to be a NumericLabel. The template is
			// adjusted and then written back with SetPlotLabelTemplate so that the plot uses the
			// changed settings.
			lineMarkerPlotDataValue = (NumericLabel) (lineMarkerPlot.GetPlotLabelTemplate());
			lineMarkerPlotDataValue.SetTextFont(defaultAxisLabelsFont);
			lineMarkerPlotDataValue.SetNumericFormat(5);

			lineMarkerPlotDataValue.SetColor(Colors.Black);
			lineMarkerPlot.SetBarDatapointLabelPosition(5);
			lineMarkerPlot.SetPlotLabelTemplate(lineMarkerPlotDataValue);

			barPlot = new SimpleBarPlot(coordinateSystem1,
				 // const GraphObj &gr,
				 frequencyDataset,
				 // const SimpleDataset &ds,
				 barWidth,			// double dbarwidth,
				 // adjusts width of bar as a percentage of the maximum horizontal plot spacing
				 // maximum value
				 0 /*baseleveldata*/, barAttrib,
				 // datapoint value that most bar charts are built from
				 1);
			barPlot.BarJust = 1;
			// Same pattern as for the line plot: take the template, change font, format and
			// colour, then set it again before turning on the value labels.
			barDataValue = (NumericLabel) (barPlot.GetPlotLabelTemplate());
			barDataValue.SetTextFont(defaultAxisLabelsFont);
			barDataValue.SetNumericFormat(1);
			barDataValue.SetColor(Colors.Black);
			barPlot.SetBarDatapointLabelPosition(5);
			barPlot.SetPlotLabelTemplate(barDataValue);
			barPlot.SetShowDatapointValue(true);

			// chart titles.
			mainTitle = new ChartTitle(coordinateSystem1,
				 // GraphObj &gr,
				 defaultMainTitleFont,	// const ChartFont &fontin,
				 mainTitleString, 0, 0);

			subHead = new ChartTitle(coordinateSystem1,
				 // GraphObj &gr,
				 defaultSubHeadFont,	// const ChartFont &fontin,
				 "", 0, 0);

			footer = new ChartTitle(coordinateSystem1,
				 // GraphObj &gr,
				 defaultFooterFont,	// const ChartFont &fontin,
				 "", 2, 0);

			/*Setup Default DataToolTip */
			datatooltip.XValueTemplate.TextFont = defaultToolTipFont;
			datatooltip.YValueTemplate.TextFont = defaultToolTipFont;
			datatooltip.TextTemplate.TextFont = defaultToolTipFont;
			// Binds the tooltip to this view; BuildChart later installs it as the view's mouse
			// listener.
			datatooltip.SetChartObjComponent(this);

			// Turn on  number of decimals in YValue display to be two
			// more than the vertical axis decimal position;
			int decimalpos = yAxisLab1.AxisLabelsDecimalPos + 2;
			NumericLabel yvaluelabel = (NumericLabel) datatooltip.YValueTemplate;
			yvaluelabel.DecimalPos = decimalpos;

			datatooltip.GetToolTipSymbol().SetSymbolNumber(0);
			datatooltip.SetEnable(true);
		}

		/// <summary>
		/// Replaces each part with a clone from the source. The category arrays and settings are
		/// copied too. The sorted arrays are not copied and datasetInitFlag is cleared, so this chart
		/// rebuilds its datasets on its next BuildChart. A null source leaves the chart unchanged.
		/// </summary>
		public void Copy(ParetoChart source)
		{
			if (source != null)
			{
				// copy parent chart here
				base.Copy(source);

				// Base parts are copied first, then each field is replaced by a clone of the
				// source's field.
				categoryStrings = (StringArray)source.categoryStrings.Clone();
				categoryValues = (DoubleArray)source.categoryValues.Clone();
				frequencyDataset = (SimpleDataset)source.frequencyDataset.Clone();
				coordinateSystem1 = (CartesianCoordinates)source.coordinateSystem1.Clone();
				graphBackground = (Background)source.graphBackground.Clone();
				plotBackground = (Background)source.plotBackground.Clone();
				xAxis = (LinearAxis)source.xAxis.Clone();
				yAxis1 = (LinearAxis)source.yAxis1.Clone();
				xAxisLab = (StringAxisLabels)source.xAxisLab.Clone();
				yAxisLab1 = (NumericAxisLabels)source.yAxisLab1.Clone();
				yAxisTitle1 = (AxisTitle)source.yAxisTitle1.Clone();
				xAxisTitle = (AxisTitle)source.xAxisTitle.Clone();
				yGrid = (ChartGrid)source.yGrid.Clone();
				barPlot = (SimpleBarPlot)source.barPlot.Clone();
				barDataValue = (NumericLabel)source.barDataValue.Clone();
				mainTitle = (ChartTitle)source.mainTitle.Clone();
				subHead = (ChartTitle)source.subHead.Clone();
				footer = (ChartTitle)source.footer.Clone();
				datatooltip = (DataToolTip)source.datatooltip.Clone();
				cumulativeFreqDataset = (SimpleDataset)source.cumulativeFreqDataset.Clone();
				coordinateSystem2 = (CartesianCoordinates)source.coordinateSystem2.Clone();
				yAxis2 = (LinearAxis)source.yAxis2.Clone();
				yAxisTitle2 = (AxisTitle)source.yAxisTitle2.Clone();
				yAxisLab2 = (NumericAxisLabels)source.yAxisLab2.Clone();
				lineMarkerPlot = (SimpleLineMarkerPlot)source.lineMarkerPlot.Clone();
				lineMarkerPlotDataValue = (NumericLabel)source.lineMarkerPlotDataValue.Clone();
				barWidth = source.barWidth;
				graphBorder = (Rectangle2D)source.graphBorder.Clone();
				scale2StartY = source.scale2StartY;
				scale2StopY = source.scale2StopY;
				resetOnDraw = source.resetOnDraw;
				datasetInitFlag = false;
			}
		}

		/// <summary>
		/// Replaces all category data with the given arrays. It then calls InitDefaults, which
		/// recreates the axes, labels, titles and plots, so any earlier styling of those objects is
		/// lost.
		/// </summary>
		public void InitParetoChart(double[] categoryitems, string[] stringitems)
		{
			int i;
			string projectstr = "";

			// Clears first so that calling this again replaces the data rather than appending to
			// it.
			categoryValues.Clear();
			categoryStrings.Clear();
			// The next BuildChart builds the datasets from the new items.
			datasetInitFlag = false;

			for (i = 0; i < categoryitems.Length; i++)
			{
				projectstr = "";
				// Extra labels are ignored and missing ones become empty strings; for example,
				// values {5, 3, 2} with labels {"A"} give the labels "A", "", "".
				if (i < stringitems.Length)
				{
					projectstr = stringitems[i];
				}
				AddCategoryItem(categoryitems[i], projectstr);
			}

			InitDefaults();
		}

		/// <summary>
		/// Pairs each value with its original index, so that after sorting the matching label can
		/// be moved to the same position.
		/// </summary>
		protected class CategoryItemSortClass
			: IComparable
		{
			public double xValue;
			public int index;

			public CategoryItemSortClass()
				: base()
			{
			}

			public CategoryItemSortClass(int i, double x)
			{
				xValue = x;
				index = i;
			}

			/// <summary>
			/// Orders by xValue ascending and returns 0 for equal values. Array.Sort is not stable,
			/// so categories with equal values may come out in either order. A NaN compares as
			/// equal to every value.
			/// </summary>
			public int CompareTo(Object o)
			{
				int retval = 0;
				CategoryItemSortClass cisc = (CategoryItemSortClass)o;
				if (cisc.xValue < xValue)
				{
					retval = 1;
				}
				else if (cisc.xValue > xValue)
				{
					retval = -1;
				}
				return retval;
			}
		}

		/// <summary>
		/// Sorts both arrays in place by value, keeping each label with its value. stringitems must
		/// be at least as long as categoryitems. Example: values {2, 7, 4} with labels
		/// {"a","b","c"} sort ascending as indices 0, 2, 1; descending reads that list from the
		/// end, giving {7, 4, 2} and {"b","c","a"}.
		/// </summary>
		public void SortCategoryItems(DoubleArray categoryitems, StringArray stringitems, bool ascending)
		{
			int i = 0;
			int k = 0;

			int size = categoryitems.Length;
			CategoryItemSortClass[] cisc = new CategoryItemSortClass[size];

			// regular doube array are passed by reference
			// so I should make a new local copy
			DoubleArray ditmp = (DoubleArray)categoryitems.Clone();
			StringArray sitmp = (StringArray)stringitems.Clone();

			for (i = 0; i < size; i++)
			{
				cisc[i] = new CategoryItemSortClass(i, ditmp[i]);
			}

			Array.Sort(cisc);

			for (i = 0; i < size; i++)
			{
				if (ascending == true)
				{
					k = cisc[i].index;
				}
				else
				{
					// Descending order reads the ascending result from its last element back to
					// the first.
					k = cisc[size - i - 1].index;
				}
				categoryitems[i] = ditmp[k];
				stringitems[i] = sitmp[k];
			}
		}

		/// <summary>
		/// Returns the zero-based index of the new category in both arrays. Duplicate labels and
		/// values are kept as separate categories.
		/// </summary>
		public int AddCategoryItem(double itemfreq, string itemstring)
		{
			int id;

			categoryValues.Add(itemfreq);
			categoryStrings.Add(itemstring);
			id = categoryValues.Length - 1;
			return id;
		}

		/// <summary>
		/// Builds the chart into this view itself.
		/// </summary>
		public void BuildChart()
		{
			BuildChart(this);
		}

		/// <summary>
		/// Builds both datasets from sorted copies, leaving categoryValues and categoryStrings in
		/// insertion order. Example: values {2, 7, 4} give sum 13; sorted {7, 4, 2}; x = 0.5, 1.5,
		/// 2.5; cumulative 7/13 ≈ 0.538, 11/13 ≈ 0.846, 13/13 = 1.0.
		/// </summary>
		public void InitParetoChartsDatasets()
		{
			sortedCategoryValues = (DoubleArray)categoryValues.Clone();
			sortedCategoryStrings = (StringArray)categoryStrings.Clone();

			// Sorting does not change the sum, so the last cumulative value is sum/sum, which is 1
			// apart from rounding. If every value is 0, each cumulative value is 0/0, which is NaN
			// in double arithmetic.
			double sum = SPCArrayStatistics.GetSum(sortedCategoryValues);

			// This builds arrays that are in descending order 
			// for the purpose of generating Pareto charts.
			SortCategoryItems(sortedCategoryValues, sortedCategoryStrings, false);

			int size = sortedCategoryValues.Length;
			double[] xvalues = new double[size];
			double[] yvalues = new double[size];
			double[] cumulativeFreqValues = new double[size];

			barWidth = 1.0;

			double sumfreq = 0;
			for (int i = 0; i < size; i++)
			{
				// x values are the bar centres 0.5, 1.5, … so that each bar fills one unit-wide
				// slot that starts at 0.
				xvalues[i] = 0.5 + i * barWidth;
				yvalues[i] = sortedCategoryValues[i];
				sumfreq += sortedCategoryValues[i];
				cumulativeFreqValues[i] = (sumfreq / sum);

			}
			frequencyDataset.InitDataset("Frequency", xvalues, yvalues);
			cumulativeFreqDataset.InitDataset("Cumulative Frequency", xvalues, cumulativeFreqValues);

			datasetInitFlag = true;
		}

		/// <summary>
		/// Scales both coordinate systems from the datasets and then adds the chart objects to
		/// chartVu, backgrounds first and the cumulative line last.
		/// </summary>
		public void BuildChart(ChartView chartVu)
		{
			// The datasets are built only once. Items added after the first build are not shown
			// unless datasetInitFlag is cleared before the next BuildChart, as InitParetoChart does.
			if (!(datasetInitFlag))
			{
				InitParetoChartsDatasets();
			}

			if (resetOnDraw)
			{
				// With resetOnDraw false, these objects are added to whatever the view's list
				// already holds.
				chartVu.ResetChartObjectList();
			}

			// Bars are scaled first. Their x and y starts are then pinned to 0, so the bars rise
			// from zero and the first slot begins at the left border.
			coordinateSystem1.AutoScale(frequencyDataset, 2, 2);

			coordinateSystem1.ScaleStartX = 0.0;

			// forces working coordinates to lock onto axis borders
			coordinateSystem2.ScaleStartX = 0.0;

			coordinateSystem1.ScaleStartY = 0;
			coordinateSystem2.ScaleStartY = 0;

			// Override default autoscale values
			// auto-calc the coordinate upper and lower limits based on the plotted data
			// and tick spacing.
			coordinateSystem2.AutoScale(cumulativeFreqDataset, 2, 2);

			// With n categories, x runs from 0 to n; for example, 3 categories give the slots 0–1,
			// 1–2 and 2–3 with centres 0.5, 1.5 and 2.5.
			coordinateSystem1.ScaleStopX = (double)frequencyDataset.NumberDatapoints;

			// forces working coordinates to lock onto axis borders
			coordinateSystem2.ScaleStopX = (double)frequencyDataset.NumberDatapoints;

			// adjust both scales to have same spacing.
			coordinateSystem1.AutoScale(0, 0);
			coordinateSystem2.AutoScale(0, 0);

			// forces working coordinates to lock onto axis borders
			coordinateSystem1.ScaleStartX = 0.0;
			coordinateSystem2.ScaleStartX = 0.0;

			// The line's y range is fixed here and overrides the autoscaled one.
			coordinateSystem2.ScaleStartY = scale2StartY;
			coordinateSystem2.ScaleStopY = scale2StopY;

			coordinateSystem1.GraphBorderFrame = (Rectangle2D)graphBorder.Clone();

			chartVu.AddChartObject(graphBackground);
			chartVu.AddChartObject(plotBackground);

			#region Axis

			// Tick origin, spacing and minor ticks are set again after CalcAutoAxis, so the ticks
			// stay at the bar centres.
			xAxis.CalcAutoAxis();
			xAxis.AxisTickOrigin = 0.5;
			xAxis.AxisTickSpace = 1;
			xAxis.AxisMinorTicksPerMajor = 1;
			chartVu.AddChartObject(xAxis);

			yAxis1.CalcAutoAxis();
			chartVu.AddChartObject(yAxis1);

			xAxisLab.SetAxisLabelsStrings(sortedCategoryStrings.GetElements(), sortedCategoryStrings.Length);

			chartVu.AddChartObject(xAxisLab);
			chartVu.AddChartObject(yAxisLab1);
			chartVu.AddChartObject(yAxisTitle1);
			chartVu.AddChartObject(xAxisTitle);
			#endregion

			chartVu.AddChartObject(yGrid);
			chartVu.AddChartObject(barPlot);

			// chart titles.
			chartVu.AddChartObject(mainTitle);
			chartVu.AddChartObject(subHead);
			chartVu.AddChartObject(footer);

			// The tooltip is installed as a mouse listener, not added as a chart object.
			chartVu.SetCurrentMouseListener(datatooltip);

			coordinateSystem2.GraphBorderFrame = (Rectangle2D)graphBorder.Clone();

			// The intercept uses coordinateSystem1's ScaleMaxX after the rescaling above, so it
			// follows the current number of categories.
			yAxis2.SetAxisIntercept((coordinateSystem1).ScaleMaxX);
			yAxis2.SetAxisTickDir(2);

			chartVu.AddChartObject(yAxis2);

			chartVu.AddChartObject(yAxisLab2);
			chartVu.AddChartObject(yAxisTitle2);
			chartVu.AddChartObject(lineMarkerPlot);
		}

		public override void Draw()
		{
			base.Draw();
		}

		#region PropertyDefintions
		/// <summary>
		/// Returns the live array, not a copy. Changes made through it appear only after the
		/// datasets are rebuilt, which happens once datasetInitFlag is false again.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StringArray CategoryStrings
		{
			get { return categoryStrings; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DoubleArray CategoryValues
		{
			get { return categoryValues; }
		}
		/// <summary>
		/// Ignores null and keeps the current font.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultAxisLabelsFont
		{
			get { return defaultAxisLabelsFont; }
			set { if (value != null) defaultAxisLabelsFont = value; }

		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartAttribute BarAttrib
		{
			get { return barAttrib; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartAttribute LineAttrib
		{
			get { return lineAttrib; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartAttribute SymbolAttrib
		{
			get { return symbolAttrib; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericLabel LineMarkerPlotDataValue
		{
			get { return lineMarkerPlotDataValue; }
		}
		/// <summary>
		/// A new value is used by InitDefaults for the bar plot, but InitParetoChartsDatasets
		/// resets the field to 1.0.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double BarWidth
		{
			get { return barWidth; }
			set { barWidth = value; }
		}
		/// <summary>
		/// Returns the stored rectangle itself; BuildChart clones it into both coordinate systems
		/// on each build.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle2D DefaultGraphBorder
		{
			get { return graphBorder; }
			set { graphBorder = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericLabel BarDataValue
		{
			get { return barDataValue; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultMainTitleFont
		{
			get { return defaultMainTitleFont; }
			set { if (value != null) defaultMainTitleFont = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultSubHeadFont
		{
			get { return defaultSubHeadFont; }
			set { if (value != null) defaultSubHeadFont = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultFooterFont
		{
			get { return defaultFooterFont; }
			set { if (value != null) defaultFooterFont = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultToolTipFont
		{
			get { return defaultToolTipFont; }
			set { defaultToolTipFont = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SimpleDataset FrequencyDataset
		{
			get { return frequencyDataset; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CartesianCoordinates CoordinateSystem1
		{
			get { return coordinateSystem1; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Background GraphBackground
		{
			get { return graphBackground; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Background PlotBackground
		{
			get { return plotBackground; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinearAxis XAxis
		{
			get { return xAxis; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinearAxis YAxis1
		{
			get { return yAxis1; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StringAxisLabels XAxisLab
		{
			get { return xAxisLab; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericAxisLabels YAxisLab1
		{
			get { return yAxisLab1; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxisTitle YAxisTitle1
		{
			get { return yAxisTitle1; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxisTitle XAxisTitle
		{
			get { return xAxisTitle; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartGrid YGrid
		{
			get { return yGrid; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SimpleBarPlot BarPlot
		{
			get { return barPlot; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartTitle MainTitle
		{
			get { return mainTitle; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartTitle Footer
		{
			get { return footer; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataToolTip Datatooltip
		{
			get { return datatooltip; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SimpleDataset CumulativeFreqDataset
		{
			get { return cumulativeFreqDataset; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CartesianCoordinates CoordinateSystem2
		{
			get { return coordinateSystem2; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinearAxis YAxis2
		{
			get { return yAxis2; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxisTitle YAxisTitle2
		{
			get { return yAxisTitle2; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericAxisLabels YAxisLab2
		{
			get { return yAxisLab2; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SimpleLineMarkerPlot LineMarkerPlot
		{
			get { return lineMarkerPlot; }
		}
		/// <summary>
		/// Applied on every BuildChart after autoscaling, together with Scale2StopY.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Scale2StartY
		{
			get { return scale2StartY; }
			set { scale2StartY = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Scale2StopY
		{
			get { return scale2StopY; }
			set { scale2StopY = value; }
		}
		/// <summary>
		/// Set this to false to build the chart into a view whose existing objects must stay.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ResetOnDraw
		{
			get { return resetOnDraw; }
			set { resetOnDraw = value; }
		}
		/// <summary>
		/// The static default fonts were created from the string as it was when the type was
		/// initialised; changing it later does not rebuild them.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static String DefaultChartFontString
		{
			get { return defaultChartFontString; }
			set { if (value != null) defaultChartFontString = value; }
		}
		#endregion


	} // end of class PARETOCHART
} // end of namespace
