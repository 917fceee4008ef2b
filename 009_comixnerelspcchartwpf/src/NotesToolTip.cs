namespace com.ixnerel.spcchartwpf
{
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections;
using com.ixnerel.chart2dwpf;

/// <summary>
/// Mouse listener that pops up an editable text box over a chart's note marker and writes the
/// edited text back to the marker and to NotesString when the box closes.
/// </summary>
public  class NotesToolTip : MouseListener
{
    /// <summary>
    /// tooltip popup when left mouse button is pressed.
    /// <para>tooltip is closed when left mouse button is released.</para>
    /// </summary>
    public const int MOUSEDOWN_TOOLTIP = 1;

    /// <summary>
    /// tooltip popup when left mouse button is pressed.
    /// <para>tooltip is closed when left mouse button is pressed.</para>
    /// </summary>
    public const int MOUSETOGGLE_TOOLTIP = 2;
	
	/// <summary>
	/// Shared by every instance; changing DefaultTextBoxSize affects only tool tips whose
	/// InitDefaults runs afterwards.
	/// </summary>
	internal static Size defaultTextBoxSize=new Size(150,100);
    internal static String defaultShortStringNo=SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.shortStringNo); ///< string that shows up in edit field box if no note present
    internal static String defaultShortStringYes = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.shortStringYes); ///< string that shows up in edit field box if note present
    internal Point2D startMouseLocation=new Point2D(); ///< Starting x and y point of mouse cursor while being dragged.
    internal Point2D endMouseLocation=new Point2D(); ///< Ending x and y point of mouse cursor while being dragged.
    /// <summary>
    /// Set when a marker is hit and set to null on close, so after the first close it is null until
    /// the next hit.
    /// </summary>
    internal NotesLabel selectedObj=null; ///< NotesLabel objected location is near
    internal ArrayList notesList = new ArrayList();
    internal TextBox notesRichTextBox = new TextBox();
    /// <summary>
    /// Defaults to toggle mode: one press opens the box, the next press saves and closes it.
    /// </summary>
    internal int toolTipMode = MOUSETOGGLE_TOOLTIP;
    /// <summary>
    /// Added to the box position; the negative Y lifts the box 4 pixels above the point where it
    /// would otherwise sit.
    /// </summary>
    internal Point2D tooTipNudge = new Point2D(0.0, -4.0);
    /// <summary>
    /// Must be assigned before a note is closed, because CloseNotesToolTip writes to it by the
    /// marker's StringIndex.
    /// </summary>
    internal StringArray notesString;

    public override int ErrorCheck(int nerror)
    {
        int status = 0;

        status = base.ErrorCheck(nerror);

        return status;
    }

    private void InitDefaults()
    {
        // The box starts hidden and disabled; IsEnabled is the flag OnMouseDown tests to choose
        // between showing and closing.
        notesRichTextBox.Visibility = Visibility.Hidden;
        notesRichTextBox.IsEnabled = false;
        notesRichTextBox.Text = "";
        notesRichTextBox.Width = defaultTextBoxSize.Width;
        notesRichTextBox.Height = defaultTextBoxSize.Height;
        notesRichTextBox.TextWrapping = TextWrapping.Wrap;
        notesRichTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        // Lets Enter add a line break, so notes can span several lines.
        notesRichTextBox.AcceptsReturn = true;
        // Keeps the box drawn above chart items that have a lower z-index on the drawing surface.
        Panel.SetZIndex(notesRichTextBox, 150);

        PositionType = 3;
    }
    /// <summary>
    /// Copy the attributes of the source object to this instance.
    /// </summary>
    /// <param name="source"> - Object to copy attributes from.</param>
    public void Copy(NotesToolTip source)
    {
        // A null source leaves this instance unchanged.
        if (source != null)
        {
            base.Copy(source);
            ButtonMask = source.ButtonMask;
            ObjEnable = source.ObjEnable;
        }
    }
    /// <summary>
    /// Return clone of current object instance.
    /// </summary>
    /// <returns>Cloned version of current object.</returns>
    public override object Clone()
    {
        NotesToolTip tempobj = new NotesToolTip();
        tempobj.Copy(this);

        return tempobj;
    }

    /// <summary>
    /// NotesToolTip instance to provide the notes container labeled notesList.<para></para>
    /// NotesToolTip is a MouseListener that used the notesList to supply the tooltip text when the tooltip text is visible.
    /// </summary>
    public NotesToolTip()
        : base()
    {
        InitDefaults();
    }
    /// <summary>
    /// NotesToolTip instance to provide the notes container labeled notesList.<para></para>
    ///  NotesToolTip is a MouseListener that used the notesList to supply the tooltip text when the tooltip text is visible.
    /// </summary>
    /// <param name="component">component required to get setup information (like horizontal and vertical resolution.</param>
    public NotesToolTip(ChartView  component)
        : base()
    {
        ChartObjComponent = component;
        InitDefaults();
    }
    /// <summary>
    /// NotesToolTip instance to provide the notes container labeled notesList.<para></para>
    /// NotesToolTip is a MouseListener that used the notesList to supply the tooltip text when the tooltip text is visible.
    /// </summary>
    /// <param name="component">component required to get setup information (like horizontal and vertical resolution.</param>
    /// <param name="buttonmask"> mouse button that will cause the notes to be displayed. </param>
    public NotesToolTip(ChartView  component, MouseButton buttonmask)
        : base()
    {
        ChartObjComponent = component;
        ButtonMask = buttonmask;
        InitDefaults();
    }
    /// <summary>
    /// Show tooltip with notes.
    /// </summary>
    /// <param name="mouseevent">Mouse event.</param>
    public void ShowNotesToolTip(MouseButtonEventArgs  mouseevent)
    {
        Point2D sampleloc = new Point2D();
        sampleloc.SetLocation(mouseevent.GetPosition(ChartObjComponent).X, mouseevent.GetPosition(ChartObjComponent).Y);

        // Nothing opens when the listener is disabled or a button other than ButtonMask was
        // pressed.
        if (ObjEnable && GetMouseButtonPressed(mouseevent) == ButtonMask)
        {
            NearestPointData result = new NearestPointData();
            // The first marker in list order that contains the click wins; later overlapping
            // markers are ignored.
            for (int i = 0; i < notesList.Count; i++)
            {
                NotesLabel notesobj = (NotesLabel)notesList[i];
                if (notesobj.CheckIntersection(sampleloc, result))
                {
                    selectedObj = notesobj;
                    notesRichTextBox.Visibility = Visibility.Visible;
                    notesRichTextBox.IsEnabled = true;
                    // The box shows the marker's full note, not its short marker text.
                    notesRichTextBox.Text = notesobj.LongString;

                    Canvas.SetLeft(notesRichTextBox,sampleloc.X+(int)tooTipNudge.X);
                    // Subtracting the box height puts the box's bottom edge at the click, for
                    // example a click at Y 300 with height 100 and nudge -4 gives a top of 196.
                    Canvas.SetTop(notesRichTextBox,sampleloc.Y - notesRichTextBox.Height+ (int)tooTipNudge.Y);
                    // The box is added to the surface only on a hit and removed again on close, so
                    // it belongs to the surface only while open.
                    ChartObjComponent.DrawingSurface.Children.Add(notesRichTextBox);
                    // Returning after the first hit avoids adding the same box to the surface
                    // twice.
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Mouse down event handler.
    /// </summary>
    /// <param name="mouseevent"> Mouse event.</param>
    public override void OnMouseDown(MouseButtonEventArgs  mouseevent)
    {
        if (toolTipMode == MOUSEDOWN_TOOLTIP)
        {
            ShowNotesToolTip(mouseevent);
        }
        else if (toolTipMode == MOUSETOGGLE_TOOLTIP)
        {
            // In toggle mode the enabled state of the box tells whether a note is open, so any
            // press while it is open closes it, wherever the click lands.
            if (notesRichTextBox.IsEnabled == false)
            {
                ShowNotesToolTip(mouseevent);
            }
            else
            {
                CloseNotesToolTip(mouseevent);
            }
        }


    }
    /// <summary>
    /// Mouse click event handler.
    /// </summary>
    /// <param name="mouseevent">Mouse event.</param>
    public override void OnClick(MouseButtonEventArgs  mouseevent)
    {

    }
    /// <summary>
    /// Mouse double click event handler.
    /// </summary>
    /// <param name="mouseevent">Mouse event.</param>
    public override void OnDoubleClick(MouseButtonEventArgs  mouseevent)
    {

    }
    public override void OnMouseMove(MouseEventArgs  mouseevent)
    {

    }

    /// <summary>
    /// Close tooltip window.
    /// </summary>
    /// <param name="mouseevent">Mouse event.</param>
    public void CloseNotesToolTip(MouseButtonEventArgs  mouseevent)
    {
        Point2D samplelocation = new Point2D();
        samplelocation.SetLocation(mouseevent.GetPosition(ChartObjComponent).X, mouseevent.GetPosition(ChartObjComponent).Y);
        NotesLabel notesobj = selectedObj;

        // When no marker was selected, nothing is saved and the box stays as it is.
        if (notesRichTextBox != null && notesobj != null)
        {
            // The edited text replaces the marker's full note, and an empty note switches the
            // marker to the "no note" text.
            notesobj.LongString = notesRichTextBox.Text;
            if (notesRichTextBox.Text.Length > 0)
            {
                notesobj.ShortString = defaultShortStringYes;
            }
            else
            {
                notesobj.ShortString = defaultShortStringNo;
            }

            // Redraws the marker so the new short text shows at once.
            notesobj.Draw();
            // Keeps the chart's notes array in step with the marker, through the index stored in
            // the marker.
            notesString[notesobj.StringIndex] = notesRichTextBox.Text;

            ChartObjComponent.DrawingSurface.Children.Remove(notesRichTextBox);
            notesRichTextBox.Visibility = Visibility.Hidden;
            notesRichTextBox.IsEnabled = false;
        }

        // Runs only when the closing press uses ButtonMask; in toggle mode a press with another
        // button still saves and closes the box.
        if (ObjEnable && (selectedObj != null) && (GetMouseButtonPressed(mouseevent) == ButtonMask))
        {
            endMouseLocation.SetLocation(samplelocation.GetX(), samplelocation.GetY());
            selectedObj.LongStringEnable = false;
        }
        // Clearing the selection means a second close with no new hit saves nothing.
        selectedObj = null;
    }
    /// <summary>
    /// Mouse up event handler.
    /// </summary>
    /// <param name="mouseevent"> Mouse event.</param>
    public override void OnMouseUp(MouseButtonEventArgs  mouseevent)
    {
        if (toolTipMode == MOUSEDOWN_TOOLTIP)
        {
            CloseNotesToolTip(mouseevent);
        }
    }
    /// <summary>
    /// Add notes object to list of notes objects used in tooltip.
    /// </summary>
    /// <param name="notes">Notes object.</param>
    /// <returns>object added to array.</returns>
    public int AddNotesObject(NotesLabel notes)
    {
        // Returns the list index at which the marker was added.
        return  notesList.Add(notes);
    }

    /// <summary>
    /// List of notes to search when tooltip event occurs.
    /// </summary>
    public ArrayList NotesList
    {
        get
        {
            return notesList;
        }
        set
        {
            notesList = value;
        }
    }

    /// <summary>
    /// Edit field window. editRichTextBox is the window that pops up useing the default tooltip window
    /// allowing the notes array entrie using the editfield window to be edited by the user.
    /// </summary>
    public TextBox NotesRichTextBox
    {
        get
        {
            return notesRichTextBox;

        }
    }
    /// <summary>
    /// Get/Set default size of text box in pixels.
    /// </summary>
    public static Size DefaultTextBoxSize
    {
        get
        {
            return defaultTextBoxSize;

        }
        set
        {
            defaultTextBoxSize = value;
        }
    }
    /// <summary>
    /// Get/Set tooltip nudge in pixels.
    /// </summary>
    public Point2D TooTipNudge
    {
        get
        {
            return tooTipNudge;

        }
        set
        {
            tooTipNudge = value;
        }
    }
    /// <summary>
    /// Get/Set tooltip mode
    /// <para>ToolTip appears on mouse down, disappears on mouse up = MOUSEDOWN_TOOLTIP</para>
    /// <para>ToolTip appears on mouse down, toggle on/off on mouse down = MOUSETOGGLE_TOOLTIP</para>
    /// </summary>
    public int ToolTipMode
    {
        get
        {
            return toolTipMode;

        }
        set
        {
            toolTipMode = value;
        }
    }
    /// <summary>
    /// Notes string object array.
    /// <para>Assign member spcNotesObj the value of SPCTimeVariableLimits. notesString property when using with</para>
    /// <para>SPCTimeVariableLimits.</para>
    /// </summary>
    public StringArray NotesString
    {
        get
        {
            return notesString;
        }
        set
        {
            notesString = value;
        }
    }
    /// <summary>
    /// Object that contains the text that is shown in the notes window if no note is present.
    /// </summary>
    public static String DefaultShortStringNo
    {
        get
        {
            return defaultShortStringNo;

        }
        set
        {
            defaultShortStringNo = value;
        }
    }
    /// <summary>
    /// Object that contains the text that is shown in the notes window if a note is present.
    /// </summary>
    public static String DefaultShortStringYes
    {
        get
        {
            return defaultShortStringYes;
        }
        set
        {
            defaultShortStringYes = value;
        }
    }
}

}
