/*
 * Places sigma-zone control limit lines on a chart and colours the zones between them.
 * Add3SigmaControlLimits writes the centre and 3-sigma values into the parent ChartData's existing
 * limit records. It uses entries 0–2 for the primary chart and 3–5 otherwise. It then derives the
 * 2- and 1-sigma lines and registers each one through AddAdditionalControlLimit.
 * SetControlLimitFillMode reads the zone colour array kept here when it assigns fill colours.
 */
using System.Windows;
using System.Windows.Media;
using com.ixnerel.chart2dwpf;

// Add Sigma based control limit lines and 3-sigma, -3-sigma lines

namespace com.ixnerel.spcchartwpf
{
	public partial class SPCChartObjects
	{
		/// <summary>
		/// Does nothing when the parent has no ChartData. Each new inner record is tied to the
		/// calculated value at chartValueIndex and carries LimitSigma 2 or 1, which
		/// AddAdditionalControlLimit compares when hiding duplicate lines.
		/// </summary>
		public void Add3SigmaControlLimits(double target, double lcl3sigma, double ucl3sigma, bool alarmcheck)
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var CL = (SPCControlLimitRecord)thechartdata.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)thechartdata.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)thechartdata.controlLimitValues[2];
					CL.ControlLimitValue = target;
					UCL1.ControlLimitValue = ucl3sigma;
					LCL1.ControlLimitValue = lcl3sigma;
					// On the primary chart one sigma is a sixth of the 3-sigma band, and target
					// plays no part in the inner lines. Example: lcl3sigma 4 and ucl3sigma 16 give
					// deltasigma 2, 2-sigma lines at 6 and 14, and 1-sigma lines at 8 and 12.
					var deltasigma = (ucl3sigma - lcl3sigma) / 6.0;
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 1, lcl3sigma + deltasigma, "LCL2", "LCL2");
					LCL__2.LimitSigma = a1;
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, ucl3sigma - deltasigma, "UCL2", "UCL2");
					UCL__2.LimitSigma = a1;
					this.AddAdditionalControlLimit(LCL__2, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, lcl3sigma + deltasigma + deltasigma, "LCL1", "LCL1");
					LCL__S1.LimitSigma = a2;
					var UCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, ucl3sigma - deltasigma - deltasigma, "UCL1", "UCL1");
					UCL__S1.LimitSigma = a2;
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					// Only the four inner records have their alarm flag cleared; the centre and
					// 3-sigma records keep theirs.
					if (!alarmcheck)
					{
						UCL__2.alarmEnable = false;
						LCL__S1.alarmEnable = false;
						LCL__2.alarmEnable = false;
						UCL__S1.alarmEnable = false;
					}
				}
				else
				{
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					CL.ControlLimitValue = target;
					UCL1.ControlLimitValue = ucl3sigma;
					LCL1.ControlLimitValue = lcl3sigma;
					// On other charts the upper and lower steps are measured from target
					// separately, so an uneven band stays uneven. Example: target 10, lcl3sigma 4
					// and ucl3sigma 19 give deltasigmaL 2 and deltasigmaU 3, so 2-sigma lines at 6
					// and 16 and 1-sigma lines at 8 and 13.
					var deltasigmaU = (ucl3sigma - target) / 3.0;
					var deltasigmaL = (target - lcl3sigma) / 3.0;
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 1, lcl3sigma + deltasigmaL, "LCLR2", "LCLR2");
					LCL__2.LimitSigma = a1;
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, ucl3sigma - deltasigmaU, "UCLR2", "UCLR2");
					UCL__2.LimitSigma = a1;
					this.AddAdditionalControlLimit(LCL__2, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, lcl3sigma + deltasigmaL + deltasigmaL, "LCLR1", "LCLR1");
					LCL__S1.LimitSigma = a2;
					var UCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, ucl3sigma - deltasigmaU - deltasigmaU, "UCLR1", "UCLR1");
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					UCL__S1.LimitSigma = a2;
					this.AddAdditionalControlLimit(UCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					if (!alarmcheck)
					{
						UCL__2.alarmEnable = false;
						UCL__S1.alarmEnable = false;
						LCL__2.alarmEnable = false;
						LCL__S1.alarmEnable = false;
					}
				}
			}
		} // end of method Add3SigmaControlLimits

		/// <summary>
		/// Indices at or past the end of the three-entry zone array are ignored.
		/// </summary>
		public void SetZoneColor(int zone, Color c)
		{
			if (zone < this.spcZoneColors.Length)
			{
				this.spcZoneColors[zone] = c;
			}
		}

		/// <summary>
		/// Falls back to green when the index is past the end of the zone array.
		/// </summary>
		public Color GetZoneColor(int zone)
		{
			var c = Colors.Green;
			if (zone < this.spcZoneColors.Length)
			{
				c = this.spcZoneColors[zone];
			}
			return c;
		}

		/// <summary>
		/// Re-applies fill mode to every existing control-limit item. Types 1/2, 3/4 and 5/6 pick
		/// zone colours 0, 1 and 2. Items whose type lies outside 1–6, such as the target or spec
		/// limits, are skipped by the range check.
		/// </summary>
		public void SetControlLimitFillMode(bool mode)
		{
			var cc = new Color();

			for (var i = 0; i < ControlLimitData.Count; i++)
			{
				cc = spcZoneColors[2];
				var cd1 = this.GetControlLimitData(i);

				var cd3 = (SPCControlPlotObjectData)controlLimitData[0];

				var clr1 = cd3.controlLimitRecord;
				switch (cd1.spcControlLimitType)
				{
					case SPC_LOWER_CONTROL_LIMIT_3:
						cc = spcZoneColors[0];
						break;
					case SPC_LOWER_CONTROL_LIMIT_2:
						cc = spcZoneColors[1];
						break;
					case SPC_LOWER_CONTROL_LIMIT_1:
						cc = spcZoneColors[2];
						break;
					case SPC_UPPER_CONTROL_LIMIT_3:
						cc = spcZoneColors[0];
						break;
					case SPC_UPPER_CONTROL_LIMIT_2:
						cc = spcZoneColors[1];
						break;
					case SPC_UPPER_CONTROL_LIMIT_1:
						cc = spcZoneColors[2];
						break;
				}
				if (cd1.spcControlLimitType <= SPC_UPPER_CONTROL_LIMIT_1 && cd1.spcControlLimitType >= SPC_LOWER_CONTROL_LIMIT_3)
				{
					this.SetControlLimitFillMode(cd1, clr1, i, mode, cc);
				}
			}
		}
	}
}
