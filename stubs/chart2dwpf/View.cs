// Stand-in for the charting base library com.ixnerel.chart2dwpf, which is not to be had here.
// It draws nothing. This file holds the view, a WPF FrameworkElement that a host can show (for
// example in an ElementHost): it lays out an empty drawing surface and a horizontal scroll bar,
// keeps its list of chart objects, and passes mouse events on to its mouse listeners. Also here:
// the mouse listeners and the data tooltip, which keep their settings and draw nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace com.ixnerel.chart2dwpf
{
    public class ChartView : FrameworkElement
    {
        public const int COPY_RESIZE = 1;

        private static readonly List<string> dlls = new List<string>();

        private readonly List<GraphObj> chartObjects = new List<GraphObj>();
        private readonly Canvas drawingSurface = new Canvas { Background = Brushes.Transparent };
        private readonly ScrollBar hScrollBar1 = new ScrollBar { Orientation = Orientation.Horizontal, Visibility = Visibility.Collapsed };
        private MouseListener currentMouseListener;
        private Size preferredSize = new Size(600, 400);
        private int resizeMode;

        public ChartView()
        {
            AddVisualChild(drawingSurface);
            AddVisualChild(hScrollBar1);
        }

        /// <summary>
        /// Records a module that uses the library.
        /// </summary>
        public static void AddDLL(string filename)
        {
            dlls.Add(filename);
        }

        public Canvas DrawingSurface
        {
            get { return drawingSurface; }
        }

        public ScrollBar HScrollBar1
        {
            get { return hScrollBar1; }
        }

        public bool EnableHScrollBar1
        {
            get { return hScrollBar1.Visibility == Visibility.Visible; }
            set { hScrollBar1.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The size the view asks for when its host leaves the size open.
        /// </summary>
        public Size PreferredSize
        {
            get { return preferredSize; }
            set
            {
                preferredSize = value;
                InvalidateMeasure();
            }
        }

        public bool IsDesignMode
        {
            get { return DesignerProperties.GetIsInDesignMode(this); }
        }

        public MultiMouseListener MouseListeners { get; } = new MultiMouseListener();

        public void SetCurrentMouseListener(MouseListener listener)
        {
            currentMouseListener = listener;
        }

        public void SetResizeMode(int mode)
        {
            resizeMode = mode;
        }

        public void Copy(ChartView source)
        {
            if (source == null)
                return;
            PreferredSize = source.preferredSize;
            resizeMode = source.resizeMode;
        }

        public void AddChartObject(GraphObj obj)
        {
            chartObjects.Add(obj);
        }

        public void ResetChartObjectList()
        {
            chartObjects.Clear();
        }

        /// <summary>
        /// Has each chart object, back to front by z-order, draw itself (the stand-in's objects draw
        /// nothing) after telling its coordinates the view's size in pixels.
        /// </summary>
        public virtual void Draw()
        {
            foreach (GraphObj obj in chartObjects.OrderBy(o => o.ZOrder).ToList())
            {
                if (obj.ChartObjScale != null)
                {
                    obj.ChartObjScale.deviceWidth = ActualWidth > 0 ? ActualWidth : preferredSize.Width;
                    obj.ChartObjScale.deviceHeight = ActualHeight > 0 ? ActualHeight : preferredSize.Height;
                }
                obj.Draw();
            }
        }

        protected override int VisualChildrenCount
        {
            get { return 2; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return index == 0 ? (Visual)drawingSurface : hScrollBar1;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            drawingSurface.Measure(availableSize);
            hScrollBar1.Measure(availableSize);
            return new Size(double.IsInfinity(availableSize.Width) ? preferredSize.Width : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? preferredSize.Height : availableSize.Height);
        }

        /// <summary>
        /// The drawing surface fills the view; the scroll bar runs along its bottom edge.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            drawingSurface.Arrange(new Rect(finalSize));
            double height = hScrollBar1.DesiredSize.Height;
            hScrollBar1.Arrange(new Rect(0, System.Math.Max(0, finalSize.Height - height), finalSize.Width, height));
            return finalSize;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (MouseListener listener in Listeners())
            {
                if (e.ClickCount == 2)
                    listener.OnDoubleClick(e);
                else
                    listener.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            foreach (MouseListener listener in Listeners())
            {
                listener.OnMouseUp(e);
                listener.OnClick(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            foreach (MouseListener listener in Listeners())
                listener.OnMouseMove(e);
        }

        /// <summary>
        /// The enabled listeners: the current one, then those added to MouseListeners.
        /// </summary>
        private List<MouseListener> Listeners()
        {
            List<MouseListener> listeners = new List<MouseListener>();
            if (currentMouseListener != null)
                listeners.Add(currentMouseListener);
            listeners.AddRange(MouseListeners.listeners);
            return listeners.FindAll(l => l.ObjEnable);
        }
    }

    /// <summary>
    /// Receives the mouse events of the view it belongs to; the base class ignores them.
    /// </summary>
    public class MouseListener : GraphObj
    {
        /// <summary>Tooltip shape: a box with rounded corners.</summary>
        public const int ROUNDED_BOX = 1;

        public MouseButton ButtonMask { get; set; } = MouseButton.Left;
        public bool ObjEnable { get; set; } = true;
        public int PositionType { get; set; }

        public void SetEnable(bool enable)
        {
            ObjEnable = enable;
        }

        public MouseButton GetMouseButtonPressed(MouseButtonEventArgs e)
        {
            return e.ChangedButton;
        }

        public virtual void OnMouseDown(MouseButtonEventArgs e) { }
        public virtual void OnMouseUp(MouseButtonEventArgs e) { }
        public virtual void OnClick(MouseButtonEventArgs e) { }
        public virtual void OnDoubleClick(MouseButtonEventArgs e) { }
        public virtual void OnMouseMove(MouseEventArgs e) { }
    }

    /// <summary>
    /// A list of mouse listeners of one view.
    /// </summary>
    public class MultiMouseListener : MouseListener
    {
        internal readonly List<MouseListener> listeners = new List<MouseListener>();

        /// <summary>
        /// Adds listener once; adding it again leaves the list as it is.
        /// </summary>
        public void AddMouseListener(MouseListener listener)
        {
            if (!listeners.Contains(listener))
                listeners.Add(listener);
        }

        public void ResetArrayList()
        {
            listeners.Clear();
        }
    }

    /// <summary>
    /// The data tooltip: its text, value and symbol templates. Since nothing is drawn, no point is
    /// ever selected, and the selection getters return null.
    /// </summary>
    public class DataToolTip : MouseListener
    {
        public const int XY_VALUE = 3;

        internal int dataToolTipFormat = XY_VALUE;
        internal ChartSymbol toolTipSymbol = new ChartSymbol();
        internal NearestPointData nearestPoint = new NearestPointData();
        internal Point2D actualCursorPosition = new Point2D();

        public DataToolTip()
        {
        }

        public DataToolTip(ChartView component)
        {
            ChartObjComponent = component;
        }

        public ChartText TextTemplate { get; private set; } = new ChartText();
        public ChartLabel XValueTemplate { get; private set; } = new NumericLabel();
        public NumericLabel YValueTemplate { get; private set; } = new NumericLabel();
        public bool TooltipActive { get; set; }

        public void SetTextTemplate(ChartText template) { TextTemplate = template; }
        public void SetXValueTemplate(ChartLabel template) { XValueTemplate = template; }
        public void SetYValueTemplate(NumericLabel template) { YValueTemplate = template; }
        public NumericLabel GetYValueTemplate() { return YValueTemplate; }
        public void SetToolTipSymbol(ChartSymbol symbol) { toolTipSymbol = symbol; }
        public ChartSymbol GetToolTipSymbol() { return toolTipSymbol; }
        public void SetDataToolTipFormat(int format) { dataToolTipFormat = format; }

        public ChartDataset GetSelectedDataset() { return null; }
        public ChartPlot GetSelectedPlotObj() { return null; }
        public PhysicalCoordinates GetSelectedCoordinateSystem() { return null; }
        public NearestPointData GetNearestPoint() { return nearestPoint; }
        public Point2D GetActualCursorPosition() { return actualCursorPosition; }

        /// <summary>
        /// The text for the selected point; with no point ever selected, it is empty.
        /// </summary>
        public string MakeDefaultDataToolTipString()
        {
            return "";
        }
    }
}
