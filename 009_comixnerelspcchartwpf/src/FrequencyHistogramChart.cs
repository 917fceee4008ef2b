using System;
using System.Collections;
using System.ComponentModel;
using com.ixnerel.chart2dwpf;
using System.Windows.Media;
using System.Windows;

namespace com.ixnerel.spcchartwpf {
	public class FrequencyHistogramChart : ChartView {
		internal static string defaultChartFontString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.chartFont);
		internal static ChartFont defaultDataValueFont = new ChartFont(defaultChartFontString, 10.0, FontStyles.Normal, FontWeights.Bold);
		internal static ChartFont defaultAxisLabelsFont = new ChartFont(defaultChartFontString, 10.0, FontStyles.Normal, FontWeights.Bold);
		internal static ChartFont defaultMainTitleFont = new ChartFont(defaultChartFontString, 14.0, FontStyles.Normal, FontWeights.Bold);
		internal static ChartFont defaultSubHeadFont = new ChartFont(defaultChartFontString, 10.0, FontStyles.Normal, FontWeights.Bold);
		internal static ChartFont defaultFooterFont = new ChartFont(defaultChartFontString, 10.0, FontStyles.Normal, FontWeights.Bold);
		internal static ChartFont defaultToolTipFont = new ChartFont(defaultChartFontString, 10.0, FontStyles.Normal);

		internal DoubleArray frequencyLimits = new();

		internal DoubleArray frequencyValues = new();

		internal GroupDataset histogramDataset = new();

		internal CartesianCoordinates coordinateSystem = new();

		internal Background graphBackground = new(null, 0, Colors.White);

		internal Background plotBackground = new(null, 1, Colors.White);

		internal LinearAxis xAxis = new(null, 0);

		internal LinearAxis yAxis = new(null, 1);

		internal NumericAxisLabels xAxisLab = new();

		internal NumericAxisLabels yAxisLab = new();

		internal AxisTitle xAxisTitle = new();

		internal AxisTitle yAxisTitle = new();

		internal ChartGrid xGrid = new();

		internal ChartGrid yGrid = new();

		internal ChartAttribute barAttrib = new(Colors.Black, 0.0, DashStyles.Solid,
			Colors.LightBlue);

		internal HistogramPlot frequencyHistogramPlot = new();

		internal NumericLabel barDataValue = new();

		internal ChartTitle mainTitle = new();

		internal ChartTitle subHead = new();

		internal ChartTitle footer = new();

		internal DataToolTip datatooltip = new(null);

		internal Rectangle2D graphBorder = new(0.15, 0.15, 0.7, 0.7);

		internal int chartOrientation = 1;

		internal bool resetOnDraw = true;

		//Attributes for the frequency control line
		internal DoubleArray limitLineValues = new();

		internal ArrayList limitLineAttributes = new();

		internal ChartAttribute normalCurveAttribute = new(Colors.Green,
			2.0);

		internal bool autoNormalCurve = true;

		internal bool datasetInitFlag = false;

		internal double histogramArea;

		internal int limitValueDecs = 1;

		internal NumericLabel limitValueLabelTemplate;

		//Axis object labels

		internal string xAxisTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.frequencyHistogramXAxisTitle);
		internal string yAxisTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.frequencyHistogramYAxisTitle);
		internal string mainTitleString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.frequencyHistogramMainTitle);

		/// <summary>
		/// This is a deep copy: each component is cloned so the two charts share no mutable state.
		/// A null source leaves this chart unchanged.
		/// </summary>
		public void Copy(FrequencyHistogramChart source) {
			if (source == null) {
				return;
			}
			base.Copy(source);
			frequencyLimits = (DoubleArray) source.frequencyLimits.Clone();
			frequencyValues = (DoubleArray) source.frequencyValues.Clone();
			histogramDataset = (GroupDataset) source.histogramDataset.Clone();
			coordinateSystem = (CartesianCoordinates) source.coordinateSystem.Clone();
			graphBackground = (Background) source.graphBackground.Clone();
			plotBackground = (Background) source.plotBackground.Clone();
			xAxis = (LinearAxis) source.xAxis.Clone();
			yAxis = (LinearAxis) source.yAxis.Clone();
			xAxisLab = (NumericAxisLabels) source.xAxisLab.Clone();
			yAxisLab = (NumericAxisLabels) source.yAxisLab.Clone();
			xAxisTitle = (AxisTitle) source.xAxisTitle.Clone();
			yAxisTitle = (AxisTitle) source.yAxisTitle.Clone();
			xGrid = (ChartGrid) source.xGrid.Clone();
			yGrid = (ChartGrid) source.yGrid.Clone();
			frequencyHistogramPlot = (HistogramPlot) source.frequencyHistogramPlot.Clone();
			barDataValue = (NumericLabel) source.barDataValue.Clone();
			mainTitle = (ChartTitle) source.mainTitle.Clone();
			subHead = (ChartTitle) source.subHead.Clone();
			footer = (ChartTitle) source.footer.Clone();
			datatooltip = (DataToolTip) source.datatooltip.Clone();
			graphBorder = (Rectangle2D) source.graphBorder.Clone();
			chartOrientation = source.chartOrientation;
			limitLineAttributes = (ArrayList) source.limitLineAttributes.Clone();
			limitLineValues = (DoubleArray) source.limitLineValues.Clone();
			autoNormalCurve = source.autoNormalCurve;
			histogramArea = source.histogramArea;
			datasetInitFlag = source.datasetInitFlag;
			normalCurveAttribute = (ChartAttribute) source.normalCurveAttribute.Clone();
			limitValueDecs = source.limitValueDecs;
			// The label template can be null; in that case the target keeps its own template.
			if (source.limitValueLabelTemplate != null) {
				limitValueLabelTemplate = (NumericLabel) source.limitValueLabelTemplate.Clone();
			}
		}
		
		/// <summary>
		/// This rebuilds every rendering component on coordinateSystem, so it replaces any
		/// component settings made earlier.
		/// </summary>
		private void InitDefaults() {
			//Create a graph background object. Fill the background
			//of the graph area with the background color, WHITE
			graphBackground = new Background(coordinateSystem, 0, Colors.White);
			//Create a plot background object with the background color set to WHITE
			plotBackground = new Background(coordinateSystem, 1, Colors.White);
			//Create an X Axis object
			xAxis = new LinearAxis(coordinateSystem, 0);
			//Create the y axis object
			yAxis = new LinearAxis(coordinateSystem, 1);
			//Create the X Axis Labels object with the decimal position set to zero
			xAxisLab = new NumericAxisLabels(xAxis);
			xAxisLab.SetAxisLabelsDecimalPos(0);
			xAxisLab.SetTextFont(defaultAxisLabelsFont);
			//Create the Y Axis Labels object with the decimal position set to zero
			yAxisLab = new NumericAxisLabels(yAxis);
			yAxisLab.SetAxisLabelsDecimalPos(0);
			yAxisLab.SetTextFont(defaultAxisLabelsFont);
			//Create the X Axis Title
			xAxisTitle = new AxisTitle(xAxis, defaultAxisLabelsFont, xAxisTitleString);
			//Create the Y Axis Title
			yAxisTitle = new AxisTitle(yAxis, defaultAxisLabelsFont, yAxisTitleString);
			//Create the x Axis grid.
			xGrid = new ChartGrid(xAxis, yAxis, 0, 0);
			//Create the y Axis grid.
			yGrid = new ChartGrid(xAxis, yAxis, 1, 0);
			// Create the data histogram object.
			frequencyHistogramPlot = new HistogramPlot(coordinateSystem, histogramDataset, 0.0, barAttrib);
			// Specify where the bars start at.
			frequencyHistogramPlot.BarJust = 1;
			// Make the bar orientation Vertical - default setting.
			frequencyHistogramPlot.BarOrient = chartOrientation;
			//Datapoint value label template for the bars.
			barDataValue = (NumericLabel) frequencyHistogramPlot.GetPlotLabelTemplate();
			barDataValue.SetTextFont(DefaultDataValueFont);
			barDataValue.SetNumericFormat(1);
			barDataValue.SetColor(Colors.Black);
			//Position of the datapoint value label relative to the bar.
			frequencyHistogramPlot.SetBarDatapointLabelPosition(5);
			//Set the template for the datapoint value labels.
			frequencyHistogramPlot.SetPlotLabelTemplate(barDataValue);
			//Show the datapoint value labels - bar  values.
			frequencyHistogramPlot.SetShowDatapointValue(true);
			//Automatically change the aspect of the bars so they are all the same
			frequencyHistogramPlot.InitSegmentAttributes(frequencyHistogramPlot.ChartObjAttributes, histogramDataset.GetNumberDatapoints());
			// Create the main title object.
			mainTitle = new ChartTitle(coordinateSystem, defaultMainTitleFont, mainTitleString);
			// Create the sub heading object.
			subHead = new ChartTitle(coordinateSystem, defaultSubHeadFont, "");
			// Create the footer object.
			footer = new ChartTitle(coordinateSystem, defaultFooterFont, "");
			// Create a data tool tip
			datatooltip = new DataToolTip(this);
			datatooltip.XValueTemplate.TextFont = defaultToolTipFont;
			datatooltip.YValueTemplate.TextFont = defaultToolTipFont;
			datatooltip.TextTemplate.TextFont = defaultToolTipFont;
			datatooltip.SetDataToolTipFormat(3);
			datatooltip.GetToolTipSymbol().SetSymbolNumber(0);
			// The tooltip is created with this chart, and BuildChart later points it at the
			// ChartView being built.
			datatooltip.SetEnable(true);
		}

		public FrequencyHistogramChart() {
			// Init the default chart attributes.
			InitDefaults();
		}

		/// <summary>
		/// The limits and values are loaded and the dataset built before InitDefaults. The
		/// histogram plot made there then wraps a dataset that already holds data, and its segment
		/// attributes are sized to the number of bins.
		/// </summary>
		public FrequencyHistogramChart(double[] frequencylimits,
										double[] frequencyvalues) {
			InitFrequencyHistogram(frequencylimits, frequencyvalues);
			InitFrequencyHistogramDataset();
			InitDefaults();
		}

		public void BuildChart() {
			BuildChart(this);
		}

		public void InitFrequencyHistogram(double[] frequencylimits,
											  double[] frequencyvalues) {
			// Both arrays are replaced before the dataset is rebuilt, because the bin counts
			// depend on each of them.
			frequencyValues.SetElements(frequencyvalues);
			frequencyLimits.SetElements(frequencylimits);
			InitFrequencyHistogramDataset();
		}

		// Can't do much of a frequency chart with no dataset. This method initializes
		// a dataset based on the frequency limits array and the data array, FrequencyValues.
		public void InitFrequencyHistogramDataset() {
			// Needs at least two limits: N limits make N-1 bins, and fewer than two leaves no bins
			// while the loop below still reads colwidth from its default of 1.0.
			int numbins = frequencyLimits.Length - 1;
			double[] xvalues = new double[numbins];
			double[,] yvalues = new double[2, numbins];
			double colwidth = 1.0;
			histogramArea = 0;
			DoubleArray freqvalues = new();

			// Counts how many of frequencyValues fall into each bin set by frequencyLimits and
			// writes those counts to freqvalues.
			SPCArrayStatistics.CalcFrequencyBins(frequencyValues, frequencyLimits, freqvalues);

			for (int k = 0; k < numbins; k++) {
				// Each bar is centred between its two limits, so limits {10, 20, 30} give bar
				// centres 15 and 25.
				xvalues[k] = (frequencyLimits[k] + frequencyLimits[k + 1]) / 2.0;
				yvalues[0, k] = freqvalues[k];
				// colwidth keeps the width of the last bin after the loop, and that width sets the
				// padding of the scale further down.
				colwidth = frequencyLimits[k + 1] - frequencyLimits[k];
				// Row 1 of the group dataset holds each bar's width, which lets bins of unequal
				// width draw at their true size.
				yvalues[1, k] = colwidth;
				// The sum of width times count is the area under the bars. The normal curve is
				// scaled by it so the curve covers the same area; counts {2, 3} with width 10 give
				// 50.
				histogramArea += colwidth * freqvalues[k];
			}

			// Slightly larger scales to make some white space on each end of the plot.
			double xmin = ChartSupport.GetMinimum(frequencyValues) - colwidth;
			double xmax = ChartSupport.GetMaximum(frequencyValues) + colwidth;
			double ymin = 0;
			double ymax = ChartSupport.GetMaximum(freqvalues);

			histogramDataset.InitDataset("Frequency Data", xvalues, yvalues);
			// In orientation 1 (vertical bars) the values run along x and the counts along y. Any
			// other value swaps the two axes.
			if (chartOrientation == 1) {
				CoordinateSystem.SetPhysScale(xmin, ymin, xmax, ymax);
			} else {
				CoordinateSystem.SetPhysScale(ymin, xmin, ymax, xmax);
			}
			// Marks the dataset as built so BuildChart does not recompute the bins again.
			datasetInitFlag = true;
		}

		public void BuildChart(ChartView chartVu) {
			// With resetOnDraw on, every build starts from an empty object list, so repeated
			// builds do not stack duplicate objects.
			if (resetOnDraw) {
				chartVu.ResetChartObjectList();
			}

			//If the histogram dataset has not been defined prior to this call
			//define it based on the frequency values and the frequency limit values.
			if (!datasetInitFlag) {
				InitFrequencyHistogramDataset();
			}
			//Autoscales the axis relative to the biggest Y axis value
			CoordinateSystem.AutoScale(2, 2);
			//Set the size of the border around the graph. x, y, width, height
			CoordinateSystem.GraphBorderFrame = (Rectangle2D) graphBorder.Clone();

			//Add the background elements - background is drawn in the background
			//Always add objects that "fill in" space first.  Otherwise subsequent 
			//objects will be obscured.
			graphBackground.ChartObjScale = CoordinateSystem;
			// Objects draw in the order they are added, so the backgrounds go first and the bars,
			// lines and labels paint over them.
			chartVu.AddChartObject(graphBackground);
			plotBackground.ChartObjScale = CoordinateSystem;
			chartVu.AddChartObject(plotBackground);

			//Axis rendering
			xAxis.InitAxis(CoordinateSystem, 0);
			//Set the color of the axis lines
			xAxis.LineColor = Colors.Black;
			//Set autoscaling of axis
			xAxis.CalcAutoAxis();
			//Add the axis to the chart
			chartVu.AddChartObject(xAxis);
			//Set the axis scaling for the y axis
			yAxis.InitAxis(CoordinateSystem, 1);
            yAxis.CalcAutoAxis();
            chartVu.AddChartObject(yAxis);
			//Set the axis scale for the labels on the x axis
			xAxisLab.SetBaseAxis(xAxis);
			chartVu.AddChartObject(xAxisLab);
			//Set the axis scale for the labels on the y axis
			yAxisLab.SetBaseAxis(yAxis);
			//Set up y Axis label attributes.  No digits after the decimal point.
			yAxisLab.SetAxisLabelsDecimalPos(0);
			chartVu.AddChartObject(yAxisLab);
			chartVu.AddChartObject(yAxisTitle);
			chartVu.AddChartObject(xAxisTitle);

			//Grid rendering
			if (chartOrientation == 1) {
				// Undo what autoAxisScale did to the grid visibility.
				xGrid.ChartObjClipping = 1;
				xGrid.ChartObjEnable = 0;
				chartVu.AddChartObject(xGrid);
				// Clipping however should still be on.
				yGrid.ChartObjClipping = 1;
				chartVu.AddChartObject(yGrid);
			} else {
				//horizontal chart orientation
				xGrid.ChartObjClipping = 1;
				chartVu.AddChartObject(xGrid);
				yGrid.ChartObjClipping = 1;
				yGrid.ChartObjEnable = 0;
				chartVu.AddChartObject(yGrid);
			}

			//Set the bar orientation
			frequencyHistogramPlot.BarOrient = chartOrientation;
			//Render the Histogram
			chartVu.AddChartObject(frequencyHistogramPlot);

			//Add in the main title, subhead and footer object.
			chartVu.AddChartObject(mainTitle);
			chartVu.AddChartObject(subHead);
			chartVu.AddChartObject(footer);

			//Init the datatooltip
			datatooltip.SetChartObjComponent(chartVu);

			int tmpdecimalpos;
			// The tooltip shows two more decimals than the axis labels, so values between tick
			// marks can still be told apart.
			tmpdecimalpos = xAxisLab.AxisLabelsDecimalPos + 2;
			NumericLabel xxx = (NumericLabel) datatooltip.XValueTemplate;
			xxx.DecimalPos = tmpdecimalpos;
			tmpdecimalpos = yAxisLab.AxisLabelsDecimalPos + 2;
			xxx = (NumericLabel) datatooltip.YValueTemplate;
			xxx.DecimalPos = tmpdecimalpos;

			//auto draw the normal curve if specified.
			if (autoNormalCurve) {
				AutoDrawNormalCurve(chartVu);
			}
			//Draw all the limit lines
			for (int k = 0; k < limitLineValues.Length; k++) {
				DrawFrequencyHistogramControlLines(chartVu, limitLineValues[k], (ChartAttribute) limitLineAttributes[k],
					true);
			}

			//Add in the datatooltip at the end - make sure it is the source of mouse events
			chartVu.SetCurrentMouseListener(datatooltip);
		}

		/// <summary>
		/// Keeps the value and its attribute in step in two parallel lists that BuildChart reads by
		/// the same index.
		/// </summary>
		public void AddFrequencyHistogramControlLine(double xvalue,
														ChartAttribute attrib) {
			limitLineValues.Add(xvalue);
			limitLineAttributes.Add(attrib);
		}

		// Finds the mean and the standard deviation of the dataset "FrequencyValues"
		// to plot a normal curve over the top of the histogram.
		internal void AutoDrawNormalCurve(ChartView chartvu) {
			double mean = SPCArrayStatistics.GetMean(frequencyValues);
			double stddev = SPCArrayStatistics.GetStandardDeviation(frequencyValues);
			DrawNormalCurve(chartvu, mean, stddev, histogramArea, normalCurveAttribute);
		}

		// Draws a normal curve using the passed statistical parameters.
		public void DrawNormalCurve(ChartView chartvu, double mean,
									double stddev, double amp, ChartAttribute attrib) {
			// There are 100 samples, from mean - 5 sd forward in steps of 0.1 sd. For mean 20 and
			// sd 2 the x values run from 10 to 29.8.
			double[] xnormvalues = new double[100];
			double[] ynormvalues = new double[100];
			double tmpval = 0;
			double tmp = 0;
			double sumval = 0;
			for (int k = 0; k < xnormvalues.Length; k++) {
				tmp = mean - 5.0 * stddev + k * 5.0 * stddev / 50.0;
				// This is the normal probability density. Multiplying it by amp turns it into
				// counts comparable to the bars. stddev must not be zero, or the division fails.
				tmpval = Math.Exp(-0.5 * Math.Pow(((tmp - mean) / stddev), 2)) *
					(1.0 / (stddev * Math.Sqrt(2.0 * Math.PI)));
				xnormvalues[k] = tmp;
				ynormvalues[k] = amp * tmpval;
				sumval += ynormvalues[k] * stddev / 10.0;
			}
			SimpleDataset normdata;
			// In horizontal orientation x and y are swapped so the curve follows the bars drawn
			// along the other axis.
			if (chartOrientation == 1)
				normdata = new SimpleDataset("NormDataset", xnormvalues, ynormvalues);
			else
				normdata = new SimpleDataset("NormDataset", ynormvalues, xnormvalues);
			SimpleLinePlot normaline = new(CoordinateSystem, normdata, attrib);
			chartvu.AddChartObject(normaline);
		}

		// Just a slightly different limit line rendering model then the other SPC charts.
		// Since the frequency histogram uses a different coordinate mapping - x along
		// the y axis grid, y along the x axis grid. Horizontal or vertical options by setting
		// the ChartOrientation of the chart object.
		public void DrawFrequencyHistogramControlLines(ChartView chartvu, double xvalue,
														ChartAttribute attrib, bool text) {
			// Make the line length as big as possible from known scales.
			double[] xxlowvalues = new double[2];
			double[] yylowvalues = new double[2];
			xxlowvalues[0] = xvalue;
			xxlowvalues[1] = xvalue;
			// The line spans the full scale on the count axis, from ScaleMinY to ScaleMaxY, so it
			// reaches across the whole plot area.
			yylowvalues[0] = CoordinateSystem.ScaleMinY;
			yylowvalues[1] = CoordinateSystem.ScaleMaxY;
			if (chartOrientation == 0) {
				xxlowvalues[0] = CoordinateSystem.ScaleMinX;
				xxlowvalues[1] = CoordinateSystem.ScaleMaxX;
				yylowvalues[0] = xvalue;
				yylowvalues[1] = xvalue;
			}
			SimpleDataset lowlimgraph = new("Primary FH High Limit", xxlowvalues, yylowvalues);
			// The caller's attribute object is used directly, not a copy, so later changes to it
			// also restyle this line.
			ChartAttribute lowplotattrib = attrib;
			SimpleLinePlot lowline = new(CoordinateSystem, lowlimgraph, lowplotattrib);
			chartvu.AddChartObject(lowline);

			// Render the limit line value at the scale max.
			if (text) {
				NumericLabel highlimtemplate = null;
				if (chartOrientation == 1) {
					// A user template is cloned and used for position, font and format. Without
					// one, the default data value font and limitValueDecs decimals are used.
					if (limitValueLabelTemplate != null) {
						highlimtemplate = (NumericLabel) limitValueLabelTemplate.Clone();
						highlimtemplate.InitChartText(CoordinateSystem, limitValueLabelTemplate.TextFont, "", xvalue, CoordinateSystem.ScaleMaxY, 1, 1, 0, 0);
						highlimtemplate.XJust = 1;
						highlimtemplate.NumericValue = xvalue;
						highlimtemplate.NumericFormat = 1;
					} else {
						highlimtemplate = new NumericLabel(CoordinateSystem, DefaultDataValueFont, xvalue, xvalue, CoordinateSystem.ScaleMaxY, 1, 1, limitValueDecs);
						highlimtemplate.XJust = 1;
					}
				} else {
					if (limitValueLabelTemplate != null) {
						highlimtemplate = (NumericLabel) limitValueLabelTemplate.Clone();
						highlimtemplate.InitChartText(CoordinateSystem, limitValueLabelTemplate.TextFont, "", CoordinateSystem.ScaleMaxX, xvalue, 1, 1, 0, 0);
						highlimtemplate.XJust = 1;
						highlimtemplate.NumericValue = xvalue;
						highlimtemplate.NumericFormat = 1;
					} else {
						// For horizontal charts the label goes at (ScaleMaxX, xvalue), swapped to
						// match the line, which runs along y.
						highlimtemplate = new NumericLabel(CoordinateSystem, DefaultDataValueFont, xvalue, CoordinateSystem.ScaleMaxX, xvalue, 1, 1, limitValueDecs);
						highlimtemplate.XJust = 1;
					}
				}
				chartvu.AddChartObject(highlimtemplate);
			}
		}

		public override void Draw() {
			base.Draw();
		}

		//Properties

		/*
		 * Chart Data Attributes
		 */

		/// <summary>
		/// Chart data attributes
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DoubleArray FrequencyLimits => frequencyLimits;

		/// <summary>
		/// Array of values that represent which bin a datapoint in the FrequencyValues
		/// array belongs too.  Each bin is defined by a lower and upper limit defined in
		/// the FrequencyLimits array.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DoubleArray FrequencyValues => frequencyValues;

		/// <summary>
		/// The histogram dataset.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GroupDataset HistogramDataset => histogramDataset;

		/*
		 * Default Font Attributes
		 */

		/// <summary>
		/// Default font to use for the X and Y axis label parameters.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultAxisLabelsFont {
			get => defaultAxisLabelsFont;
			set {
				// A null assignment is ignored, so the default fonts never become null.
				if (value != null) {
					defaultAxisLabelsFont = value;
				}
			}
		}

		/// <summary>
		/// Default font to use for data value labels.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultDataValueFont {
			get => defaultDataValueFont;
			set {
				if (value != null) {
					defaultDataValueFont = value;
				}
			}
		}

		/// <summary>
		/// Default font to use for the data value tool tip.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultToolTipFont {
			get => defaultToolTipFont;
			// Unlike the other default fonts, this setter accepts null.
			set => defaultToolTipFont = value;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartAttribute BarAttrib => barAttrib;

		/*
		 * Chart Rendering Components
		 */

		/// <summary>
		/// Object that defines the coordinate system of the 2D histogram plot.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CartesianCoordinates CoordinateSystem => coordinateSystem;

		/// <summary>
		/// Graph background object, defines graph background color.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Background GraphBackground => graphBackground;

		/// <summary>
		/// Plot background object, defines plot background color.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Background PlotBackground => plotBackground;

		/// <summary>
		/// X Axis object attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinearAxis XAxis => xAxis;

		/// <summary>
		/// Y Axis object attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LinearAxis YAxis => yAxis;

		/// <summary>
		/// X Axis Label attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericAxisLabels XAxisLab => xAxisLab;

		/// <summary>
		/// Y Axis label attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericAxisLabels YAxisLab => yAxisLab;

		/// <summary>
		/// X axis title attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxisTitle XAxisTitle => xAxisTitle;

		/// <summary>
		/// Y axis title attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxisTitle YAxisTitle => yAxisTitle;

		/// <summary>
		/// X axis grid line attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartGrid XGrid => xGrid;

		/// <summary>
		/// Y axis grid line attributes.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartGrid YGrid => yGrid;

		/// <summary>
		/// Frequency histogram object - converts the histogram dataset into a
		/// series of bars.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HistogramPlot FrequencyHistogramPlot => frequencyHistogramPlot;

		/// <summary>
		/// Attributes of the data value labels attached to the top of each bin in a
		/// frequency histogram.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericLabel BarDataValue => barDataValue;

		/*
		 * Default font attributes - for the 4 main titles in the chart.
		 */

		/// <summary>
		/// Default font to use for the main title font.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultMainTitleFont {
			get => defaultMainTitleFont;
			set {
				if (value != null) {
					defaultMainTitleFont = value;
				}
			}
		}

		/// <summary>
		/// Default font to use for the subheading string.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultSubHeadFont {
			get => defaultSubHeadFont;
			set {
				if (value != null) {
					defaultSubHeadFont = value;
				}
			}
		}

		/// <summary>
		/// Main title object, attributes such as text, font, and chart location.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartTitle MainTitle => mainTitle;

		/// <summary>
		/// Subheading text object, attributes such as text, font, and chart location.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartTitle SubHead => subHead;

		/// <summary>
		/// Default font to use for the footer string.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ChartFont DefaultFooterFont {
			get => defaultFooterFont;
			set {
				if (value != null) {
					defaultFooterFont = value;
				}
			}
		}

		/// <summary>
		/// Footer text object, attributes such as text, font, and chart location.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartTitle Footer => footer;

		/// <summary>
		/// Attribute object for the DataToolTip.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataToolTip Datatooltip => datatooltip;

		/*
		 * Chart style parameters
		 */

		/// <summary>
		/// Rectangle object, defines the portion of the screen image that
		/// the chart is rendered into.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle2D GraphBorder {
			get => graphBorder;

			set => graphBorder = value;
		}

		/// <summary>
		/// Chart orientation.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ChartOrientation {
			get => chartOrientation;

			set => chartOrientation = value;
		}

		/*
		    Chart rendering parameters
		 */

		/// <summary>
		/// Line color for the histogram bars.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color BarLineColor {
			get => frequencyHistogramPlot.ChartObjAttributes.GetLineColor();

			// After changing the shared attribute, the per-bar segment attributes are refreshed so
			// every bar picks up the change.
			set {
				frequencyHistogramPlot.ChartObjAttributes.SetLineColor(value);
				frequencyHistogramPlot.InitSegmentAttributes(frequencyHistogramPlot.ChartObjAttributes);
			}
		}

		/// <summary>
		/// Fill color for the histogram bars.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color BarFillColor {
			get => frequencyHistogramPlot.ChartObjAttributes.GetFillColor();

			set {
				frequencyHistogramPlot.ChartObjAttributes.SetFillColor(value);
				frequencyHistogramPlot.InitSegmentAttributes(frequencyHistogramPlot.ChartObjAttributes);
			}
		}

		/// <summary>
		/// Line width for the histogram bars.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double BarLineWidth {
			get => frequencyHistogramPlot.ChartObjAttributes.GetLineWidth();

			set {
				frequencyHistogramPlot.ChartObjAttributes.SetLineWidth(value);
				frequencyHistogramPlot.InitSegmentAttributes(frequencyHistogramPlot.ChartObjAttributes);
			}
		}

		//! When the ResetOnDraw flag is true, the frequency chart object will reset all chart
		//! rendering components everytime the draw method is called.
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ResetOnDraw {
			get => resetOnDraw;

			set => resetOnDraw = value;
		}

		/*
		 * SPC Chart properties
		 */

		/// <summary>
		/// Defines default font information used by most all the text displayed on the chart.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static string DefaultChartFontString {
			get => defaultChartFontString;
			set {
				if (value != null) {
					defaultChartFontString = value;
				}
			}
		}

		/*
		 * Statistical Properties
		 */

		/// <summary>
		/// Returns the mean of the the FrequencyValues array.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double GetMean =>
			SPCArrayStatistics.GetMean(frequencyValues);

		/// <summary>
		/// Returns the standard deviation of the FrequencyValues array.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double GetStandardDeviation =>
			SPCArrayStatistics.GetStandardDeviation(frequencyValues);

		/*
		 * Normal curve display properties
		 */

		/// <summary>
		/// When true, a normal curve is calculated and plotted over the frequency histogram.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoNormalCurve {
			get => autoNormalCurve;

			set => autoNormalCurve = value;
		}

		/// <summary>
		/// Attributes for the auto normal curve.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartAttribute NormalCurveAttribute {
			get => normalCurveAttribute;

			set => normalCurveAttribute = value;
		}

		/*
		 * Limit Lines
		 */

		/// <summary>
		/// Text object used to set the attributes (position, color, font, etc) of the numeric text
		/// displayed with the limit line.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NumericLabel LimitValueLabelTemplate {
			get => limitValueLabelTemplate;
			set => limitValueLabelTemplate = value;
		}

		/// <summary>
		/// Decimal positions of the limit line value.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LimitValueDecs {
			get => limitValueDecs;
			set => limitValueDecs = value;
		}
	}
}
