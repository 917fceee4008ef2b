// Stand-in for the charting base library com.ixnerel.chart2dwpf, which is not to be had here.
// It draws nothing. This file holds the plots (line, bar, scatter, line-marker, versatile and
// histogram plots), plot symbols and free shapes. They keep their dataset, attributes and
// settings, including the per-point segment attributes, and Draw does nothing.
using System.Collections.Generic;
using System.Windows.Media;

namespace com.ixnerel.chart2dwpf
{
    public class ChartPlot : GraphObj
    {
        public const int FASTCLIPMODE_OFF = 0;

        internal ChartDataset dataset;
        internal List<ChartAttribute> segmentAttributes = new List<ChartAttribute>();
        internal NumericLabel plotLabelTemplate = new NumericLabel();
        internal int barDatapointLabelPosition;

        public int BarJust { get; set; }
        public bool ShowDatapointValue { get; set; }

        public NumericLabel GetPlotLabelTemplate() { return plotLabelTemplate; }
        public void SetPlotLabelTemplate(NumericLabel template) { plotLabelTemplate = template; }
        public void SetBarDatapointLabelPosition(int position) { barDatapointLabelPosition = position; }
        public void SetShowDatapointValue(bool show) { ShowDatapointValue = show; }

        /// <summary>
        /// The position mode in which the plot's points are given: physical values.
        /// </summary>
        public int GetPositionType()
        {
            return CARTESIAN_GRAPHCOORD;
        }

        /// <summary>
        /// Gives each of the dataset's points its own copy of attrib.
        /// </summary>
        public void InitSegmentAttributes(ChartAttribute attrib)
        {
            SimpleDataset simple = dataset as SimpleDataset;
            GroupDataset group = dataset as GroupDataset;
            InitSegmentAttributes(attrib, simple != null ? simple.NumberDatapoints : group != null ? group.GetNumberDatapoints() : 0);
        }

        /// <summary>
        /// Gives each of count points its own copy of attrib.
        /// </summary>
        public void InitSegmentAttributes(ChartAttribute attrib, int count)
        {
            segmentAttributes.Clear();
            for (int i = 0; i < count; i++)
                segmentAttributes.Add((ChartAttribute)attrib.Clone());
        }

        internal void InitPlot(PhysicalCoordinates transform, ChartDataset data, ChartAttribute attrib)
        {
            ChartObjScale = transform;
            dataset = data;
            if (attrib != null)
                ChartObjAttributes = (ChartAttribute)attrib.Clone();
        }
    }

    public class SimplePlot : ChartPlot
    {
    }

    public class SimpleLinePlot : SimplePlot
    {
        public SimpleLinePlot()
        {
        }

        public SimpleLinePlot(PhysicalCoordinates transform, SimpleDataset dataset, ChartAttribute attrib)
        {
            InitPlot(transform, dataset, attrib);
        }
    }

    public class SimpleBarPlot : SimplePlot
    {
        internal double barWidth;
        internal double barBase;

        public SimpleBarPlot()
        {
        }

        public SimpleBarPlot(PhysicalCoordinates transform, SimpleDataset dataset, double barwidth, double barbase, ChartAttribute attrib, int barjust)
        {
            InitPlot(transform, dataset, attrib);
            barWidth = barwidth;
            barBase = barbase;
            BarJust = barjust;
        }
    }

    public class SimpleScatterPlot : SimplePlot
    {
        public SimpleScatterPlot()
        {
        }

        public SimpleScatterPlot(PhysicalCoordinates transform, SimpleDataset dataset, int symbol, ChartAttribute attrib)
        {
            InitPlot(transform, dataset, attrib);
            ScatterPlotSymbol = symbol;
        }

        public int ScatterPlotSymbol { get; set; }
    }

    /// <summary>
    /// A line through the points with a symbol at each point.
    /// </summary>
    public class SimpleLineMarkerPlot : SimplePlot
    {
        internal bool segmentAttributesMode;

        public SimpleLineMarkerPlot()
        {
        }

        public SimpleLineMarkerPlot(PhysicalCoordinates transform, SimpleDataset dataset, int symbol, ChartAttribute lineattrib, ChartAttribute symbolattrib, double barwidth, int barjust)
        {
            InitPlot(transform, dataset, lineattrib);
            LineMarkerSymbol = symbol;
            SymbolAttributes = (ChartAttribute)symbolattrib.Clone();
            BarWidth = barwidth;
            BarJust = barjust;
        }

        public int LineMarkerSymbol { get; set; }
        public ChartAttribute SymbolAttributes { get; set; } = new ChartAttribute();
        public double BarWidth { get; set; }
        public double FillBaseValue { get; set; }
        public int MoveableType { get; set; }

        public void SetDataset(SimpleDataset dataset) { this.dataset = dataset; }
        public void SetSegmentAttributesMode(bool mode) { segmentAttributesMode = mode; }
    }

    /// <summary>
    /// A plot that can be a line, line with symbols, bars or symbols (PlotType), optionally stepped.
    /// </summary>
    public class SimpleVersaPlot : SimpleLineMarkerPlot
    {
        public SimpleVersaPlot()
        {
        }

        public SimpleVersaPlot(PhysicalCoordinates transform, SimpleDataset dataset, ChartAttribute lineattrib)
        {
            InitPlot(transform, dataset, lineattrib);
        }

        public SimpleVersaPlot(PhysicalCoordinates transform, SimpleDataset dataset, int symbol, ChartAttribute symbolattrib)
        {
            InitPlot(transform, dataset, symbolattrib);
            LineMarkerSymbol = symbol;
            SymbolAttributes = (ChartAttribute)symbolattrib.Clone();
        }

        public SimpleVersaPlot(PhysicalCoordinates transform, SimpleDataset dataset, int symbol, ChartAttribute lineattrib, ChartAttribute symbolattrib, double barwidth)
            : base(transform, dataset, symbol, lineattrib, symbolattrib, barwidth, 0)
        {
        }

        public int PlotType { get; set; }
        public int StepMode { get; set; }
        public int FastClipMode { get; set; }

        /// <summary>
        /// Sets the attributes of point index, adding points up to it if needed.
        /// </summary>
        public void SetSegmentAttributes(int index, ChartAttribute attrib)
        {
            while (segmentAttributes.Count <= index)
                segmentAttributes.Add((ChartAttribute)ChartObjAttributes.Clone());
            segmentAttributes[index] = (ChartAttribute)attrib.Clone();
        }
    }

    public class HistogramPlot : ChartPlot
    {
        internal double barWidth;

        public HistogramPlot()
        {
        }

        public HistogramPlot(PhysicalCoordinates transform, GroupDataset dataset, double barwidth, ChartAttribute attrib)
        {
            InitPlot(transform, dataset, attrib);
            barWidth = barwidth;
        }

        public int BarOrient { get; set; }
    }

    /// <summary>
    /// A plot symbol: its number and size.
    /// </summary>
    public class ChartSymbol : GraphObj
    {
        public const int SQUARE = 1;
        public const int SYMBOL_FILLED_CIRCLE = 2;

        internal int symbolNumber;
        internal double symbolSize = 6.0;

        public ChartSymbol()
        {
        }

        public ChartSymbol(PhysicalCoordinates transform, int symbol, ChartAttribute attrib)
        {
            ChartObjScale = transform;
            symbolNumber = symbol;
            ChartObjAttributes = (ChartAttribute)attrib.Clone();
        }

        public void SetSymbolNumber(int symbol) { symbolNumber = symbol; }
        public void SetSymbolSize(double size) { symbolSize = size; }
    }

    /// <summary>
    /// A free shape given as a path, placed at x, y in position mode postype.
    /// </summary>
    public class ChartShape : GraphObj
    {
        internal Geometry shape;
        internal Point2D location;
        internal int positionType;

        public ChartShape(PhysicalCoordinates transform, PathGeometry path, int postype, double x, double y, int sizetype, int rotation)
        {
            ChartObjScale = transform;
            shape = path;
            positionType = postype;
            location = new Point2D(x, y);
        }

        public void SetChartObjAttributes(ChartAttribute attrib)
        {
            ChartObjAttributes = attrib;
        }
    }
}
