using System;
using System.Collections;
using System.Windows;
using System.Windows.Media;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
	/// <summary>
	/// Used to organize text and numbers in columns and rows.
	/// </summary>
	/// <remarks></remarks>
	public class SPCGeneralizedTableDisplay : ChartObj
	{
		/// <summary>
		/// Each Add*Item call appends its label, in the order added. Starts with room for 1000
		/// entries and grows past that; GetChartLabel reads from it by index, so an index outside
		/// the filled range throws.
		/// </summary>
		internal ArrayList chartLabelArray = new ArrayList(1000);

		/// <summary>
		/// Set the origin of the first cell in the table from the bottom.
		/// </summary>
		/// <remarks></remarks>
		internal double startRowPosition = 0.001;

		/// <summary>
		/// The current row from the bottom.
		/// </summary>
		/// <remarks></remarks>
		internal double currentRowPosition = 0.001;

		/// <summary>
		/// The current column from the left in the table.
		/// </summary>
		/// <remarks></remarks>
		internal double startColumnPosition = 0.01;

		/// <summary>
		/// The current column from the left in the table.
		/// </summary>
		/// <remarks></remarks>
		internal double currentColumnPosition = 0.01;

		/// <summary>
		/// Uses the row spacing between each row of text.
		/// </summary>
		/// <remarks></remarks>
		internal double textRowSpacing = 0.035;

		/// <summary>
		/// Uses the column spacing between each column of text.
		/// </summary>
		/// <remarks></remarks>
		internal double textColumnSpacing = 0.2;

		/// <summary>
		/// Uses the row spacing between each row of numeric.
		/// </summary>
		/// <remarks></remarks>
		internal double numericRowSpacing = 0.03;

		/// <summary>
		/// Uses the column spacing between each column of numeric.
		/// </summary>
		/// <remarks></remarks>
		internal double numericColumnSpacing = 0.05375;

		/// <summary>
		/// Uses the row spacing between each row of time cells.
		/// </summary>
		internal double timeRowSpacing = 0.03;

		/// <summary>
		/// Uses the column spacing between each column of time values.
		/// </summary>
		internal double timeColumnSpacing = 0.05375;

		/// <summary>
		/// Strings in this container are used as a display item in the attribute table.
		/// </summary>
		/// <remarks></remarks>
		internal TimeLabel timeItemTemplate = new TimeLabel();

		/// <summary>
		/// Strings in this container are used as a display item in the attribute table.
		/// </summary>
		/// <remarks></remarks>
		internal NumericLabel sampleItemTemplate = new NumericLabel();

		/// <summary>
		/// Template cloned by the AddCalculatedItem overloads that take a value, so that changes to
		/// one cell never reach the template or other cells.
		/// </summary>
		internal NumericLabel calculatedItemTemplate = new NumericLabel();

		/// <summary>
		/// Strings in this container are used as a display item in the attribute table.
		/// </summary>
		/// <remarks></remarks>
		internal NumericLabel processCapabilityItemTemplate = new NumericLabel();

		/// <summary>
		/// Strings in this container are used as a display item in the attribute table.
		/// </summary>
		/// <remarks></remarks>
		internal StringLabel stringItemTemplate = new StringLabel();

		/// <summary>
		/// Strings in this container are used as a display item in the attribute table.
		/// </summary>
		/// <remarks></remarks>
		internal NotesLabel notesItemTemplate = new NotesLabel();

		/// <summary>
		/// Static variable to hold font for attribute table.
		/// </summary>
		/// <remarks></remarks>
		internal static ChartFont defaultTableFont = new ChartFont(SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.chartFont), 12.0, FontStyles.Normal);

		/// <summary>
		/// Font to use for the time display items.
		/// </summary>
		/// <remarks></remarks>
		internal ChartFont timeLabelFont = defaultTableFont;

		/// <summary>
		/// Font to use for the numerid attribute items.
		/// </summary>
		/// <remarks></remarks>
		internal ChartFont sampleLabelFont = defaultTableFont;

		/// <summary>
		/// Font that InitDefaults and the CalculatedLabelFont setter push into
		/// calculatedItemTemplate.
		/// </summary>
		internal ChartFont calculatedLabelFont = defaultTableFont;

		/// <summary>
		/// Font that InitDefaults and the ProcessCapabilityLabelFont setter push into
		/// processCapabilityItemTemplate.
		/// </summary>
		internal ChartFont processCapabilityLabelFont = defaultTableFont;

		/// <summary>
		/// Font to use for the string attribute items.
		/// </summary>
		/// <remarks></remarks>
		internal ChartFont stringLabelFont = defaultTableFont;

		/// <summary>
		/// Font to use for the notes attribute items.
		/// </summary>
		/// <remarks></remarks>
		internal ChartFont notesLabelFont = defaultTableFont;

		/// <summary>
		/// Second table background alternating color, default is white.
		/// </summary>
		/// <remarks></remarks>
		internal Color backgroundColor2 = Colors.White;

		/// <summary>
		/// Primary background color for single color or first color in striped background modes, default is QCAquaBlue.
		/// </summary>
		/// <remarks></remarks>
		internal Color backgroundColor1 = Color.FromRgb(0, 255, 204);

		/// <summary>
		/// Striped by default. IncrementRow draws a row bar for any value above
		/// TABLE_NO_COLOR_BACKGROUND, not only for the named modes.
		/// </summary>
		internal int tableBackgroundMode = TABLE_STRIPED_COLOR_BACKGROUND;

		/// <summary>
		/// Default coordinate system to use for the table.
		/// </summary>
		/// <remarks></remarks>
		internal CartesianCoordinates defaultCoordinates = new CartesianCoordinates();

		/// <summary>
		/// Incremental shift of the display items from the top of the row..
		/// </summary>
		/// <remarks></remarks>
		internal double textRowOffset = 0.003;

		/// <summary>
		/// Incremental offset of the bar example as a fracion of normalized chart width.
		/// </summary>
		/// <remarks></remarks>
		internal double backgroundBarXOffset = 0.002;

		/// <summary>
		/// Width of the background color lines around each table cell..
		/// </summary>
		/// <remarks></remarks>
		internal double backgroundLineWidth = 1.0;

		/// <summary>
		/// This constant indicates that the next row of data is a text row.
		/// </summary>
		/// <remarks></remarks>
		public const int TEXT_ROW_SPACING = 0;

		/// <summary>
		/// This constant indicates that the next row of data is a numeric row.
		/// </summary>
		/// <remarks></remarks>
		public const int NUMERIC_ROW_SPACING = 1;

		/// <summary>
		/// Background modes for tableBackgroundMode. Only 0 suppresses the row bars. Mode 2
		/// alternates colours by row. Modes 3 and 4 draw every bar with both colours. Mode 4 also
		/// draws a bar around each cell as it is added.
		/// </summary>
		public const int TABLE_NO_COLOR_BACKGROUND = 0;
		public const int TABLE_SINGLE_COLOR_BACKGROUND = 1;
		public const int TABLE_STRIPED_COLOR_BACKGROUND = 2;
		public const int TABLE_SINGLE_COLOR_BACKGROUND_GRID = 3;
		public const int TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL = 4;
		/// <summary>
		/// Mode for emphasising one cell: a rectangle aligned with the cell's column, filled with
		/// backgroundColor1 and outlined with backgroundColor2.
		/// </summary>
		public const int TABLE_BG_RECTANGLE_XALIGNED = TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL;
		
		/// <summary>
		/// Counts the rows started by IncrementRow since InitDefaults. Its parity chooses the
		/// stripe colour.
		/// </summary>
		internal int rowCounter = 0;
		/// <summary>
		/// Every Add method and IncrementRow draw into this view. It must be set, so the
		/// parameterless constructor only suits an object that Copy fills or that never adds items.
		/// </summary>
		internal ChartView chartVu;

		/// <summary>
		/// Copies the <see cref="SPCGeneralizedTableDisplay" /> source object over to this object.
		/// </summary>
		/// <param name="source">this is the <see cref="SPCGeneralizedTableDisplay" /> source object to copy</param>
		/// <remarks></remarks>
		new public void Copy(SPCGeneralizedTableDisplay source)
		{
			// A null source leaves this object unchanged.
			if (source != null)
			{
				// Copies the base ChartObj state first. The fields below then overwrite anything
				// belonging to this table.
				base.Copy(source);

				startRowPosition = source.startRowPosition;
				currentRowPosition = source.currentRowPosition;

				startColumnPosition = source.startColumnPosition;
				currentColumnPosition = source.currentColumnPosition;

				textRowSpacing = source.textRowSpacing;
				textColumnSpacing = source.textColumnSpacing;

				numericRowSpacing = source.numericRowSpacing;
				numericColumnSpacing = source.numericColumnSpacing;

				timeRowSpacing = source.timeRowSpacing;
				timeColumnSpacing = source.timeColumnSpacing;

				// Copying rowCounter keeps the stripe phase, so the next row of the copy gets the
				// same colour the source's next row would get.
				rowCounter = source.rowCounter;

				// The templates are cloned, so restyling the copy's templates does not restyle the
				// source. Fonts below are copied as references.
				timeItemTemplate = (TimeLabel)(source.timeItemTemplate.Clone());
				sampleItemTemplate = (NumericLabel)(source.sampleItemTemplate.Clone());
				calculatedItemTemplate = (NumericLabel)(source.calculatedItemTemplate.Clone());
				processCapabilityItemTemplate = (NumericLabel)(source.processCapabilityItemTemplate.Clone());
				stringItemTemplate = (StringLabel)(source.stringItemTemplate.Clone());
				notesItemTemplate = (NotesLabel)(source.notesItemTemplate.Clone());

				timeLabelFont = source.timeLabelFont;
				sampleLabelFont = source.sampleLabelFont;
				calculatedLabelFont = source.calculatedLabelFont;
				stringLabelFont = source.stringLabelFont;
				notesLabelFont = source.notesLabelFont;

				backgroundColor2 = source.backgroundColor2;
				backgroundColor1 = source.backgroundColor1;
				backgroundLineWidth = source.backgroundLineWidth;
				chartVu = source.chartVu;
			}
		}

		/// <summary>
		/// Creates a copy of this <see cref="SPCGeneralizedTableDisplay" /> object.
		/// </summary>
		/// <returns>Returns a copy of the object</returns>
		/// <remarks></remarks>
		public override object Clone()
		{
			// The constructor runs InitDefaults before Copy, so any field Copy does not set keeps
			// its default value.
			SPCGeneralizedTableDisplay c = new SPCGeneralizedTableDisplay();

			c.Copy(this);
			return c;
		}

		/// <summary>
		/// Set all the attributes of the <see cref="SPCGeneralizedTableDisplay" /> object to their default values.
		/// </summary>
		/// <remarks></remarks>
		public void InitDefaults()
		{
			// Restarting the count makes the first row bar after this odd (1), which gives it
			// backgroundColor2 in striped mode.
			rowCounter = 0;
			timeItemTemplate.TextFont = timeLabelFont;
			// The time template is given format 6 and, like the numeric templates, x-justification
			// 1. String and notes templates use 0.
			timeItemTemplate.TimeFormat = 6;
			timeItemTemplate.XJust = 1;

			sampleItemTemplate.TextFont = sampleLabelFont;
			sampleItemTemplate.XJust = 1;
			// Assigns -1 to the template's DecimalPos. The overloads that take decs treat -1 as
			// "keep the template's DecimalPos".
			sampleItemTemplate.DecimalPos = -1;

			calculatedItemTemplate.TextFont = calculatedLabelFont;
			calculatedItemTemplate.XJust = 1;
			calculatedItemTemplate.DecimalPos = -1;

			processCapabilityItemTemplate.TextFont = processCapabilityLabelFont;
			processCapabilityItemTemplate.XJust = 1;
			processCapabilityItemTemplate.DecimalPos = -1;

			stringItemTemplate.TextFont = stringLabelFont;
			stringItemTemplate.XJust = 0;

			notesItemTemplate.TextFont = notesLabelFont;
			notesItemTemplate.XJust = 0;

			// Puts the cursor back at the table origin. Changes to StartRowPosition or
			// StartColumnPosition take effect only through this reset or a later IncrementRow.
			currentRowPosition = startRowPosition;
			currentColumnPosition = startColumnPosition;
			// The table is filled again from its first item.
			chartLabelArray.Clear();
		}

		/// <summary>
		/// Add a background bar to fill the table cells with a color
		/// </summary>
		/// <param name="startx">the starting x-position of the bar</param>
		/// <param name="starty">the starting y-position of the bar</param>
		/// <param name="stopx">the stopping x-position of the bar  in the default coordinate system</param>
		/// <param name="stopy">the stopping y-position of the bar  in the default coordinate system</param>
		/// <remarks></remarks>
		public void AddHorizontalBar(double startx, double starty, double stopx, double stopy)
		{
			// Modes without their own branch (single colour, and any other positive value) use
			// backgroundColor1 for both colours of the attribute.
			Color fillColor = backgroundColor1;
			ChartAttribute attrib1 = new ChartAttribute(backgroundColor1, 1.0, DashStyles.Solid, backgroundColor1);

			if (tableBackgroundMode == TABLE_STRIPED_COLOR_BACKGROUND)
			{
				// rowCounter is incremented before the bar is drawn. Rows 1, 3, 5 therefore get
				// backgroundColor2 and rows 2, 4, 6 get backgroundColor1.
				if (rowCounter % 2 == 0)
					fillColor = backgroundColor1;
				else
					fillColor = backgroundColor2;
				attrib1 = new ChartAttribute(fillColor, 1.0, DashStyles.Solid, fillColor);
			}
			else if ((tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRID) || (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL))
			{
				fillColor = backgroundColor2;
				// In the grid modes the two colours of the attribute differ: backgroundColor2
				// comes first and backgroundColor1 last. The other branches pass one colour twice.
				attrib1 = new ChartAttribute(backgroundColor2, 1.0, DashStyles.Solid, backgroundColor1);
			}
			AddHorizontalBar(startx, starty, stopx, stopy, attrib1);
		}

		/// <summary>
		/// Add a background bar to fill the table cells with a color
		/// </summary>
		/// <param name="startx">the starting x-position of the bar</param>
		/// <param name="starty">the starting y-position of the bar</param>
		/// <param name="stopx">the stopping x-position of the bar  in the default coordinate system</param>
		/// <param name="stopy">the stopping y-position of the bar  in the default coordinate system</param>
		/// <param name="attrib1"> the <see cref="ChartAttribute" /> attributes, such as line width and color, to use for the table bar</param>
		/// <remarks></remarks>
		public void AddHorizontalBar(double startx, double starty, double stopx, double stopy, ChartAttribute attrib1)
		{
			Rectangle2D rect1 = new Rectangle2D();
			double dotsPerPoint = 0;
			// The guard keeps a zero-width view from causing a division by zero.
			if (chartVu.Width > 0)
				dotsPerPoint = attrib1.LineWidth / chartVu.Width;

			// The bar is built from its two diagonal corners in the table's 0 to 1 coordinates.
			// Either corner order gives the same frame.
			rect1.SetFrameFromDiagonal(startx, starty, stopx, stopy);
			RectangleGeometry rectGeometry = new RectangleGeometry(rect1.GetRect());

			PathGeometry pathGeometry = new PathGeometry();
			pathGeometry.AddGeometry(rectGeometry);
			ChartShape cs = new ChartShape(defaultCoordinates, pathGeometry, 3, 0.0, 0.0, 3, 0);
			cs.SetChartObjAttributes(attrib1);
			// Every bar gets this same fixed ZOrder, whatever row or cell it belongs to.
			cs.ZOrder = 40;
			chartVu.AddChartObject(cs);
		}

		/// <summary>
		/// SPCGeneralized constructor.
		/// </summary>
		/// <remarks></remarks>
		public SPCGeneralizedTableDisplay()
		{
			InitDefaults();
		}

		/// <summary>
		/// Constructor used to create background rectangles for each row in the chart plot with alternative colors
		/// </summary>
		/// <param name="chartvu">ChartView object storing any attribute display items</param>
		/// <remarks></remarks>
		public SPCGeneralizedTableDisplay(ChartView chartvu)
		{
			// The view must be set before InitDefaults and before any row or item is added,
			// because those draw into it.
			chartVu = chartvu;
			InitDefaults();
		}

		/// <summary>
		/// Increment for the next row of display items with a user-defined row shift value.
		/// </summary>
		/// <param name="spacing">The amount that the next line should be _ offset from the current line.</param>
		/// <remarks></remarks>
		public void IncrementRow(double spacing)
		{
			double startHeight = 0, newHeight = 0;
			// The old position is saved before advancing, so the bar spans the band the row has
			// just occupied. For example, from 0.001 with text spacing 0.035 the bar runs from y
			// 0.001 to 0.036, and from x 0.002 to 0.998 with the default offset.
			startHeight = currentRowPosition;
			// The counter must change before AddHorizontalBar runs, because that method reads its
			// parity for the stripe colour.
			rowCounter++;
			currentRowPosition += spacing;
			newHeight = currentRowPosition;
			// Each new row starts again at the left table margin.
			currentColumnPosition = startColumnPosition;
			// Any positive mode draws a full-width row bar. In cell-grid mode the cell bars from
			// the Add methods are drawn as well.
			if (tableBackgroundMode > TABLE_NO_COLOR_BACKGROUND)
				AddHorizontalBar(backgroundBarXOffset, startHeight, 1.0 - backgroundBarXOffset, newHeight);
		}

		/// <summary>
		/// Increment for next row of attribute items with a selectable row shift using product defaults.
		/// </summary>
		/// <param name="spaceid">0 means text, 1 means numeric</param>
		/// <remarks></remarks>
		public void IncrementRow(int spaceid)
		{
			// Any spaceid other than NUMERIC_ROW_SPACING, including unknown values, falls back to
			// text spacing. Time row spacing is not chosen here.
			double currentSpacing = textRowSpacing;

			if (spaceid == NUMERIC_ROW_SPACING)
				currentSpacing = numericRowSpacing;
			IncrementRow(currentSpacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see name="StringLabel" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="stringlabel">User-defined display item settings.</param>
		/// <param name="spacing">Text item width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public StringLabel AddStringItem(StringLabel stringlabel, double spacing)
		{
			// items are added into chart using local coordinates (0-1),
			// where the labels are first added vertically and then
			// moved to the right by width of the label
			double xPosition = currentColumnPosition;
			// Text sits textRowOffset above the current row position. With the defaults, 0.001 +
			// 0.003 gives 0.004.
			double yPosition = currentRowPosition + textRowOffset;
			// The vertical justification is forced on the passed label, overriding whatever the
			// caller set.
			stringlabel.YJust = 0;
			stringlabel.SetLocation(xPosition, yPosition, 3);		
			stringlabel.ChartObjScale = defaultCoordinates;
			// The cursor advances by the cell width whether or not the label is drawn wider or
			// narrower.
			currentColumnPosition += spacing;


			if (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL)
			{
				double halfSpacing = spacing / 2.0;
				ChartAttribute attrib1 = new ChartAttribute(backgroundColor2, 1.0, DashStyles.Solid, backgroundColor1);
			}
			chartLabelArray.Add(stringlabel);
			chartVu.AddChartObject(stringlabel); //Add it to the chart
			return stringlabel;
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined string to the chart at the current row and column position with a user-defined cell spacing.
		/// </summary>
		/// <param name="stringvalue">The string to put in the cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public StringLabel AddStringItem(string stringvalue, double spacing)
		{
			// The label is cloned so that setting the text does not change stringItemTemplate.
			StringLabel la = (StringLabel)(stringItemTemplate.Clone());
			la.TextString = stringvalue;

			return AddStringItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined string to the chart at the current row and column position with a user-defined cell spacing and string justification value.
		/// </summary>
		/// <param name="stringvalue">The string to put in the cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <remarks></remarks>
		public StringLabel AddStringItem(string stringvalue, double spacing, int xjust)
		{
			StringLabel la = (StringLabel)(stringItemTemplate.Clone());
			la.TextString = stringvalue;
			la.XJust = xjust;

			return AddStringItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined string to the chart at the current row and column position with a default column spacing value.
		/// </summary>
		/// <param name="stringvalue">Table item to add to the chart.</param>
		/// <remarks></remarks>
		public StringLabel AddStringItem(string stringvalue)
		{
			// Uses the text column width, 0.2 by default, so it is wider than numeric and time
			// cells (0.05375).
			return AddStringItem(stringvalue, textColumnSpacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="NotesLabel" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="noteslabel">User-defined display item settings.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public NotesLabel AddNotesItem(NotesLabel noteslabel, double spacing)
		{
			// items are added into chart using local coordinates (0-1),
			// where the labels are first added vertically and then
			// moved to the right by width of the label
			double xPosition = currentColumnPosition;
			double yPosition = currentRowPosition + textRowOffset;
			// The vertical justification is forced on the passed label, as for string items.
			noteslabel.YJust = 0;
			noteslabel.SetLocation(xPosition, yPosition, 3);
			noteslabel.ChartObjScale = defaultCoordinates;
			// The cursor advances before the cell bar below, because the bar's right edge is
			// computed from the new position.
			currentColumnPosition += spacing;


			if (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL)
			{
				// The cell bar is one spacing wide, shifted left by half a cell so that it is
				// centred on the label's x. For example, x 0.01 and spacing 0.2 give a bar from
				// -0.09 to 0.11.
				double halfSpacing = spacing / 2.0;
				ChartAttribute attrib1 = new ChartAttribute(backgroundColor2, backgroundLineWidth, DashStyles.Solid, backgroundColor1);
				// The cell's height uses textRowSpacing, measured downward from the current row
				// position.
				AddHorizontalBar(xPosition - halfSpacing, currentRowPosition - textRowSpacing, currentColumnPosition - halfSpacing, currentRowPosition, attrib1);
			}
			chartLabelArray.Add(noteslabel);
			chartVu.AddChartObject(noteslabel); //Add it to the chart
			return noteslabel;
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="NotesLabel" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="shortstring">short text value string</param>
		/// <param name="longstring">long text string</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <returns></returns>
		/// <remarks></remarks>
		public NotesLabel AddNotesItem(string shortstring, string longstring, double spacing, int xjust)
		{
			NotesLabel la = (NotesLabel)(notesItemTemplate.Clone());
			// The short text is both the displayed text and ShortString. longstring is stored only
			// in LongString.
			la.TextString = shortstring;
			la.ShortString = shortstring;
			la.LongString = longstring;
			la.XJust = xjust;

			return AddNotesItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="TimeLabel" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="timelabel">User-defined display item settings.</param>
		/// <param name="spacing">Text item width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public TimeLabel AddTimeItem(TimeLabel timelabel, double spacing)
		{
			// This value is recomputed inside the grid branch before it is used.
			double halfSpacing = spacing / 2.0;
			double xPosition = currentColumnPosition;
			double yPosition = currentRowPosition + textRowOffset;
			
			timelabel.SetLocation(xPosition, yPosition, 3);			
			timelabel.ChartObjScale = defaultCoordinates;
			// The cursor advances before the cell bar is drawn, because the bar's right edge is
			// derived from the new position.
			currentColumnPosition += spacing;


			if (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL)
			{
				halfSpacing = spacing / 2.0;
				ChartAttribute attrib1 = new ChartAttribute(backgroundColor2, backgroundLineWidth, DashStyles.Solid, backgroundColor1);
				// Time cells take their grid height from numericRowSpacing. For example, spacing
				// 0.05375 at x 0.01 gives a bar from x -0.016875 to 0.036875.
				AddHorizontalBar(xPosition - halfSpacing, currentRowPosition - numericRowSpacing, currentColumnPosition - halfSpacing, currentRowPosition, attrib1);
			}

			chartLabelArray.Add(timelabel);
			chartVu.AddChartObject(timelabel);
			return timelabel;
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="ChartCalendar" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="timevalue">The time value to put in the cell as a <see cref="ChartCalendar" />.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public TimeLabel AddTimeItem(ChartCalendar timevalue, double spacing)
		{
			// The template is cloned per cell, so setting the value never changes
			// timeItemTemplate.
			TimeLabel la = (TimeLabel)(timeItemTemplate.Clone());
			la.TimeValue = timevalue;
			return AddTimeItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="ChartCalendar" /> object to the chart at the current row and column position with a user-defined cell width and x-just value.
		/// </summary>
		/// <param name="timevalue">The time to place in the cell as a <see cref="ChartCalendar" /> value.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <remarks></remarks>
		public TimeLabel AddTimeItem(ChartCalendar timevalue, double spacing, int xjust)
		{
			TimeLabel la = (TimeLabel)(timeItemTemplate.Clone());
			la.TimeValue = timevalue;
			la.XJust = xjust;
			return AddTimeItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="ChartCalendar" /> object to the chart at the current row and column position with a user-defined cell width, x-just, and a user-defined time format.
		/// </summary>
		/// <param name="timevalue">The time to place in the cell as a <see cref="ChartCalendar" /> value.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <param name="format">A <see cref="DateTimeFormat" /> object specifying the time format.This parameter is obsolete.</param>
		/// <remarks></remarks>
		public TimeLabel AddTimeItem(ChartCalendar timevalue, double spacing, int xjust, int format)
		{
			TimeLabel la = (TimeLabel)(timeItemTemplate.Clone());
			la.TimeValue = timevalue;
			la.XJust = xjust;
			// The format applies only to this cell's clone. The template keeps the format set in
			// InitDefaults.
			la.TimeFormat = format;
			return AddTimeItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="ChartCalendar" /> object to the chart at the current row and column position with a default column width value using one of two default formats.
		/// </summary>
		/// <param name="timevalue">The time to display as a <see cref="ChartCalendar" /> value.</param>
		/// <remarks></remarks>
		public TimeLabel AddTimeItem(ChartCalendar timevalue)
		{
			// use a default spacing
			return AddTimeItem(timevalue, timeColumnSpacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="ChartCalendar" /> object to the chart at the current row and column position with a default column width value and a user-defined time format.
		/// </summary>
		/// <param name="timevalue">The time to display as a <see cref="ChartCalendar" /> value.</param>
		/// <param name="format">A <see cref="DateTimeFormat" /> object to set the time format.</param>
		/// <remarks></remarks>
		public TimeLabel AddTimeItem(ChartCalendar timevalue, int format)
		{
			TimeLabel la = (TimeLabel)(timeItemTemplate.Clone());
			la.TimeValue = timevalue;
			la.TimeFormat = format;
			// Uses the time column width, not the numeric one, even though both default to
			// 0.05375.
			return AddTimeItem(la, timeColumnSpacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="NumericLabel" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="numericlabel">User-defined display item settings.</param>
		/// <param name="spacing">Text item width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public NumericLabel AddNumericItem(NumericLabel numericlabel, double spacing)
		{
			double xPosition = currentColumnPosition;
			double yPosition = currentRowPosition + textRowOffset;
			numericlabel.SetLocation(xPosition, yPosition, 3);
			numericlabel.ChartObjScale = defaultCoordinates;
			// The cursor advances before the grid bar, whose right edge is the new position minus
			// half a cell.
			currentColumnPosition += spacing;


			if (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL)
			{
				double halfSpacing = spacing / 2.0;
				ChartAttribute attrib1 = new ChartAttribute(backgroundColor2, backgroundLineWidth, DashStyles.Solid, backgroundColor1);
				// The bar is centred on the label's x and is one numericRowSpacing tall, below the
				// current row position.
				AddHorizontalBar(xPosition - halfSpacing, currentRowPosition - numericRowSpacing, currentColumnPosition - halfSpacing, currentRowPosition, attrib1);
			}

			chartLabelArray.Add(numericlabel);
			// Add it to the chart
			chartVu.AddChartObject(numericlabel);
			return numericlabel;
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a user-defined column spacing.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public NumericLabel AddNumericItem(double numericvalue, double spacing)
		{
			// Plain numeric items are cloned from sampleItemTemplate, so they pick up the sample
			// font and settings.
			NumericLabel la = (NumericLabel)(sampleItemTemplate.Clone());
			la.NumericValue = numericvalue;
			return AddNumericItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a user-defined column spacing and user-defined x-just values.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <remarks></remarks>
		public NumericLabel AddNumericItem(double numericvalue, double spacing, int xjust)
		{
			NumericLabel la = (NumericLabel)(sampleItemTemplate.Clone());
			la.NumericValue = numericvalue;
			la.XJust = xjust;
			return AddNumericItem(la, spacing);
		}
		
		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a user-defined column spacing, x-Just, and number of decimal places.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <param name="decs">Number of decimal places to display in the cell.</param>
		/// <remarks></remarks>
		public NumericLabel AddNumericItem(double numericvalue, double spacing, int xjust, int decs)
		{
			NumericLabel la = (NumericLabel)(sampleItemTemplate.Clone());
			la.NumericValue = numericvalue;
			la.XJust = xjust;
			// Passing -1 keeps the template's decimal setting, which InitDefaults sets to -1.
			if (decs != -1)
				la.DecimalPos = decs;
			return AddNumericItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a user-defined number of decimal places.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <param name="decs">Number of decimal places to display in the cell.</param>
		/// <remarks></remarks>
		public NumericLabel AddNumericItem(double numericvalue, int decs)
		{
			NumericLabel la = (NumericLabel)(sampleItemTemplate.Clone());
			la.NumericValue = numericvalue;
			if (decs != -1)
				la.DecimalPos = decs;
			// Uses the default numeric column width, which is 0.05375 unless it has been changed.
			return AddNumericItem(la, numericColumnSpacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a default column spacing and default formats.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <remarks></remarks>
		public NumericLabel AddNumericItem(double numericvalue)
		{
			// uses default spacing
			return AddNumericItem(numericvalue, numericColumnSpacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="NumericLabel" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="numericlabel">User-defined display item settings.</param>
		/// <param name="spacing">Text item width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public NumericLabel AddCalculatedItem(NumericLabel numericlabel, double spacing)
		{
			double xPosition = currentColumnPosition;
			double yPosition = currentRowPosition + textRowOffset;
			numericlabel.SetLocation(xPosition, yPosition, 3);
			numericlabel.ChartObjScale = defaultCoordinates;
			// The cursor advances before the grid bar, whose edges are derived from both the old
			// and the new position.
			currentColumnPosition += spacing;


			if (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL)
			{
				double halfSpacing = spacing / 2.0;
				ChartAttribute attrib1 = new ChartAttribute(backgroundColor2, backgroundLineWidth, DashStyles.Solid, backgroundColor1);
				// The cell geometry is the same as for sample items: one spacing wide, centred on
				// x, and numericRowSpacing tall.
				AddHorizontalBar(xPosition - halfSpacing, currentRowPosition - numericRowSpacing, currentColumnPosition - halfSpacing, currentRowPosition, attrib1);
			}

			chartLabelArray.Add(numericlabel);
			// Add it to the chart
			chartVu.AddChartObject(numericlabel);
			return numericlabel;
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a user-defined column spacing.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public NumericLabel AddCalculatedItem(double numericvalue, double spacing)
		{
			// Cloned from calculatedItemTemplate, so these cells carry their own font and format,
			// separate from sample items.
			NumericLabel la = (NumericLabel)(calculatedItemTemplate.Clone());
			la.NumericValue = numericvalue;
			return AddCalculatedItem(la, spacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a user-defined number of decimal places.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <param name="decs">Number of decimal places to display in the cell.</param>
		/// <remarks></remarks>
		public NumericLabel AddCalculatedItem(double numericvalue, int decs)
		{
			NumericLabel la = (NumericLabel)(calculatedItemTemplate.Clone());
			la.NumericValue = numericvalue;
			// Passing -1 keeps the template's decimal setting.
			if (decs != -1)
				la.DecimalPos = decs;
			return AddCalculatedItem(la, numericColumnSpacing);
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a default column spacing and default formats.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <remarks></remarks>
		public NumericLabel AddCalculatedItem(double numericvalue)
		{
			// uses default spacing
			return AddCalculatedItem(numericvalue, numericColumnSpacing);
		}

		//**********************
		// Process Capability Items
		//***********************

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="NumericLabel" /> object to the chart at the current row and column position.
		/// </summary>
		/// <param name="numericlabel">User-defined display item settings.</param>
		/// <param name="spacing">Text item width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public NumericLabel AddProcessCapabilityItem(NumericLabel numericlabel, double spacing)
		{
			double xPosition = currentColumnPosition;
			double yPosition = currentRowPosition + textRowOffset;
			numericlabel.SetLocation(xPosition, yPosition, 3);
			numericlabel.ChartObjScale = defaultCoordinates;
			// The cursor advances before the grid bar, whose right edge depends on the new
			// position.
			currentColumnPosition += spacing;


			if (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL)
			{
				double halfSpacing = spacing / 2.0;
				ChartAttribute attrib1 = new ChartAttribute(backgroundColor2, backgroundLineWidth, DashStyles.Solid, backgroundColor1);
				AddHorizontalBar(xPosition - halfSpacing, currentRowPosition - numericRowSpacing, currentColumnPosition - halfSpacing, currentRowPosition, attrib1);
			}

			chartLabelArray.Add(numericlabel);
			// Add it to the chart
			chartVu.AddChartObject(numericlabel);
			return numericlabel;
		}

		/// <summary>
		/// QCGeneralized function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a user-defined number of decimal places.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <param name="decs">Number of decimal places to display in the cell.</param>
		/// <remarks></remarks>
		public NumericLabel AddProcessCapabilityItem(double numericvalue, int decs)
		{
			// Cloned from processCapabilityItemTemplate, which is styled apart from the sample and
			// calculated templates.
			NumericLabel la = (NumericLabel)(processCapabilityItemTemplate.Clone());
			la.NumericValue = numericvalue;
			// Passing -1 keeps the template's decimal setting.
			if (decs != -1)
				la.DecimalPos = decs;
			return AddProcessCapabilityItem(la, numericColumnSpacing);
		}

		/// <summary>
		///  function to add a user-defined <see cref="Double" /> value to the chart at the current row and column position with a default column spacing and default formats.
		/// </summary>
		/// <param name="numericvalue">The value to display in the table cell.</param>
		/// <remarks></remarks>
		public NumericLabel AddProcessCapabilityItem(double numericvalue)
		{
			NumericLabel la = (NumericLabel)(processCapabilityItemTemplate.Clone());
			la.NumericValue = numericvalue;
			// uses default spacing
			return AddProcessCapabilityItem(la, numericColumnSpacing);
		}

		/// <summary>
		/// function to add a user-defined <see cref="StringLabel" /> object to the chart at the current row and column position in the table columns.
		/// </summary>
		/// <param name="columnlabel">User-defined display item settings.</param>
		/// <param name="spacing">Text item width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public StringLabel AddColumnStringItem(StringLabel columnlabel, double spacing)
		{
			double xPosition = currentColumnPosition;
			double yPosition = currentRowPosition + textRowOffset;
			columnlabel.SetLocation(xPosition, yPosition, 3);
			columnlabel.ChartObjScale = defaultCoordinates;
			// Unlike AddStringItem, this does not force YJust, so the label keeps its own vertical
			// justification.
			currentColumnPosition += spacing;

			if (tableBackgroundMode == TABLE_SINGLE_COLOR_BACKGROUND_GRIDCELL)
			{
				double halfSpacing = spacing / 2.0;
				ChartAttribute attrib1 = new ChartAttribute(backgroundColor2, backgroundLineWidth, DashStyles.Solid, backgroundColor1);
				// Column string cells take their grid height from textRowSpacing, not
				// numericRowSpacing.
				AddHorizontalBar(xPosition - halfSpacing, currentRowPosition - textRowSpacing, currentColumnPosition - halfSpacing, currentRowPosition, attrib1);
			}

			chartLabelArray.Add(columnlabel);
			// Add it to the chart
			chartVu.AddChartObject(columnlabel);
			return columnlabel;
		}

		/// <summary>
		///  function to add a user-defined string to the chart at the current row and column position in the table columns.
		/// </summary>
		/// <param name="columnstring">The contents of the column cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <remarks></remarks>
		public StringLabel AddColumnStringItem(string columnstring, double spacing)
		{
			// Uses the same template as AddStringItem. The difference lies in the placement done
			// by the overload it calls.
			StringLabel la = (StringLabel)(stringItemTemplate.Clone());
			la.TextString = columnstring;
			return AddColumnStringItem(la, spacing);
		}

		/// <summary>
		/// function to add a user-defined string to the chart at the current row and column position in the table columns.
		/// </summary>
		/// <param name="columnstring">The contents of the column cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <remarks></remarks>
		public StringLabel AddColumnStringItem(string columnstring, double spacing, int xjust)
		{
			StringLabel la = (StringLabel)(stringItemTemplate.Clone());
			la.TextString = columnstring;
			la.XJust = xjust;
			return AddColumnStringItem(la, spacing);
		}

		/// <summary>
		/// function to add a user-defined string to the chart at the current row and column position in the table columns.
		/// </summary>
		/// <param name="columnstring">The contents of the column cell.</param>
		/// <param name="spacing">Cell width in the default internal coordinate system.</param>
		/// <param name="xjust">X-justification value for the text.</param>
		/// <param name="format">A <see cref="Integer" /> object to set the format for the time.This parameter is obsolete.</param>
		/// <remarks></remarks>
		public StringLabel AddColumnStringItem(string columnstring, double spacing, int xjust, int format)
		{
			StringLabel la = (StringLabel)(stringItemTemplate.Clone());
			la.TextString = columnstring;
			return AddColumnStringItem(la, spacing);
		}

		/// <summary>
		/// function to add a user-defined string to the chart at the current row and column position in the table columns.
		/// </summary>
		/// <param name="columnstring">The contents of the column cell.</param>
		/// <remarks></remarks>
		public StringLabel AddColumnStringItem(string columnstring)
		{
			// uses default spacing
			return AddColumnStringItem(columnstring, numericColumnSpacing);
		}

		/// <summary>
		/// function to add a user-defined string to the chart at the current row and column position in the table columns.
		/// </summary>
		/// <param name="columnstring">The contents of the column cell.</param>
		/// <param name="format">A <see cref="Integer" /> object to set the format for the time.This parameter is obsolete.</param>
		/// <remarks></remarks>
		public StringLabel AddColumnStringItem(string columnstring, int format)
		{
			// The label is cloned so that the template's text is not changed.
			StringLabel la = (StringLabel)(stringItemTemplate.Clone());
			la.TextString = columnstring;
		
			// uses default spacing
			return AddColumnStringItem(la, numericColumnSpacing);
		}

		/// <summary>
		/// The X position of the next display item.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double CurrentColumnPosition
		{
			get
			{
				return currentColumnPosition;
			}
			set
			{
				// Setting this moves the cursor only. Nothing is drawn until the next Add call or
				// IncrementRow.
				currentColumnPosition = value;
			}
		}

		/// <summary>
		/// The Y position of the next row of table items.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double CurrentRowPosition
		{
			get
			{
				return currentRowPosition;
			}
			set
			{
				// Setting this draws no bar. The next IncrementRow takes its bar's lower edge from
				// this value.
				currentRowPosition = value;
			}
		}

		/// <summary>
		/// The current row spacing value for a row of text.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double TextRowSpacing
		{
			get
			{
				return textRowSpacing;
			}
			set
			{
				// Read when a text row is incremented and as the height of string, notes and
				// column-string grid cells.
				textRowSpacing = value;
			}
		}

		/// <summary>
		/// The current column spacing value for a row of text.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double TextColumnSpacing
		{
			get
			{
				return textColumnSpacing;
			}
			set
			{
				textColumnSpacing = value;
			}
		}

		/// <summary>
		/// The row spacing value for a row of numeric values
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double NumericRowSpacing
		{
			get
			{
				return numericRowSpacing;
			}

			set
			{
				// Read when a numeric row is incremented and as the height of numeric, calculated,
				// capability and time grid cells.
				numericRowSpacing = value;
			}
		}

		/// <summary>
		/// The current column spacing value for a row of numeric values.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double NumericColumnSpacing
		{
			get
			{
				return numericColumnSpacing;
			}
			set
			{
				numericColumnSpacing = value;
			}
		}

		/// <summary>
		/// The current row spacing value for a row of time units.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double TimeRowSpacing
		{
			get
			{
				return timeRowSpacing;
			}
			set
			{
				timeRowSpacing = value;
			}
		}

		/// <summary>
		/// The row spacing value for a row of time values.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double TimeColumnSpacing
		{
			get
			{
				return timeColumnSpacing;
			}
			set
			{
				timeColumnSpacing = value;
			}
		}

		/// <summary>
		/// Get table item.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public ChartLabel GetChartLabel(int item)
		{
			// Throws when item is outside the filled part of the list. The cast assumes every
			// stored entry is a ChartLabel.
			return (ChartLabel)(chartLabelArray[item]);
		}

		/// <summary>
		/// Starting Y position of the table.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double StartRowPosition
		{
			get
			{
				return startRowPosition;
			}
			set
			{
				// The new start takes effect only when InitDefaults next resets the cursor.
				startRowPosition = value;
			}
		}

		/// <summary>
		/// The starting X position of the table.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double StartColumnPosition
		{
			get
			{
				return startColumnPosition;
			}
			set
			{
				// Read when InitDefaults runs and at every IncrementRow, which resets the column
				// to this value.
				startColumnPosition = value;
			}
		}

		/// <summary>
		/// Used to set the style for the time attribute items.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public TimeLabel TimeItemTemplate
		{
			get
			{
				return timeItemTemplate;
			}
			set
			{
				// Null is ignored, so the template is never null. The object is stored by
				// reference, so later changes to it affect cells added after those changes.
				if (value != null)
					timeItemTemplate = value;
			}
		}

		public NumericLabel SampleItemTemplate
		{
			get
			{
				return sampleItemTemplate;
			}
			set
			{
				// Null is ignored. Its font is not reset from sampleLabelFont, so it keeps the
				// font it was given.
				if (value != null)
					sampleItemTemplate = value;
			}
		}

		public NumericLabel CalculatedItemTemplate
		{
			get
			{
				return calculatedItemTemplate;
			}
			set
			{
				// Null is ignored, which keeps the calculated template non-null for cloning.
				if (value != null)
					calculatedItemTemplate = value;
			}
		}

		public NumericLabel ProcessCapabilityItemTemplate 
		{
			get
			{
				return processCapabilityItemTemplate;
			}
			set
			{
				// Null is ignored, which keeps the capability template non-null for cloning.
				if (value != null)
					processCapabilityItemTemplate = value;
			}
		}
		
		/// <summary>
		/// Used to set the style for the measurement sample strings.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public StringLabel StringItemTemplate
		{
			get
			{
				return stringItemTemplate;
			}
			set
			{
				// Null is ignored, since every string and column-string add clones this template.
				if (value != null)
					stringItemTemplate = value;
			}
		}

		/// <summary>
		/// Used to set the style for the measurement sample notes.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public NotesLabel NotesItemTemplate
		{
			get
			{
				return notesItemTemplate;
			}
			set
			{
				// Null is ignored, since every notes add clones this template.
				if (value != null)
					notesItemTemplate = value;
			}
		}

		/// <summary>
		/// Used to set the font for the time attribute items.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public ChartFont TimeLabelFont
		{
			get
			{
				return timeLabelFont;
			}
			set
			{
				if (value != null)
				{
					timeLabelFont = value;
					// The font is pushed into the template at once, so only cells added afterwards
					// use it. Cells already drawn keep their font.
					timeItemTemplate.TextFont = timeLabelFont;
				}
			}
		}

		/// <summary>
		/// Used to set the font for the measurement sample strings.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public ChartFont SampleLabelFont
		{
			get
			{
				return sampleLabelFont;
			}
			set
			{
				if (value != null)
				{
					sampleLabelFont = value;
					// The template is updated together with the field, so later sample cells use
					// the new font.
					sampleItemTemplate.TextFont = sampleLabelFont;
				}
			}
		}

		public ChartFont CalculatedLabelFont
		{
			get
			{
				return calculatedLabelFont;
			}
			set
			{
				if (value != null)
				{
					calculatedLabelFont = value;
					// The calculated template is updated together with the field.
					calculatedItemTemplate.TextFont = calculatedLabelFont;
				}
			}
		}

		public ChartFont ProcessCapabilityLabelFont
		{
			get
			{
				return processCapabilityLabelFont;
			}
			set
			{
				if (value != null)
				{
					processCapabilityLabelFont = value;
					// The capability template is updated together with the field.
					processCapabilityItemTemplate.TextFont = processCapabilityLabelFont;
				}
			}
		}
		
		/// <summary>
		/// Used to set the font for the string attribute items.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public ChartFont StringLabelFont
		{
			get
			{
				return stringLabelFont;
			}
			set
			{
				if (value != null)
				{
					stringLabelFont = value;
					// String and column-string cells added after this use the new font.
					stringItemTemplate.TextFont = stringLabelFont;
				}
			}
		}

		/// <summary>
		/// Used to set the font for the measurement sample notes items.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public ChartFont NotesLabelFont
		{
			get
			{
				return notesLabelFont;
			}
			set
			{
				if (value != null)
				{
					notesLabelFont = value;
					// Notes cells added after this use the new font.
					notesItemTemplate.TextFont = notesLabelFont;
				}
			}
		}

		/// <summary>
		/// Secondary color to use in the table when using color background modes TABLE_STRIPED_COLOR_BACKGROUND and TABLE_SINGLE_COLOR_BACLGROUN_GRID
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color BackgroundColor2
		{
			get
			{
				return backgroundColor2;
			}
			set
			{
				// Read when the next bar is drawn. Bars already added keep their old colour.
				backgroundColor2 = value;
			}
		}

		/// <summary>
		/// Primary color to use for all table background modes.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public Color BackgroundColor1
		{
			get
			{
				return backgroundColor1;
			}
			set
			{
				// Read when the next bar is drawn. Bars already added keep their old colour.
				backgroundColor1 = value;
			}
		}

		/// <summary>
		/// The mode to use for the background color; valid modes are TABLE_STRIPED_COLOR_BACKGROUND, TABLE_SINGLE_COLOR_BACKGROUND, and TABLE_NO_COLOR_BACKGROUND.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public int TableBackgroundMode
		{
			get
			{
				return tableBackgroundMode;
			}
			set
			{
				// The value is not checked. Any positive value draws row bars, and only 4 draws
				// cell bars.
				tableBackgroundMode = value;
			}
		}

		/// <summary>
		/// A static variable that gets and sets the default font used in all tables.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public static ChartFont DefaultTableFont
		{
			get
			{
				return defaultTableFont;
			}
			set
			{
				// Null is ignored. The font fields take the static default when an instance is
				// created, so changing it here affects only tables created afterwards.
				if (value != null)
					defaultTableFont = value;
			}
		}

		/// <summary>
		/// Incremental offset of the text items from the top of the row.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double TextRowOffset
		{
			get
			{
				return textRowOffset;
			}
			set
			{
				// Added to the row position for every item's y. With the defaults, 0.003 lifts
				// text from 0.001 to 0.004.
				textRowOffset = value;
			}
		}

		/// <summary>
		/// Width of the background color lines around each table cell.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double BackgroundLineWidth
		{
			get
			{
				return backgroundLineWidth;
			}
			set
			{
				// Read when cell-grid bars are drawn. Row bars always use a width of 1.0.
				backgroundLineWidth = value;
			}
		}

		/// <summary>
		/// Offset of the background color bar object in the attribute table.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public double BackgroundBarXOffset
		{
			get
			{
				return backgroundBarXOffset;
			}
			set
			{
				// Row bars span from this value to 1 minus this value. The default 0.002 gives
				// 0.002 to 0.998.
				backgroundBarXOffset = value;
			}
		}

		/// <summary>
		/// Default coordinate system to use for the table.
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public CartesianCoordinates DefaultCoordinates
		{
			get
			{
				return defaultCoordinates;
			}
			set
			{
				// Only items added afterwards are placed in the new coordinates. Items and bars
				// already drawn keep the object they were given.
				defaultCoordinates = value;
			}
		}
	}
	
}
