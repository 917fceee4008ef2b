/*
 * Builds and draws a data tooltip for SPC control charts. It starts from the base tooltip's
 * default x/y text and then appends optional sections pulled from an attached SPCControlChartData:
 * sampled category values, calculated values, process capability values and a notes line. Draw
 * calls DrawSPCDataToolTip, which finds the nearest data point index and passes it to each section
 * builder. All three numeric builders format their numbers through the same shared y-value
 * template, overwriting its numeric value each time.
 */
using System.Windows;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
    public class SPCDataToolTip : DataToolTip
    {
        /// <summary>
        /// Section switches. Their default is false, so a new tooltip shows only the default text
        /// until a section is enabled.
        /// </summary>
        internal bool enableCategoryValues;
        internal bool enableCalculatedValues;
        internal bool enableProcessCapabilityValues;
        internal bool enableNotesString;
        /// <summary>
        /// Source of every appended section; when it is null, each section builder returns an empty
        /// string.
        /// </summary>
        internal SPCControlChartData chartData;
        public SPCDataToolTip()
            : base()
        {
        }

        /// <summary>
        /// The base parameterless constructor still runs implicitly before the chart data is
        /// attached.
        /// </summary>
        public SPCDataToolTip(SPCControlChartData spcdata)
        {
            chartData = spcdata;
        }

        /// <summary>
        /// A null source leaves this object unchanged. Otherwise the base state is copied first,
        /// then the four switches and the chart data.
        /// </summary>
        public void Copy(SPCDataToolTip source)
        {
            if (source != null)
            {
                base.Copy((DataToolTip)source);
                enableCategoryValues = source.enableCategoryValues;
                enableCalculatedValues = source.enableCalculatedValues;
                enableProcessCapabilityValues = source.enableProcessCapabilityValues;
                enableNotesString = source.enableNotesString;
                chartData = source.chartData;
            }
        }
        /// <summary>
        /// Always adds a line when chart data exists, even if the note text is empty. For header
        /// "Notes" and note "ok" it appends "\nNotes - ok".
        /// </summary>
        protected string GetNotesString(int index)
        {
            string sptemp = "";
            if (chartData != null)
            {
                string notesheaderstr = "";
                notesheaderstr = chartData.NotesHeader;
                string notestring = chartData.GetNotesString(index);
                sptemp = sptemp + "\n" + notesheaderstr + " - " + notestring;
            }
            return (sptemp);
        }
        /// <summary>
        /// One line per process capability record, each formatted as description, " = ", then the
        /// value formatted by the y-value template.
        /// </summary>
        protected string GetProcessCapabilityValuesString(int index)
        {
            string sptemp = "";
            if (chartData != null)
            {
                int i;
                int numpcvalues = chartData.NumProcessCapabilityValues;
                string strvaluename = "";
                string txttemp = "";
                for (i = 0; i < numpcvalues; i++)
                {
                    // An element that is not an SPCProcessCapabilityRecord makes this explicit
                    // cast throw InvalidCastException.
                    SPCProcessCapabilityRecord pcrecord = ((SPCProcessCapabilityRecord)(chartData.processCapabilityValues[i]));
                    // get the name for the value
                    strvaluename = pcrecord.ValueDescription;

                    // get the value 
                    double svalue = chartData.GetProcessCapabilityValue(i, index);
                    // The shared y-value template is set and then read right away. Once the loop
                    // ends it keeps the last value set.
                    GetYValueTemplate().SetNumericValue(svalue);
                    txttemp = (GetYValueTemplate()).GetTextString();
                    sptemp = sptemp + "\n" + strvaluename + " = " + txttemp;
                }
            }
            return (sptemp); 
        }
        /// <summary>
        /// For two categories "A" and "B" at this index, it appends "\nA = &lt;text&gt;\nB =
        /// &lt;text&gt;". The text comes from the y-value template.
        /// </summary>
        protected string GetCategoryValuesString(int index)
        {
            string sptemp = ""; 
            if (chartData != null)
            {
                int i;
                int numcategories = chartData.NumSampleCategories;
                string strvaluename = "";
                string txttemp = "";
                for (i = 0; i < numcategories; i++)
                {
                    SPCSampledValueRecord categoryrec = ((SPCSampledValueRecord)(chartData.sampledValues[i]));
                    // get the name for the sample
                    strvaluename = categoryrec.ValueDescription;

                    // get the value 
                    double svalue = chartData.GetSampledValue(i, index);
                    GetYValueTemplate().SetNumericValue(svalue);
                    txttemp = (GetYValueTemplate()).GetTextString();
                    sptemp = sptemp + "\n" + strvaluename + " = " + txttemp;
                }
            }
            return (sptemp); 

        }
        /// <summary>
        /// Follows the same pattern as the category builder, but walks the calculated value records
        /// and reads values through GetCalculatedValue.
        /// </summary>
        protected string GetCalculatedValuesString(int index)
        {
            string sptemp = ""; 
            if (chartData != null)
            {
                int i;
                int numcalctype = chartData.NumCalculatedValues;
                string strvaluename = "";
                string txttemp = "";
                for (i = 0; i < numcalctype; i++)
                {
                    SPCCalculatedValueRecord calcrecord = ((SPCCalculatedValueRecord)(chartData.calculatedValues[i]));
                    // get the name for the value
                    strvaluename = calcrecord.ValueDescription;

                    // get the value 
                    double svalue = chartData.GetCalculatedValue(i, index);
                    GetYValueTemplate().SetNumericValue(svalue);
                    txttemp = (GetYValueTemplate()).GetTextString();
                    sptemp = sptemp + "\n" + strvaluename + " = " + txttemp;
                }
            }
            return (sptemp); 

        }
        /// <summary>
        /// Section order is fixed: category values, then calculated values, then process capability
        /// values, then notes. Each section starts with a newline, so each one goes below the
        /// default text.
        /// </summary>
        void DrawSPCDataToolTip()
        {

            // With no selected dataset nothing is drawn and TooltipActive is left as it was.
            if (GetSelectedDataset() == null) return;

            // The same point index is used to look up values in every section.
            int index = GetNearestPoint().GetNearestPointIndex();

            // create regular data tooltop string with x- and y-values
            string strDataToolTip = MakeDefaultDataToolTipString();

            // append any category values to the string
            if (enableCategoryValues == true)
                strDataToolTip = strDataToolTip + GetCategoryValuesString(index);

            // append any calculated values to the string
            if (enableCalculatedValues == true)
                strDataToolTip = strDataToolTip + GetCalculatedValuesString(index);

            // append any process capability values to the string
            if (enableProcessCapabilityValues == true)
                strDataToolTip = strDataToolTip + GetProcessCapabilityValuesString(index);

            // append notes string 
            if (enableNotesString == true)
                strDataToolTip = strDataToolTip + GetNotesString(index);

            // set the datatooltip's text string
            TextTemplate.SetTextString(strDataToolTip);

            // The text template is given the string even when it is empty. Positioning, drawing
            // and the TooltipActive flag only happen for non-empty text.
            if (strDataToolTip.Length > 0)
            {
                TextTemplate.SetChartObjScale(GetSelectedCoordinateSystem());
                // Places the text at the actual cursor position, using the position type of the
                // selected plot object.
                TextTemplate.SetLocation(GetActualCursorPosition().GetX(), GetActualCursorPosition().GetY(), GetSelectedPlotObj().GetPositionType());
                TextTemplate.SetChartObjEnable(1);
                TextTemplate.ChartObjComponent = ChartObjComponent;
                TextTemplate.Draw();
                TooltipActive = true;
            }
        }

        /// <summary>
        /// Replaces the base drawing with the SPC version, so the extra sections are added on every
        /// draw.
        /// </summary>
        public override void Draw()
        {
            DrawSPCDataToolTip();
        }
        /// <summary>
        /// Creates the clone with the parameterless constructor, and Copy then supplies the
        /// switches and chart data.
        /// </summary>
        public override object Clone()
        {
            SPCDataToolTip newobj = new SPCDataToolTip();
            newobj.Copy(this);
            return newobj;
        }
        public bool EnableCategoryValues
        {
            get { return (enableCategoryValues); }
            set { enableCategoryValues = value; }
        }
        public bool EnableCalculatedValues
        {
            get { return (enableCalculatedValues); }
            set { enableCalculatedValues = value; }
        }
        public bool EnableProcessCapabilityValues
        {
            get { return (enableProcessCapabilityValues); }
            set { enableProcessCapabilityValues = value; }
        }
        /// <summary>
        /// Setting this changes which chart data the next draw reads from.
        /// </summary>
        public SPCControlChartData ChartData
        {
            get { return (chartData); }
            set { chartData = value; }
        }
        public bool EnableNotesString
        {
            get { return (enableNotesString); }
            set { enableNotesString = value; }
        }
    } 
}
