/*
 * Holds the drawing objects for one SPC chart: backgrounds, axes, labels, titles, tooltip and the
 * plot items for its control limits, grand mean and process variable. Which chart it draws is set
 * by chartPosition, primary or secondary. Construction runs InitDefaults and then, when a parent
 * with ChartData is present, builds plot items for the centre, lower and upper limits from the
 * parent's limit records. Further limits go through AddAdditionalControlLimit. That method
 * registers the record in ChartData, wraps it in plot data, and asks the parent to build its line
 * and label. Label and title fonts are static and shared by all instances.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace com.ixnerel.spcchartwpf
{
	public partial class SPCChartObjects : com.ixnerel.chart2dwpf.ChartObj
	{
		/// <summary>
		/// With no parent, InitSPCChartObjects only applies InitDefaults and builds no
		/// control-limit items.
		/// </summary>
		public SPCChartObjects()
		{
			this.InitSPCChartObjects();
		}

		public SPCChartObjects(SPCChartBase spcchartbase)
		{
			this.parentSPCChartBase = spcchartbase;
			this.InitSPCChartObjects();
		}

		/// <summary>
		/// chartpos must be set before InitSPCChartObjects, because that call chooses limit records
		/// 0–2 or 3–5 from it.
		/// </summary>
		public SPCChartObjects(SPCChartBase spcchartbase, int chartpos)
		{
			this.parentSPCChartBase = spcchartbase;
			this.chartPosition = chartpos;
			this.InitSPCChartObjects();
		}

		/// <summary>
		/// Index 0 colours the outer (3-sigma) zone, 1 the 2-sigma zone and 2 the 1-sigma zone,
		/// matching the switch in SetControlLimitFillMode.
		/// </summary>
		public void ResetDefaultZoneColors()
		{
			this.spcZoneColors[0] = Colors.OrangeRed;
			this.spcZoneColors[1] = Colors.LightGoldenrodYellow;
			this.spcZoneColors[2] = Colors.LightGreen;
		}

		/// <summary>
		/// Resets the plot data in place and keeps all existing control-limit and sampled-data
		/// items in their lists.
		/// </summary>
		public void Reset()
		{
			this.processVariableData.Reset();
			this.processVariableData2.Reset();
			this.ResetDefaultZoneColors();
			for (var i = 0; i < this.controlLimitData.Count; i++)
			{
				((SPCControlPlotObjectData)(this.controlLimitData[i])).Reset();
			}
			for (var i = 0; i < this.sampledDataData.Count; i++)
			{
				((SPCControlPlotObjectData)(this.sampledDataData[i])).Reset();
			}
			this.grandMeanData.Reset();
		}

		/// <summary>
		/// Wires the shared text template, value templates and tooltip symbol into the data
		/// tooltip, so later changes to those objects show in the tooltip. Titles and the x-axis
		/// title start disabled. The static fonts are assigned by reference, so later changes to
		/// those font objects reach this instance.
		/// </summary>
		private void InitDefaults()
		{
			this.toolTipSymbol = new com.ixnerel.chart2dwpf.ChartSymbol(null, 1, new com.ixnerel.chart2dwpf.ChartAttribute(Colors.Green));
			this.toolTipSymbol.SetSymbolSize(10.0);
			this.textTemplate.SetTextBgColor(Color.FromRgb(255, 255, 204));
			this.textTemplate.SetTextBgMode(true);
			this.datatooltip.SetTextTemplate(this.textTemplate);
			this.datatooltip.SetXValueTemplate(this.xTimeValueTemplate);
			this.datatooltip.SetYValueTemplate(this.yValueTemplate);
			this.datatooltip.SetDataToolTipFormat(3);
			this.datatooltip.SetToolTipSymbol(this.toolTipSymbol);

			this.mainTitle.ChartObjEnable = 0;
			this.mainTitle.TextFont = mainTitleFont;
			this.subHead.ChartObjEnable = 0;
			this.subHead.TextFont = subHeadFont;
			this.footer.ChartObjEnable = 0;
			this.footer.TextFont = footerFont;

			this.xLinearAxisLab.TextFont = axisLabelFont;
			this.xTimeAxisLab.TextFont = axisLabelFont;
			this.xStringAxisLab.TextFont = axisLabelFont;
			this.yAxisLab.TextFont = axisLabelFont;
			this.yAxisTitle.TextFont = axisTitleFont;
			this.xAxisTitle.TextFont = axisTitleFont;
			this.xAxisTitle.ChartObjEnable = 0;
			this.xValueTemplate.TextFont = toolTipFont;
			this.yValueTemplate.TextFont = toolTipFont;
			this.xTimeValueTemplate.TextFont = toolTipFont;
			this.textTemplate.TextFont = toolTipFont;
			ResetDefaultZoneColors();
		}

		/// <summary>
		/// Deep-copies the drawing objects through Clone. The ArrayList.Clone calls are shallow, so
		/// both charts share the same control-limit, sampled-data, annotation and autoscale
		/// elements. parentSPCChartBase is not copied, and a null source is ignored.
		/// </summary>
		public void Copy(SPCChartObjects source)
		{
			if (source != null)
			{
				base.Copy(source);
				this.chartPosition = source.chartPosition;
				this.pPhysTransform1 = (com.ixnerel.chart2dwpf.PhysicalCoordinates)source.pPhysTransform1.Clone();
				this.graphBackground = (com.ixnerel.chart2dwpf.Background)source.graphBackground.Clone();
				this.plotBackground = (com.ixnerel.chart2dwpf.Background)source.plotBackground.Clone();
				this.xAxis = (com.ixnerel.chart2dwpf.Axis)source.xAxis.Clone();
				this.yAxis1 = (com.ixnerel.chart2dwpf.LinearAxis)source.yAxis1.Clone();
				this.yAxis2 = (com.ixnerel.chart2dwpf.LinearAxis)source.yAxis2.Clone();
				this.xAxisLab = (com.ixnerel.chart2dwpf.AxisLabels)source.xAxisLab.Clone();
				this.yAxisLab = (com.ixnerel.chart2dwpf.NumericAxisLabels)source.yAxisLab.Clone();
				this.yAxisTitle = (com.ixnerel.chart2dwpf.AxisTitle)source.yAxisTitle.Clone();
				this.xAxisTitle = (com.ixnerel.chart2dwpf.AxisTitle)source.xAxisTitle.Clone();
				this.xGrid = (com.ixnerel.chart2dwpf.ChartGrid)source.xGrid.Clone();
				this.yGrid = (com.ixnerel.chart2dwpf.ChartGrid)source.yGrid.Clone();

				this.mainTitle = (com.ixnerel.chart2dwpf.ChartTitle)source.mainTitle.Clone();
				this.subHead = (com.ixnerel.chart2dwpf.ChartTitle)source.subHead.Clone();
				this.footer = (com.ixnerel.chart2dwpf.ChartTitle)source.footer.Clone();
				this.datatooltip = (SPCDataToolTip)source.datatooltip.Clone();
				this.toolTipSymbol = (com.ixnerel.chart2dwpf.ChartSymbol)source.toolTipSymbol.Clone();

				this.annotationNudge = (com.ixnerel.chart2dwpf.Point2D)source.annotationNudge.Clone();
				this.defaultGraphBackgroundColor = source.defaultGraphBackgroundColor;
				this.defaultPlotBackgroundColor = source.defaultPlotBackgroundColor;
				this.annotationArray = (ArrayList)source.annotationArray.Clone();

				this.xValueTemplate = (com.ixnerel.chart2dwpf.NumericLabel)source.xValueTemplate.Clone();
				this.yValueTemplate = (com.ixnerel.chart2dwpf.NumericLabel)source.yValueTemplate.Clone();
				this.textTemplate = (com.ixnerel.chart2dwpf.ChartText)source.textTemplate.Clone();

				this.controlLimitData = (ArrayList)source.controlLimitData.Clone();
				this.sampledDataData = (ArrayList)source.sampledDataData.Clone();
				this.grandMeanData = (SPCControlPlotObjectData)source.grandMeanData.Clone();

				this.autoScaleArrayList = (ArrayList)source.autoScaleArrayList.Clone();
				this.enableProcessVariableData2 = source.enableProcessVariableData2;

				this.histogramStartPos = source.histogramStartPos;
				this.histogramOffset = source.histogramOffset;
				this.chartValueSource = source.chartValueSource;
				this.chartValueIndex = source.chartValueIndex;
				this.displayChart = source.displayChart;
				this.displayFrequencyHistogram = source.displayFrequencyHistogram;
				this.defaultNumberControlLimits = source.defaultNumberControlLimits;
				this.minY = source.minY;
				this.maxY = source.maxY;
				this.batchStartValue = source.batchStartValue;
				this.batchStopValue = source.batchStopValue;
				this.batchIncrement = source.batchIncrement;
				this.plotMeasurementValues = source.plotMeasurementValues;
				this.plotGrandMean = source.plotGrandMean;
				this.timeIncrementMinutes = source.timeIncrementMinutes;
				this.controlLabelPosition = source.controlLabelPosition;
				// Copies element by element into this instance's own zone array rather than
				// sharing the source array.
				for (var i = 0; i < this.spcZoneColors.Length; i++)
				{
					this.spcZoneColors[i] = source.spcZoneColors[i];
				}
				this.controlLimitLineFillMode = source.controlLimitLineFillMode;
			}
		}

		/// <summary>
		/// The new instance starts from the parameterless constructor and so has no parent; Copy
		/// then overwrites its defaults.
		/// </summary>
		public override Object Clone()
		{
			var c = new SPCChartObjects();
			c.Copy(this);
			return c;
		}

		/// <summary>
		/// Calling this again replaces controlLimitData and sampledDataData with new lists, which
		/// discards any limits added earlier. If the parent's ChartData has too few limit records,
		/// the list stays empty and the process-variable items keep their field-initialised values.
		/// </summary>
		public void InitSPCChartObjects()
		{
			this.InitDefaults();

			if (this.parentSPCChartBase != null && this.parentSPCChartBase.ChartData != null)
			{
                // Set ChartData pointer
		        this.datatooltip.ChartData = this.parentSPCChartBase.ChartData;
				this.controlLimitData = new ArrayList();

                SPCControlLimitRecord clc, lcl, ucl;
				// The primary chart needs at least three limit records. Other positions need a
				// second control chart and at least six records, and take entries 3–5.
				if (this.chartPosition == PRIMARY_CHART)
				{
					if (this.parentSPCChartBase.ChartData.controlLimitValues.Count >= 3)
					{
						this.processVariableData = new SPCControlPlotObjectData(SPC_MEASURED_VARIABLE);
						processVariableData2 = new SPCControlPlotObjectData(SPC_MEASURED_VARIABLE);
						clc = (SPCControlLimitRecord)this.parentSPCChartBase.ChartData.controlLimitValues[0];
						lcl = (SPCControlLimitRecord)this.parentSPCChartBase.ChartData.controlLimitValues[1];
						ucl = (SPCControlLimitRecord)this.parentSPCChartBase.ChartData.controlLimitValues[2];
						this.AddControlLimit(clc, SPC_CONTROL_TARGET, parentSPCChartBase.DefaultControlLimitSigma);
						this.AddControlLimit(lcl, SPC_LOWER_CONTROL_LIMIT, parentSPCChartBase.DefaultControlLimitSigma);
						this.AddControlLimit(ucl, SPC_UPPER_CONTROL_LIMIT, parentSPCChartBase.DefaultControlLimitSigma);
					}
				}
				else
				{
					if ((this.parentSPCChartBase.ChartData.numControlCharts) > 1 && (this.parentSPCChartBase.ChartData.controlLimitValues.Count >= 6))
					{
						this.processVariableData = new SPCControlPlotObjectData(SPC_MEASURED_VARIABLE);
						processVariableData2 = new SPCControlPlotObjectData(SPC_MEASURED_VARIABLE);
						clc = (SPCControlLimitRecord)this.parentSPCChartBase.ChartData.controlLimitValues[3];
						lcl = (SPCControlLimitRecord)this.parentSPCChartBase.ChartData.controlLimitValues[4];
						ucl = (SPCControlLimitRecord)this.parentSPCChartBase.ChartData.controlLimitValues[5];
						this.AddControlLimit(clc, SPC_CONTROL_TARGET, parentSPCChartBase.DefaultControlLimitSigma);
						this.AddControlLimit(lcl, SPC_LOWER_CONTROL_LIMIT, parentSPCChartBase.DefaultControlLimitSigma);
						this.AddControlLimit(ucl, SPC_UPPER_CONTROL_LIMIT, parentSPCChartBase.DefaultControlLimitSigma);
					}
				}
				this.sampledDataData = new ArrayList();
			}
		}

		/// <summary>
		/// The target line is always drawn unfilled, 3 wide and in front (ZOrder 55). Limit types
		/// 1–6 switch between a filled band and a plain line. Other types are left untouched.
		/// </summary>
		public void SetControlLimitFillMode(SPCControlPlotObjectData controllimititem, SPCControlLimitRecord spccontrollimit, int limittype, bool mode, Color c)
		{
			if (limittype == SPC_CONTROL_TARGET)
			{
				controllimititem.spcPlotObj.ChartObjAttributes.FillFlag = false;
				controllimititem.spcPlotObj.ChartObjAttributes.LineWidth = 3;
				controllimititem.spcPlotObj.ZOrder = 55;
			}
			else if (limittype >= SPC_LOWER_CONTROL_LIMIT && limittype <= SPC_UPPER_CONTROL_LIMIT_1)
			{
				var nlim = spccontrollimit;
				// In fill mode the line is replaced by a filled area. The area runs from the
				// limit's value as its base, has no outline and sits behind lines at ZOrder 45.
				// The base is only set when a record is given.
				if (mode)
				{
					if (nlim != null)
					{
						controllimititem.spcPlotObj.FillBaseValue = nlim.controlLimitValue;
					}
					controllimititem.spcPlotObj.ChartObjAttributes.FillFlag = true;
					controllimititem.spcPlotObj.ChartObjAttributes.FillColor = c;
					controllimititem.spcPlotObj.ChartObjAttributes.LineWidth = 0;
					controllimititem.spcPlotObj.ZOrder = 45;
				}
				else
				{
					controllimititem.spcPlotObj.ChartObjAttributes.FillFlag = false;
					controllimititem.spcPlotObj.ChartObjAttributes.LineWidth = 3;
					controllimititem.spcPlotObj.ZOrder = 50;
				}
			}
		}

		/// <summary>
		/// Adds the record to ChartData only if it is not already there, then appends a plot item,
		/// points the record's calculated-value source at the primary or secondary variable, and
		/// builds its line and label through the parent. The returned value is the last index of
		/// ChartData's limit list, not the plot-item index. A null ChartData skips all of the work
		/// but still reaches the return statement.
		/// </summary>
		public int AddAdditionalControlLimit(SPCControlLimitRecord spccontrollimit, int limittype, double sigma)
		{
			if (this.parentSPCChartBase.ChartData != null)
			{
				var clerecordindex = 0;
				if (!this.parentSPCChartBase.ChartData.IsControlLimit(spccontrollimit))
				{
					clerecordindex = this.parentSPCChartBase.ChartData.controlLimitValues.Add(spccontrollimit);
					spccontrollimit.spcControlLimitIndex = clerecordindex;
				}
				SPCControlPlotObjectData cd1 = this.GetControlLimitData(this.AddControlLimit(spccontrollimit, limittype, sigma));
				spccontrollimit.SPCChartObject = this;
				var spcdatavar = spccontrollimit.spcDataVar;
				// Every limit type below the process-capability types takes its calculated value
				// from the record's data variable. The variable's primary or secondary index is
				// chosen by chart position.
				if (spcdatavar != null && limittype < SPC_LOWER_PC_LIMIT)
				{
					if (this.chartPosition == PRIMARY_CHART)
					{
						spccontrollimit.calculatedValueSrc = (SPCCalculatedValueRecord)spcdatavar.calculatedValues[spcdatavar.primaryCalculatedVariableIndex];
					}
					else
					{
						spccontrollimit.calculatedValueSrc = (SPCCalculatedValueRecord)spcdatavar.calculatedValues[spcdatavar.secondaryCalculatedVariableIndex];
					}
				}
				this.parentSPCChartBase.MakeControlLinePlot(this.pPhysTransform1, cd1);
				this.parentSPCChartBase.UpdateControlLimitLabel(this.pPhysTransform1, cd1, 2, 0);
				// The loop stops one short of the end so that it skips the item just added. When
				// an enabled item already has the same limit type and sigma, the new line and
				// label are hidden instead of drawn twice.
				if (this.removeDuplicateControlLimitLinesFlag)
				{
					for (var i = 0; i < this.controlLimitData.Count - 1; i++)
					{
						var existingitem = this.GetControlLimitData(i);
						if (existingitem.Enable && spccontrollimit.LimitSigma == existingitem.controlLimitRecord.LimitSigma && limittype == existingitem.spcControlLimitType)
						{
							cd1.limitMode = CONTROL_LINE_NOTVISIBLE;
							cd1.LinePlot.ChartObjEnable = 0;
							cd1.LineLabelObj.ChartObjEnable = 0;
							break;
						}
					}
				}
			}
			return (this.parentSPCChartBase.ChartData.controlLimitValues.Count - 1);
		}

		/// <summary>
		/// Same as the overload above, except that the caller's addlines can hide the line
		/// directly. A duplicate found by the flag check also hides it, and does so without ending
		/// the loop early.
		/// </summary>
		public int AddAdditionalControlLimit(SPCControlLimitRecord spccontrollimit, int limittype, double sigma, bool addlines)
		{
			if (this.parentSPCChartBase.ChartData != null)
			{
				var clerecordindex = 0;
				if (!this.parentSPCChartBase.ChartData.IsControlLimit(spccontrollimit))
				{
					clerecordindex = this.parentSPCChartBase.ChartData.controlLimitValues.Add(spccontrollimit);
					spccontrollimit.spcControlLimitIndex = clerecordindex;
				}
				SPCControlPlotObjectData cd1 = this.GetControlLimitData(this.AddControlLimit(spccontrollimit, limittype, sigma));
				spccontrollimit.SPCChartObject = this;
				var spcdatavar = spccontrollimit.spcDataVar;
				if (spcdatavar != null && limittype < SPC_LOWER_PC_LIMIT)
				{
					if (this.chartPosition == PRIMARY_CHART)
					{
						spccontrollimit.calculatedValueSrc = (SPCCalculatedValueRecord)spcdatavar.calculatedValues[spcdatavar.primaryCalculatedVariableIndex];
					}
					else
					{
						spccontrollimit.calculatedValueSrc = (SPCCalculatedValueRecord)spcdatavar.calculatedValues[spcdatavar.secondaryCalculatedVariableIndex];
					}
				}
				this.parentSPCChartBase.MakeControlLinePlot(this.pPhysTransform1, cd1);
				this.parentSPCChartBase.UpdateControlLimitLabel(this.pPhysTransform1, cd1, 2, 0);
				if (this.removeDuplicateControlLimitLinesFlag)
				{
					for (var i = 0; i < this.controlLimitData.Count - 1; i++)
					{
						var existingitem = this.GetControlLimitData(i);
						if (existingitem.Enable && spccontrollimit.LimitSigma == existingitem.controlLimitRecord.LimitSigma && limittype == existingitem.spcControlLimitType)
						{
						    addlines = false;
						}
					}
				}
				if (!addlines)
				{
					cd1.limitMode = CONTROL_LINE_NOTVISIBLE;
					cd1.LinePlot.ChartObjEnable = 0;
					cd1.LineLabelObj.ChartObjEnable = 0;
				}
			}
			return (this.parentSPCChartBase.ChartData.controlLimitValues.Count - 1);
		}

		/// <summary>
		/// Ignores the call when there are no items; an index past the end of a non-empty list
		/// throws from ArrayList.
		/// </summary>
		public void EnableControlLimitItem(int item, bool enable)
		{
			var thecontrollimitdataplotobj = this.GetControlLimitData(item);
			if (thecontrollimitdataplotobj != null)
			{
				thecontrollimitdataplotobj.Enable = enable;
			}
		}

		/// <summary>
		/// Returns null only when the list is empty; any other out-of-range index throws
		/// ArgumentOutOfRangeException from ArrayList.
		/// </summary>
		public SPCControlPlotObjectData GetControlLimitData(int index)
		{
			SPCControlPlotObjectData result = null;
			if (this.controlLimitData.Count > 0)
			{
				result = (SPCControlPlotObjectData)this.controlLimitData[index];
			}
			return result;
		}

		public SPCControlPlotObjectData GetSampledDataData(int index)
		{
			SPCControlPlotObjectData result = null;
			if (this.sampledDataData.Count > 0)
			{
				result = (SPCControlPlotObjectData)this.sampledDataData[index];
			}
			return result;
		}

		/// <summary>
		/// Links the record both ways to its new plot item and stamps the sigma level on the
		/// record. It returns the item's position in controlLimitData, which callers pass to
		/// GetControlLimitData.
		/// </summary>
		public int AddControlLimit(SPCControlLimitRecord controllimitrecord, int controllimittype, double sigmalevel)
		{
			var plotdata = new SPCControlPlotObjectData(this, controllimitrecord, controllimittype, sigmalevel);
			plotdata.LabelFont = controlLimitLabelFont;
			plotdata.PlotLineStepMode = 2;
			controllimitrecord.SPCChartObject = this;
			controllimitrecord.spcPlotObjectData = plotdata;
			controllimitrecord.limitSigma = sigmalevel;
			return this.controlLimitData.Add(plotdata);
		}

		/// <summary>
		/// The direction is 1 for a lower spec limit and 2 for every other type. addline decides
		/// whether the line is drawn. The supplied attributes replace the line's attributes after
		/// the plot has been built.
		/// </summary>
		public SPCControlPlotObjectData AddNumericControlLimit(SPCCalculatedValueRecord sourcevar, int limtype, double value, string displaystring, bool addline, com.ixnerel.chart2dwpf.ChartAttribute attrib)
		{
			var limitdirection = 2;
			if (limtype == SPC_LOWER_SPEC_LIMIT)
			{
				limitdirection = 1;
			}
			if (limtype == SPC_UPPER_SPEC_LIMIT)
			{
				limitdirection = 2;
			}
			var limitrecord = new SPCControlLimitRecord(this.parentSPCChartBase.ChartData, sourcevar, limitdirection, value, displaystring, displaystring);
			limitrecord.IsSigmaBasedLimit = false;
			this.AddAdditionalControlLimit(limitrecord, limtype, 1.0, addline);
			var plotdata = limitrecord.spcPlotObjectData;
			plotdata.LinePlot.ChartObjAttributes = attrib;
			return plotdata;
		}

		/// <summary>
		/// pcindex selects an entry in ChartData's process-capability list. The line is added with
		/// addlines false, so it is always created hidden.
		/// </summary>
		public SPCControlPlotObjectData AddProcessCapabilityControlLimit(int pcindex, int limtype, double value, string displaystring, com.ixnerel.chart2dwpf.ChartAttribute attrib)
		{
			var limitdirection = 2;
			if (limtype == SPC_LOWER_PC_LIMIT)
			{
				limitdirection = 1;
			}
			if (limtype == SPC_UPPER_PC_LIMIT)
			{
				limitdirection = 2;
			}
			var thechartdata = this.parentSPCChartBase.ChartData;
			var pcrecord = (SPCProcessCapabilityRecord)thechartdata.processCapabilityValues[pcindex];
			var limitrecord = new SPCControlLimitRecord(this.parentSPCChartBase.ChartData, pcrecord, limitdirection, value, displaystring, displaystring);
			limitrecord.IsSigmaBasedLimit = false;
			this.AddAdditionalControlLimit(limitrecord, limtype, 1.0, false);
			var plotdata = limitrecord.spcPlotObjectData;
			plotdata.LinePlot.ChartObjAttributes = attrib;
			return plotdata;
		}

		/// <summary>
		/// The record has no source variable. Only the duplicate check can hide this line.
		/// </summary>
		public SPCControlPlotObjectData AddSpecLimit(int speclimittype, double value, string displaystring, com.ixnerel.chart2dwpf.ChartAttribute attrib)
		{
			var limitdirection = (speclimittype == SPC_LOWER_SPEC_LIMIT) ? 1 : 2;
			var limitrecord = new SPCControlLimitRecord(this.parentSPCChartBase.ChartData, limitdirection, value, displaystring, displaystring);
			limitrecord.IsSigmaBasedLimit = false;
			this.AddAdditionalControlLimit(limitrecord, speclimittype, 1.0);
			var plotdata = limitrecord.spcPlotObjectData;
			plotdata.LinePlot.ChartObjAttributes = attrib;
			return plotdata;
		}

		/// <summary>
		/// Replaces grandMeanData with a new item. It is drawn as a target-type line at sigma 3 and
		/// is kept out of controlLimitData, so the fill-mode, font and line-mode loops never reach
		/// it.
		/// </summary>
		public SPCControlPlotObjectData EnableGrandMeanPlot(string displaystring, com.ixnerel.chart2dwpf.ChartAttribute attrib, bool enablelabel)
		{
			this.plotGrandMean = true;
			var grandmeanrecord = new SPCControlLimitRecord(this.parentSPCChartBase.ChartData, 0, 0.0, displaystring, displaystring);
			this.grandMeanData = new SPCControlPlotObjectData(this, grandmeanrecord, SPC_CONTROL_TARGET, 3.0);
			this.grandMeanData.LabelFont = controlLimitLabelFont;
			this.grandMeanData.labelLimit = enablelabel;
			grandmeanrecord.SPCChartObject = this;
			grandmeanrecord.spcPlotObjectData = this.grandMeanData;
			this.grandMeanData.plotLineAttrib = attrib;
			return this.grandMeanData;
		}

		/// <summary>
		/// Coordinate systems, axes, labels and titles for this chart; Copy clones most of them,
		/// and InitDefaults styles the label and title objects.
		/// </summary>
		internal com.ixnerel.chart2dwpf.CartesianCoordinates pCartesianTransform1 = new com.ixnerel.chart2dwpf.CartesianCoordinates();
		internal com.ixnerel.chart2dwpf.TimeCoordinates pTimeTransform1 = new com.ixnerel.chart2dwpf.TimeCoordinates();
		/// <summary>
		/// PRIMARY_CHART or SECONDARY_CHART. It decides which three ChartData limit records this
		/// chart uses and which calculated variable its added limits read.
		/// </summary>
		internal int chartPosition;
		internal com.ixnerel.chart2dwpf.PhysicalCoordinates pPhysTransform1;
		internal com.ixnerel.chart2dwpf.Background graphBackground = new com.ixnerel.chart2dwpf.Background(null, 0, Colors.White);
		internal com.ixnerel.chart2dwpf.Background plotBackground = new com.ixnerel.chart2dwpf.Background(null, 1, Colors.White);
		internal com.ixnerel.chart2dwpf.LinearAxis xLinearAxis = new com.ixnerel.chart2dwpf.LinearAxis(null, 0);
		internal com.ixnerel.chart2dwpf.TimeAxis xTimeAxis = new com.ixnerel.chart2dwpf.TimeAxis();
		internal com.ixnerel.chart2dwpf.Axis xAxis;
		internal com.ixnerel.chart2dwpf.LinearAxis yAxis1 = new com.ixnerel.chart2dwpf.LinearAxis(null, 1);
		internal com.ixnerel.chart2dwpf.LinearAxis yAxis2 = new com.ixnerel.chart2dwpf.LinearAxis(null, 1);
		internal com.ixnerel.chart2dwpf.AxisLabels xLinearAxisLab = new com.ixnerel.chart2dwpf.NumericAxisLabels();
		internal com.ixnerel.chart2dwpf.AxisLabels xTimeAxisLab = new com.ixnerel.chart2dwpf.TimeAxisLabels();
		internal com.ixnerel.chart2dwpf.AxisLabels xStringAxisLab = new com.ixnerel.chart2dwpf.StringAxisLabels();
		internal com.ixnerel.chart2dwpf.AxisLabels xAxisLab;
		internal com.ixnerel.chart2dwpf.NumericAxisLabels yAxisLab = new com.ixnerel.chart2dwpf.NumericAxisLabels();
		internal com.ixnerel.chart2dwpf.AxisTitle yAxisTitle = new com.ixnerel.chart2dwpf.AxisTitle();
		internal com.ixnerel.chart2dwpf.AxisTitle xAxisTitle = new com.ixnerel.chart2dwpf.AxisTitle();
		internal com.ixnerel.chart2dwpf.ChartGrid xGrid = new com.ixnerel.chart2dwpf.ChartGrid();
		internal com.ixnerel.chart2dwpf.ChartGrid yGrid = new com.ixnerel.chart2dwpf.ChartGrid();
		internal com.ixnerel.chart2dwpf.ChartTitle mainTitle = new com.ixnerel.chart2dwpf.ChartTitle();
		internal com.ixnerel.chart2dwpf.ChartTitle subHead = new com.ixnerel.chart2dwpf.ChartTitle();
		internal com.ixnerel.chart2dwpf.ChartTitle footer = new com.ixnerel.chart2dwpf.ChartTitle();
		internal SPCDataToolTip datatooltip = new SPCDataToolTip(null);
		internal com.ixnerel.chart2dwpf.ChartSymbol toolTipSymbol = new com.ixnerel.chart2dwpf.ChartSymbol(null, 1, new com.ixnerel.chart2dwpf.ChartAttribute(Colors.Green));
		internal com.ixnerel.chart2dwpf.Point2D annotationNudge = new com.ixnerel.chart2dwpf.Point2D(0.0, 6.0);
		internal Color defaultGraphBackgroundColor = Colors.White;
		internal Color defaultPlotBackgroundColor = Colors.White;
		internal ArrayList annotationArray = new ArrayList();
		internal com.ixnerel.chart2dwpf.NumericLabel xValueTemplate = new com.ixnerel.chart2dwpf.NumericLabel(1, 0);
		internal com.ixnerel.chart2dwpf.NumericLabel yValueTemplate = new com.ixnerel.chart2dwpf.NumericLabel(1, 1);
		internal com.ixnerel.chart2dwpf.TimeLabel xTimeValueTemplate = new com.ixnerel.chart2dwpf.TimeLabel(6);
		internal com.ixnerel.chart2dwpf.ChartText textTemplate = new com.ixnerel.chart2dwpf.ChartText();

		/// <summary>
		/// Plot items drawn by this chart. controlLimitData and sampledDataData hold
		/// SPCControlPlotObjectData entries that are cast back on every read.
		/// </summary>
		internal SPCControlPlotObjectData processVariableData = new SPCControlPlotObjectData();
		internal SPCControlPlotObjectData processVariableData2 = new SPCControlPlotObjectData();
		internal SPCControlPlotObjectData grandMeanData = new SPCControlPlotObjectData();
		internal ArrayList controlLimitData = new ArrayList();
		internal ArrayList sampledDataData = new ArrayList();
		internal ArrayList autoScaleArrayList = new ArrayList();
		internal FrequencyHistogramChart frequencyHistogramChart = new FrequencyHistogramChart();
		internal bool enableProcessVariableData2;

        internal double histogramStartPos = 0.02;
        internal double histogramOffset = 0.09;
		internal double histogramMinWidth = 0.02;

		/// <summary>
		/// Chart settings copied by Copy, with the values each one starts from.
		/// </summary>
		internal int chartValueSource = CALCULATED_VALUE_SOURCE;
		internal int chartValueIndex;
		internal bool displayChart;
		internal bool displayFrequencyHistogram;
		internal int defaultNumberControlLimits = 4;
		internal double minY;
		internal double maxY = 40;
		internal int batchStartValue;
		internal int batchStopValue = 16;
		internal int batchIncrement = 1;
		internal bool plotMeasurementValues;
		internal bool plotGrandMean;
		internal int timeIncrementMinutes = 30;
		internal int controlLabelPosition = SPC_CONTROL_LABEL_OUTSIDE_PLOTAREA;
		internal int controlLineMode = CONTROL_LINE_FIXED;

		internal SPCChartBase parentSPCChartBase;

		/// <summary>
		/// Zone fill colours, outer to inner; ResetDefaultZoneColors restores these same three
		/// values.
		/// </summary>
		internal Color[] spcZoneColors =
		{
			Colors.OrangeRed, Colors.LightGoldenrodYellow, Colors.LightGreen
		};
		/// <summary>
		/// When set, AddAdditionalControlLimit hides a new line that matches an enabled item of the
		/// same type and sigma.
		/// </summary>
		internal bool controlLimitLineFillMode = true;
		internal bool removeDuplicateControlLimitLinesFlag = true;

		/// <summary>
		/// Static fonts shared by every instance. New plot items and InitDefaults read them when
		/// they run.
		/// </summary>
		internal static com.ixnerel.chart2dwpf.ChartFont axisLabelFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 10.0, FontStyles.Normal, FontWeights.Bold);
		internal static com.ixnerel.chart2dwpf.ChartFont axisTitleFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 10.0, FontStyles.Normal, FontWeights.Bold);
		internal static com.ixnerel.chart2dwpf.ChartFont mainTitleFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 16.0, FontStyles.Normal, FontWeights.Bold);
		internal static com.ixnerel.chart2dwpf.ChartFont subHeadFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 12.0, FontStyles.Normal, FontWeights.Bold);
		internal static com.ixnerel.chart2dwpf.ChartFont toolTipFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 10.0, FontStyles.Normal);
		internal static com.ixnerel.chart2dwpf.ChartFont footerFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 10.0, FontStyles.Normal);
		internal static com.ixnerel.chart2dwpf.ChartFont annotationFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 10.0, FontStyles.Normal);
		internal static com.ixnerel.chart2dwpf.ChartFont controlLimitLabelFont = new com.ixnerel.chart2dwpf.ChartFont(SPCChartBase.DefaultChartFontString, 10.0, FontStyles.Normal);

        /// <summary>
        /// Control line modes that ControlLineMode pushes onto every limit item; NOTVISIBLE is also
        /// set on duplicates that get hidden.
        /// </summary>
        public const int CONTROL_LINE_DISABLE = 0;
		public const int CONTROL_LINE_FIXED = 1;
		public const int CONTROL_LINE_VARIABLE = 2;
		public const int CONTROL_LINE_NOTVISIBLE = 3;

		/// <summary>
		/// The plain lower/upper limit codes share the values 1 and 2 with the 3-sigma codes. Codes
		/// 1–6 are the zone limits that fill mode acts on. Codes below 13 get a calculated-value
		/// source when added.
		/// </summary>
		public const int SPC_CONTROL_TARGET = 0;
		public const int SPC_LOWER_CONTROL_LIMIT = 1;
		public const int SPC_UPPER_CONTROL_LIMIT = 2;
		public const int SPC_LOWER_CONTROL_LIMIT_3 = 1;
		public const int SPC_UPPER_CONTROL_LIMIT_3 = 2;
		public const int SPC_LOWER_CONTROL_LIMIT_2 = 3;
		public const int SPC_UPPER_CONTROL_LIMIT_2 = 4;
		public const int SPC_LOWER_CONTROL_LIMIT_1 = 5;
		public const int SPC_UPPER_CONTROL_LIMIT_1 = 6;
		public const int SPC_LOWER_CONTROL_LIMIT_0 = 7;
		public const int SPC_UPPER_CONTROL_LIMIT_0 = 8;
		public const int SPC_MEASURED_VARIABLE = 11;
		public const int SPC_SAMPLED_DATA = 12;

		public const int SPC_LOWER_SPEC_LIMIT = 9;
		public const int SPC_UPPER_SPEC_LIMIT = 10;
		public const int SPC_LOWER_PC_LIMIT = 13;
		public const int SPC_UPPER_PC_LIMIT = 14;

		public const int PRIMARY_CHART = 0;
		public const int SECONDARY_CHART = 1;

		public const int SAMPLED_VALUE_SOURCE = 0; // identifer for getting spc data from sampled measurement values
		public const int CALCULATED_VALUE_SOURCE = 1; // identifer for getting spc data from calculated measurement values

		public const int SPC_CONTROL_LABEL_INSIDE_PLOTAREA = 0;
		public const int SPC_CONTROL_LABEL_OUTSIDE_PLOTAREA = 1;

		public const int AXIS_LABEL_MODE_DEFAULT = 0;
		public const int AXIS_LABEL_MODE_TIME = 1;
		public const int AXIS_LABEL_MODE_STRING = 2;

		public int ChartPosition
		{
			get { return this.chartPosition; }
			set { this.chartPosition = value; }
		}

		/// <summary>
		/// Each static font setter ignores null. A new font only reaches plot items and instances
		/// initialised after the change.
		/// </summary>
		public static com.ixnerel.chart2dwpf.ChartFont AxisLabelFont
		{
			get
			{
				return SPCChartObjects.axisLabelFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.axisLabelFont = value;
				}
			}
		}

		public static com.ixnerel.chart2dwpf.ChartFont AxisTitleFont
		{
			get
			{
				return SPCChartObjects.axisTitleFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.axisTitleFont = value;
				}
			}
		}

		public static com.ixnerel.chart2dwpf.ChartFont MainTitleFont
		{
			get
			{
				return SPCChartObjects.mainTitleFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.mainTitleFont = value;
				}
			}
		}

		public static com.ixnerel.chart2dwpf.ChartFont SubHeadFont
		{
			get
			{
				return SPCChartObjects.subHeadFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.subHeadFont = value;
				}
			}
		}

		public static com.ixnerel.chart2dwpf.ChartFont FooterFont
		{
			get
			{
				return SPCChartObjects.footerFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.footerFont = value;
				}
			}
		}

		public static com.ixnerel.chart2dwpf.ChartFont ToolTipFont
		{
			get
			{
				return SPCChartObjects.toolTipFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.toolTipFont = value;
				}
			}
		}

		public static com.ixnerel.chart2dwpf.ChartFont AnnotationFont
		{
			get
			{
				return SPCChartObjects.annotationFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.annotationFont = value;
				}
			}
		}

		public static com.ixnerel.chart2dwpf.ChartFont ControlLimitLabelFont
		{
			get
			{
				return SPCChartObjects.controlLimitLabelFont;
			}
			set
			{
				if (value != null)
				{
					SPCChartObjects.controlLimitLabelFont = value;
				}
			}
		}

		/// <summary>
		/// Applies only to items already in the list; items added later take the static
		/// controlLimitLabelFont instead.
		/// </summary>
		public void SetControlLimitsLabelFont(com.ixnerel.chart2dwpf.ChartFont limitfont)
		{
			if (limitfont != null)
			{
				for (var i = 0; i < controlLimitData.Count; i++)
				{
					var thecontrollimitplotobj = (SPCControlPlotObjectData)(controlLimitData[i]);
					thecontrollimitplotobj.LabelFont = limitfont;
				}
			}
		}

		/// <summary>
		/// The setter pushes the mode to every existing limit item and resets each item's step mode
		/// to 2, the same value AddControlLimit uses.
		/// </summary>
		public int ControlLineMode
		{
			set
			{
				controlLineMode = value;
				for (var i = 0; i < ControlLimitData.Count; i++)
				{
					var thecontrollimitplotobj = this.GetControlLimitData(i);
					thecontrollimitplotobj.LimitMode = controlLineMode;
					thecontrollimitplotobj.PlotLineStepMode = 2;
				}
			}
			get
			{
				return controlLineMode;
			}
		}

		public com.ixnerel.chart2dwpf.PhysicalCoordinates PPhysTransform1
		{
			get { return this.pPhysTransform1; }
		}

		public com.ixnerel.chart2dwpf.Background GraphBackground
		{
			get { return this.graphBackground; }
		}

		public com.ixnerel.chart2dwpf.Background PlotBackground
		{
			get { return this.plotBackground; }
		}

		public com.ixnerel.chart2dwpf.Axis XAxis
		{
			get { return this.xAxis; }
		}

		public com.ixnerel.chart2dwpf.LinearAxis YAxis1
		{
			get { return this.yAxis1; }
		}

		public com.ixnerel.chart2dwpf.LinearAxis YAxis2
		{
			get { return this.yAxis2; }
		}

		public com.ixnerel.chart2dwpf.AxisLabels XAxisLab
		{
			get { return this.xAxisLab; }
		}

		public com.ixnerel.chart2dwpf.NumericAxisLabels YAxisLab
		{
			get { return this.yAxisLab; }
		}

		public com.ixnerel.chart2dwpf.AxisTitle YAxisTitle
		{
			get { return this.yAxisTitle; }
		}

		public com.ixnerel.chart2dwpf.AxisTitle XAxisTitle
		{
			get { return this.xAxisTitle; }
		}

		public com.ixnerel.chart2dwpf.ChartGrid XGrid
		{
			get { return this.xGrid; }
		}

		public com.ixnerel.chart2dwpf.ChartGrid YGrid
		{
			get { return this.yGrid; }
		}

		public com.ixnerel.chart2dwpf.ChartTitle MainTitle
		{
			get { return this.mainTitle; }
		}

		public com.ixnerel.chart2dwpf.ChartTitle SubHead
		{
			get { return this.subHead; }
		}

		public com.ixnerel.chart2dwpf.ChartTitle Footer
		{
			get { return this.footer; }
		}

		public SPCDataToolTip Datatooltip
		{
			get { return this.datatooltip; }
		}

		public com.ixnerel.chart2dwpf.ChartSymbol ToolTipSymbol
		{
			get { return this.toolTipSymbol; }
		}

		public com.ixnerel.chart2dwpf.Point2D AnnotationNudge
		{
			get { return this.annotationNudge; }
			set { this.annotationNudge = value; }
		}

		public Color DefaultGraphBackgroundColor
		{
			get { return this.defaultGraphBackgroundColor; }
			set { this.defaultGraphBackgroundColor = value; }
		}

		public Color DefaultPlotBackgroundColor
		{
			get { return this.defaultPlotBackgroundColor; }
			set { this.defaultPlotBackgroundColor = value; }
		}

		public ArrayList AnnotationArray
		{
			get { return this.annotationArray; }
		}

		public com.ixnerel.chart2dwpf.NumericLabel XValueTemplate
		{
			get { return this.xValueTemplate; }
			set { this.xValueTemplate = value; }
		}

		public com.ixnerel.chart2dwpf.NumericLabel YValueTemplate
		{
			get { return this.yValueTemplate; }
			set { this.yValueTemplate = value; }
		}

		public com.ixnerel.chart2dwpf.ChartText TextTemplate
		{
			get { return this.textTemplate; }
			set { this.textTemplate = value; }
		}

		public SPCControlPlotObjectData ProcessVariableData
		{
			get { return this.processVariableData; }
		}

		public SPCControlPlotObjectData ProcessVariableData2
		{
			get { return this.processVariableData2; }
		}

		public ArrayList ControlLimitData
		{
			get { return this.controlLimitData; }
		}

		public ArrayList SampledDataData
		{
			get { return this.sampledDataData; }
		}

		public ArrayList AutoScaleArrayList
		{
			get { return this.autoScaleArrayList; }
		}

		public FrequencyHistogramChart FrequencyHistogramChart
		{
			get { return this.frequencyHistogramChart; }
		}

		public double HistogramStartPos
		{
			get { return this.histogramStartPos; }
			set { this.histogramStartPos = value; }
		}

		public double HistogramOffset
		{
			get { return this.histogramOffset; }
			set { this.histogramOffset = value; }
		}

		public int ChartValueSource
		{
			get { return this.chartValueSource; }
			set { this.chartValueSource = value; }
		}

		public int ChartValueIndex
		{
			get { return this.chartValueIndex; }
			set { this.chartValueIndex = value; }
		}

		public bool DisplayChart
		{
			get { return this.displayChart; }
			set { this.displayChart = value; }
		}

		public bool DisplayFrequencyHistogram
		{
			get { return this.displayFrequencyHistogram; }
			set { this.displayFrequencyHistogram = value; }
		}

		public int DefaultNumberControlLimits
		{
			get { return this.defaultNumberControlLimits; }
			set { this.defaultNumberControlLimits = value; }
		}

		public double MinY
		{
			get { return this.minY; }
			set { this.minY = value; }
		}

		public double MaxY
		{
			get { return this.maxY; }
			set { this.maxY = value; }
		}

		public int BatchStartValue
		{
			get { return this.batchStartValue; }
			set { this.batchStartValue = value; }
		}

		public int BatchStopValue
		{
			get { return this.batchStopValue; }
			set { this.batchStopValue = value; }
		}

		public int BatchIncrement
		{
			get { return this.batchIncrement; }
			set { this.batchIncrement = value; }
		}

		public bool PlotMeasurementValues
		{
			get { return this.plotMeasurementValues; }
			set { this.plotMeasurementValues = value; }
		}

		public int TimeIncrementMinutes
		{
			get { return this.timeIncrementMinutes; }
			set { this.timeIncrementMinutes = value; }
		}

		public int ControlLabelPosition
		{
			get { return this.controlLabelPosition; }
			set { this.controlLabelPosition = value; }
		}

		public SPCChartBase ParentSPCChartBase
		{
			get { return this.parentSPCChartBase; }
			set { this.parentSPCChartBase = value; }
		}

		public double HistogramMinWidth
		{
			get { return this.histogramMinWidth; }
			set { this.histogramMinWidth = value; }
		}

		/// <summary>
		/// Setting this re-runs SetControlLimitFillMode over all current items, so the stored flag
		/// and the drawn items stay in step.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ControlLimitLineFillMode
		{
			set
			{
				controlLimitLineFillMode = value;
				SetControlLimitFillMode(controlLimitLineFillMode);
			}
			get
			{
				return controlLimitLineFillMode;
			}
		}

		/// <summary>
		/// Changing this affects only limits added afterwards; lines already hidden as duplicates
		/// stay hidden.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RemoveDuplicateControlLimitLinesFlag
		{
			set
			{
				removeDuplicateControlLimitLinesFlag = value;
			}
			get
			{
				return removeDuplicateControlLimitLinesFlag;
			}
		}
	}
}
