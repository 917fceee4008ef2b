// Stand-in for the charting base library com.ixnerel.chart2dwpf, which is not to be had here.
// It draws nothing. This file holds the base objects: ChartObj (free of WPF types, so the SPC
// statistics classes that derive from it load under Mono), GraphObj for everything that would be
// drawn, the line/fill attributes, fonts and the library's shared constants. Only the members that
// the SPC library calls are here; constant values are this stand-in's own.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace com.ixnerel.chart2dwpf
{
    /// <summary>
    /// Root of the chart object hierarchy: a type number, an error check and a field-wise copy.
    /// </summary>
    public class ChartObj
    {
        public const int OFF = 0;
        public const int ON = 1;
        public const int CHARTOBJ_ENABLE = 1;
        public const int CHARTOBJ_NOERROR = 0;
        public const int AXIS_HORZ = 0;
        public const int AXIS_VERT = 1;
        // Position modes (see PhysicalCoordinates.ConvertRect): 0 device pixels, 1 physical values,
        // 2 normalized plot area, 3 normalized graph area. NO_ASSOCIATION places a text at physical
        // values without tying it to a plot.
        public const int CARTESIAN_GRAPHCOORD = 1;
        public const int NO_ASSOCIATION = 1;
        /// <summary>ChartObjType of time coordinates.</summary>
        public const int CARTESIAN_TIME_COORDINATES = 2;
        public const int CLIP = 1;
        public const int FRONT = 1000;
        public const int DECIMAL_POINT_AUTO = -1;
        public const int CHART_LANGUAGE_US_ENGLISH = 0;
        public const int CHART_LANGUAGE_LATIN_EUROPEAN = 1;
        public const int CHART_LANGUAGE_JAPANESE = 2;
        public const int CHART_LANGUAGE_RUSSIAN = 3;
        public const int CHART_LANGUAGE_THAI = 4;
        public const int CHART_LANGUAGE_SIMPLIFIED_CHINESE = 5;

        private int chartObjType;

        public int ChartObjType
        {
            get { return chartObjType; }
            set { chartObjType = value; }
        }

        /// <summary>
        /// Passes the caller's error code through; the stand-in's objects add no errors of their own.
        /// </summary>
        public virtual int ErrorCheck(int nerror)
        {
            return nerror;
        }

        /// <summary>
        /// Copies every field that this library's classes declare, taking an own copy of the small
        /// cloneable holders (attributes, points, arrays, calendars) and sharing everything else.
        /// Fields that a subclass outside this library declares are left to its own Copy.
        /// </summary>
        public void Copy(ChartObj source)
        {
            CopyFields(this, source);
        }

        internal static void CopyFields(object target, object source)
        {
            if (source == null)
                return;
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly != typeof(ChartObj).Assembly || !t.IsInstanceOfType(source))
                    continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(source);
                    if (v is ICloneable && v.GetType().Assembly == typeof(ChartObj).Assembly)
                        v = ((ICloneable)v).Clone();
                    f.SetValue(target, v);
                }
            }
        }

        public virtual object Clone()
        {
            ChartObj c = (ChartObj)MemberwiseClone();
            c.Copy(this);
            return c;
        }
    }

    /// <summary>
    /// An object that would be drawn: attributes, coordinate system, enable state and z-order.
    /// Draw does nothing.
    /// </summary>
    public class GraphObj : ChartObj
    {
        private ChartAttribute chartObjAttributes = new ChartAttribute();
        private PhysicalCoordinates chartObjScale;
        private ChartView chartObjComponent;
        private int chartObjEnable = ON;
        private int chartObjClipping;
        private int zOrder = 50;
        private PathGeometry thePath;

        public ChartAttribute ChartObjAttributes
        {
            get { return chartObjAttributes; }
            set { chartObjAttributes = value; }
        }

        public PhysicalCoordinates ChartObjScale
        {
            get { return chartObjScale; }
            set { chartObjScale = value; }
        }

        public void SetChartObjScale(PhysicalCoordinates transform)
        {
            ChartObjScale = transform;
        }

        public ChartView ChartObjComponent
        {
            get { return chartObjComponent; }
            set { chartObjComponent = value; }
        }

        public void SetChartObjComponent(ChartView component)
        {
            chartObjComponent = component;
        }

        public int ChartObjEnable
        {
            get { return chartObjEnable; }
            set { chartObjEnable = value; }
        }

        public int GetChartObjEnable()
        {
            return chartObjEnable;
        }

        public void SetChartObjEnable(int enable)
        {
            chartObjEnable = enable;
        }

        public int ChartObjClipping
        {
            get { return chartObjClipping; }
            set { chartObjClipping = value; }
        }

        public int ZOrder
        {
            get { return zOrder; }
            set { zOrder = value; }
        }

        /// <summary>
        /// The line colour is the primary colour of the object's attributes.
        /// </summary>
        public Color LineColor
        {
            get { return chartObjAttributes.PrimaryColor; }
            set { chartObjAttributes.PrimaryColor = value; }
        }

        public PathGeometry ThePath
        {
            get { return thePath; }
            set { thePath = value; }
        }

        /// <summary>
        /// Readies the object for drawing; the stand-in has nothing to ready.
        /// </summary>
        public void PrePlot()
        {
        }

        public virtual void Draw()
        {
        }

        /// <summary>
        /// Nothing is drawn, so no point hits the object.
        /// </summary>
        public virtual bool CheckIntersection(Point2D testpoint, NearestPointData np)
        {
            return false;
        }
    }

    /// <summary>
    /// Line and fill attributes: colours, line width, dash style, fill flag and symbol size.
    /// </summary>
    public class ChartAttribute : ChartObj, ICloneable
    {
        private Color primaryColor = Colors.Black;
        private Color fillColor = Colors.Black;
        private double lineWidth = 1.0;
        private DashStyle lineStyle = DashStyles.Solid;
        private bool fillFlag;
        private int symbolSize = 6;

        public ChartAttribute()
        {
        }

        public ChartAttribute(Color color)
        {
            primaryColor = color;
            fillColor = color;
        }

        public ChartAttribute(Color color, double linewidth) : this(color)
        {
            lineWidth = linewidth;
        }

        public ChartAttribute(Color color, double linewidth, DashStyle linestyle) : this(color, linewidth)
        {
            lineStyle = linestyle;
        }

        public ChartAttribute(Color color, double linewidth, DashStyle linestyle, Color fillcolor) : this(color, linewidth, linestyle)
        {
            fillColor = fillcolor;
            fillFlag = true;
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }

        public Color PrimaryColor
        {
            get { return primaryColor; }
            set { primaryColor = value; }
        }

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        public bool FillFlag
        {
            get { return fillFlag; }
            set { fillFlag = value; }
        }

        public double LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        public int SymbolSize
        {
            get { return symbolSize; }
            set { symbolSize = value; }
        }

        public Color GetLineColor() { return primaryColor; }
        public void SetLineColor(Color color) { primaryColor = color; }
        public Color GetFillColor() { return fillColor; }
        public void SetFillColor(Color color) { fillColor = color; }
        public double GetLineWidth() { return lineWidth; }
        public void SetLineWidth(double width) { lineWidth = width; }
        public void SetSymbolSize(int size) { symbolSize = size; }
    }

    /// <summary>
    /// A font description: family name, size, style and weight.
    /// </summary>
    public class ChartFont
    {
        private readonly string name;
        private readonly double size;
        private readonly FontStyle style;
        private readonly FontWeight weight;

        public ChartFont(string name, double size, FontStyle style) : this(name, size, style, FontWeights.Normal)
        {
        }

        public ChartFont(string name, double size, FontStyle style, FontWeight weight)
        {
            this.name = name;
            this.size = size;
            this.style = style;
            this.weight = weight;
        }
    }

    public static class ChartConstants
    {
        /// <summary>Decimal position meaning "take the decimals from the label format".</summary>
        public const int DECIMALPOS_USEFORMAT = -2;
    }

    public static class ChartMajorObj
    {
        public const int TICK_OUTWARD = 1;
    }

    public static class TextConstants
    {
        public const int LEFT = 0;
        public const int CENTER = 1;
        public const int RIGHT = 2;
        public const int ABOVE = 3;
        public const int LOWERALIGN = 4;
    }

    public static class TitleObj
    {
        public const int TITLE = 0;
        public const int SUBTITLE = 1;
        public const int FOOTNOTE = 2;
    }

    public static class ValueLabel
    {
        public const int DECIMAL_POINT_USER_SPECIFIED = 1;
    }

    /// <summary>
    /// Plot styles of a multi-plot: line, line with symbols, bars, symbols.
    /// </summary>
    public enum MPLOT
    {
        FORMAT1 = 1,
        FORMAT2 = 2,
        FORMAT3 = 3,
        FORMAT5 = 5
    }
}
