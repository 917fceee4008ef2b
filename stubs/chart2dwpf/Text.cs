// Stand-in for the charting base library com.ixnerel.chart2dwpf, which is not to be had here.
// It draws nothing. This file holds the text objects: plain text, labels, numeric, time and notes
// labels (whose text is really formatted, since the SPC library reads it back for tooltips and
// axis strings) and chart titles.
using System.Globalization;
using System.Windows.Media;

namespace com.ixnerel.chart2dwpf
{
    public class ChartText : GraphObj
    {
        /// <summary>Number format with as many decimals as the value needs.</summary>
        public const int CAT = 0;
        /// <summary>The text of a table cell that has nothing to show.</summary>
        public const string DEFAULTSTRING = "-";
        public const string EMPTYSTRING = "";

        internal Point2D location = new Point2D();
        internal int positionType = CARTESIAN_GRAPHCOORD;

        public ChartText()
        {
        }

        public ChartText(ChartFont font, string text)
        {
            TextFont = font;
            TextString = text;
        }

        public ChartFont TextFont { get; set; }
        public string TextString { get; set; } = "";
        public Point2D TextNudge { get; set; } = new Point2D();
        public int XJust { get; set; }
        public int YJust { get; set; }
        public bool TextBgMode { get; set; }
        public Color TextBgColor { get; set; } = Colors.White;

        public void SetTextFont(ChartFont font) { TextFont = font; }
        public void SetTextString(string text) { TextString = text; }
        public void SetColor(Color color) { LineColor = color; }
        public void SetTextBgColor(Color color) { TextBgColor = color; }
        public void SetTextBgMode(bool mode) { TextBgMode = mode; }

        /// <summary>
        /// Places the text at x, y in position mode postype (see PhysicalCoordinates.ConvertRect).
        /// </summary>
        public void SetLocation(double x, double y, int postype)
        {
            location = new Point2D(x, y);
            positionType = postype;
        }
    }

    public class ChartLabel : ChartText
    {
        public virtual string GetTextString()
        {
            return TextString;
        }

        public void InitChartText(PhysicalCoordinates transform, ChartFont font, string text, double x, double y, int postype, int xjust, int yjust, int rotation)
        {
            ChartObjScale = transform;
            TextFont = font;
            TextString = text;
            SetLocation(x, y, postype);
            XJust = xjust;
            YJust = yjust;
        }
    }

    /// <summary>
    /// A number shown with a format (AxisLabels.FLOATING_POINT_FIXED or PERCENTFORMAT) and a number
    /// of decimals; a negative count gives as many decimals as the value needs.
    /// </summary>
    public class NumericLabel : ChartLabel
    {
        public NumericLabel()
        {
        }

        public NumericLabel(int format, int decimals)
        {
            NumericFormat = format;
            DecimalPos = decimals;
        }

        public NumericLabel(ChartFont font, int format, int decimals) : this(format, decimals)
        {
            TextFont = font;
        }

        public NumericLabel(PhysicalCoordinates transform, ChartFont font, double value, double x, double y, int postype, int format, int decimals) : this(font, format, decimals)
        {
            ChartObjScale = transform;
            NumericValue = value;
            SetLocation(x, y, postype);
        }

        public double NumericValue { get; set; }
        public int NumericFormat { get; set; } = AxisLabels.FLOATING_POINT_FIXED;
        public int DecimalPos { get; set; } = 1;

        public void SetNumericValue(double value) { NumericValue = value; }
        public void SetNumericFormat(int format) { NumericFormat = format; }

        public override string GetTextString()
        {
            int mode = DecimalPos < 0 ? DECIMAL_POINT_AUTO : ValueLabel.DECIMAL_POINT_USER_SPECIFIED;
            if (NumericFormat == AxisLabels.PERCENTFORMAT)
                return ChartSupport.NumToString(NumericValue * 100.0, mode, DecimalPos, "%");
            return ChartSupport.NumToString(NumericValue, mode, DecimalPos, "");
        }
    }

    public class StringLabel : ChartLabel
    {
    }

    /// <summary>
    /// A time shown as hours and minutes (format 6), with seconds (HOUR_MINUTE_SECOND), as short
    /// date and time (other formats), or with a custom .NET format string when one is set.
    /// </summary>
    public class TimeLabel : ChartLabel
    {
        private const int HOUR_MINUTE = 6;

        private string customTimeFormatString = "";

        public TimeLabel()
        {
        }

        public TimeLabel(int format)
        {
            TimeFormat = format;
        }

        public int TimeFormat { get; set; } = HOUR_MINUTE;
        public ChartCalendar TimeValue { get; set; }

        public void SetCustomTimeFormatString(string format)
        {
            customTimeFormatString = format;
        }

        public override string GetTextString()
        {
            if (TimeValue == null)
                return "";
            string format = customTimeFormatString.Length > 0 ? customTimeFormatString
                : TimeFormat == HOUR_MINUTE ? "H:mm" : TimeFormat == ChartCalendar.HOUR_MINUTE_SECOND ? "H:mm:ss" : "g";
            return TimeValue.GetDateTimeValue().ToString(format, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// A table cell with a short text and a long note behind it.
    /// </summary>
    public class NotesLabel : ChartLabel
    {
        public string ShortString { get; set; } = "";
        public string LongString { get; set; } = "";
        public bool LongStringEnable { get; set; } = true;
        public int StringIndex { get; set; }

        public override string GetTextString()
        {
            return ShortString;
        }
    }

    public class ChartTitle : ChartText
    {
        public const int MAINTITLE = TitleObj.TITLE;
        public const int SUBTITLE = TitleObj.SUBTITLE;
        public const int FOOTER = TitleObj.FOOTNOTE;
        /// <summary>Title position: centred.</summary>
        public const int CENTER = 0;

        internal int titlePosition = CENTER;

        public ChartTitle()
        {
        }

        public ChartTitle(PhysicalCoordinates transform, ChartFont font, string title) : this(transform, font, title, MAINTITLE, CENTER)
        {
        }

        public ChartTitle(PhysicalCoordinates transform, ChartFont font, string title, int titletype, int position) : base(font, title)
        {
            ChartObjScale = transform;
            TitleType = titletype;
            titlePosition = position;
        }

        public int TitleType { get; set; }
    }
}
