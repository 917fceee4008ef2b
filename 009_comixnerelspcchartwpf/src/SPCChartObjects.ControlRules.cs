/*
 * Sets up the alarm rules of one SPC chart, primary or secondary, on the limit records kept in
 * parentSPCChartBase.ChartData.controlLimitValues. Each named setup edits the default records at
 * indices 0 to 2 or 3 to 5, chosen by chartPosition, then builds new records bound to the
 * calculated value at chartValueIndex and passes them to AddAdditionalControlLimit, with or
 * without a drawn line. The BoolArray overloads run that setup and then EnableNamedRules, which
 * finds records by rule set and rule number, so the flags override what the setup enabled.
 * UseNamedRuleSet picks the setup by rule-set constant, and the AddControlRule overloads add
 * single table-driven or custom m-of-n rules. None of these methods removes records from
 * controlLimitValues, so running a setup twice adds a second set of records.
 */
using System;
using System.Windows;
using com.ixnerel.chart2dwpf;

namespace com.ixnerel.spcchartwpf
{
	public partial class SPCChartObjects
	{
		/// <summary>
		/// The rule setup runs first and the flags are applied afterwards, so each flag overrides
		/// the enable state that the setup left for its rule number.
		/// </summary>
		public void UseBasicRules(BoolArray ruleflags)
		{
			// Both calls use the same rule-set constant, BASIC_RULES, so each flag reaches the
			// record that the setup just configured for that rule number. A flag array longer than
			// controlLimitValues.Count has its extra entries dropped by the guard in
			// EnableNamedRule.
			this.UseBasicRules();
			this.EnableNamedRules(SPCControlLimitRecord.BASIC_RULES, ruleflags);
		}

		/// <summary>
		/// Assumes the default records exist at indices 0 to 2 (primary) or 3 to 5 (secondary) of
		/// ChartData.controlLimitValues. No new lines are added.
		/// </summary>
		public void UseBasicRules()
		{
			// Only the primary branch uses these three locals. The secondary branch declares its
			// own locals for indices 3 to 5.
			SPCControlLimitRecord CL = null;
			SPCControlLimitRecord LCL1 = null;
			SPCControlLimitRecord UCL1 = null;

            SPCControlChartData thechartdata = parentSPCChartBase.ChartData;
			// A null ChartData makes the whole method do nothing. No record changes and no
			// exception is raised, so the caller cannot tell this case from a successful setup.
			if (thechartdata != null)
			{
				// chartPosition picks which default triple is edited. PRIMARY_CHART uses indices
				// 0, 1 and 2, and any other value uses 3, 4 and 5.
				if (this.chartPosition == PRIMARY_CHART)
				{
					// Each cast throws InvalidCastException if the entry at that index is not an
					// SPCControlLimitRecord. The default records therefore have to be in place
					// before this method runs.
					CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					// LCL gets rule 1 and UCL gets rule 2 through the four-argument overload,
					// which also passes true and the chart position. The target gets rule 0
					// through the two-argument overload on the next lines.
					LCL1.SetControlRule(SPCControlLimitRecord.BASIC_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.BASIC_RULES, 2, true, chartPosition);
					CL.SetControlRule(SPCControlLimitRecord.BASIC_RULES, 0);
					// The text, type and message are written after SetControlRule, so these values
					// are the ones kept, whatever that call set on the record.
					CL.ControlLimitText = "Target";
					CL.ControlLimitType = SPC_CONTROL_TARGET;
					CL.AlarmMessage = "Target";
				}
				else
				{
					// On a range-type secondary chart only the upper record (index 5) gets an
					// alarm rule. Record 4 is turned into a target-type entry with empty text and
					// message and with ComparisonOperator false, so it raises no lower-limit
					// message.
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var LCLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var UCLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];

					// Index 5 gets rule 2, the same rule number the primary UCL gets. This puts
					// the only basic alarm on the secondary chart on its upper record.
					UCLRange.SetControlRule(SPCControlLimitRecord.BASIC_RULES, 2, true, chartPosition);
					LCLRange.ControlLimitText = "";
					// Only the text is cleared before SetControlRule. The type, comparison
					// operator and message are written after it, so those three always end with
					// the values given here.
					LCLRange.SetControlRule(SPCControlLimitRecord.BASIC_RULES, 0);
					LCLRange.controlLimitType = SPC_CONTROL_TARGET;
					LCLRange.ComparisonOperator = false;
					LCLRange.AlarmMessage = "";

					// The secondary target record keeps its existing ControlLimitText. Unlike the
					// primary branch, its text is not set to "Target" here.
					CLRange.SetControlRule(SPCControlLimitRecord.BASIC_RULES, 0);
					CLRange.controlLimitType = SPC_CONTROL_TARGET;
					CLRange.AlarmMessage = "Target";
				}
			}
		} // end of method UseBasicRules

		/// <summary>
		/// Only the plot objects are removed. The records stay in ChartData.controlLimitValues, so
		/// rule lookups and EnableNamedRule still find them.
		/// </summary>
		public void RemoveAllLimits()
		{
			// After the plot list is cleared, EnableDefaultLimits has nothing to change until
			// lines are added again, because it loops over at most the list's count.
			this.ResetDefaultZoneColors();
			this.controlLimitData.Clear();
		}

		/// <summary>
		/// Only looks at the first three lines, which InitSPCChartObjects fills with target, LCL
		/// and UCL. The target line is skipped, so its display and alarm are left as they are.
		/// </summary>
		public void EnableDefaultLimits(bool enablelimitcheck, bool enablelimitdisplay)
		{
			SPCControlPlotObjectData cd1 = null;
			// Math.Min keeps the loop inside the list when fewer than three lines exist. For
			// example, right after RemoveAllLimits the count is 0 and the loop body never runs.
			for (var i = 0; i < Math.Min(3, this.controlLimitData.Count); i++)
			{
				cd1 = (SPCControlPlotObjectData)this.controlLimitData[i];
				// A line is skipped because of the type on its record, not because of its
				// position. Any of the first three whose record is target type is left alone.
				if (cd1.controlLimitRecord.ControlLimitType != SPC_CONTROL_TARGET)
				{
					// Display goes to the plot object and the alarm check goes to the record, so
					// the two can differ. For example, calling with (true, false) keeps the limit
					// check active while the LCL and UCL lines are hidden.
					cd1.Enable = enablelimitdisplay;
					cd1.controlLimitRecord.AlarmEnable = enablelimitcheck;
				}
			}
		}

		public void UseWERuntimeRules(BoolArray ruleflags)
		{
			// This follows the same pattern as the basic overload: the full setup runs first, then
			// the flags are applied under WECO_RULES. A false flag turns off the alarm of a record
			// the setup has just enabled.
			this.UseWERuntimeRules();
			this.EnableNamedRules(SPCControlLimitRecord.WECO_RULES, ruleflags);
		}

		/// <summary>
		/// a1 and a2 are the sigma levels (2 and 1) for the added zone lines. The order of the
		/// AddAdditionalControlLimit calls sets the order of the lines in controlLimitData.
		/// </summary>
		public void UseWERuntimeRules()
		{
			double a1 = 2;
			double a2 = 1;

			SPCControlLimitRecord CL = null;
			SPCControlLimitRecord LCL1 = null;
			SPCControlLimitRecord UCL1 = null;

			SPCCalculatedValueRecord cd0 = null;
			SPCControlLimitRecord LCL__2 = null;
			SPCControlLimitRecord UCL__2 = null;

			SPCControlLimitRecord LCL__S1 = null;

			SPCControlLimitRecord UCL__0 = null;
			SPCControlLimitRecord LCLM1 = null;

            SPCControlChartData thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
                // On the primary chart, this setup keeps the three defaults and adds six records
                // in three lower/upper pairs at 2, 1 and 0 sigma.
                if (this.chartPosition == PRIMARY_CHART)
				{
					CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					// All three defaults use the four-argument overload here, including the target
					// with rule 0. The basic setup uses the two-argument form for the target
					// instead.
					LCL1.SetControlRule(SPCControlLimitRecord.WECO_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.WECO_RULES, 2, true, chartPosition);
					CL.SetControlRule(SPCControlLimitRecord.WECO_RULES, 0, true, chartPosition);
					// chartValueIndex must point to a valid calculated value. Every added rule
					// record is bound to it.
					cd0 = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					// In this method the third constructor argument is 2 on every record later
					// added with an upper type and 1 on every record added with a lower type.
					LCL__2 = new SPCControlLimitRecord(thechartdata, cd0, 2, 0, "UCL-S2", "Primary Chart: WECO Upper Limit Rule #4 Violation");
					LCLM1 = new SPCControlLimitRecord(thechartdata, cd0, 1, 0, "LCL-S2", "Primary Chart: WECO Lower Limit Rule #3 Violation");
					// Each record gets its rule before it is added. After the three pairs,
					// controlLimitData gains, in order: lower 2-sigma (rule 3), upper 2-sigma
					// (rule 4), lower 1-sigma (rule 5), upper 1-sigma (rule 6), lower zero (rule
					// 7) and upper zero (rule 8).
					LCLM1.SetControlRule(SPCControlLimitRecord.WECO_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.WECO_RULES, 4, true, chartPosition);
					// The three-argument call takes no addlines flag and is used for the drawn
					// zone lines of rules 3 to 6. The zero-sigma pair below passes false
					// explicitly.
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					UCL__2 = new SPCControlLimitRecord(thechartdata, cd0, 2, 0, "UCL-S1", "Primary Chart: WECO Upper Limit Rule #6 Violation");
					LCL__S1 = new SPCControlLimitRecord(thechartdata, cd0, 1, 0, "LCL-S1", "Primary Chart: WECO Lower Limit Rule #5 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.WECO_RULES, 5, true, chartPosition);
					UCL__2.SetControlRule(SPCControlLimitRecord.WECO_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					UCL__0 = new SPCControlLimitRecord(thechartdata, cd0, 2, 0, "Target", "Primary Chart: WECO Upper Limit Rule #8 Violation");
					// Reassigning LCLM1 does not affect the rule 3 record already passed to
					// AddAdditionalControlLimit. The variable now refers only to the new rule 7
					// record.
					LCLM1 = new SPCControlLimitRecord(thechartdata, cd0, 1, 0, "Target", "Primary Chart: WECO Lower Limit Rule #7 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.WECO_RULES, 7, true, chartPosition);
					UCL__0.SetControlRule(SPCControlLimitRecord.WECO_RULES, 8, true, chartPosition);
					// The rule 7 and 8 records sit at zero sigma and are added with addlines
					// false, so they only raise alarms and draw no line over the target.
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(UCL__0, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
				}
				else
				{
					// Index 4 is turned into a target-type entry in the same way as in the basic
					// setup, and index 5 keeps the only default alarm.
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var LCLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var UCLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// On the secondary chart only upper-side rules are added, plus one zero-sigma
					// record with no line drawn.
					UCLRange.SetControlRule(SPCControlLimitRecord.WECO_RULES, 2, true, chartPosition);
					// Only the text is cleared before SetControlRule. The type, comparison
					// operator and message come after it and keep the values given here.
					LCLRange.ControlLimitText = "";
					LCLRange.SetControlRule(SPCControlLimitRecord.WECO_RULES, 0);
					LCLRange.controlLimitType = SPC_CONTROL_TARGET;
					LCLRange.ComparisonOperator = false;
					LCLRange.AlarmMessage = "";
					// Here the type is written before SetControlRule, the reverse of the basic
					// setup. Anything that the four-argument call writes therefore comes after
					// this assignment.
					CLRange.controlLimitType = SPC_CONTROL_TARGET;
					CLRange.SetControlRule(SPCControlLimitRecord.WECO_RULES, 0, true, chartPosition);
					// The calculated value is read only after the default records are edited. Like
					// the primary branch, this needs chartValueIndex to be a valid index into
					// calculatedValues.
					cd0 = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					UCL__2 = new SPCControlLimitRecord(thechartdata, cd0, 2, 0, "UCL-S2", "Secondary Chart: WECO Upper Limit Rule #2 Violation");
					UCL__2.SetControlRule(SPCControlLimitRecord.WECO_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					// UCL__2 is reused for the 1-sigma record. The rule 4 record was already
					// passed on, so reassigning the local leaves it unchanged.
					UCL__2 = new SPCControlLimitRecord(thechartdata, cd0, 2, 0, "UCL-S1", "Secondary Chart: WECO Upper Limit Rule #4 Violation");
					UCL__2.SetControlRule(SPCControlLimitRecord.WECO_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					// On the secondary chart rule 8 goes on a record with constructor argument 1
					// and the lower zero type. On the primary chart rule 8 goes with
					// SPC_UPPER_CONTROL_LIMIT_0.
					UCL__0 = new SPCControlLimitRecord(thechartdata, cd0, 1, 0, "Target", "Secondary Chart: WECO Upper Limit Rule #6 Violation");
					UCL__0.SetControlRule(SPCControlLimitRecord.WECO_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(UCL__0, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
				}
			}
		} // end of method UseWERuntimeRules

		/// <summary>
		/// The guard compares rulenum with the number of limit records, not with the number of
		/// rules in the set. The lookup then finds the record by rule set and rule number.
		/// </summary>
		public void EnableNamedRule(int ruleset, int rulenum, bool ruleflag)
		{
			if (rulenum < parentSPCChartBase.ChartData.controlLimitValues.Count)
			{
				// Example: with 18 records in controlLimitValues, rule numbers 0 to 17 reach the
				// lookup and 18 and up are skipped, whatever the rule set holds.
				var thecontrollimit = parentSPCChartBase.ChartData.GetNamedControlRuleRecord(ruleset, rulenum);
                // Only alarmEnable on the record changes. The plot object's Enable flag, which
                // EnableDefaultLimits uses for display, is not touched here.
                thecontrollimit.alarmEnable = ruleflag;
			}
		}

		/// <summary>
		/// Flag i maps to rule number i, so index 0 is rule 0. The flags array sets how many rules
		/// are touched.
		/// </summary>
		public void EnableNamedRules(int ruleset, BoolArray ruleflags)
		{
			for (var i = 0; i < ruleflags.Length; i++)
			{
				// An empty array changes nothing. An array from GetInitializedRuleBoolArray has
				// one entry per rule row, so passing it with all true re-enables every rule that
				// passes the guard.
				EnableNamedRule(ruleset, i, ruleflags[i]);
			}
		} // end of method EnableNamedRules

		/// <summary>
		/// Decides whether a rule draws its own line or only checks alarms. Rule numbers below 7
		/// draw for most sets. WE and Nelson also draw rules 10 and 12, Juran also draws rule 11,
		/// AIAG draws only below 3, and Hughes draws everything below 11. An unknown rule set draws
		/// nothing.
		/// </summary>
		protected bool ControlRuleDisplayLineCalc(int ruleset, int rulenum)
		{
			var result = false;
			switch (ruleset)
			{
				case SPCControlLimitRecord.BASIC_RULES:
				{
					result = (rulenum < 7) ? true : false;
					break;
				}
				case SPCControlLimitRecord.WECO_RULES:
				{
					result = (rulenum < 7) ? true : false;
					break;
				}
				case SPCControlLimitRecord.WECOANDSUPP_RULES:
				{
					// SPC_UPPER_SPEC_LIMIT and SPC_SAMPLED_DATA act as rule numbers 10 and 12, as
					// in the supplemental setup. Example: rule 9 gives false, 10 gives true, 11
					// gives false and 12 gives true.
					result = ((rulenum < 7) || (rulenum == SPC_UPPER_SPEC_LIMIT) || (rulenum == SPC_SAMPLED_DATA)) ? true : false;
					break;
				}
				case SPCControlLimitRecord.NELSON_RULES:
				{
					result = ((rulenum < 7) || (rulenum == SPC_UPPER_SPEC_LIMIT) || (rulenum == SPC_SAMPLED_DATA)) ? true : false;
					break;
				}
				case SPCControlLimitRecord.AIAG_RULES:
				{
					// Example: rule 2 gives true and rule 5, a trend rule in the AIAG setup, gives
					// false.
					result = (rulenum < 3) ? true : false;
					break;
				}
				case SPCControlLimitRecord.JURAN_RULES:
				{
					// SPC_MEASURED_VARIABLE acts as rule 11 here. For Juran, rules 7 to 10 and
					// rule 12 give false, and rule 11 gives true.
					result = ((rulenum < 7) || (rulenum == SPC_MEASURED_VARIABLE)) ? true : false;
					break;
				}
				case SPCControlLimitRecord.HUGHES_RULES:
				{
					// The bound is SPC_MEASURED_VARIABLE, rule 11. Rule 10 is therefore the last
					// Hughes rule that draws, and rules such as 14 or 16 give false.
					result = (rulenum < SPC_MEASURED_VARIABLE) ? true : false;
					break;
				}
				case SPCControlLimitRecord.GITLOW_RULES:
				{
					result = (rulenum < 7) ? true : false;
					break;
				}
				case SPCControlLimitRecord.DUNCAN_RULES:
				{
					result = (rulenum < 7) ? true : false;
					break;
				}
				case SPCControlLimitRecord.WESTGARD_RULES:
				{
					result = (rulenum < 7) ? true : false;
					break;
				}
			} // end switch
			return result;
		}

		// Get the displayed control limit line type to correctly annotate 
		// the plotted limit line with its 'Rule Number'

		protected int GetControlLimitLineType(int ruleset, int rulenum)
		{
			// localvar is read but not used in the result. The limit type comes only from the rule
			// table.
			var thechartdata = parentSPCChartBase.ChartData;
			var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
			var rulearray = SPCControlLimitRecord.GetControlRuleArray(ruleset);
			// Row rulenum, column 4 holds the signed sigma level: its sign picks upper or lower
			// and its size picks 1 to 3. A row past the table's first dimension throws
			// IndexOutOfRangeException.
			var direction = rulearray[rulenum, 4];
			var limittype = 0;
			switch (direction)
			{
				case 3:
				{
					limittype = SPC_UPPER_CONTROL_LIMIT_3;
					break;
				} // end of case 3
				case 2:
				{
					limittype = SPC_UPPER_CONTROL_LIMIT_2;
					break;
				} // end of case 2
				case 1:
				{
					limittype = SPC_UPPER_CONTROL_LIMIT_1;
					break;
				} // end of case 1
				// Example: a column value of -2 gives SPC_LOWER_CONTROL_LIMIT_2. A value outside
				// -3 to 3 matches no case, and the method returns 0, its starting value.
				case -3:
				{
					limittype = SPC_LOWER_CONTROL_LIMIT_3;
					break;
				} // end of case -3
				case -2:
				{
					limittype = SPC_LOWER_CONTROL_LIMIT_2;
					break;
				} // end of case -2
				case -1:
				{
					limittype = SPC_LOWER_CONTROL_LIMIT_1;
					break;
				} // end of case -1
				case 0:
				{
					limittype = SPC_CONTROL_TARGET;
					break;
				} // end of case 0
			} // end switch
			return limittype;
		}

		/// <summary>
		/// The line is placed at |column 4| sigma. The return value counts ChartData records after
		/// this rule's record is added, but before any phantom companion.
		/// </summary>
		public int AddControlRule(int ruleset, int rulenum)
		{
			// Every call needs a valid chartValueIndex, because the new record is bound to that
			// calculated value.
			var thechartdata = parentSPCChartBase.ChartData;
			var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
			var rulearray = SPCControlLimitRecord.GetControlRuleArray(ruleset);
			// Example: a column 4 value of -2 gives sigma 2. The lower side is carried by the line
			// type from GetControlLimitLineType, not by the sigma.
			var sigma = Math.Abs(rulearray[rulenum, 4]);
			var ruleoverride = rulearray[rulenum, 1];
			// The record starts as an upper control limit with generic short and long strings.
			// SetControlRule with the set and rule number then configures it for that rule.
			var spchartrule = new SPCControlLimitRecord(thechartdata, localvar, SPC_UPPER_CONTROL_LIMIT, 0, "Short", "Long Display String");
			spchartrule.SetControlRule(ruleset, rulenum, true, this.chartPosition);
			// Here the display choice comes only from ControlRuleDisplayLineCalc. The
			// three-argument overload also lets the caller turn the line off.
			var displaylimitline = ControlRuleDisplayLineCalc(ruleset, rulenum);
			var limittype = GetControlLimitLineType(ruleset, rulenum);
			this.AddAdditionalControlLimit(spchartrule, limittype, sigma, displaylimitline);
			// The count is read right after the main record's add, so it does not include the
			// companion added below.
			var clrecordcount = parentSPCChartBase.ChartData.controlLimitValues.Count;
			// A drawn rule that needs a phantom companion gets rule 5 of the same set through the
			// display-enabled overload. The companion record is then fetched by its index, which
			// is one below the count that overload returns, and its alarm is turned off so it only
			// draws.
			if (displaylimitline && spchartrule.HasPhantomControlLimit())
			{
				var srulenum = 5;
				var pclrecordindex = this.AddControlRule(ruleset, srulenum, true) - 1;
				// spchartrule now refers to the companion, so the main record keeps the alarm
				// state that SetControlRule gave it.
				spchartrule = parentSPCChartBase.ChartData.GetControlLimitRecord(pclrecordindex);
				spchartrule.alarmEnable = false;
			}
			// Example: with 20 records before the call, adding the rule makes 21, and 21 is
			// returned even if the companion raises the count further.
			return (clrecordcount);
		}

		/// <summary>
		/// Same as the two-argument version, except the caller can stop the line from being drawn.
		/// A line is drawn only if both the caller and ControlRuleDisplayLineCalc allow it.
		/// </summary>
		public int AddControlRule(int ruleset, int rulenum, bool displaylimitline)
		{
			var thechartdata = parentSPCChartBase.ChartData;
			var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
			var rulearray = SPCControlLimitRecord.GetControlRuleArray(ruleset);
			var sigma = Math.Abs(rulearray[rulenum, 4]);
			var ruleoverride = rulearray[rulenum, 1];
			var spchartrule = new SPCControlLimitRecord(thechartdata, localvar, SPC_UPPER_CONTROL_LIMIT, 0, "Short", "Long Display String");
			spchartrule.SetControlRule(ruleset, rulenum, true, this.chartPosition);
			var displayline = ControlRuleDisplayLineCalc(ruleset, rulenum) && displaylimitline;
			var limittype = GetControlLimitLineType(ruleset, rulenum);
			// The combined flag is passed on, so a line refused either by the caller or by the
			// rule table is added without being drawn. The record still checks alarms.
			this.AddAdditionalControlLimit(spchartrule, limittype, sigma, displayline);
			var clrecordcount = parentSPCChartBase.ChartData.controlLimitValues.Count;
			// Builds the phantom companion directly as a lower limit from rule 5. It is drawn like
			// the main line, and its alarm is off so it never raises a second alarm.
			if (displayline && spchartrule.HasPhantomControlLimit())
			{
				var srulenum = 5;
				spchartrule = new SPCControlLimitRecord(thechartdata, localvar, SPC_LOWER_CONTROL_LIMIT, 0, "Short", "Long Display String");
				spchartrule.SetControlRule(ruleset, srulenum, true, this.chartPosition);
				limittype = GetControlLimitLineType(ruleset, srulenum);
				// The sigma is read again from row 5, so the companion line sits at rule 5's
				// level. That level can differ from the main rule's level.
				sigma = Math.Abs(rulearray[srulenum, 4]);
				AddAdditionalControlLimit(spchartrule, limittype, sigma, displayline);
				spchartrule.alarmEnable = false;
			}
			// As in the other overload, the count was taken before any companion was added.
			// Subtracting 1 from it gives this call's main record, which is how the two-argument
			// version finds its rule 5 record.
			return (clrecordcount);
		}

	    /// <summary>
	    /// The absolute sigma is truncated to an integer before the lookup. For example, 2.7
	    /// becomes 2, which gives type 3 (template 1) or 4 (any other template). Values that
	    /// truncate to something outside 1 to 3, such as 0.5 or 4.0, give 0, the target type.
	    /// </summary>
	    int MapSigmaValueToLimitType(int template, double sigma)
	    {
	        var asigma = (int) (Math.Abs(sigma));
	        int limittype = 0;
            switch (asigma)
            {
                case 3:
                    {
                        // Template 1 picks the lower type at each level, and any other template
                        // value, including 0 or 2, picks the upper type. Example: sigma -3.0 gives
                        // 3, so template 1 yields SPC_LOWER_CONTROL_LIMIT_3.
                        if (template == 1)
                        {
                            limittype = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_3;
                        }
                        else
                        {
                            limittype = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_3;
                        }
                        break;
                    }
                case 2:
                    {
                        if (template == 1)
                        {
                            limittype = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_2;
                        }
                        else
                        {
                            limittype = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_2;
                        }
                        break;
                    }
                case 1:
                    {
                        if (template == 1)
                        {
                            limittype = SPCChartObjects.SPC_LOWER_CONTROL_LIMIT_1;
                        }
                        else 
                        {
                            limittype = SPCChartObjects.SPC_UPPER_CONTROL_LIMIT_1;
                        }
                        break;
                    }
            }
	        return limittype;
	    }

        /// <summary>
        /// Builds a custom m-of-n rule bound to the variable at chartValueIndex. Template 1 maps to
        /// a lower line, and any other template maps to an upper line at the same sigma.
        /// </summary>
        public int AddControlRule(int template, int n, int m, double sigmavalue, bool displaylimitline)
        {
            SPCControlChartData thechartdata = parentSPCChartBase.ChartData;
            SPCCalculatedValueRecord dtime = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
            // This record is bound to the variable at chartValueIndex, like the table-driven
            // overloads. It starts with constructor argument 1 before the template settings are
            // applied.
            SPCControlLimitRecord spchartrule = new SPCControlLimitRecord(thechartdata, dtime, 1, 0, "Short", "Long Display String");
            // The argument order is reversed from this method's parameters: m goes first and n
            // second, although the method takes n before m.
            spchartrule.SetCustomRuleParameters(m, n);
            spchartrule.spcRuleTemplate = template;
            // LimitSigma and LimitSigmaNum both take sigmavalue unchanged, sign included. The line
            // type below uses only its truncated absolute value.
            spchartrule.LimitSigma = spchartrule.LimitSigmaNum = sigmavalue;
            // The parameters, template and sigma are all assigned before
            // AssignLimitPropertiesBasedOnTemplate and BuildTemplateStrings run, so those calls
            // receive the new values.
            spchartrule.AssignLimitPropertiesBasedOnTemplate(template);
            spchartrule.BuildTemplateStrings(this.chartPosition);
            // Example: template 2 with sigma 1.5 truncates to 1 and gives
            // SPC_UPPER_CONTROL_LIMIT_1. Sigma 0.5 gives 0, so the rule is added with the target
            // type.
            var limittype = MapSigmaValueToLimitType(template, sigmavalue);
            AddAdditionalControlLimit(spchartrule, limittype, sigmavalue, displaylimitline);
            int clrecordcount = parentSPCChartBase.ChartData.controlLimitValues.Count;
            if (displaylimitline && spchartrule.HasPhantomControlLimit())
            {
                spchartrule = new SPCControlLimitRecord(thechartdata, dtime, 1, 0, "Short", "Long Display String");
                // To compute the phantom lower sigma values,  set the rule parameters to 1 of 1
                spchartrule.SetCustomRuleParameters(1, 1);  
                spchartrule.spcRuleTemplate = 1;
                spchartrule.LimitSigma = spchartrule.LimitSigmaNum = sigmavalue;
                spchartrule.AssignLimitPropertiesBasedOnTemplate(template);
                spchartrule.BuildTemplateStrings(this.chartPosition);
                // Subtracting 1 moves an upper type to the lower type at the same sigma. For
                // example, 4 (upper 2-sigma) becomes 3 (lower 2-sigma).
                limittype = MapSigmaValueToLimitType(template, sigmavalue) - 1;
                // Here displaylimitline is known to be true, so the companion is drawn like the
                // main line. Its alarm is switched off after the add, so only the main record
                // raises alarms.
                AddAdditionalControlLimit(spchartrule, limittype, sigmavalue, displaylimitline);
                spchartrule.alarmEnable = false;
            }
            // The returned count excludes the companion. Subtracting 1 from it gives the main
            // custom rule record.
            return clrecordcount;
        }
            
		/// <summary>
		/// An unknown rule set falls through and changes nothing.
		/// </summary>
		public void UseNamedRuleSet(int ruleset)
		{
			switch (ruleset)
			{
				case SPCControlLimitRecord.BASIC_RULES:
				{
					// Only the setup runs here, so every rule keeps the enable state that its
					// setup gave it. Use the BoolArray overload to choose rules one by one.
					this.UseBasicRules();
					break;
				}
				case SPCControlLimitRecord.WECO_RULES:
				{
					this.UseWERuntimeRules();
					break;
				}
				case SPCControlLimitRecord.WECOANDSUPP_RULES:
				{
					this.UseWERuntimeAndSupplementalRules();
					break;
				}
				case SPCControlLimitRecord.NELSON_RULES:
				{
					this.UseNelsonRules();
					break;
				}
				case SPCControlLimitRecord.AIAG_RULES:
				{
					this.UseAIAGRules();
					break;
				}
				case SPCControlLimitRecord.JURAN_RULES:
				{
					this.UseJuranRules();
					break;
				}
				case SPCControlLimitRecord.HUGHES_RULES:
				{
					this.UseHughesRules();
					break;
				}
				case SPCControlLimitRecord.GITLOW_RULES:
				{
					this.UseGitlowRules();
					break;
				}
				case SPCControlLimitRecord.DUNCAN_RULES:
				{
					this.UseDuncanRules();
					break;
				}
				case SPCControlLimitRecord.WESTGARD_RULES:
				{
					this.UseWestgardRules();
					break;
				}
			} // end switch
		} // end of method UseNamedRuleSet

		public void UseNamedRuleSet(int ruleset, BoolArray ruleflags)
		{
			// Each case calls the BoolArray overload of the chosen set, which runs the setup and
			// then EnableNamedRules with the same constant. An unknown rule set ignores the flags
			// as well.
			switch (ruleset)
			{
				case SPCControlLimitRecord.BASIC_RULES:
				{
					this.UseBasicRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.WECO_RULES:
				{
					this.UseWERuntimeRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.WECOANDSUPP_RULES:
				{
					this.UseWERuntimeAndSupplementalRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.NELSON_RULES:
				{
					this.UseNelsonRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.AIAG_RULES:
				{
					this.UseAIAGRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.JURAN_RULES:
				{
					this.UseJuranRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.HUGHES_RULES:
				{
					this.UseHughesRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.GITLOW_RULES:
				{
					this.UseGitlowRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.DUNCAN_RULES:
				{
					this.UseDuncanRules(ruleflags);
					break;
				}
				case SPCControlLimitRecord.WESTGARD_RULES:
				{
					this.UseWestgardRules(ruleflags);
					break;
				}
			} // end switch
		} // end of method UseNamedRuleSet

		public void UseWERuntimeAndSupplementalRules(BoolArray ruleflags)
		{
			this.UseWERuntimeAndSupplementalRules();
			// The flags are applied under WECOANDSUPP_RULES. That is the constant the setup used
			// for all its records, including rules 9 to 12.
			this.EnableNamedRules(SPCControlLimitRecord.WECOANDSUPP_RULES, ruleflags);
		}

		public void UseWERuntimeAndSupplementalRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					// This branch reads the calculated value before touching the default records.
					// A bad chartValueIndex therefore fails before any record is edited.
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					// Rules 0 to 8 are laid out as in UseWERuntimeRules but under
					// WECOANDSUPP_RULES, so a flag array for this set addresses these records and
					// not the WECO ones.
					LCL1.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 2, true, chartPosition);
					CL.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: WECO Upper Limit Rule #4 Violation");
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: WECO Lower Limit Rule #3 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: WECO Upper Limit Rule #6 Violation");
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: WECO Lower Limit Rule #5 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 5, true, chartPosition);
					UCL__2.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var UCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: WECO Upper Limit Rule #8 Violation");
					var LCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: WECO Lower Limit Rule #7 Violation");
					LCL__0.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 7, true, chartPosition);
					UCL__0.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 8, true, chartPosition);
					// The zero-sigma pair, rules 7 and 8, only checks alarms. It comes after the
					// four drawn 2-sigma and 1-sigma records in controlLimitData.
					this.AddAdditionalControlLimit(LCL__0, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(UCL__0, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// These records use directions 4 to 7, not 1 or 2. They are added as hidden
					// upper 1-sigma entries, which only carry the trend, inside, alternating and
					// outside checks.
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: WECO Trend Rule #9 Violation");
					var SFZVIOL = new SPCControlLimitRecord(thechartdata, localvar, 6, 0, "INSIDE 1-S", "Primary Chart: WECO Inside 1-sigma Rule #10 Violation");
					var ALTER = new SPCControlLimitRecord(thechartdata, localvar, 7, 0, "ALTERNATING", "Primary Chart: WECO Alternating Rule #11 Violation");
					var SD = new SPCControlLimitRecord(thechartdata, localvar, 4, 0, "OUTSIDE 1-S", "Primary Chart: WECO Outside 1-sigma Rule #12 Violation");
					// Each of the four checks has its own rule number, so EnableNamedRule can
					// switch each one separately. Rule 9, the trend check, is given as a literal.
					TREND.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 9, true, chartPosition);
					// SPC_UPPER_SPEC_LIMIT, SPC_MEASURED_VARIABLE and SPC_SAMPLED_DATA are used
					// here only as rule numbers 10, 11 and 12.
					SFZVIOL.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					ALTER.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, SPC_MEASURED_VARIABLE, true, chartPosition);
					SD.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, SPC_SAMPLED_DATA, true, chartPosition);
					// These four are added last, after rules 3 to 8. A drawn zone line is never
					// interleaved with them.
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(SFZVIOL, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(ALTER, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(SD, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var RANGELIM = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// Index 5 carries rule 2 under this set. Index 4 is made a target-type entry
					// with empty text and message and ComparisonOperator false.
					LCLR2.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 2, true, chartPosition);
					RANGELIM.ControlLimitText = "";
					RANGELIM.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 0);
					RANGELIM.controlLimitType = SPC_CONTROL_TARGET;
					RANGELIM.ComparisonOperator = false;
					RANGELIM.AlarmMessage = "";
					// Unlike the secondary branch of UseWERuntimeRules, the centre record here
					// gets rule 0 with no explicit type assignment.
					CLRange.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 0, true, chartPosition);
					// Only the upper 2-sigma line (rule 4) and the upper 1-sigma line (rule 6) are
					// drawn. No records for rules 9 to 12 are created on the secondary chart.
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: WECO Upper Limit Rule #4 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: WECO Upper Limit Rule #6 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var UCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Secondary Chart: WECO Upper Limit Rule #8 Violation");
					UCL__0.SetControlRule(SPCControlLimitRecord.WECOANDSUPP_RULES, 8, true, chartPosition);
					// Rule 8 is added at the lower zero type with constructor argument 1, the same
					// pairing used in the secondary WECO setup.
					this.AddAdditionalControlLimit(UCL__0, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
				}
			}
		} // end of method UseWERuntimeAndSupplementalRules

		/// <summary>
		/// The array length is the first dimension of the rule table, so there is one flag per rule
		/// row. Index i matches rule number i, as EnableNamedRules expects.
		/// </summary>
		public BoolArray GetInitializedRuleBoolArray(int ruleset, bool initialvalue)
		{
			var rulearray = SPCControlLimitRecord.GetControlRuleArray(ruleset);
			var rulearraywidth = rulearray.GetLength(0);
			var initb = new BoolArray(rulearraywidth);
			for (var i = 0; i < rulearraywidth; i++)
			{
				initb[i] = initialvalue;
			}
			return initb;
		}

		public void UseNelsonRules(BoolArray ruleflags)
		{
			this.UseNelsonRules();
			// The flags are applied under NELSON_RULES after the setup, so a false entry disables
			// a rule the setup just enabled.
			this.EnableNamedRules(SPCControlLimitRecord.NELSON_RULES, ruleflags);
		}

		public void UseNelsonRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					LCL1.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 2, true, chartPosition);
					// This primary layout matches UseWERuntimeAndSupplementalRules record for
					// record, but every rule is bound under NELSON_RULES and its message names
					// Nelson.
					CL.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Nelson Upper Limit Rule #4 Violation");
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Nelson Lower Limit Rule #3 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Nelson Upper Limit Rule #6 Violation");
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Nelson Lower Limit Rule #5 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 5, true, chartPosition);
					UCL__2.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var UCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Nelson Upper Limit Rule #8 Violation");
					var LCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Nelson Lower Limit Rule #7 Violation");
					LCL__0.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 7, true, chartPosition);
					UCL__0.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__0, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(UCL__0, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// Rules 9 to 12 are created together and added after the zero-sigma pair. Each
					// is hidden at upper 1-sigma, and only their rule numbers tell them apart.
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Nelson Trend Rule #9 Violation");
					var OSPEC = new SPCControlLimitRecord(thechartdata, localvar, 6, 0, "INSIDE 1-S", "Primary Chart: Nelson Inside 1-sigma Rule #10 Violation");
					var ALTER = new SPCControlLimitRecord(thechartdata, localvar, 7, 0, "ALTERNATING", "Primary Chart: Nelson Alternating Rule #11 Violation");
					var SD = new SPCControlLimitRecord(thechartdata, localvar, 4, 0, "OUTSIDE 1-S", "Primary Chart: Nelson Outside 1-sigma Rule #12 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 9, true, chartPosition);
					OSPEC.SetControlRule(SPCControlLimitRecord.NELSON_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					ALTER.SetControlRule(SPCControlLimitRecord.NELSON_RULES, SPC_MEASURED_VARIABLE, true, chartPosition);
					SD.SetControlRule(SPCControlLimitRecord.NELSON_RULES, SPC_SAMPLED_DATA, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(OSPEC, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(ALTER, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(SD, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var RANGELIM = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// The secondary layout also matches the supplemental WECO one: rule 2 on index
					// 5, drawn rules 4 and 6, and a hidden lower zero record for rule 8.
					LCLR2.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 2, true, chartPosition);
					RANGELIM.ControlLimitText = "";
					RANGELIM.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 0);
					RANGELIM.controlLimitType = SPC_CONTROL_TARGET;
					RANGELIM.ComparisonOperator = false;
					RANGELIM.AlarmMessage = "";
					CLRange.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: Nelson Upper Limit Rule #4 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Nelson Upper Limit Rule #6 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var UCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Secondary Chart: Nelson Upper Limit Rule #8 Violation");
					UCL__0.SetControlRule(SPCControlLimitRecord.NELSON_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(UCL__0, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
				}
			}
		} // end of method UseNelsonRules

		public void UseAIAGRules(BoolArray ruleflags)
		{
			this.UseAIAGRules();
			// The flags are applied under AIAG_RULES. By ControlRuleDisplayLineCalc, only AIAG
			// rules 0 to 2 would draw if added through AddControlRule.
			this.EnableNamedRules(SPCControlLimitRecord.AIAG_RULES, ruleflags);
		}

		public void UseAIAGRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					LCL1.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 2, true, chartPosition);
					CL.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 0, true, chartPosition);
					// For AIAG, rules 3 and 4 are zero-sigma records with no line drawn. No
					// 2-sigma or 1-sigma zone lines are added on the primary chart.
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: AIAG Upper Limit Rule #4 Violation");
					// Rule 4 goes on the upper zero record and rule 3 on the lower one. The lower
					// record is added first, as the other sets do with their pairs.
					LCLM1.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 4, true, chartPosition);
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: AIAG Lower Limit Rule #3 Violation");
					UCL__2.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 3, true, chartPosition);
					this.AddAdditionalControlLimit(UCL__2, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(LCLM1, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// Both trend records use constructor argument 5 and differ only in rule
					// number: 5 for decreasing and 6 for increasing.
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: AIAG Decreasing Trend Rule #5 Violation");
					var TREND2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: AIAG Increasing Trend Rule #6 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 5, true, chartPosition);
					TREND2.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TREND2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var RANGELIM = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// On the secondary AIAG chart, index 5 takes rule 2 and one drawn upper
					// 2-sigma line carries rule 4. No zero-sigma record is added.
					LCLR2.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 2, true, chartPosition);
					RANGELIM.ControlLimitText = "";
					RANGELIM.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 0);
					RANGELIM.controlLimitType = SPC_CONTROL_TARGET;
					RANGELIM.ComparisonOperator = false;
					RANGELIM.AlarmMessage = "";
					CLRange.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: AIAG Upper Limit Rule #2 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					// Both trend checks are also added on the secondary chart, hidden at upper
					// 1-sigma, just as on the primary chart.
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: AIAG Decreasing Trend Rule #5 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 5, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					var TREND2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: AIAG Increasing Trend Rule #6 Violation");
					TREND2.SetControlRule(SPCControlLimitRecord.AIAG_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(TREND2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
			}
		} // end of method UseAIAGRules

		public void UseJuranRules(BoolArray ruleflags)
		{
			this.UseJuranRules();
			// The flags are applied under JURAN_RULES after the setup has created records for
			// rules 0 to 11.
			this.EnableNamedRules(SPCControlLimitRecord.JURAN_RULES, ruleflags);
		}

		public void UseJuranRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					LCL1.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 2, true, chartPosition);
					CL.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Juran Upper Limit Rule #4 Violation");
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Juran Lower Limit Rule #3 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Juran Upper Limit Rule #6 Violation");
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Juran Lower Limit Rule #5 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 5, true, chartPosition);
					UCL__2.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					// Juran numbers its trends 7 and 8, where the WECO setups use 7 and 8 for the
					// zero-sigma pair. Here the zero-sigma pair takes rules 9 and 10.
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Juran Decreasing Trend Rule #7 Violation");
					var TREND_2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Juran Increasing Trend Rule #8 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 7, true, chartPosition);
					TREND_2.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TREND_2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					// USPEC takes SPC_UPPER_SPEC_LIMIT, rule 10, and LSPEC takes rule 9. Both sit
					// at the zero level with no line, and the lower one is added first.
					var USPEC = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Juran Upper Limit Rule #10 Violation");
					USPEC.SetControlRule(SPCControlLimitRecord.JURAN_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					var LSPEC = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Juran Lower Limit Rule #9 Violation");
					LSPEC.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 9, true, chartPosition);
					this.AddAdditionalControlLimit(LSPEC, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(USPEC, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// Rule 11 is added with addlines false. ControlRuleDisplayLineCalc would draw
					// Juran rule 11 only when it is added through AddControlRule.
					var TOTDISTR = new SPCControlLimitRecord(thechartdata, localvar, 4, 0, "OUTSIDE 1-S", "Primary Chart: Juran Outside 1-sigma Rule #11 Violation");
					TOTDISTR.SetControlRule(SPCControlLimitRecord.JURAN_RULES, SPC_MEASURED_VARIABLE, true, chartPosition);
					this.AddAdditionalControlLimit(TOTDISTR, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var RANGELIM = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// The secondary Juran chart keeps only upper-side checks: drawn rules 4 and 6,
					// hidden trends 7 and 8, upper zero rule 10, and rule 11.
					LCLR2.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 2, true, chartPosition);
					RANGELIM.ControlLimitText = "";
					RANGELIM.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 0);
					RANGELIM.controlLimitType = SPC_CONTROL_TARGET;
					RANGELIM.ComparisonOperator = false;
					RANGELIM.AlarmMessage = "";
					CLRange.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: Juran Upper Limit Rule #4 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Juran Upper Limit Rule #6 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Juran Decreasing Trend Rule #7 Violation");
					var TREND_2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Juran Increasing Trend Rule #8 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 7, true, chartPosition);
					TREND_2.SetControlRule(SPCControlLimitRecord.JURAN_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TREND_2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					var USPEC = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Secondary Chart: Juran Upper Limit Rule #10 Violation");
					USPEC.SetControlRule(SPCControlLimitRecord.JURAN_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(USPEC, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					var TOTDISTR = new SPCControlLimitRecord(thechartdata, localvar, 4, 0, "OUTSIDE 1-S", "Secondary Chart: Juran Outside 1-sigma Rule #11 Violation");
					TOTDISTR.SetControlRule(SPCControlLimitRecord.JURAN_RULES, SPC_MEASURED_VARIABLE, true, chartPosition);
					this.AddAdditionalControlLimit(TOTDISTR, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
			}
		} // end of method UseJuranRules

		public void UseHughesRules(BoolArray ruleflags)
		{
			this.UseHughesRules();
			// The flags are applied under HUGHES_RULES. Hughes uses rule numbers up to 16 in this
			// setup.
			this.EnableNamedRules(SPCControlLimitRecord.HUGHES_RULES, ruleflags);
		}

		public void UseHughesRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					LCL1.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 2, true, chartPosition);
					CL.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Hughes Upper Limit Rule #4 Violation");
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Hughes Lower Limit Rule #3 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					// Here the drawn 1-sigma lines carry rules 9 and 10, not 5 and 6 as in WECO.
					// USPEC's rule number is SPC_UPPER_SPEC_LIMIT, that is 10.
					var USPEC = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Hughes Upper Limit Rule #10 Violation");
					var LSPEC = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Hughes Lower Limit Rule #9 Violation");
					LSPEC.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 9, true, chartPosition);
					USPEC.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(LSPEC, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(USPEC, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var UCLB__4 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Hughes Upper Limit Rule #6 Violation");
					var LCLB__4 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Hughes Lower Limit Rule #5 Violation");
					LCLB__4.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 5, true, chartPosition);
					UCLB__4.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 6, true, chartPosition);
					// Hughes rules 5 to 8 check against the 2-sigma level but draw no line. The
					// drawn 2-sigma and 1-sigma lines come from rules 3 and 4, and from rules 9
					// and 10.
					this.AddAdditionalControlLimit(LCLB__4, SPC_LOWER_CONTROL_LIMIT_2, a1, false);
					this.AddAdditionalControlLimit(UCLB__4, SPC_UPPER_CONTROL_LIMIT_2, a1, false);
					// Rules 7 and 8 repeat the hidden 2-sigma pattern of rules 5 and 6 in separate
					// records, so EnableNamedRule finds each one by its own rule number.
					var UCLB__6 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Hughes Upper Limit Rule #8 Violation");
					var LCLB__6 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Hughes Lower Limit Rule #7 Violation");
					LCLB__6.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 7, true, chartPosition);
					UCLB__6.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(LCLB__6, SPC_LOWER_CONTROL_LIMIT_2, a1, false);
					this.AddAdditionalControlLimit(UCLB__6, SPC_UPPER_CONTROL_LIMIT_2, a1, false);
					// The trend pair takes SPC_MEASURED_VARIABLE and SPC_SAMPLED_DATA, rules 11
					// and 12, both added hidden at upper 1-sigma.
					var TRENDS = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Hughes Decreasing Trend Rule #11 Violation");
					var TRENDSB = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Hughes Increasing Trend Rule #12 Violation");
					TRENDS.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_MEASURED_VARIABLE, true, chartPosition);
					TRENDSB.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_SAMPLED_DATA, true, chartPosition);
					this.AddAdditionalControlLimit(TRENDS, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TRENDSB, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					var USPEC_2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Hughes Upper Limit Rule #14 Violation");
					// The process-capability constants are used here only as rule numbers 13 and
					// 14.
					USPEC_2.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_UPPER_PC_LIMIT, true, chartPosition);
					var LSPEC_2 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Hughes Lower Limit Rule #13 Violation");
					LSPEC_2.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_LOWER_PC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(LSPEC_2, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(USPEC_2, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// LTOL takes rule 16 and is added at the upper zero level, and UTOL takes rule
					// 15 at the lower zero level. The rule numbers are given as literals.
					var LTOL = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Hughes Upper Limit Rule #16 Violation");
					LTOL.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 16, true, chartPosition);
					var UTOL = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Hughes Lower Limit Rule #15 Violation");
					UTOL.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 15, true, chartPosition);
					this.AddAdditionalControlLimit(UTOL, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(LTOL, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var RANGELIM = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// On the secondary Hughes chart, upper-side records carry rules 4, 6, 8, 10,
					// 11, 12, 14 and 16. Only rule 4 is drawn.
					LCLR2.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 2, true, chartPosition);
					RANGELIM.ControlLimitText = "";
					RANGELIM.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 0);
					RANGELIM.controlLimitType = SPC_CONTROL_TARGET;
					RANGELIM.ComparisonOperator = false;
					RANGELIM.AlarmMessage = "";
					CLRange.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: Hughes Upper Limit Rule #4 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Hughes Upper Limit Rule #6 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 6, true, chartPosition);
					// On the secondary chart, rule 6 is added at upper 2-sigma with sigma a1,
					// while the primary chart uses the same type and level for rules 5 and 6.
					this.AddAdditionalControlLimit(LCL__S1, SPC_UPPER_CONTROL_LIMIT_2, a1, false);
					var LCLB__4 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Hughes Upper Limit Rule #8 Violation");
					LCLB__4.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(LCLB__4, SPC_UPPER_CONTROL_LIMIT_2, a1, false);
					var USPEC = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Hughes Upper Limit Rule #10 Violation");
					USPEC.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(USPEC, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					var TRENDS = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Hughes Decreasing Trend Rule #11 Violation");
					var TRENDSB = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Hughes Increasing Trend Rule #12 Violation");
					TRENDS.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_MEASURED_VARIABLE, true, chartPosition);
					TRENDSB.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_SAMPLED_DATA, true, chartPosition);
					this.AddAdditionalControlLimit(TRENDS, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TRENDSB, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					var USPEC_2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Secondary Chart: Hughes Upper Limit Rule #14 Violation");
					USPEC_2.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, SPC_UPPER_PC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(USPEC_2, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					var LTOL = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Secondary Chart: Hughes Upper Limit Rule #16 Violation");
					LTOL.SetControlRule(SPCControlLimitRecord.HUGHES_RULES, 16, true, chartPosition);
					this.AddAdditionalControlLimit(LTOL, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
				}
			}
		} // end of method UseHughesRules

		public void UseGitlowRules(BoolArray ruleflags)
		{
			this.UseGitlowRules();
			// The flags are applied under GITLOW_RULES after records for rules 0 to 10 have been
			// set up.
			this.EnableNamedRules(SPCControlLimitRecord.GITLOW_RULES, ruleflags);
		}

		public void UseGitlowRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					LCL1.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 2, true, chartPosition);
					// The Gitlow primary layout matches Juran's for rules 0 to 10 but adds no
					// record for rule 11.
					CL.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Gitlow Upper Limit Rule #4 Violation");
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Gitlow Lower Limit Rule #3 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Gitlow Upper Limit Rule #6 Violation");
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Gitlow Lower Limit Rule #5 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 5, true, chartPosition);
					UCL__2.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Gitlow Decreasing Trend Rule #7 Violation");
					var TREND_2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Gitlow Increasing Trend Rule #8 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 7, true, chartPosition);
					TREND_2.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TREND_2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					var USPEC = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Gitlow Upper Limit Rule #10 Violation");
					USPEC.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					var LSPEC = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Gitlow Lower Limit Rule #9 Violation");
					LSPEC.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 9, true, chartPosition);
					this.AddAdditionalControlLimit(LSPEC, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(USPEC, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var RANGELIM = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// The secondary Gitlow layout mirrors Juran's: drawn rules 4 and 6, hidden
					// trends 7 and 8, and upper zero rule 10. There is no rule 11 record.
					LCLR2.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 2, true, chartPosition);
					RANGELIM.ControlLimitText = "";
					RANGELIM.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 0);
					RANGELIM.controlLimitType = SPC_CONTROL_TARGET;
					RANGELIM.ComparisonOperator = false;
					RANGELIM.AlarmMessage = "";
					CLRange.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: Gitlow Upper Limit Rule #4 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Gitlow Upper Limit Rule #6 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Gitlow Decreasing Trend Rule #7 Violation");
					var TREND_2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Gitlow Increasing Trend Rule #8 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 7, true, chartPosition);
					TREND_2.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TREND_2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					var USPEC = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Secondary Chart: Gitlow Upper Limit Rule #10 Violation");
					USPEC.SetControlRule(SPCControlLimitRecord.GITLOW_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(USPEC, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
				}
			}
		} // end of method UseGitlowRules

		public void UseDuncanRules(BoolArray ruleflags)
		{
			this.UseDuncanRules();
			// The flags are applied under DUNCAN_RULES. The setup uses only rules 0 to 8.
			this.EnableNamedRules(SPCControlLimitRecord.DUNCAN_RULES, ruleflags);
		}

		public void UseDuncanRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					LCL1.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 2, true, chartPosition);
					// Duncan stops after the trend pair, rules 7 and 8. No zero-sigma records and
					// no records for rule 9 and up are created.
					CL.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Duncan Upper Limit Rule #4 Violation");
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Duncan Lower Limit Rule #3 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Duncan Upper Limit Rule #6 Violation");
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Duncan Lower Limit Rule #5 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 5, true, chartPosition);
					UCL__2.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Duncan Decreasing Trend Rule #7 Violation");
					var TREND_2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Duncan Increasing Trend Rule #8 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 7, true, chartPosition);
					TREND_2.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TREND_2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var RANGELIM = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// The secondary Duncan chart takes drawn rules 4 and 6 and the two hidden
					// trends. It has no zero-sigma record.
					LCLR2.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 2, true, chartPosition);
					RANGELIM.ControlLimitText = "";
					RANGELIM.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 0);
					RANGELIM.controlLimitType = SPC_CONTROL_TARGET;
					RANGELIM.ComparisonOperator = false;
					RANGELIM.AlarmMessage = "";
					CLRange.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: Duncan Upper Limit Rule #4 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Duncan Upper Limit Rule #6 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var TREND = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Duncan Decreasing Trend Rule #7 Violation");
					var TREND_2 = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Secondary Chart: Duncan Increasing Trend Rule #8 Violation");
					TREND.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 7, true, chartPosition);
					TREND_2.SetControlRule(SPCControlLimitRecord.DUNCAN_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(TREND, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
					this.AddAdditionalControlLimit(TREND_2, SPC_UPPER_CONTROL_LIMIT_1, a2, false);
				}
			}
		} // end of method UseDuncanRules

		public void UseWestgardRules(BoolArray ruleflags)
		{
			// The flags are applied after the setup, so a true flag for any of rules 10 to 24
			// turns back on a rule that the setup's final loop disabled.
			this.UseWestgardRules();
			this.EnableNamedRules(SPCControlLimitRecord.WESTGARD_RULES, ruleflags);
		}

		public void UseWestgardRules()
		{
			const double a1 = 2;
			const double a2 = 1;

			var thechartdata = parentSPCChartBase.ChartData;
			if (thechartdata != null)
			{
				if (this.chartPosition == PRIMARY_CHART)
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CL = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[0];
					var LCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[1];
					var UCL1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[2];
					LCL1.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 1, true, chartPosition);
					UCL1.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 2, true, chartPosition);
					CL.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Westgard Upper Limit Rule #4 Violation");
					var LCLM1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Westgard Lower Limit Rule #3 Violation");
					LCLM1.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 3, true, chartPosition);
					LCL__2.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCLM1, SPC_LOWER_CONTROL_LIMIT_2, a1);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var UCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Primary Chart: Westgard Upper Limit Rule #6 Violation");
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S1", "Primary Chart: Westgard Lower Limit Rule #5 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 5, true, chartPosition);
					UCL__2.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_LOWER_CONTROL_LIMIT_1, a2);
					this.AddAdditionalControlLimit(UCL__2, SPC_UPPER_CONTROL_LIMIT_1, a2);
					var UCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Westgard Upper Limit Rule #8 Violation");
					var LCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Westgard Lower Limit Rule #7 Violation");
					LCL__0.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 7, true, chartPosition);
					UCL__0.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__0, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(UCL__0, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// Rule 9, an alternating check, is added hidden at upper 2-sigma with sigma
					// a1. Rule 10, SPC_UPPER_SPEC_LIMIT, is a trend record added at the upper zero
					// level.
					var ALTERMEAN = new SPCControlLimitRecord(thechartdata, localvar, 7, 0, "ALTERNATING 2-S", "Primary Chart: Westgard Rule #9 Alternating about 2-sigma Violation");
					var VBETTERS = new SPCControlLimitRecord(thechartdata, localvar, 5, 0, "TREND", "Primary Chart: Westgard Trend Rule #10 Trending Violation");
					ALTERMEAN.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 9, true, chartPosition);
					VBETTERS.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, SPC_UPPER_SPEC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(ALTERMEAN, SPC_UPPER_CONTROL_LIMIT_2, a1, false);
					this.AddAdditionalControlLimit(VBETTERS, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// The message is built from localized strings and replaces the fixed English
					// text given to the constructor.
					ALTERMEAN.AlarmMessage = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.primarychart) + ": " + SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.westgard) + " " + SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.rule) + " #9 " + SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.r2s) + " " + SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.violation);
					// The alarm-status row text for rule 9 also comes from the localized strings.
					ALTERMEAN.alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.r4sAlarmStatus);
					var RABV = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Westgard Upper Limit Rule #11 Violation");
					var RBLV = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Westgard Lower Limit Rule #12 Violation");
					// Rule 11, SPC_MEASURED_VARIABLE, goes on the lower 2-sigma record, and rule
					// 12, SPC_SAMPLED_DATA, goes on the upper one. Neither draws a line.
					RBLV.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, SPC_MEASURED_VARIABLE, true, chartPosition);
					RABV.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, SPC_SAMPLED_DATA, true, chartPosition);
					this.AddAdditionalControlLimit(RBLV, SPC_LOWER_CONTROL_LIMIT_2, a1, false);
					this.AddAdditionalControlLimit(RABV, SPC_UPPER_CONTROL_LIMIT_2, a1, false);
					// Each of these record pairs is added with addlines false, so it only checks
					// alarms.
					var RABVpp = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Westgard Upper Limit Rule #11 Violation");
					var RBLVpp = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Westgard Lower Limit Rule #12 Violation");
					// Rules 13 and 14 use the process-capability constants as rule numbers, as in
					// the Hughes setup.
					RBLVpp.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, SPC_LOWER_PC_LIMIT, true, chartPosition);
					RABVpp.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, SPC_UPPER_PC_LIMIT, true, chartPosition);
					this.AddAdditionalControlLimit(RBLVpp, SPC_LOWER_CONTROL_LIMIT_2, a1, false);
					this.AddAdditionalControlLimit(RABVpp, SPC_UPPER_CONTROL_LIMIT_2, a1, false);
					var RABVp = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Primary Chart: Westgard Upper Limit Rule #11 Violation");
					var RBLVp = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "LCL-S2", "Primary Chart: Westgard Lower Limit Rule #12 Violation");
					// Rules 15 and 16 get the 2-sigma types but sigma a2, which is 1. The pairs
					// above pass a1, which is 2.
					RBLVp.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 15, true, chartPosition);
					RABVp.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 16, true, chartPosition);
					this.AddAdditionalControlLimit(RBLVp, SPC_LOWER_CONTROL_LIMIT_2, a2, false);
					this.AddAdditionalControlLimit(RABVp, SPC_UPPER_CONTROL_LIMIT_2, a2, false);
					var RALTPLIM = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Westgard Lower Limit Rule #18 Violation");
					var RBLTPLIM = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Westgard Upper Limit Rule #17 Violation");
					var RALX4LIM = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Westgard Lower Limit Rule #20 Violation");
					var RBLX4LIM = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Westgard Upper Limit Rule #19 Violation");
					var RALX10LIM = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Westgard Lower Limit Rule #22 Violation");
					var RBLX10LIM = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Westgard Upper Limit Rule #21 Violation");
					var RALDELPLIM = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "Target", "Primary Chart: Westgard Lower Limit Rule #24 Violation");
					var RBLDELPLIM = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Primary Chart: Westgard Upper Limit Rule #23 Violation");
					// Rules 17 to 24 form four zero-level pairs. In each pair the odd rule goes on
					// the record added at the lower type and the even rule on the upper one.
					RBLTPLIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 17, true, chartPosition);
					RALTPLIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 18, true, chartPosition);
					RBLX4LIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 19, true, chartPosition);
					RALX4LIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 20, true, chartPosition);
					RBLX10LIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 21, true, chartPosition);
					RALX10LIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 22, true, chartPosition);
					RBLDELPLIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 23, true, chartPosition);
					RALDELPLIM.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 24, true, chartPosition);
					this.AddAdditionalControlLimit(RBLTPLIM, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(RALTPLIM, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(RBLX4LIM, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(RALX4LIM, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(RBLX10LIM, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(RALX10LIM, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(RBLDELPLIM, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
					this.AddAdditionalControlLimit(RALDELPLIM, SPC_UPPER_CONTROL_LIMIT_0, a2, false);
					// disable all rules, since we using separate limits for them!
					for (var i = SPC_UPPER_SPEC_LIMIT; i < 25; i++)
					{
						// Since SPC_UPPER_SPEC_LIMIT serves as rule 10, this loop makes 15 calls,
						// for rules 10 to 24, and each call is subject to the record-count guard.
						// The records stay in place with their alarms off.
						this.EnableNamedRule(SPCControlLimitRecord.WESTGARD_RULES, i, false);
					}
				}
				else
				{
					var localvar = (SPCCalculatedValueRecord)thechartdata.calculatedValues[chartValueIndex];
					var CLRange = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[3];
					var LCLR1 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[4];
					var LCLR2 = (SPCControlLimitRecord)parentSPCChartBase.ChartData.controlLimitValues[5];
					// On the secondary Westgard chart, index 5 takes rule 2 and index 4 becomes a
					// target-type entry, as in the other secondary setups.
					LCLR2.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 2, true, chartPosition);
					LCLR1.ControlLimitText = "";
					LCLR1.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 0);
					LCLR1.controlLimitType = SPC_CONTROL_TARGET;
					LCLR1.ComparisonOperator = false;
					LCLR1.AlarmMessage = "";
					CLRange.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 0, true, chartPosition);
					var LCL__2 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S2", "Secondary Chart: Westgard Upper Limit Rule #4 Violation");
					LCL__2.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 4, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__2, SPC_UPPER_CONTROL_LIMIT_2, a1);
					var LCL__S1 = new SPCControlLimitRecord(thechartdata, localvar, 2, 0, "UCL-S1", "Secondary Chart: Westgard Upper Limit Rule #6 Violation");
					LCL__S1.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 6, true, chartPosition);
					this.AddAdditionalControlLimit(LCL__S1, SPC_UPPER_CONTROL_LIMIT_1, a2);
					// As in the WECO secondary setups, rule 8 goes on a record with constructor
					// argument 1 at the lower zero type. No Westgard rule above 8 is created on
					// this chart.
					var UCL__0 = new SPCControlLimitRecord(thechartdata, localvar, 1, 0, "Target", "Secondary Chart: Westgard Upper Limit Rule #8 Violation");
					UCL__0.SetControlRule(SPCControlLimitRecord.WESTGARD_RULES, 8, true, chartPosition);
					this.AddAdditionalControlLimit(UCL__0, SPC_LOWER_CONTROL_LIMIT_0, a2, false);
				}
			}
		} // end of method UseWestgardRules
	}
}
