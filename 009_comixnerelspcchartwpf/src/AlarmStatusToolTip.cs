/*
 * Shows the LongString of a NotesLabel in a TextBox on the chart's DrawingSurface when a press
 * with the configured button lands on that label. OnMouseDown and OnMouseUp pass presses to
 * ShowAlarmStatusToolTip and CloseAlarmStatusToolTip according to toolTipMode. The TextBox's
 * IsEnabled flag records whether the tooltip is currently shown. Labels are registered in
 * alarmList through AddAlarmStatusObject, and the box size and yes/no strings come from static
 * defaults shared by every instance.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using com.ixnerel.chart2dwpf;
namespace com.ixnerel.spcchartwpf
{
    public class AlarmStatusToolTip : MouseListener
    {
        // mouse event that triggers display of tooltip

        public const int MOUSEDOWN_TOOLTIP = 1;
        /// <summary>
        /// This is the default mode, in which each press alternates between showing and closing the
        /// box. MOUSEDOWN_TOOLTIP instead shows the box on press and closes it on release.
        /// </summary>
        public const int MOUSETOGGLE_TOOLTIP = 2;

        internal StringArray alarmString = null;
        public override int ErrorCheck(int nerror)
        {
            int localerr = CHARTOBJ_NOERROR;

            localerr = base.ErrorCheck(nerror);
            if ((localerr != CHARTOBJ_NOERROR) && (nerror != CHARTOBJ_NOERROR))
                return (localerr);

            return (localerr);
        }

        /// <summary>
        /// The box starts hidden and disabled, and IsEnabled being false is what lets the first
        /// toggle-mode press try to show it. Width and height are copied here from the static
        /// defaultTextBoxSize, so changing DefaultTextBoxSize affects only tooltips constructed
        /// afterwards.
        /// </summary>
        private void InitDefaults()
        {
            alarmStringTextBox.Visibility = System.Windows.Visibility.Hidden;
            alarmStringTextBox.IsEnabled = false;
            alarmStringTextBox.Text = "";
            alarmStringTextBox.Height = defaultTextBoxSize.Height;
            alarmStringTextBox.Width = defaultTextBoxSize.Width;
            alarmStringTextBox.Background = new SolidColorBrush(Color.FromRgb(System.Convert.ToByte(255), System.Convert.ToByte(255), System.Convert.ToByte(204)));

            alarmStringTextBox.TextWrapping = TextWrapping.Wrap;
            alarmStringTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            // Z-index 150 stacks the box above sibling elements with a lower index once it is
            // added to DrawingSurface.
            Panel.SetZIndex(alarmStringTextBox, 150);

            PositionType = MouseListener.ROUNDED_BOX;
        }

        /// <summary>
        /// Only the base state, ButtonMask and ObjEnable are copied; the target keeps its own label
        /// list, mode, nudge and TextBox.
        /// </summary>
        public void Copy(AlarmStatusToolTip source)
        {
            if (source != null)
            {
                base.Copy(source);
                ButtonMask = source.ButtonMask;
                ObjEnable = source.ObjEnable;
            }
        }
        public override Object Clone()
        {
            AlarmStatusToolTip newobj = new AlarmStatusToolTip();
            newobj.Copy(this);
            return (newobj);
        }
        internal Point2D startMouseLocation = new Point2D();
        internal Point2D endMouseLocation = new Point2D();
        internal NotesLabel selectedObj = new NotesLabel();
        /// <summary>
        /// This list may hold any object, but only entries that are NotesLabel instances are
        /// hit-tested.
        /// </summary>
        internal ArrayList alarmList = new ArrayList();
        internal TextBox alarmStringTextBox = new TextBox();
        internal int toolTipMode = MOUSETOGGLE_TOOLTIP;
        
        /// <summary>
        /// This offset is truncated to int and added to the box position. With the default (0, -4),
        /// a press at (200, 300) and a height of 100 give left 200 and top 300 - 100 - 4 = 196, so
        /// the box's bottom edge sits 4 units above the pointer.
        /// </summary>
        internal Point2D tooTipNudge = new Point2D(0, -4);
        public AlarmStatusToolTip()
        {

            InitDefaults();
        }
        public AlarmStatusToolTip(ChartView component)
        {
            ChartObjComponent = component;
            InitDefaults();
        }
        public AlarmStatusToolTip(ChartView component, MouseButton buttonmask)
        {
            ChartObjComponent = component;
            ButtonMask = buttonmask;
            InitDefaults();
        }


        /// <summary>
        /// Scans alarmList in order and shows the first label whose CheckIntersection accepts the
        /// press point; the early return stops after one box is added. When nothing is hit, the box
        /// stays hidden and disabled, so in toggle mode the next press tries again.
        /// </summary>
        public void ShowAlarmStatusToolTip(MouseButtonEventArgs mouseevent)
        {
            Point2D mousedownpoint = new Point2D();
            mousedownpoint.SetLocation(mouseevent.GetPosition(ChartObjComponent).X,
                mouseevent.GetPosition(ChartObjComponent).Y);

            if (ObjEnable && (GetMouseButtonPressed(mouseevent) == ButtonMask))
            {
                NearestPointData obj = new NearestPointData();
                NotesLabel o;
                for (int j = 0; j < alarmList.Count; j++)
                {
                    // Entries in alarmList that are not a NotesLabel are skipped, because only a
                    // NotesLabel can be shown.
                    o = alarmList[j] as NotesLabel;
                    if ((o != null) && (o).CheckIntersection(mousedownpoint, obj))
                    {
                        selectedObj = o;
                        alarmStringTextBox.Visibility = System.Windows.Visibility.Visible;
                        alarmStringTextBox.IsEnabled = true;
                        alarmStringTextBox.Background = new SolidColorBrush(Color.FromRgb(System.Convert.ToByte(255), System.Convert.ToByte(255), System.Convert.ToByte(204)));
                        alarmStringTextBox.Text = o.LongString;
                        Canvas.SetLeft(alarmStringTextBox, mousedownpoint.X + (int)tooTipNudge.X);
                        // Subtracting the box height places the box above the press point rather
                        // than below it.
                        Canvas.SetTop(alarmStringTextBox, mousedownpoint.Y - alarmStringTextBox.Height + (int)tooTipNudge.Y);
                        ChartObjComponent.DrawingSurface.Children.Add(alarmStringTextBox);
                        return;
                    }
                }
            }
        }

        public override void OnMouseDown(MouseButtonEventArgs mouseevent)
        {
            if (toolTipMode == MOUSEDOWN_TOOLTIP)
            {
                ShowAlarmStatusToolTip(mouseevent);
            }
            else if (toolTipMode == MOUSETOGGLE_TOOLTIP)
            {
                // A shown box is closed by any press, wherever it lands, because the close path
                // removes the box before it checks the button.
                if (!alarmStringTextBox.IsEnabled)
                    ShowAlarmStatusToolTip(mouseevent);
                else
                    CloseAlarmStatusToolTip(mouseevent);
            }
        }
        public override void OnClick(MouseButtonEventArgs mouseevent)
        {
        }
        public override void OnDoubleClick(MouseButtonEventArgs mouseevent)
        {
        }
        public override void OnMouseMove(MouseEventArgs mouseevent)
        {
        }

        /// <summary>
        /// The box is removed and hidden unconditionally. The end location is recorded and the
        /// chart repainted only when the object is enabled, a label was selected and the pressed
        /// button matches ButtonMask. selectedObj is cleared in every case.
        /// </summary>
        public void CloseAlarmStatusToolTip(MouseButtonEventArgs mouseevent)
        {
            Point2D mouselocation = new Point2D();
            mouselocation.SetLocation(mouseevent.GetPosition(ChartObjComponent).X,
                mouseevent.GetPosition(ChartObjComponent).Y);
            if(alarmStringTextBox != null)
            {
                ChartObjComponent.DrawingSurface.Children.Remove(alarmStringTextBox);
                alarmStringTextBox.Visibility = System.Windows.Visibility.Hidden;
                alarmStringTextBox.IsEnabled = false;
            }
            if (ObjEnable && (selectedObj != null) && (GetMouseButtonPressed(mouseevent) == ButtonMask))
            {
                endMouseLocation.SetLocation(mouselocation.GetX(), mouselocation.GetY());
                ChartObjComponent.InvalidateVisual();
            }
            selectedObj = null;
        }

        /// <summary>
        /// In toggle mode a release does nothing, and closing happens on the next press instead.
        /// </summary>
        public override void OnMouseUp(MouseButtonEventArgs mouseevent)
        {
            if (toolTipMode == MOUSEDOWN_TOOLTIP)
                CloseAlarmStatusToolTip(mouseevent);
        }
        /// <summary>
        /// Returns the index assigned by ArrayList.Add. A ChartLabel that is not a NotesLabel is
        /// stored but never shown.
        /// </summary>
        public int AddAlarmStatusObject(ChartLabel notes)
        {
            return (alarmList.Add(notes));
        }
        public ArrayList AlarmList
        {
            get { return alarmList; }
            set { alarmList = value; }
        }

        public TextBox AlarmStringTextBox
        {
            get { return alarmStringTextBox; }
        }
        internal static Size defaultTextBoxSize = new System.Windows.Size(150, 100);

        public static Size DefaultTextBoxSize
        {
            get { return defaultTextBoxSize; }
            set { defaultTextBoxSize = value; }
        }
        public Point2D TooTipNudge
        {
            get { return tooTipNudge; }
            set { tooTipNudge = value; }
        }
        public int ToolTipMode
        {
            get { return toolTipMode; }
            set { toolTipMode = value; }
        }
        public StringArray AlarmString
        {
            get { return alarmString; }
            set { alarmString = value; }
        }
        /// <summary>
        /// This value is read from SPCChartStrings once, when this type is initialized. Later
        /// SetString calls leave it unchanged, though the DefaultShortStringNo setter can replace
        /// it.
        /// </summary>
        internal static string defaultShortStringNo = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.shortStringNo);
        public static string DefaultShortStringNo
        {
            get { return defaultShortStringNo; }
            set { defaultShortStringNo = value; }
        }

        internal static string defaultShortStringYes = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.shortStringYes);
        public static string DefaultShortStringYes
        {
            get { return defaultShortStringYes; }
            set { defaultShortStringYes = value; }
        }
    }
}
