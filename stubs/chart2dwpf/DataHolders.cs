// Stand-in for the charting base library com.ixnerel.chart2dwpf, which is not to be had here.
// It draws nothing. This file holds the data holders that the SPC library computes with: growable
// arrays, the calendar, points, rectangles, the numeric helpers and the datasets. They really hold
// and return their values, and none of them uses a WPF type, so they load under Mono.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace com.ixnerel.chart2dwpf
{
    /// <summary>
    /// A growable array of doubles.
    /// </summary>
    public class DoubleArray : ICloneable
    {
        private List<double> items = new List<double>();

        public DoubleArray()
        {
        }

        public DoubleArray(double[] values)
        {
            SetElements(values);
        }

        public int Length
        {
            get { return items.Count; }
        }

        public double this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(double value) { items.Add(value); }
        public void Delete(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }

        /// <summary>
        /// Returns a copy of the elements; changing it leaves the array as it is.
        /// </summary>
        public double[] GetElements() { return items.ToArray(); }

        public void SetElements(double[] values) { items = new List<double>(values); }

        /// <summary>
        /// Cuts the array to the new length, or pads it with zeros.
        /// </summary>
        public void Resize(int length)
        {
            if (length < items.Count)
                items.RemoveRange(length, items.Count - length);
            else
                items.AddRange(new double[length - items.Count]);
        }

        public object Clone()
        {
            return new DoubleArray(items.ToArray());
        }
    }

    /// <summary>
    /// A growable array of ints.
    /// </summary>
    public class IntArray : ICloneable
    {
        private List<int> items = new List<int>();

        public int Length
        {
            get { return items.Count; }
        }

        public int this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(int value) { items.Add(value); }
        public void Delete(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }
        public int[] GetElements() { return items.ToArray(); }

        /// <summary>
        /// Sets every element to value; the length stays.
        /// </summary>
        public void InitializeArray(int value)
        {
            for (int i = 0; i < items.Count; i++)
                items[i] = value;
        }

        public object Clone()
        {
            IntArray c = new IntArray();
            c.items.AddRange(items);
            return c;
        }
    }

    /// <summary>
    /// A growable array of bools.
    /// </summary>
    public class BoolArray : ICloneable
    {
        private List<bool> items = new List<bool>();

        public BoolArray()
        {
        }

        /// <summary>
        /// An array of length elements, all false.
        /// </summary>
        public BoolArray(int length)
        {
            items.AddRange(new bool[length]);
        }

        public int Length
        {
            get { return items.Count; }
        }

        public bool this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(bool value) { items.Add(value); }
        public void Delete(int index) { items.RemoveAt(index); }
        public void Clear() { items.Clear(); }

        public object Clone()
        {
            BoolArray c = new BoolArray();
            c.items.AddRange(items);
            return c;
        }
    }

    /// <summary>
    /// A growable array of strings.
    /// </summary>
    public class StringArray : ICloneable
    {
        private List<string> items = new List<string>();

        public int Length
        {
            get { return items.Count; }
        }

        public string this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(string value) { items.Add(value); }
        public void Clear() { items.Clear(); }
        public string[] GetElements() { return items.ToArray(); }

        public object Clone()
        {
            StringArray c = new StringArray();
            c.items.AddRange(items);
            return c;
        }
    }

    /// <summary>
    /// A growable array of calendar values.
    /// </summary>
    public class TimeArray
    {
        private readonly List<ChartCalendar> items = new List<ChartCalendar>();

        public void Add(ChartCalendar value) { items.Add(value); }
        public ChartCalendar[] GetElements() { return items.ToArray(); }
    }

    /// <summary>
    /// A point in time. Time coordinates use its milliseconds (since 1 January of year 1) as x.
    /// </summary>
    public class ChartCalendar : ICloneable
    {
        public const int SECOND = 1;
        public const int MINUTE = 2;
        /// <summary>Time label format "H:mm:ss".</summary>
        public const int HOUR_MINUTE_SECOND = 7;

        private DateTime value;

        public ChartCalendar(DateTime value)
        {
            this.value = value;
        }

        /// <summary>
        /// Adds amount units of field (SECOND or MINUTE); fractions are kept to the millisecond.
        /// </summary>
        public void Add(int field, double amount)
        {
            value = value.AddMilliseconds(GetCalendarWidthValue(field, amount));
        }

        /// <summary>
        /// The length, in milliseconds, of count units of field (SECOND or MINUTE).
        /// </summary>
        public static double GetCalendarWidthValue(int field, double count)
        {
            switch (field)
            {
                case SECOND: return count * 1000.0;
                case MINUTE: return count * 60000.0;
                default: throw new ArgumentOutOfRangeException("field");
            }
        }

        public double GetCalendarMsecs()
        {
            return value.Ticks / (double)TimeSpan.TicksPerMillisecond;
        }

        public DateTime GetDateTimeValue()
        {
            return value;
        }

        internal static ChartCalendar FromMsecs(double msecs)
        {
            return new ChartCalendar(new DateTime((long)Math.Round(msecs * TimeSpan.TicksPerMillisecond)));
        }

        public object Clone()
        {
            return new ChartCalendar(value);
        }
    }

    /// <summary>
    /// A mutable x, y pair.
    /// </summary>
    public class Point2D : ICloneable
    {
        public Point2D()
        {
        }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public double GetX() { return X; }
        public double GetY() { return Y; }

        public void SetLocation(double x, double y)
        {
            X = x;
            Y = y;
        }

        public object Clone()
        {
            return new Point2D(X, Y);
        }
    }

    /// <summary>
    /// A rectangle given by its corner (X, Y), width and height.
    /// </summary>
    public class Rectangle2D : ICloneable
    {
        private double width;
        private double height;

        public Rectangle2D()
        {
        }

        public Rectangle2D(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            this.width = width;
            this.height = height;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public double Height
        {
            get { return height; }
        }

        internal double Width
        {
            get { return width; }
        }

        public void SetFrameFromDiagonal(double x1, double y1, double x2, double y2)
        {
            X = Math.Min(x1, x2);
            Y = Math.Min(y1, y2);
            width = Math.Abs(x2 - x1);
            height = Math.Abs(y2 - y1);
        }

        /// <summary>
        /// True when r lies wholly inside this rectangle.
        /// </summary>
        public bool Contains(Rectangle2D r)
        {
            return r.X >= X && r.Y >= Y && r.X + r.width <= X + width && r.Y + r.height <= Y + height;
        }

        public System.Windows.Rect GetRect()
        {
            return new System.Windows.Rect(new System.Windows.Point(X, Y), new System.Windows.Point(X + width, Y + height));
        }

        public object Clone()
        {
            return new Rectangle2D(X, Y, width, height);
        }
    }

    /// <summary>
    /// The result of a nearest-point search: the index of the point found.
    /// </summary>
    public class NearestPointData
    {
        internal int nearestPointIndex;

        public int GetNearestPointIndex()
        {
            return nearestPointIndex;
        }
    }

    /// <summary>
    /// Numeric helpers. double.MaxValue marks a missing value in the SPC data and, like NaN and the
    /// infinities, is not a good value.
    /// </summary>
    public static class ChartSupport
    {
        public static bool BGoodValue(double v)
        {
            return !double.IsNaN(v) && !double.IsInfinity(v) && Math.Abs(v) != double.MaxValue;
        }

        public static bool BGoodValue(double x, double y)
        {
            return BGoodValue(x) && BGoodValue(y);
        }

        public static int ClampInt(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// The largest good value, or 0 when there is none.
        /// </summary>
        public static double GetMaximum(double[] values)
        {
            return Extreme(values, 1);
        }

        public static double GetMaximum(DoubleArray values)
        {
            return Extreme(values.GetElements(), 1);
        }

        /// <summary>
        /// The smallest good value, or 0 when there is none.
        /// </summary>
        public static double GetMinimum(double[] values)
        {
            return Extreme(values, -1);
        }

        public static double GetMinimum(DoubleArray values)
        {
            return Extreme(values.GetElements(), -1);
        }

        private static double Extreme(double[] values, int sign)
        {
            double result = 0.0;
            bool found = false;
            foreach (double v in values)
            {
                if (BGoodValue(v) && (!found || sign * (v - result) > 0))
                {
                    result = v;
                    found = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Formats value with decpos decimals when mode is ValueLabel.DECIMAL_POINT_USER_SPECIFIED,
        /// otherwise with as many as it needs, then appends suffix.
        /// </summary>
        public static string NumToString(double value, int mode, int decpos, string suffix)
        {
            string format = mode == ValueLabel.DECIMAL_POINT_USER_SPECIFIED ? "F" + ClampInt(decpos, 0, 15) : "G";
            return value.ToString(format, CultureInfo.CurrentCulture) + suffix;
        }
    }

    /// <summary>
    /// Base of the datasets: a name, and the value range along x (X) or y (Y).
    /// </summary>
    public class ChartDataset : ChartObj
    {
        public const int X = 0;
        public const int Y = 1;

        internal string name = "";

        /// <summary>
        /// The good values along axis X or Y.
        /// </summary>
        internal virtual IEnumerable<double> Values(int axis)
        {
            yield break;
        }

        internal bool GetRange(int axis, out double min, out double max)
        {
            min = double.MaxValue;
            max = -double.MaxValue;
            foreach (double v in Values(axis))
            {
                if (!ChartSupport.BGoodValue(v))
                    continue;
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
            return min <= max;
        }
    }

    /// <summary>
    /// A dataset of x, y pairs.
    /// </summary>
    public class SimpleDataset : ChartDataset
    {
        internal DoubleArray xData = new DoubleArray();
        internal DoubleArray yData = new DoubleArray();

        public SimpleDataset()
        {
        }

        public SimpleDataset(string name, double[] x, double[] y)
        {
            InitDataset(name, x, y);
        }

        /// <summary>
        /// Replaces the data; a longer array is cut to the length of the shorter one.
        /// </summary>
        public void InitDataset(string name, double[] x, double[] y)
        {
            int n = Math.Min(x.Length, y.Length);
            this.name = name;
            xData = new DoubleArray(x);
            yData = new DoubleArray(y);
            xData.Resize(n);
            yData.Resize(n);
        }

        public int NumberDatapoints
        {
            get { return xData.Length; }
        }

        public Point2D this[int index]
        {
            get { return new Point2D(xData[index], yData[index]); }
        }

        /// <summary>
        /// Empties the dataset.
        /// </summary>
        public void ResetBuffer()
        {
            xData.Clear();
            yData.Clear();
        }

        public double GetDatasetMin(int axis)
        {
            double min, max;
            GetRange(axis, out min, out max);
            return min;
        }

        public double GetDatasetMax(int axis)
        {
            double min, max;
            GetRange(axis, out min, out max);
            return max;
        }

        internal override IEnumerable<double> Values(int axis)
        {
            return (axis == X ? xData : yData).GetElements();
        }
    }

    /// <summary>
    /// A dataset whose x values are times, kept as calendar milliseconds.
    /// </summary>
    public class TimeSimpleDataset : SimpleDataset
    {
        public TimeSimpleDataset()
        {
        }

        public TimeSimpleDataset(string name, ChartCalendar[] x, double[] y)
        {
            InitDataset(name, x, y);
        }

        public void InitDataset(string name, ChartCalendar[] x, double[] y)
        {
            double[] msecs = new double[x.Length];
            for (int i = 0; i < x.Length; i++)
                msecs[i] = x[i].GetCalendarMsecs();
            InitDataset(name, msecs, y);
        }
    }

    /// <summary>
    /// A dataset of x values with a group of y values at each x (y[group, point]).
    /// </summary>
    public class GroupDataset : ChartDataset
    {
        internal DoubleArray xData = new DoubleArray();
        internal double[,] yData = new double[0, 0];

        public void InitDataset(string name, double[] x, double[,] y)
        {
            this.name = name;
            xData = new DoubleArray(x);
            yData = (double[,])y.Clone();
        }

        public int GetNumberDatapoints()
        {
            return xData.Length;
        }

        internal override IEnumerable<double> Values(int axis)
        {
            if (axis == X)
                return xData.GetElements();
            List<double> all = new List<double>();
            foreach (double v in yData)
                all.Add(v);
            return all;
        }
    }
}
