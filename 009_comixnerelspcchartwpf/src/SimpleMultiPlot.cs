using System.Windows;
using com.ixnerel.chart2dwpf;

using System.Windows.Controls;
using System.Windows.Media.Effects;


namespace com.ixnerel.spcchartwpf
    {
	/// <summary>
	/// Draws one dataset as a line, bars, symbols or line with symbols. The style is fixed by which
	/// constructor is used and stored in plotType.
	/// </summary>
	public class SimpleMultiPlot : SimpleLineMarkerPlot
		{
		/// <summary>
		/// The default and transform-only constructors keep this line-with-symbols style.
		/// </summary>
		internal int plotType=(int)MPLOT.FORMAT2;

		private void InitDefaults()
			{
			ChartObjType=2;
			ChartObjClipping=2;
			MoveableType=2;
			}

		public void Copy(SimpleMultiPlot source)
			{
			if(source!=null)
				{
				// A null source leaves this plot unchanged.
				base.Copy((SimpleLineMarkerPlot)source);
				this.plotType=source.plotType;
				}
			}

		public override object Clone()
			{
			SimpleMultiPlot Copy=new SimpleMultiPlot();
			Copy.Copy(this);
			return Copy;
			}

		/// <summary>
		/// Constructor
		/// </summary>
		public SimpleMultiPlot() 	// default constructor
			{
			InitDefaults();
			}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="transform"></param>
		public SimpleMultiPlot(PhysicalCoordinates transform) 
			{
			InitDefaults();
			SetChartObjScale(transform);
			}

        public SimpleMultiPlot(PhysicalCoordinates transform, SimpleDataset dataset, int symtype, ChartAttribute lineattrib, ChartAttribute symbolattrib, double barwidth)
            {
            InitDefaults();
            SetChartObjScale(transform);
            SetDataset(dataset);
            LineMarkerSymbol = symtype; // scatter symbols
            ChartObjAttributes.Copy(lineattrib);
            SymbolAttributes.Copy(symbolattrib);
            BarWidth = barwidth;
            BarJust=1;
			plotType=(int)MPLOT.FORMAT2;
			this.SetSegmentAttributesMode(true); // sets boolean that the plot supports setting multiple colors
			// Every segment starts out with the symbol attributes.
			this.InitSegmentAttributes(symbolattrib);
            }

        public SimpleMultiPlot(PhysicalCoordinates transform, SimpleDataset dataset, double barwidth, double barbase, ChartAttribute attrib, int barjust)
            {
            InitDefaults();
            SetChartObjScale(transform);
            SetDataset(dataset);
            BarWidth = barwidth;
            FillBaseValue = barbase;
            BarJust = barjust;
            ChartObjAttributes.Copy(attrib);
            // Bars are always filled, in the primary colour of the attributes passed in.
            ChartObjAttributes.FillFlag = true;
            ChartObjAttributes.FillColor = ChartObjAttributes.PrimaryColor;
			plotType=(int)MPLOT.FORMAT3;
			this.SetSegmentAttributesMode(true); // sets boolean that the plot supports setting multiple colors
			this.InitSegmentAttributes(attrib);
            }

        public SimpleMultiPlot(PhysicalCoordinates transform, SimpleDataset dataset, int symtype, ChartAttribute symbolattrib)
            {
            InitDefaults();
            SetChartObjScale(transform);
            SetDataset(dataset);
            LineMarkerSymbol = symtype; // scatter symbols
            ChartObjAttributes.Copy(symbolattrib);
			plotType=(int)MPLOT.FORMAT5;
			this.SetSegmentAttributesMode(true); // sets boolean that the plot supports setting multiple colors
			this.InitSegmentAttributes(symbolattrib);
            }

        public SimpleMultiPlot(PhysicalCoordinates transform, SimpleDataset dataset, ChartAttribute lineattrib)
            {
            InitDefaults();
            SetChartObjScale(transform);
            SetDataset(dataset);
            ChartObjAttributes.Copy(lineattrib);
			plotType=(int)MPLOT.FORMAT1;
			this.SetSegmentAttributesMode(true); // sets boolean that the plot supports setting multiple colors
			this.InitSegmentAttributes(lineattrib);
            }



        /// <summary>
        /// Draws the data using the plot attributes and the selected plot type.
        /// </summary> 
		private void DrawMultiPlot() 
			{
			// Line with symbols draws through the base class. Every other style copies this plot's
			// settings into a temporary plot of that kind and draws that, so only the chosen style
			// appears.
			switch(plotType)
				{
				case (int)MPLOT.FORMAT2:  // symbols and line
					{
					base.Draw();
					break;
					}
				case (int)MPLOT.FORMAT1:  // line only
					{
						SimpleLinePlot slplot=new SimpleLinePlot();
						slplot.Copy((SimplePlot)this);
						slplot.Draw();
					break;
					}
				case (int)MPLOT.FORMAT3:  // bars only
					{
						SimpleBarPlot slplot=new SimpleBarPlot();
						slplot.Copy((SimplePlot)this);
						slplot.Draw();
					break;
					}
				case (int)MPLOT.FORMAT5:  // symbols only
					var scplot=new SimpleScatterPlot();
					scplot.Copy((SimplePlot)this);
					// The scatter plot reads its symbol from ScatterPlotSymbol, so the symbol
					// given to the constructor has to be carried over by hand.
					scplot.ScatterPlotSymbol=this.LineMarkerSymbol;
					scplot.Draw();
				break;
				}
			}

		
		/// <summary>
		/// Method to draw the data.  
		/// </summary>
		public override void Draw()
			{
			// A disabled plot, or one that fails ErrorCheck, draws nothing, and PrePlot is never
			// reached for it.
			if(GetChartObjEnable() !=1)
				return;
			if(ErrorCheck(0)!=0)
				return;
			PrePlot();			// all preplot initialization is done in this method
			ThePath=null;		// clear so new drawn
			DrawMultiPlot();
			}
		}
	}
