/*
 * Evaluates one SPC control limit or control rule against a calculated-value series.
 * SetRuleParameters picks a row of a static rule-set table and copies its template, n-of-m counts
 * and sigma multiple. AssignLimitPropertiesBasedOnTemplate then derives the limit type, status
 * text and symbol color from that template. CheckAlarm either compares one value with the current
 * limit through SimpleLimitTest or, for multi-point rules, lets ProcessSPCRuleTemplate pick a
 * Process method. That method walks the series back from the newest point and reads each point's
 * own limit from a per-point history. The tables, default colors and entering-point flag are
 * static and shared by every record.
 */
using System;
using com.ixnerel.chart2dwpf;
using System.Windows.Media;

namespace com.ixnerel.spcchartwpf
{
	/// <summary>
	/// The record reads its data through calculatedValueSrc, and every multi-point rule indexes
	/// that source's CalculatedValues, so those rules need it set. The constructors that take no
	/// process variable leave it null.
	/// </summary>
	public class SPCControlLimitRecord : ChartObj
	{
		/// <summary>
		/// Limit types stored in controlLimitType. SimpleLimitTest acts only on the lower-than (1)
		/// and greater-than (2) types. The other types are assigned for rule templates, and with
		/// them a single-value test returns false.
		/// </summary>
		public const int SPC_GREATERTHAN_LIMIT = 2;
		public const int SPC_LOWERTHAN_LIMIT = 1;
		public const int SPC_NOTA_LIMIT = 0;
		public const int SPC_SPECIAL_LIMIT = 3;
		public const int SPC_BEYOND_LIMIT = 4;
		public const int SPC_TRENDING_LIMIT = 5;
		public const int SPC_STRATIFICATION_LIMIT = 6;
		public const int SPC_OSCILLATION_LIMIT = 7;
		public const int SPC_DEFAULT_CONTROL_RULE = 1;
		/// <summary>
		/// SPC_WE_0 to SPC_WE_8 index the two weNumber tables below; ComplexRuleTest treats any
		/// alarmRule above SPC_WE_2 as a multi-point rule.
		/// </summary>
		public const int SPC_WE_0 = 0;
		public const int SPC_WE_1 = 1;
		public const int SPC_WE_2 = 2;
		public const int SPC_WE_3 = 3;
		public const int SPC_WE_4 = 4;
		public const int SPC_WE_5 = 5;
		public const int SPC_WE_6 = 6;
		public const int SPC_WE_7 = 7;
		public const int SPC_WE_8 = 8;
		public const int SPC_CUSTOM_CONTROL_RULE = 32768;

        // control rule sets
        public const int BASIC_RULES = 0;
        /// <summary>
        /// Rule-set indexes 0 to 9, which GetControlRuleArray maps to the tables below.
        /// SetRuleParameters clamps any other value into this range, and BuildViolationString adds
        /// the index to the basic string entry.
        /// </summary>
        public const int WECO_RULES = 1;
        public const int WECOANDSUPP_RULES = 2;
        public const int NELSON_RULES = 3;
        public const int AIAG_RULES = 4;
        public const int JURAN_RULES = 5;
        public const int HUGHES_RULES = 6;
        public const int GITLOW_RULES = 7;
        public const int DUNCAN_RULES = 8;
        public const int WESTGARD_RULES = 9;  

        /// <summary>
        /// Alarm kinds as the chart reads them from controlLimitType: LIMIT_NONE (the target,
        /// never an alarm), a lower limit (LIMIT_LSL, the lowest crossed one is reported), an upper
        /// limit (LIMIT_USL, the highest crossed one is reported), and the range LIMIT_TARGET to
        /// LIMIT_ULIMIT1SIGMA that covers every kind, for rule alarms reported when nothing else is.
        /// </summary>
        public const int LIMIT_NONE = SPC_NOTA_LIMIT;
        public const int LIMIT_LSL = SPC_LOWERTHAN_LIMIT;
        public const int LIMIT_USL = SPC_GREATERTHAN_LIMIT;
        public const int LIMIT_TARGET = SPC_NOTA_LIMIT;
        public const int LIMIT_ULIMIT1SIGMA = SPC_OSCILLATION_LIMIT;

		/// <summary>
		/// A template number selects the evaluation in ProcessSPCRuleTemplate and the limit type in
		/// AssignLimitPropertiesBasedOnTemplate. Templates 12 and 13 get a limit type, but
		/// ProcessSPCRuleTemplate returns false for them.
		/// </summary>
		public const int SPC_RULE_TEMPLATE0 = 0; // centerline
		public const int SPC_RULE_TEMPLATE1 = 1; // n of m below the lower limit
		public const int SPC_RULE_TEMPLATE2 = 2; // n of m above the upper limit
		public const int SPC_RULE_TEMPLATE3 = 3; // 1:n out of m  n of m above target (two sided)
		public const int SPC_RULE_TEMPLATE4 = 4; // 1:n out of m  n of m outside target (two sided)
		public const int SPC_RULE_TEMPLATE5 = 5; // trending rules, single ended
		public const int SPC_RULE_TEMPLATE6 = 6; // trending rules, single ended
		public const int SPC_RULE_TEMPLATE7 = 7; // trending rules, double ended
		public const int SPC_RULE_TEMPLATE8 = 8; // 1:n out of m  n of m around target +- sigma, (two sided)
		public const int SPC_RULE_TEMPLATE9 = 9; // 1:n out of m  n of m within +- sigma, without centerline
		public const int SPC_RULE_TEMPLATE10 = 10; // Two Sided Oscillation rule, target line
		public const int SPC_RULE_TEMPLATE11 = 11; // Two Sided Oscillation rule, without target line
		public const int SPC_RULE_TEMPLATE12 = 12; // 1:n out of m  n of m above UCL n-sigma, (one sided)
		public const int SPC_RULE_TEMPLATE13 = 13; // 1:n out of m  n of m below LCL n-sigma, (one sided)

		/// <summary>
		/// Per-rule pairs for the SPC_WE_n indexes. The first table gives how many recent values a
		/// rule looks at (m) and the second how many of them must violate (n).
		/// SetRuleParameters(int) reads both, and SetWERuleConstants overwrites them for every
		/// record.
		/// </summary>
		internal static int[]	weNumberValuesInCalculationConstants = { 1, 1, 3, 5, 8, 8, 15, 14, 8 };
		internal static int[] weNumberValuesForRuleViolationConstants = { 1, 1, 2, 4, 8, 8, 15, 14, 8};
		/// <summary>
		/// Each rule table has one row per rule number, and row 0 is an all-zero centerline entry.
		/// Column 0 repeats the row number, column 1 is the rule template, column 2 is n (values
		/// that must violate), column 3 is m (values examined) and column 4 is the sigma multiple,
		/// negative below the centerline. Basic row 2, for example, is one of one value at or above
		/// a +3 sigma limit.
		/// </summary>
		internal static int[,] basicSPCRuleCalculationConstants = { {0,0,0,0,0}, {SPC_RULE_TEMPLATE1,SPC_RULE_TEMPLATE1,1,1,-3},{SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3}};
		/// <summary>
		/// WECO rules 1 to 12. Rule 3 (template 1, 2 of 3, -2) fires when two of the last three
		/// values are at or below the -2 sigma limit. Rules 7 and 8 count eight of eight values
		/// against a limit with sigma multiple 0. Rule 9 (template 7, 6 of 6) needs all six of the
		/// last six differences in one direction.
		/// </summary>
		internal static int[,] wecoRuleCalculationConstants = { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 3,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 3,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 4, 5,-1 }, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 4, 5,1 },
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE1, 8, 8, 0 }, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE2, 8, 8, 0 }, {SPC_RULE_TEMPLATE9, SPC_RULE_TEMPLATE7, 6, 6,0},
			{SPC_RULE_TEMPLATE10, SPC_RULE_TEMPLATE8, 15, 15, 1 }, {SPC_RULE_TEMPLATE11, SPC_RULE_TEMPLATE11, 14, 14,0}, {SPC_RULE_TEMPLATE12, SPC_RULE_TEMPLATE4, 8,8,1 } };
		/// <summary>
		/// Holds the same rows as the WECO table but is a separate array, so SetRuleConstants on
		/// one of the two rule sets leaves the other unchanged.
		/// </summary>
		internal static int[,] wecowSupRuleCalculationConstants = { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 3,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 3,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 4, 5,-1 }, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 4, 5,1 },
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE1, 8, 8, 0 }, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE2, 8, 8, 0 }, {SPC_RULE_TEMPLATE9, SPC_RULE_TEMPLATE7, 6, 6,0},
			{SPC_RULE_TEMPLATE10, SPC_RULE_TEMPLATE8, 15, 15, 1 }, {SPC_RULE_TEMPLATE11, SPC_RULE_TEMPLATE11, 14, 14,0}, {SPC_RULE_TEMPLATE12, SPC_RULE_TEMPLATE4, 8,8,1 } };
		/// <summary>
		/// Nelson rules differ from WECO only in rows 7 and 8, which require nine of nine values
		/// instead of eight of eight.
		/// </summary>
		internal static int[,] nelsonRuleCalculationConstants= { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 3,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 3,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 4, 5,-1 }, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 4, 5,1 },
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE1, 9, 9, 0 }, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE2, 9, 9,0}, {SPC_RULE_TEMPLATE9, SPC_RULE_TEMPLATE7, 6, 6, 0 },
			{SPC_RULE_TEMPLATE10, SPC_RULE_TEMPLATE8, 15, 15,1}, {SPC_RULE_TEMPLATE11, SPC_RULE_TEMPLATE11, 14, 14, 0 }, {SPC_RULE_TEMPLATE12, SPC_RULE_TEMPLATE4, 8,8, 1 } }; //nelson
		/// <summary>
		/// AIAG has rules 1 to 6 only, so SetRuleParameters clamps a larger rule number to 6. Rules
		/// 5 and 6 are the falling and rising trend templates over seven differences, which span
		/// eight values.
		/// </summary>
		internal static int[,] aiagRuleCalculationConstants = { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 7, 7, 0 }, {SPC_RULE_TEMPLATE4,SPC_RULE_TEMPLATE2, 7, 7, 0 }, {SPC_RULE_TEMPLATE5,SPC_RULE_TEMPLATE5, 7, 7, 0 }, {SPC_RULE_TEMPLATE6,SPC_RULE_TEMPLATE6, 7, 7, 0 } } ; //aiag
		/// <summary>
		/// Juran rules 7 and 8 are six-step falling and rising trends, and rules 9 and 10 are nine
		/// of nine on one side. Rule 11 is eight of eight beyond plus or minus 1 sigma through the
		/// two-sided template 4.
		/// </summary>
		internal static int[,] juranRuleCalculationConstants= { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 3,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 3,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 4, 5,-1 }, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 4, 5,1 },
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE5, 6,6,0 }, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE6, 6, 6,0},
			{SPC_RULE_TEMPLATE9, SPC_RULE_TEMPLATE1, 9, 9,0},  {SPC_RULE_TEMPLATE10, SPC_RULE_TEMPLATE2, 9, 9, 0},
			{SPC_RULE_TEMPLATE11, SPC_RULE_TEMPLATE4, 8,8,1 }}; //juran
		/// <summary>
		/// Hughes rows 13 to 16 write column 0 as plain numbers, still equal to the row index. They
		/// count 10 of 11 and 12 of 14 values on each side with a sigma multiple of 0.
		/// </summary>
		internal static int[,] hughesRuleCalculationConstants= { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 3,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 3,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 3, 7, -2}, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 3, 7, 2}, 
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE1, 4, 10, -2}, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE2, 4, 10,  2}, 
			{SPC_RULE_TEMPLATE9, SPC_RULE_TEMPLATE1, 4, 5,-1}, {SPC_RULE_TEMPLATE10, SPC_RULE_TEMPLATE2, 4, 5, 1},
			{SPC_RULE_TEMPLATE11, SPC_RULE_TEMPLATE5, 7,7,0 }, {SPC_RULE_TEMPLATE12, SPC_RULE_TEMPLATE6, 7, 7,0},
			{SPC_RULE_TEMPLATE13, SPC_RULE_TEMPLATE1, 10, 11,0},  {14, SPC_RULE_TEMPLATE2, 10, 11,0},
			{15, SPC_RULE_TEMPLATE1, 12, 14,0},  {16, SPC_RULE_TEMPLATE2, 12, 14,0},
			}; //hughes
		/// <summary>
		/// Gitlow rules 7 and 8 are eight-step falling and rising trends, and rules 9 and 10 are
		/// eight of eight on one side with sigma multiple 0.
		/// </summary>
		internal static int[,] gitlowRuleCalculationConstants= { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 3,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 3,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 4, 5, -1}, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 4, 5, 1}, 
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE5, 8, 8, 0}, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE6, 8, 8, 0}, 
			{SPC_RULE_TEMPLATE9, SPC_RULE_TEMPLATE1, 8, 8,0}, {SPC_RULE_TEMPLATE10, SPC_RULE_TEMPLATE2, 8, 8, 0}};
		/// <summary>
		/// Duncan has rules 1 to 8; rules 7 and 8 are seven-step falling and rising trends.
		/// </summary>
		internal static int[,] duncanRuleCalculationConstants= { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 3,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 3,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 4, 5,-1}, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 4, 5, 1}, 
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE5, 7, 7, 0}, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE6, 7, 7, 0}}; 
		/// <summary>
		/// Westgard rule 9 pairs template 10 with one of one, which ProcessNofMAlternating hands to
		/// ProcessRange4AsSpecialCase: the newest two values must straddle the band around the
		/// centerline. Rule 10 is a seven-step trend in either direction. Rules 11 to 24 repeat
		/// lower and upper n-of-m checks with growing windows.
		/// </summary>
		internal static int[,] westgardRuleCalculationConstants= { { 0, 0, 0, 0, 0 }, { SPC_RULE_TEMPLATE1, SPC_RULE_TEMPLATE1, 1, 1, -3}, {SPC_RULE_TEMPLATE2,SPC_RULE_TEMPLATE2,1,1,3},
			{SPC_RULE_TEMPLATE3, SPC_RULE_TEMPLATE1, 2, 2,-2}, {SPC_RULE_TEMPLATE4, SPC_RULE_TEMPLATE2, 2, 2,2 },
			{SPC_RULE_TEMPLATE5, SPC_RULE_TEMPLATE1, 4, 4,-1}, {SPC_RULE_TEMPLATE6, SPC_RULE_TEMPLATE2, 4, 4, 1}, 
			{SPC_RULE_TEMPLATE7, SPC_RULE_TEMPLATE1, 10, 10, 0}, {SPC_RULE_TEMPLATE8, SPC_RULE_TEMPLATE2, 10, 10, 0}, 
			{SPC_RULE_TEMPLATE9, SPC_RULE_TEMPLATE10, 1, 1, 2},  {SPC_RULE_TEMPLATE10, SPC_RULE_TEMPLATE7, 7, 7, 0},
			{SPC_RULE_TEMPLATE11, SPC_RULE_TEMPLATE1, 1, 1, -2}, {SPC_RULE_TEMPLATE12, SPC_RULE_TEMPLATE2, 1, 1, 2}, 
			{SPC_RULE_TEMPLATE13, SPC_RULE_TEMPLATE1, 2, 3,-2}, {14, SPC_RULE_TEMPLATE2, 2, 3, 2}, 
			{15, SPC_RULE_TEMPLATE1, 3, 3,-1}, {16, SPC_RULE_TEMPLATE2, 3, 3, 1},
			{17, SPC_RULE_TEMPLATE1, 6, 6, 0}, {18, SPC_RULE_TEMPLATE2, 6, 6, 0}, 
			{19, SPC_RULE_TEMPLATE1, 8, 8, 0}, {20, SPC_RULE_TEMPLATE2, 8, 8, 0},
			{21, SPC_RULE_TEMPLATE1, 9, 9, 0}, {22, SPC_RULE_TEMPLATE2, 9, 9, 0},
			{23, SPC_RULE_TEMPLATE1, 12, 12, 0}, {24, SPC_RULE_TEMPLATE2, 12, 12, 0}
		};//westgard


		// constructors
		public SPCControlLimitRecord()
		{
			// Leaves every field at its declared default, which is a greater-than limit of 0 with
			// template 2 and one-of-one counts. Clone relies on this before calling Copy.
			InitDefaults();
		}

		/// <summary>
		/// Here parametertype is both the limit type and, through SetRuleParameters(0,
		/// parametertype), the basic rule number. 1 selects the lower-than row, 2 the greater-than
		/// row and 0 the centerline row, and larger values clamp to row 2. The template then
		/// rewrites controlLimitType, and limitSigmaNum becomes -3, 3 or 0. processvar must be
		/// non-null because its primary calculated value becomes the source.
		/// </summary>
		public SPCControlLimitRecord(SPCControlChartData processvar, int parametertype)
		{
			InitDefaults();
			spcDataVar = processvar;
			controlLimitType = parametertype;
			SetRuleParameters(0, parametertype);
			// The cast requires the entry at primaryCalculatedVariableIndex to be an
			// SPCCalculatedValueRecord.
			calculatedValueSrc = (SPCCalculatedValueRecord)(processvar.calculatedValues[processvar.primaryCalculatedVariableIndex]);
		}


		/// <summary>
		/// Attaches no process variable and no calculated-value source. SimpleLimitTest still works
		/// on values passed in, but the series-based rule methods do not.
		/// </summary>
		public SPCControlLimitRecord(int parametertype, double alarmlimitvalue)
		{
			InitDefaults();
			controlLimitType = parametertype;
			controlLimitValue = alarmlimitvalue;
			SetRuleParameters(0, parametertype);
		}

		public SPCControlLimitRecord(SPCControlChartData processvar, int parametertype, double alarmlimitvalue)
		{
			InitDefaults();
			spcDataVar = processvar;
			controlLimitType = parametertype;
			controlLimitValue = alarmlimitvalue;
			// SetRuleParameters runs after controlLimitType is assigned, so the basic template it
			// selects decides the final limit type.
			SetRuleParameters(0, parametertype);
			calculatedValueSrc = (SPCCalculatedValueRecord)(processvar.calculatedValues[processvar.primaryCalculatedVariableIndex]);
		}

		public SPCControlLimitRecord(SPCControlChartData processvar, int parametertype,
		double alarmlimitvalue, string normalmessage, string alarmmessage)
		{
			InitDefaults();
			spcDataVar = processvar;
			controlLimitType = parametertype;
			controlLimitValue = alarmlimitvalue;
			// The texts given here are kept, because SetRuleParameters does not rebuild the alarm
			// message or the limit text.
			controlLimitText = normalmessage;
			alarmMessage = alarmmessage;
			SetRuleParameters(0, parametertype);
			calculatedValueSrc = (SPCCalculatedValueRecord)(processvar.calculatedValues[processvar.primaryCalculatedVariableIndex]);
		}

        /// <summary>
        /// The rule set and rule number are passed separately, so the table row, not parametertype,
        /// fixes the template. The template then overwrites the controlLimitType assigned just
        /// before.
        /// </summary>
        public SPCControlLimitRecord(SPCControlChartData processvar,
            int controlruleset, int controlrulenum, int parametertype,
        double alarmlimitvalue, string normalmessage, string alarmmessage)
        {
            InitDefaults();
            spcDataVar = processvar;
            controlLimitType = parametertype;
            controlLimitValue = alarmlimitvalue;
            controlLimitText = normalmessage;
            alarmMessage = alarmmessage;
            SetRuleParameters(controlruleset, controlrulenum);
            calculatedValueSrc= (SPCCalculatedValueRecord)(processvar.calculatedValues[processvar.primaryCalculatedVariableIndex]);
        }
		public SPCControlLimitRecord(SPCControlChartData processvar, SPCCalculatedValueRecord clr,
			int controlruleset, int controlrulenum, int parametertype,
			double alarmlimitvalue, string normalmessage, string alarmmessage)
		{
			InitDefaults();
			spcDataVar = processvar;
			calculatedValueSrc = clr;
			// SetRuleParameters runs before the assignments below, so here the explicit
			// parametertype replaces the template-derived limit type. The template, counts and
			// sigma multiple from the table remain.
			SetRuleParameters(controlruleset, controlrulenum);
			controlLimitType = parametertype;
			controlLimitValue = alarmlimitvalue;
			controlLimitText = normalmessage;
			alarmMessage = alarmmessage;
		}

		/// <summary>
		/// Skips SetRuleParameters, so the rule fields keep their declared defaults: template 2,
		/// one of one, rule set 0, rule 1 and sigma multiple 0. ComplexRuleTest therefore stays
		/// false until they are changed, and parametertype is used exactly as given.
		/// </summary>
		public SPCControlLimitRecord(SPCControlChartData processvar, SPCCalculatedValueRecord clr, int parametertype,
			double alarmlimitvalue, string normalmessage, string alarmmessage)
		{
			InitDefaults();
			spcDataVar = processvar;
			calculatedValueSrc = clr;
            controlLimitType = parametertype;
			controlLimitValue = alarmlimitvalue;
			controlLimitText = normalmessage;
			alarmMessage = alarmmessage;
		}

		public SPCControlLimitRecord(SPCControlChartData processvar, SPCProcessCapabilityRecord clr, int parametertype,
			double alarmlimitvalue, string normalmessage, string alarmmessage)
		{
			InitDefaults();
			spcDataVar = processvar;
            // Wraps the capability record in a new SPCCalculatedValueRecord so the rule methods
            // can read it like any other calculated-value source.
            calculatedValueSrc = new SPCCalculatedValueRecord(clr, "Wrapper for SPCProcessCapabilityRecord");
            controlLimitType = parametertype;
            controlLimitValue = alarmlimitvalue;
			controlLimitText = normalmessage;
			alarmMessage = alarmmessage;
		}

		public SPCControlLimitRecord(SPCControlChartData processvar, int parametertype,
			double alarmlimitvalue, string normalmessage, string alarmmessage, double hysteresisvalue)
		{
			InitDefaults();
			spcDataVar = processvar;
			controlLimitType = parametertype;
			controlLimitValue = alarmlimitvalue;
			controlLimitText = normalmessage;
			alarmMessage = alarmmessage;
			// A nonzero hysteresis keeps an active alarm on until the value has moved that far
			// back past the limit; see SimpleLimitTest.
			hysteresisValue = hysteresisvalue;
			SetRuleParameters(0, parametertype);
			calculatedValueSrc = (SPCCalculatedValueRecord)(processvar.calculatedValues[processvar.primaryCalculatedVariableIndex]);
		}
		public SPCControlLimitRecord(int parametertype, double alarmlimitvalue, double sigma)
		{
			InitDefaults();
			controlLimitType = parametertype;
			controlLimitValue = alarmlimitvalue;
			limitSigmaNum = limitSigma2 = sigma;
			// SetRuleParameters replaces limitSigmaNum and limitSigma with the basic row's
			// multiple of -3, 3 or 0, so only limitSigma2 keeps the sigma argument.
			SetRuleParameters(0, parametertype);
		}

		// R e s e t 
		public void Reset()
		{
			// Clears only the per-point limit history. controlLimitValue stays, so
			// GetControlLimitValue then returns it for every index.
			if (controlLimitValues != null)
				controlLimitValues.Clear();
		}

		// D e l e t e  (last element in array)
		public int Delete()
		{
			// Removes the newest history entry and makes the entry before it the current limit.
			// With history [5, 6, 7], index is 2, controlLimitValue becomes 6 and 2 is returned.
			// With a single entry, index is 0 and the current limit is left as it was.
			int index = controlLimitValues.Length - 1;
			if (index > 0)
				controlLimitValue = controlLimitValues[index - 1];
			controlLimitValues.Delete(index);
			return index;
		}

		// C l o n e 
		public override object Clone()
		{
			// The new record starts with an empty history. Copy does not transfer
			// controlLimitValues, prevAlarmState or calculatedValueIndex, so the clone has the
			// settings but no per-point limits.
			SPCControlLimitRecord tc = new SPCControlLimitRecord();
			tc.Copy(this);           // class specific copy function
			return ((Object)tc);
		}
		// E r r o r  C h e c k 
		public override int ErrorCheck(int nerror)
		{
			int retval = 0;

			// Substitutes error code 2000 only when the caller passes no error and no process
			// variable is attached. A nonzero code passed in goes to the base check unchanged.
			if ((nerror == 0) && (spcDataVar == null))
				nerror=2000;

			retval = base.ErrorCheck(nerror);
			return retval;
		}

		// I n i t  D e f a u l t s 
		private void InitDefaults()
		{
		}
 
		// C o p y 
		public void Copy(SPCControlLimitRecord source)
		{
			// A null source leaves this record untouched.
			if(source != null)
			{
				base.Copy(source);			// C h a r t O b j  copy
				this.limitSigmaNum = source.limitSigmaNum;
				this.limitSigma = source.limitSigma;
				this.limitSigma2 = source.limitSigma2;
				this.controlLimitType	= source.controlLimitType;
				this.controlLimitValue	= source.controlLimitValue;
				this.hysteresisValue	= source.hysteresisValue;
				this.alarmState	= source.alarmState;
				this.alarmEnable	= source.alarmEnable;
				this.alarmDisplay	= source.alarmDisplay;
				this.symbolColor	= source.symbolColor;
				this.textColor	= source.textColor;
				this.controlLimitText	= source.controlLimitText;
				this.alarmMessage	= source.alarmMessage;
				this.comparisonOperator	= source.comparisonOperator;
				this.spcControlLimitIndex	= source.spcControlLimitIndex;
				// Object references are shared, not duplicated, and a null reference in the source
				// does not clear the one already held here.
				if (source.spcDataVar != null)
					this.spcDataVar = source.spcDataVar;
				if (source.spcChartObject != null)
					this.spcChartObject = source.spcChartObject;
				if (source.spcPlotObjectData != null)
					this.spcPlotObjectData = source.spcPlotObjectData;
				if (source.calculatedValueSrc != null)
					this.calculatedValueSrc = source.calculatedValueSrc;
				this.spcRuleTemplate = source.spcRuleTemplate;
				this.xSigma = source.xSigma;
				this.alarmStatusRowString = source.alarmStatusRowString;
 				this.controlRuleSet = source.controlRuleSet;
				this.controlRuleNum = source.controlRuleNum;
				this.alarmRule = source.alarmRule;
				this.numberValuesInCalculation = source.numberValuesInCalculation;
				this.numberValuesForRuleViolation = source.numberValuesForRuleViolation;
				this.centerlineValue = source.centerlineValue;
				this.sigmaBasedLimit = source.sigmaBasedLimit;
			 }
		}

		// array of control limit values over the time span of the chart
		internal DoubleArray controlLimitValues = new DoubleArray();

		// current value of the control limit
		internal int controlLimitType = SPC_GREATERTHAN_LIMIT;
		internal double limitSigmaNum;         // +1 is +1 sigma, -1 is -sigma etc.
		/// <summary>
		/// Set together with limitSigmaNum by SetRuleParameters, SetLimitSigma and the LimitSigma
		/// setter. The message builders and the width fallbacks read limitSigmaNum, not this field.
		/// </summary>
		internal double limitSigma;
		internal double limitSigma2; // used for 2 sigma, 3 sigma etc.
		/// <summary>
		/// The current limit. Single-value tests use it, and GetControlLimitValue falls back to it
		/// when the history has no entry for an index.
		/// </summary>
		internal double controlLimitValue;

		/// <summary>
		/// How far a value must move back past the limit before an active alarm clears. With 0, the
		/// alarm clears once the value is strictly on the normal side.
		/// </summary>
		internal double hysteresisValue;

		// is the control limit violated
		internal bool alarmState;
		/// <summary>
		/// The state before the most recent index-taking CheckAlarm call. Comparing it with
		/// alarmState reveals a transition, and FinalizeAlarmState makes the two equal.
		/// </summary>
		internal bool prevAlarmState;

		// controls whether we check for a violation
		internal bool alarmEnable = true;
		// controls whether we actually display the symbol or not
		internal bool alarmDisplay = true;

		// if we violate the control limit
		// then we use this color to render the object
		internal Color symbolColor = Colors.Green;
		internal Color textColor = Colors.Black;

		// string displayed in confirmation dialog when we change the control limit value~
		internal string controlLimitText = "";
		// string displayed in cofirmation dialog when we violate the control limit
		internal string alarmMessage = "";

		// pointer to its attached variable for actually running the tests
		internal SPCControlChartData spcDataVar;
		internal SPCChartObjects spcChartObject;
		internal SPCControlPlotObjectData spcPlotObjectData;

		// index into the controllimits array
		internal int spcControlLimitIndex;
		internal int calculatedValueIndex;
		/// <summary>
		/// The series every rule reads through CalculatedValues; CheckAlarm() also reads its
		/// CalculatedValue.
		/// </summary>
		internal SPCCalculatedValueRecord calculatedValueSrc;

		// for user control rules
		internal int numberValuesInCalculation = 1;
		/// <summary>
		/// n, compared with &gt;= against the counts in the Process methods.
		/// numberValuesInCalculation above is m, the number of newest values (or, for trend and
		/// oscillation templates, differences) examined.
		/// </summary>
		internal int numberValuesForRuleViolation = 1;
		/// <summary>
		/// Mirrors controlRuleNum after SetRuleParameters; ComplexRuleTest treats values above 2 as
		/// multi-point rules.
		/// </summary>
		internal int alarmRule = 1;
		/// <summary>
		/// Defaults to 0, the basic rule set.
		/// </summary>
		internal int controlRuleSet;
		internal int controlRuleNum = 1;
		internal bool comparisonOperator = true; // comparison operator less or equal (true) versus less (false)
		/// <summary>
		/// Changing this field alone, for example through SpcRuleTemplate, does not update
		/// controlLimitType, the counts or the strings.
		/// </summary>
		internal int spcRuleTemplate = SPC_RULE_TEMPLATE2;
		/// <summary>
		/// The mirror axis for the lower side in the two-sided, band and oscillation tests,
		/// computed as centerlineValue - (limit - centerlineValue). A centerline of 10 with a limit
		/// of 13 gives 7. Apart from Copy, this class only reads it.
		/// </summary>
		internal  double centerlineValue;

		internal double xSigma = 3;
		/// <summary>
		/// Status text set per template by AssignLimitPropertiesBasedOnTemplate. Template 0 clears
		/// it and template 3 leaves the previous text.
		/// </summary>
		internal string alarmStatusRowString = "";
		/// <summary>
		/// Cleared by SetRuleParameters for the counting templates 5, 6, 7, 10 and 11.
		/// </summary>
		internal bool sigmaBasedLimit = true;

		// alarm colors and colors for the background of alarm tables rows
		internal static Color defaultHighAlarmColor = Colors.Red;
		/// <summary>
		/// Static defaults copied into symbolColor when a template is assigned. Changing them
		/// affects later rule assignments only, not records already set up.
		/// </summary>
		internal static Color defaultLowAlarmColor = Colors.Blue;
		internal static Color defaultTargetColor = Colors.Green;
		internal static Color defaultTrendingColor = Colors.Tan;
		internal static Color defaultStratificationColor = Colors.Salmon;
		internal static Color defaultAlternatingColor = Colors.Orange;

		/// <summary>
		/// Static and shared by every record. When true, a multi-point rule fires only if the
		/// newest value itself satisfies the rule; see EvalEnteringPoint.
		/// </summary>
		internal static bool controlRuleEnteringPointTest = true;

		// S i m p l e  L i m i t  T e s t 
		// evaluate data, this is the single limit version
		public bool SimpleLimitTest(double value, double limitvalue, int limittype)
		{
			// Tests one value against one limit with hysteresis. For a lower-than limit not in
			// alarm, value <= limit (or < when comparisonOperator is false) raises the alarm; once
			// alarmState is true it holds until value > limit + hysteresisValue. With limit 2 and
			// hysteresis 0.5, 1.9 raises it, 2.3 keeps it and 2.6 clears it. The method never
			// changes alarmState itself.
			bool retval = false;

			switch (limittype)
			{
				case SPC_LOWERTHAN_LIMIT:
					// alarmState is the record's current state, not a per-point state, so the
					// Process loops judge every past point with the same hysteresis mode.
					if (!alarmState)
					{
						if (comparisonOperator == true)
						{
							if (value <= limitvalue)
							{
								retval = true;
							}
						}
						else
						{
							if (value < limitvalue)
							{
								retval = true;
							}
							else
							{
								retval = false;
							}
						}
					}
					else
					{
						if (value > (limitvalue + hysteresisValue))
						{
							retval = false;
						}
						else
							retval = true;
					}
					break;

				// With a greater-than limit of 10 and hysteresis 0.5, a value of exactly 10 raises
				// the alarm only when comparisonOperator is true. An active alarm holds down to
				// 9.5 and clears at 9.4.
				case SPC_GREATERTHAN_LIMIT:
					if (!alarmState)
					{
						if (comparisonOperator == true)
						{
							if (value >= limitvalue)
							{
								retval = true;
							}
						}
						else
						{
							if (value > limitvalue)
							{
								retval = true;
							}
							else
							{
								retval = false;
							}
						}
					}
					else
					{
						if (value < limitvalue - hysteresisValue)
						{
							retval = false;
						}
						else
							retval = true;
					}
					break;

				default:
					break;
			}

			return retval;
		}

        /// <summary>
        /// Returns true only for the newest point (index 0) when it did not count (count 0),
        /// provided that n equals m or the static entering-point test is on. The callers then
        /// return false at once. So with the test on, a 2-of-3 rule does not fire while the newest
        /// value is inside the limit, even if the two values before it are outside.
        /// </summary>
        bool EvalEnteringPoint(int index, int count)
        {
            bool retval = false;
            if (index == 0 && count == 0)
            {
                if ((numberValuesForRuleViolation == numberValuesInCalculation) || (controlRuleEnteringPointTest == true))
                    retval = true;
            }
            return (retval);
        }
		// calculate how many values are above the limits on this check
		public bool ProcessNofMXSigma(int index)
		{
			// Counts how many of the newest m values pass SimpleLimitTest against their own
			// history limit, in the direction of controlLimitType, and reports a violation once
			// the count reaches n. For WECO rule 3 (lower, 2 of 3) with limit 2 and values 1.8,
			// 2.5, 1.9 newest first, two values count and the result is true.
			double limitvalue = controlLimitValue;
			double[] tempvalues = calculatedValueSrc.CalculatedValues;

			double value = 0.0;
			bool retval = false;
			int falsecount = 0;
			int totalumberOfValues = tempvalues.Length;
            // An index of 0 or more ends the window at that point, inclusive; -1 uses the whole
            // series. With index 1 only two values exist, so at most two are examined.
            if(index >= 0)
                totalumberOfValues = index+1;
            
            // Math.Min shortens the window when fewer than m values exist, but the count is still
            // compared with the full n.
            for (int i = 0; i < System.Math.Min(totalumberOfValues, numberValuesInCalculation); i++)
			{
                // i = 0 is the newest point, so the window runs backwards in time.
                int tempindex = totalumberOfValues - (i + 1);
                limitvalue = GetControlLimitValue(tempindex);
				value = tempvalues[tempindex];
				if (SimpleLimitTest(value, limitvalue, controlLimitType))
					falsecount++;
                if (EvalEnteringPoint(i, falsecount) == true)
                    return (false);
			}

			if (falsecount >= numberValuesForRuleViolation)
				retval = true;
			else
				retval = false;


			return retval;
		}

		// calculate how many values are above the limits on this check
		public bool ProcessNofMXSigmaTwoSided(int index, bool singleended)
		{
			// First counts values at or above their upper limit and returns true once n is
			// reached. Otherwise it counts values at or below that limit mirrored about
			// centerlineValue. Template 3 passes singleended true and template 4 passes false.
			double[] tempvalues = calculatedValueSrc.CalculatedValues;

			double value = 0.0;
			int upCount = 0;
			bool retval = false;
			// The direction is fixed here instead of being read from controlLimitType, so the same
			// record checks both sides.
			int limittype = SPC_GREATERTHAN_LIMIT;
			double limitvalue = controlLimitValue;
			int totalNumberOfValues = tempvalues.Length;
            if (index >= 0)
                totalNumberOfValues = index + 1;

            for (int i = 0; i < System.Math.Min(totalNumberOfValues, numberValuesInCalculation); i++)
			{
                int tempindex = totalNumberOfValues - (i + 1);
                limitvalue = GetControlLimitValue(tempindex);
				value = tempvalues[tempindex];
				if (SimpleLimitTest(value, limitvalue, limittype))
					upCount+=1;
                if (EvalEnteringPoint(i, upCount) == true)
                    return (false);
			}

			if (upCount >= numberValuesForRuleViolation)
			{
				retval = true;
				return retval;
			}
            retval = false;

	        // Single-ended restarts the count for the lower side, while two-sided adds hits on
	        // both sides together. Take n 2, centerline 10, limit 13, alarmState false and values
	        // 13.5 then 6.5 newest first. The upper pass counts 1. The lower pass starts at 1, and
	        // 6.5 <= 7 makes 2, so template 4 fires. Template 3 restarts at 0 and stops at the
	        // entering point.
	        if (singleended)
				upCount =0;
			// second lower limit
			limittype = SPC_LOWERTHAN_LIMIT;
			int downCount = upCount;
			for (int i = 0; i < System.Math.Min(totalNumberOfValues, numberValuesInCalculation); i++)
			{
                int tempindex = totalNumberOfValues - (i + 1);
                limitvalue = GetControlLimitValue(tempindex);
                limitvalue = centerlineValue - (limitvalue - centerlineValue);
				value = tempvalues[tempindex];
				if (SimpleLimitTest(value, limitvalue, limittype))
					downCount+=1;
                if (EvalEnteringPoint(i, downCount) == true)
                    return (false);
			}

			if (downCount >= numberValuesForRuleViolation)
			{
				retval = true;
			}
			
			return retval;
		}

		// trending up
		// calculate how many values are above the limits on this check
		public bool ProcessNofMTrending(int index, int dir)
		{
			// Counts rises or falls between consecutive values over the newest m differences,
			// which span m + 1 values. dir 1 counts rises, 0 falls and 2 both, and equal neighbors
			// count for neither. The larger count is compared with n. For AIAG rule 5 (7 of 7
			// falls), eight values each lower than the one before give 7 and fire.
			double[] tempvalues = calculatedValueSrc.CalculatedValues;

			bool retval = false;
			int count = 0;
			int totalUpCount = 0;
			int totalDownCount = 0;
			int trendCount = numberValuesInCalculation;
			int totalNumberOfValues = tempvalues.Length;

            if (index >= 0)
                totalNumberOfValues = index + 1;
            double diff = 0.0;
            // Only totalNumberOfValues - 1 differences exist, so with fewer than two values
            // nothing is counted and the result is false for any positive n.
            for (int i = 0; i < System.Math.Min(totalNumberOfValues - 1, trendCount); i++)
            {
                diff = ((tempvalues[totalNumberOfValues - i - 1]) - (tempvalues[totalNumberOfValues - i - 2]));
                if (dir == 1) // increasing
                {
                    if (diff > 0.0)
                        totalUpCount++;
                }
                else if (dir == 0) // decreasing
                {
                    if (diff < 0.0)
                        totalDownCount++;
                }
                else if (dir == 2) // two sided
                {
                    if (diff < 0.0)
                        totalDownCount++;
                    else if (diff > 0.0)
                        totalUpCount++;
                }
            }
            // The trend is not reported when rises dominate but the newest step falls, or falls
            // dominate but the newest step rises. A tie, including no steps at all, skips this
            // check, so index totalNumberOfValues - 2 is read only after at least one step was
            // counted.
            if (controlRuleEnteringPointTest == true)
            {
                if (totalUpCount > totalDownCount)
                {
                    int iind = 1;
                    diff = ((tempvalues[totalNumberOfValues - iind]) - (tempvalues[totalNumberOfValues - iind - 1]));
                    if (diff < 0.0)
                        return (false);
                }
                else if (totalUpCount < totalDownCount)
                {
                    int iind = 1;
                    diff = ((tempvalues[totalNumberOfValues - iind]) - (tempvalues[totalNumberOfValues - iind - 1]));
                    if (diff > 0.0)
                        return (false);
                }
            }
            count = System.Math.Max(totalUpCount, totalDownCount);
            if (count >= numberValuesForRuleViolation)
				retval = true;
			else
				retval = false;

			return retval;
		}

        // calculate how many values are above the limits on this check
        public bool ProcessNofMWithinXSigmax(int index, bool within)
        {
            // Counts the newest m values strictly inside the band between the mirrored limit and
            // the limit when within is true, or strictly outside it when false, and compares the
            // count with n. With centerline 10 and limit 11 the band is (9, 11), so values of
            // exactly 9 or 11 count in neither mode.
            double limitvalue = controlLimitValue;
            double[] tempvalues = calculatedValueSrc.CalculatedValues;

            double value = 0.0;
            double negvalue = 0.0;
            bool retval = false;
            int falsecount = 0;
            int totalumberOfValues = tempvalues.Length;
            if (index >= 0)
                totalumberOfValues = index + 1;

            for (int i = 0; i < System.Math.Min(totalumberOfValues, numberValuesInCalculation); i++)
            {
                int tempindex = totalumberOfValues - (i + 1);
                limitvalue = GetControlLimitValue(tempindex);
                value = tempvalues[tempindex];
                negvalue = (centerlineValue) - (limitvalue-centerlineValue);
                if (within)
                {
                    if (value > negvalue && value < limitvalue)
                        falsecount++;
                }
                else
                {
                    if (value < negvalue || value > limitvalue)
                        falsecount++;
                }
                if (EvalEnteringPoint(i, falsecount) == true)
                    return (false);
            }

            if (falsecount >= numberValuesForRuleViolation)
                retval = true;
            else
                retval = false;


            return retval;
        }
        // calculate how many values are above the limits on this check
		public bool ProcessNofMWithinXSigma(int index, bool centerline)
        {
            // With centerline true (template 8), counts values strictly inside the band around
            // centerlineValue and compares the count with n. With centerline false (template 9),
            // it tests the spread of the window instead of its position.
            double limitvalue = controlLimitValue;
            double[] tempvalues = calculatedValueSrc.CalculatedValues;

            double value = 0.0;
			double negvalue = 0.0;
			bool retval = false;
			int falsecount = 0;
			int totalumberOfValues = tempvalues.Length;
            if(index >= 0)
                totalumberOfValues = index+1;

            if (centerline)
            {
                for (int i = 0; i < System.Math.Min(totalumberOfValues, numberValuesInCalculation); i++)
                {
                    int tempindex = totalumberOfValues - (i + 1);
                    limitvalue = GetControlLimitValue(tempindex);
                    value = tempvalues[tempindex];
                    negvalue = (centerlineValue) - (limitvalue - centerlineValue);
                    if (value > negvalue && value < limitvalue)
                        falsecount++;
                    if (EvalEnteringPoint(i, falsecount) == true)
                        return (false);
                }

                if (falsecount >= numberValuesForRuleViolation)
                    retval = true;
                else
                    retval = false;
            }
            else
            {
                // When n equals m, the whole window must fit in a range narrower than the band
                // width 2 * |limit - centerline|. The width comes from the oldest examined point's
                // limit, since it is recomputed on each pass. Centerline 10, limit 11 and values
                // 10.2, 9.5, 11.0 give a range of 1.5, under 2, so the rule fires.
                if (numberValuesInCalculation == numberValuesForRuleViolation)
                {
                    double minimum = 0.0;
                    double maximum = 0.0;
                    // This starting width from the sigma fields is replaced inside the loop
                    // whenever the window holds at least one value.
                    double sigma = Math.Abs(2.0*limitSigmaNum * limitSigma2);
                    double sigmadiff = 0.0;
                    for (int i = 0; i < System.Math.Min(totalumberOfValues, numberValuesInCalculation); i++)
                    {
                        int tempindex = totalumberOfValues - (i + 1);
                        limitvalue = GetControlLimitValue(tempindex);
                        sigma = 2.0*Math.Abs(limitvalue - centerlineValue);
                        value = tempvalues[tempindex];
                        if (i == 0)
                        {
                            minimum = value;
                            maximum = value;
                        }
                        else
                        {
                            if (value < minimum)
                                minimum = value;
                            if (value > maximum)
                                maximum = value;
                        }
                    }
                    sigmadiff = Math.Abs(maximum - minimum);
                    if (sigmadiff < sigma)
                        retval = true;
                }
                else
                {
                    // When n is below m, each pass j leaves exactly one value out. The rule fires
                    // as soon as the remaining values' range is under |limit - centerline|, a
                    // width that is not doubled here.
                    double minimum = 0.0;
                    double maximum = 0.0;
                    double sigma = Math.Abs(limitSigmaNum * limitSigma2);
                    double sigmadiff = 0.0;
                    for (int j = 0; j < System.Math.Min(totalumberOfValues, numberValuesInCalculation); j++)
                    {
                        for (int i = 0; i < System.Math.Min(totalumberOfValues, numberValuesInCalculation); i++)
                        {
                            if (j != i)
                            {
                                int tempindex = totalumberOfValues - (i + 1);
                                value = tempvalues[tempindex];
                                limitvalue = GetControlLimitValue(tempindex);
                                sigma = Math.Abs(limitvalue - centerlineValue);
                                // The first included value seeds the minimum and maximum. That is
                                // index 0, or index 1 when j = 0 has excluded index 0.
                                if (i == 0 || (j == 0 && i == 1))
                                {
                                    minimum = value;
                                    maximum = value;
                                }
                                else
                                {
                                    if (value < minimum)
                                        minimum = value;
                                    if (value > maximum)
                                        maximum = value;
                                }

                            }

                        }
                        sigmadiff = Math.Abs(maximum - minimum);
                        if (sigmadiff < sigma)
                        {
                            retval = true;
                            break;
                        }
                    }

                }
            }
			return retval;

        }


        // calculate how many values are above the limits on this check
		bool ProcessRange4AsSpecialCase(int index, bool centerline)
		{
			// Handles the centerline oscillation for one of one. It is true when the newest two
			// values lie on opposite sides of the band. Either the newest is above its limit and
			// the previous is below that limit's mirror, or the newest is below the previous
			// point's mirrored limit and the previous is above its own limit. With centerline 10
			// and limits 13, 14 after 6 or 6 after 14 fires, but 12 after 6 does not.
			double[] tempvalues = calculatedValueSrc.CalculatedValues;

			int totalumberOfValues = tempvalues.Length;
            if(index >= 0)
                totalumberOfValues = index + 1;

			bool retval = false;
			// Needs at least two values; an index beyond the series length also yields false.
			if (totalumberOfValues > 1 && totalumberOfValues <= tempvalues.Length)
			{
				double c00 = tempvalues[totalumberOfValues - 1];
				double c01 = tempvalues[totalumberOfValues - 2];

				double c0Limit = GetControlLimitValue(totalumberOfValues - 1);
				double c1Limit = GetControlLimitValue(totalumberOfValues - 2);

				double temp1 = centerlineValue - (c0Limit - centerlineValue);
				double temp2 = centerlineValue - (c1Limit - centerlineValue);

				if ((c00 > c0Limit && c01 < temp1) || (c00 < temp2 && c01 > c1Limit)) // middle two regions
					retval = true;

			}
			return retval;
		}
		// alternating
		// calculate how many values are above the limits on this check

		public bool ProcessNofMAlternating(int index, bool centerline)
        {
            // Counts direction reversals between consecutive values over the newest m differences
            // and compares the count with n. Without a centerline (template 11), the newest
            // difference counts 1 and each later difference of opposite sign to the last counted
            // one adds 1. A non-reversing step is skipped without resetting the count. Values 5,
            // 7, 4, 6 newest first give differences -2, 3, -2 and a count of 3.
            double[] tempvalues = calculatedValueSrc.CalculatedValues;

            double limitvalue = 0.0;
            bool retval = false;
            int count = 0;
            int trendCount = numberValuesInCalculation;
            int totalumberOfValues = tempvalues.Length;
            double limitvalue1 = 0.0;
            if (index >= 0)
                totalumberOfValues = index + 1;
            double offset = Math.Abs(limitSigmaNum * limitSigma2);


            // One of one with a centerline is routed to ProcessRange4AsSpecialCase, which tests
            // only the newest pair.
            if (centerline && numberValuesInCalculation == 1 && numberValuesForRuleViolation == 1)
                return (ProcessRange4AsSpecialCase(index, centerline));

            double diff = 0.0;
            double prevdiff = 0.0;
            for (int i = 0; i < System.Math.Min(totalumberOfValues - 1, trendCount); i++)
            {
                int tempindex = totalumberOfValues - (i + 1);
                limitvalue = GetControlLimitValue(tempindex);
                offset = Math.Abs(limitvalue - centerlineValue);

                limitvalue1 = centerlineValue - offset;

                // With a centerline (template 10), a step counts only when it also jumps across
                // the band, from above controlLimitValue to below the mirrored limit or the
                // reverse. The first such step starts the count, and each later step must reverse
                // the previous counted direction.
                if (centerline == true)
                {
                    if (count == 0)
                    {
                        if (((tempvalues[totalumberOfValues - i - 1] > controlLimitValue) && (tempvalues[totalumberOfValues - i - 2] < limitvalue1)) ||
                            ((tempvalues[totalumberOfValues - i - 1] < limitvalue1) && (tempvalues[totalumberOfValues - i - 2] > controlLimitValue)))
                        {
                            prevdiff = tempvalues[totalumberOfValues - i - 1] - tempvalues[totalumberOfValues - i - 2];
                            count++;
                            continue;
                        }
                    }
                    diff = tempvalues[totalumberOfValues - i - 1] - tempvalues[totalumberOfValues - i - 2];
                    if ((prevdiff > 0.0) && (diff < 0.0) || (prevdiff < 0.0) && (diff > 0.0))
                    {
                        if (((tempvalues[totalumberOfValues - i - 1] > controlLimitValue) && (tempvalues[totalumberOfValues - i - 2] < limitvalue1)) ||
                            ((tempvalues[totalumberOfValues - i - 1] < limitvalue1) && (tempvalues[totalumberOfValues - i - 2] > controlLimitValue)))
                        {
                            prevdiff = diff;
                            count++;
                        }
                    }

                }
                else
                {
                    if (count == 0)
                    {
                        prevdiff = tempvalues[totalumberOfValues - i - 1] - tempvalues[totalumberOfValues - i - 2];
                        count++;
                    }
                    else
                    {
                        diff = tempvalues[totalumberOfValues - i - 1] - tempvalues[totalumberOfValues - i - 2];
                        if ((prevdiff > 0.0) && (diff < 0.0) || (prevdiff < 0.0) && (diff > 0.0))
                        {
                            prevdiff = diff;
                            count++;
                        }

                    }
                }
                // The arguments are shifted by one, so this triggers at i = 1 while the count is
                // still 1. When it applies, the two newest differences must therefore alternate,
                // because in template 11 the first difference always counts.
                if (EvalEnteringPoint(i-1, count-1) == true)
                    return (false);
            }
            if (count >= numberValuesForRuleViolation)
                retval = true;
            else
                retval = false;

            return retval;
        }

		public bool HasPhantomControlLimit()
		{
			// True for templates whose tests use the band around centerlineValue: the two-sided
			// template 4 and the band templates 8 and 9. The rule-number checks cover
			// WECO-with-supplements and Nelson rules 10 and 12 and Juran rule 11, whose table
			// templates are 8 or 4. Those rules still answer true if spcRuleTemplate was later
			// changed on its own.
			bool retval = false;
			int ruleset = controlRuleSet;
			int rulenum = controlRuleNum;
			int template = spcRuleTemplate;
			if ((ruleset == WECOANDSUPP_RULES || ruleset == NELSON_RULES) && (rulenum == 12 || rulenum == 10))
				retval = true;
			else if (ruleset == JURAN_RULES && rulenum == 11)
				retval = true;
			else if (template == SPC_RULE_TEMPLATE4 || template == SPC_RULE_TEMPLATE8 || template == SPC_RULE_TEMPLATE9)
				retval = true;
			return retval;
		}
			
		public bool ProcessSPCRuleTemplate(int template, int index )
		{
			// Templates 1 and 2 share ProcessNofMXSigma, which takes its direction from
			// controlLimitType. Template 0, templates 12 and 13 and unknown numbers return false.
			// An index of -1 means the whole series; otherwise the window ends at index.
			bool retval = false;
			switch(template)
			{
				case SPC_RULE_TEMPLATE0: // centerline
					retval = false;
					break;
				case SPC_RULE_TEMPLATE1:
					retval = ProcessNofMXSigma(index);
					break;
				case SPC_RULE_TEMPLATE2:
					retval = ProcessNofMXSigma(index);
                    break;
				case SPC_RULE_TEMPLATE3:
					retval = this.ProcessNofMXSigmaTwoSided(index, true);
					break;
				case SPC_RULE_TEMPLATE4:
					retval = this.ProcessNofMXSigmaTwoSided(index, false);
					break;
				case SPC_RULE_TEMPLATE5:
					retval =this.ProcessNofMTrending(index, 0);
					break;
				case SPC_RULE_TEMPLATE6:
					retval =this.ProcessNofMTrending(index, 1);
					break;
				case SPC_RULE_TEMPLATE7:
					retval =this.ProcessNofMTrending(index, 2);
					break;
				case SPC_RULE_TEMPLATE8:
					retval =this.ProcessNofMWithinXSigma(index, true);
					break;
				case SPC_RULE_TEMPLATE9:
					retval =this.ProcessNofMWithinXSigma(index, false);
					break;
				case SPC_RULE_TEMPLATE10:
					retval =this.ProcessNofMAlternating(index, true);
					break;
				case SPC_RULE_TEMPLATE11:
					retval = this.ProcessNofMAlternating(index, false);
					break;
				case SPC_RULE_TEMPLATE12:
 					break;
				case SPC_RULE_TEMPLATE13:
					break;
				default:
					break;
			}
			return retval;
		}

		public bool WEControlRuleCheck()
		{
			bool retval = false;
			// Runs the record's own template over the whole series, with the same result as
			// ControlRuleCheck().
			retval = ProcessSPCRuleTemplate(spcRuleTemplate, -1 );
			return(retval);
		}

		public bool WEControlRuleCheck(int index)
		{
			bool retval = false;
			retval = ProcessSPCRuleTemplate(spcRuleTemplate,index);
			return(retval);
		}

        public bool ControlRuleCheck()
        {
            bool retval = false;
            retval = ProcessSPCRuleTemplate(spcRuleTemplate, -1);
            return (retval);
        }
        public bool ControlRuleCheck(int index)
        {
            bool retval = false;
            retval = ProcessSPCRuleTemplate(spcRuleTemplate, index);
            return (retval);
        }
        public bool CheckAlarm()
        {
            bool retval = false;
            // Tests the source's current CalculatedValue, so calculatedValueSrc must be set. Like
            // CheckAlarm(double), it leaves alarmState unchanged.
            retval = CheckAlarm(calculatedValueSrc.CalculatedValue);
            return (retval);
        }
        public void FinalizeAlarmState(bool state)
        {
            // Setting both fields to the same value means the next index-taking CheckAlarm starts
            // without a pending transition.
            alarmState = state;
            prevAlarmState = alarmState;
        }
        internal bool ComplexRuleTest()
        {
            bool retval = false;
            // A rule is multi-point when its rule number is above 2, its template is above 2, or a
            // limit template examines more than one value. Basic rule 2 (template 2, one of one)
            // stays simple. WECO rule 3 (rule 3, template 1, 2 of 3) is complex.
            if (alarmRule > SPC_WE_2 || spcRuleTemplate > SPC_RULE_TEMPLATE2 || (spcRuleTemplate > SPC_RULE_TEMPLATE0 && numberValuesInCalculation > 1))
                retval = true;
            return (retval);
        }
        public bool CheckAlarm(double newvalue)
        {
            bool retval = false;
            // A value rejected by ChartSupport.BGoodValue, or a disabled alarm, gives false
            // without any test.
            if (ChartSupport.BGoodValue(newvalue) == false || alarmEnable == false)
                return(retval);
            // Multi-point rules ignore newvalue and scan the whole series, while simple rules
            // compare newvalue with the current limit. Neither path updates alarmState.
            if (ComplexRuleTest())
                retval = this.ControlRuleCheck();
            else
                retval = SimpleLimitTest(newvalue, controlLimitValue, controlLimitType);
            return (retval);
        }

		public bool CheckAlarm(double newvalue, int index)
		{
			bool retval = false;
			if(ChartSupport.BGoodValue(newvalue) == false || alarmEnable == false)
				return (retval);
			// The simple path delegates to CheckAlarm(newvalue), so it uses controlLimitValue, not
			// the history entry at index.
			if(ComplexRuleTest())
				retval = this.ControlRuleCheck( index);
			else
                retval = CheckAlarm(newvalue);
            // Shifts the state so prevAlarmState and alarmState show any change. The early return
            // above leaves both unchanged.
            prevAlarmState = alarmState;
            alarmState = retval;
            return (retval);
        }
        public bool CheckAlarm(double newvalue, int index, bool useCalculatedValue)
        {
            bool retval = false;
            if (ChartSupport.BGoodValue(newvalue) == false || alarmEnable == false)
                return (retval);
            if (ComplexRuleTest())
                retval = this.ControlRuleCheck(index);
            else
            {
                // With useCalculatedValue, the simple test uses the series value at index instead
                // of newvalue. The good-value check above still applied to the original newvalue.
                if (useCalculatedValue == true && calculatedValueSrc!=null)
                    newvalue = calculatedValueSrc.CalculatedValues[index];
                retval = this.CheckAlarm(newvalue);
            }

            prevAlarmState = alarmState;
            alarmState = retval;
            return (retval);
        }



		public string AlarmMessage
		{
			get{return alarmMessage;}
			set{alarmMessage = value;}
		}
 
		public string ControlLimitText
		{
			get{return controlLimitText;}
			set{controlLimitText = value;}
		}

		public bool GetAlarm(double newvalue)
		{
			// Returns the CheckAlarm(newvalue) result without changing alarmState.
			bool retval = false;
			if(alarmEnable)
			{
				retval = this.CheckAlarm(newvalue);
			}
			return(retval);
		}

		public void SetControlLimitValueAndHistory(double value)
		{
			// Sets the current limit and appends it, so the history gains one entry per call and
			// the newest point's limit is this value.
			controlLimitValue = value;
			controlLimitValues.Add(controlLimitValue);
		}
		public void SetControlLimitValue(double value)
		{
			// Changes only the current limit. Points that already have a history entry keep their
			// old limits in the rule tests.
			controlLimitValue = value;
		}
		public double GetControlLimitHistoryValue(int index)
		{
			// Reads the history directly; unlike GetControlLimitValue, it has no fallback to the
			// current limit.
			double retval = controlLimitValues[index];
			return (retval);
		}
		public double GetControlLimitValue(int index)
		{
			// Returns the history entry for index when one exists, otherwise the current limit.
			// With three entries, index 2 reads the third, while index 5 or -1 returns
			// controlLimitValue. With an empty history, every point uses the current limit.
			double retval = this.controlLimitValue;
			if (index >= 0 && index < controlLimitValues.Length)
			{
				retval = this.controlLimitValues[index];
			}
            return (retval);
        }
        public void SetControlLimitHistoryValue(int index, double value)
        {
            this.controlLimitValues[index] = value;
            return;
        }
        public void AddControlLimitHistoryValue(double value)
        {
            // Same effect as SetControlLimitValueAndHistory.
            controlLimitValue = value;
            controlLimitValues.Add(controlLimitValue);
        }

		public int ControlLimitType
		{
			// Setting the type directly leaves the template alone, and a later SetRuleParameters
			// call overwrites it.
			get{return controlLimitType;}
			set{controlLimitType = value;}
		}

		public double ControlLimitValue
		{
			get{return controlLimitValue;}
			set{controlLimitValue = value;}
		}

        public void SetLimitSigma(double sigma)
        {
            // Sets limitSigma and limitSigmaNum together, as the LimitSigma setter does.
            // limitSigmaNum drives the message strings and the width fallbacks.
            limitSigma = limitSigmaNum = sigma;
        }
        
        public double LimitSigma 
        {
            get{return limitSigma;}
            set { limitSigmaNum = limitSigma = value; }
        }

        public void SetLimitSigma2(double sigma)
        {
            // Used in this class only as a multiplier in the starting widths, which the per-point
            // limits replace once the window holds values.
            limitSigma2 = sigma;
        }

        public double LimitSigma2
        {
            get { return limitSigma2; }
            set { limitSigma2 = value; }
        }
        public void SetLimitSigmaNum(double sigma)
        {
            // Changes limitSigmaNum alone and leaves limitSigma as it was.
            limitSigmaNum = sigma;
        }

        public double LimitSigmaNum
		{
            get { return limitSigmaNum; }
            set { limitSigmaNum = value; }
		}

		public double[] ControlLimitValues
		{
			get{return controlLimitValues.GetElements();}
			set
			{
				// Only overwrites existing positions. With two history entries, a three-value
				// array updates both and drops the third; the history never grows or shrinks here.
				for(int i = 0; i < value.Length; i++)
				{
					if(i < controlLimitValues.Length)
    					controlLimitValues[i] = value[i];
				}
			}
		}

		public double HysteresisValue
		{
			get{return hysteresisValue;}
			set{hysteresisValue = value;}
		}

		public Color SymbolColor
		{
			// AssignLimitPropertiesBasedOnTemplate overwrites this on every rule change for
			// templates other than 0 and 3.
			get{return symbolColor;}
			set{symbolColor = value;}
		}

         
		public SPCControlChartData SPCProcessVar
		{
			get{return spcDataVar;}
			set{spcDataVar = value;}
		}

		public SPCChartObjects SPCChartObject
		{
			get{return spcChartObject;}
			set{spcChartObject = value;}
		}

		public SPCControlPlotObjectData SPCPlotObjectData
		{
			get{return spcPlotObjectData;}
			set{spcPlotObjectData = value;}
		}

		public int SPCControlLimitIndex
		{
			get{return spcControlLimitIndex;}
			set{spcControlLimitIndex = value;}
		}

		public Color TextColor
		{
			get{return textColor;}
			set{textColor = value;}
		}

		public bool AlarmEnable
		{
			get{return alarmEnable;}
			set{alarmEnable = value;}
		}
		public bool AlarmDisplay
		{
			get
			{
				return alarmDisplay;
            }
            set
            {
                alarmDisplay = value;
            }
		}

        public bool AlarmState
        {
            // Read-only here; the index-taking CheckAlarm overloads and FinalizeAlarmState change
            // it.
            get
            {
                return alarmState;
            }
        }

        public bool PrevAlarmState
        {
            get
            {
                return prevAlarmState;
            }
        }

		public SPCCalculatedValueRecord CalculatedValueSrc
		{
			get{return calculatedValueSrc;}
            // Replacing the source changes which series every rule test reads.
            set { calculatedValueSrc = value; }
		}

		// use this to override the default settings that an individual Chart has,
		// otherwise we will only use the standard properties as defined by a chart
		internal void SetRuleParameters(int alarmrule)
		{
				// Uses the SPC_WE_n tables only, so the template, rule set and limit type stay as
				// they are. alarmrule must be 0 to 8.
				numberValuesInCalculation = weNumberValuesInCalculationConstants[alarmrule];
				numberValuesForRuleViolation = weNumberValuesForRuleViolationConstants[alarmrule];
		}
		internal void AssignLimitPropertiesBasedOnTemplate(int template)
		{
			// Template 3 only sets the type to SPC_NOTA_LIMIT and keeps the previous text and
			// color. Template 0 clears the text but keeps the color. Unknown templates change
			// nothing.
			switch(template)
			{
				case SPC_RULE_TEMPLATE0:  // "sample of zero" is a control limit, not an alarm
					controlLimitType = SPC_NOTA_LIMIT;  //   SPC_RULE_TEMPLATE0
					alarmStatusRowString = "";
					break;
				case SPC_RULE_TEMPLATE1: // 3sigma; alarm
					controlLimitType = SPC_LOWERTHAN_LIMIT;  //   SPC_RULE_TEMPLATE1
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.lowAlarmStatus);//"Lcl:";
					symbolColor = defaultLowAlarmColor;
					break;
				case SPC_RULE_TEMPLATE2: // 3sigma; alarm
					controlLimitType = SPC_GREATERTHAN_LIMIT;  //   SPC_RULE_TEMPLATE2
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.highAlarmStatus);//
					symbolColor = defaultHighAlarmColor;
					break;
				case SPC_RULE_TEMPLATE3: // x out of y values above target 
					controlLimitType = SPC_NOTA_LIMIT;  //   SPC_RULE_TEMPLATE3
					break;
				case SPC_RULE_TEMPLATE4: // x out of y values outside target 
					controlLimitType = SPC_BEYOND_LIMIT;  //   SPC_RULE_TEMPLATE4
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.beyondAlarmStatus);//
					symbolColor = defaultHighAlarmColor;
					break;
				case SPC_RULE_TEMPLATE5: // trending down
					controlLimitType = SPC_TRENDING_LIMIT;  //   SPC_RULE_TEMPLATE5
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.trendingAlarmStatus);//;
					symbolColor = defaultTrendingColor;
					break;
				case SPC_RULE_TEMPLATE6: // trending up
					controlLimitType = SPC_TRENDING_LIMIT;  //   SPC_RULE_TEMPLATE6
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.trendingAlarmStatus);//;
					symbolColor = defaultTrendingColor;
					break;
				case SPC_RULE_TEMPLATE7: // trending 2 sided
					controlLimitType = SPC_TRENDING_LIMIT;  //   SPC_RULE_TEMPLATE7
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.trendingAlarmStatus);//;
					symbolColor = defaultTrendingColor;
					break;
				case SPC_RULE_TEMPLATE8: // stratification, within
					controlLimitType = SPC_STRATIFICATION_LIMIT;  //   SPC_RULE_TEMPLATE8 within centerline
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.stratificationAlarmStatus);//;
					symbolColor = defaultStratificationColor;
					break;
				case SPC_RULE_TEMPLATE9: // stratification, no center line
					controlLimitType = SPC_STRATIFICATION_LIMIT;  //   SPC_RULE_TEMPLATE9 within no center line
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.stratificationAlarmStatus);//;
					symbolColor = defaultStratificationColor;
					break;
				case SPC_RULE_TEMPLATE10: // alernating, aorund target
					controlLimitType = SPC_OSCILLATION_LIMIT;  //   SPC_RULE_TEMPLATE10 at target
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.oscillationAlarmStatus);//;
					symbolColor = defaultAlternatingColor;
					break;
				case SPC_RULE_TEMPLATE11: // alernating, no centerline
					controlLimitType = SPC_OSCILLATION_LIMIT;  //   SPC_RULE_TEMPLATE11 no centerline 
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.oscillationAlarmStatus);//;
					symbolColor = defaultAlternatingColor;
					break;
				case SPC_RULE_TEMPLATE12: // greater than n sigma
					controlLimitType = SPC_GREATERTHAN_LIMIT;
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.highAlarmStatus);//
					symbolColor = defaultHighAlarmColor;
					break;
				case SPC_RULE_TEMPLATE13: // less than n sigma
					controlLimitType = SPC_LOWERTHAN_LIMIT;
					alarmStatusRowString = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.lowAlarmStatus);
					symbolColor = defaultLowAlarmColor;
					break;
 			}
		}
		// the following variants take the arguments from the ten different rule sets
        internal static int[,] GetControlRuleArray(int controlruleset)
        {
            // Returns the shared static array itself, so writes through it, as in
            // SetRuleConstants, change the rule for every record. Unknown set numbers fall back to
            // the WECO table.
            int[,] ruleArray = wecoRuleCalculationConstants;
            switch (controlruleset)
            {
                case BASIC_RULES: 
                    ruleArray = basicSPCRuleCalculationConstants;
                    break;
                case WECO_RULES: 
                    ruleArray = wecoRuleCalculationConstants;
                    break;

                case WECOANDSUPP_RULES:
                    ruleArray = wecowSupRuleCalculationConstants;
                    break;
                case NELSON_RULES:
                    ruleArray = nelsonRuleCalculationConstants;
                    break;
                case AIAG_RULES: 
                    ruleArray = aiagRuleCalculationConstants;
                    break;
                case JURAN_RULES: 
                    ruleArray = juranRuleCalculationConstants;
                    break;
                case HUGHES_RULES: 
                    ruleArray = hughesRuleCalculationConstants;
                    break;
                case GITLOW_RULES:
                    ruleArray = gitlowRuleCalculationConstants;
                    break;
                case DUNCAN_RULES:
                    ruleArray = duncanRuleCalculationConstants;
                    break;
                case WESTGARD_RULES:
                    ruleArray = westgardRuleCalculationConstants;
                    break;
                default:
                    break;
            }
            return(ruleArray);
        }
		internal void SetRuleParameters(int ruleset, int rulenum)
		{
            // Clamps the set to 0..9 and the rule to the table's row range. AIAG rule 9 therefore
            // becomes rule 6, and a negative rule becomes row 0, the centerline entry.
            ruleset = ChartSupport.ClampInt(ruleset, 0, 9);
            controlRuleSet = ruleset;
            int[,] arrayref = GetControlRuleArray(controlRuleSet);
            rulenum=ChartSupport.ClampInt(rulenum, 0, arrayref.GetLength(0) - 1);
            controlRuleNum = rulenum;
            // alarmRule follows the rule number, and ComplexRuleTest reads it.
            alarmRule = controlRuleNum;

			// The values are copied, so later SetRuleConstants calls affect only records that run
			// SetRuleParameters again. Nelson rule 7, for example, gives template 1, n 9, m 9 and
			// sigma multiple 0.
			numberValuesInCalculation = arrayref[controlRuleNum,3];
			numberValuesForRuleViolation =  arrayref[controlRuleNum,2];
			spcRuleTemplate = arrayref[controlRuleNum,1];
			// limitSigma and limitSigmaNum take the table multiple, and limitSigma2 is untouched.
			limitSigma = limitSigmaNum = arrayref[controlRuleNum,4];
			// Overwrites controlLimitType, the status text and the color, so a type assigned
			// before this call does not survive. The counting templates then clear
			// sigmaBasedLimit. Nothing here sets it back to true, so it stays false after
			// switching to another rule until IsSigmaBasedLimit is set.
			AssignLimitPropertiesBasedOnTemplate(spcRuleTemplate);

			// handle exceptions to the rule for no alarm setup, like count based direction rules
			if (spcRuleTemplate == SPC_RULE_TEMPLATE5
				|| spcRuleTemplate == SPC_RULE_TEMPLATE6
				|| spcRuleTemplate == SPC_RULE_TEMPLATE7
				|| spcRuleTemplate == SPC_RULE_TEMPLATE10
				|| spcRuleTemplate == SPC_RULE_TEMPLATE11)
				sigmaBasedLimit = false;

		}
		public void SetCustomRuleParameters(int valuesincalc, int numvaluesforruleviolation)
		{
				// Overrides n and m without touching the template or the tables. A later
				// SetRuleParameters call restores the table values.
				numberValuesInCalculation = valuesincalc;
				numberValuesForRuleViolation =  numvaluesforruleviolation;
		}

		public int AlarmRule
		{
			get{return alarmRule;}
			// Reruns SetRuleParameters within the current set, so the template, counts, sigma
			// multiple, limit type, text and color all follow the new row.
			set{SetRuleParameters(controlRuleSet, value);}
		}
		public bool IsSigmaBasedLimit
		{
			get{return sigmaBasedLimit;}
			set{ sigmaBasedLimit = value;}
		}

		public int ControlRuleSet
		{
			get{return controlRuleSet;}
			// Keeps the current rule number, clamped to the new set's row count.
			set{	SetRuleParameters(value, controlRuleNum);}
		}

		public int ControlRuleNum
		{
			get{return controlRuleNum;}
			set{SetRuleParameters(controlRuleSet, value);}
		}

		public void SetControlRule(int ruleset, int rulenum)
		{
			 SetRuleParameters(ruleset, rulenum);
		}

		public void SetControlRule(int ruleset, int rulenum, bool buildmessagestring, int chartpos)
		{
			// With buildmessagestring, the alarm message and limit text are rebuilt from the new
			// row's values; otherwise the existing strings stay.
			SetRuleParameters(ruleset, rulenum);
			if(buildmessagestring)
				AlarmMessage = BuildViolationString(chartpos);

			if(buildmessagestring)
				ControlLimitText = BuildMessageString();
		}

		public void BuildTemplateStrings(int chartpos)
		{
			// Rebuilds both strings for the current rule without changing it, and the alarm
			// message names neither the rule set nor the rule number.
			AlarmMessage = BuildTemplateViolationString(chartpos);
			ControlLimitText = BuildMessageString();
		}

		string getTemplateString(int ruletemplate)
		{
			// Maps the template to a comparison word from SPCChartStrings; unknown templates give
			// an empty string.
			string retval = "";
			switch(ruletemplate)
			{
				case SPC_RULE_TEMPLATE0:  // "sample of zero" is a control limit, not an alarm
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.target); //"target"; //  SPC_RULE_TEMPLATE0
					break;
				case SPC_RULE_TEMPLATE1: // 3sigma; alarm
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.lessthan); //"less than or equal to";  //"SPC_RULE_TEMPLATE1"
					break;
				case SPC_RULE_TEMPLATE2: // 3sigma; alarm
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.greaterthan); //"greater than or equal to";  //"SPC_RULE_TEMPLATE2"
					break;
				case SPC_RULE_TEMPLATE3: // x out of y values above target 
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.greaterthan); //"greater than";  // SPC_RULE_TEMPLATE3
					break;
				case SPC_RULE_TEMPLATE4: // x out of y values outside target 
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.outside); //"outside";  //SPC_RULE_TEMPLATE4
					break;
				case SPC_RULE_TEMPLATE5: // trending wown
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.decreasing); //"decreasing";  //SPC_RULE_TEMPLATE5
					break;
				case SPC_RULE_TEMPLATE6: // trending up
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.increasing); //"increasing";  //SPC_RULE_TEMPLATE6
					break;
				case SPC_RULE_TEMPLATE7: // trending
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.trending); //"trending";  //SPC_RULE_TEMPLATE7
					break;
				case SPC_RULE_TEMPLATE8: // stratification, above centerline
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.within); //"aways within";  //SPC_RULE_TEMPLATE8
					break;
				case SPC_RULE_TEMPLATE9: // stratification, between
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.within); //"aways within";  // SPC_RULE_TEMPLATE9
					break;
				case SPC_RULE_TEMPLATE10: // alernating, aorund target
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.alternating); //"always alternating";  // SPC_RULE_TEMPLATE10
					break;
				case SPC_RULE_TEMPLATE11: // alernating, aorund target
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.alternating); //"always alternating";  // SPC_RULE_TEMPLATE11
					break;
				case SPC_RULE_TEMPLATE12: // 
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.greaterthan); //"greater than"; //  SPC_RULE_TEMPLATE12
					break;
				case SPC_RULE_TEMPLATE13:  // less than
					retval = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.lessthan); //"less than"; //  SPC_RULE_TEMPLATE13
					break;
				default:
					break;
			}
			return retval;
		}
		public string BuildMessageString()
		{
			string retstring = "";
			// limitSigmaNum is truncated, so 2.7 prints as 2. A positive multiple builds an
			// upper-limit label with that number and a negative one a lower-limit label with its
			// absolute value. A multiple of 0 on a limit that is not SPC_NOTA_LIMIT gives an empty
			// string.
			int tsigma = (int) limitSigmaNum;
			if(controlLimitType == SPC_NOTA_LIMIT)
			{
				retstring = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.target); //"Target";
				return retstring;
			}
			if(tsigma > 0)
			{
				retstring = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.ucl)+"-"+SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.sigmaShort)+tsigma.ToString();//"UCL";
			}
			else if(tsigma < 0)
			{
				retstring = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.lcl)+"-"+SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.sigmaShort)+Math.Abs(tsigma).ToString();//"LCL";
			}

			return retstring;

		}
		public string BuildViolationString(int chartpos)
		{
			string resultstring = "";
			// chartpos 0 selects the primary-chart text, and any other value selects the
			// secondary-chart text.
			string ts1 = chartpos == 0 ? SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.primarychart) : SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.secondarychart); //"Primary Chart" : "Secondary Chart";
			// Relies on the rule-set string entries following basic in the same order as
			// the rule set constants 0..9.
			string ts3 = SPCChartStrings.GetString((SPCChartStrings.SPCStringEnum)(SPCChartStrings.SPCStringEnum.basic+controlRuleSet));
			string ts4 =SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.rule)+" #"+controlRuleNum.ToString()+" "+ SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.violation);//"Rule #"+controlRuleNum.ToString()+" violation";
			// The counts print as n of m, for example 2 of 3 for WECO rule 3.
			string ts5 = numberValuesForRuleViolation.ToString()+" of "+ numberValuesInCalculation.ToString();
			string ts6 =  getTemplateString(spcRuleTemplate);
			// ts7 shows the truncated sigma multiple, for example -1 for WECO rule 5. It is
			// emptied for template 0, becomes a single space for the counting templates, and
			// becomes the centerline text when the multiple truncates to 0.
			string ts7 = ((int)limitSigmaNum).ToString()+"-"+SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.sigma);

			if(spcRuleTemplate == SPC_RULE_TEMPLATE0)
				ts7 ="";

			else if (spcRuleTemplate == SPC_RULE_TEMPLATE5 
				|| spcRuleTemplate == SPC_RULE_TEMPLATE6
				|| spcRuleTemplate == SPC_RULE_TEMPLATE7
				|| spcRuleTemplate == SPC_RULE_TEMPLATE10
				|| spcRuleTemplate == SPC_RULE_TEMPLATE11)
				ts7 =" ";
			else if( (int)limitSigmaNum == 0)
				ts7 = 	SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.centerline);//"Center Line";

			resultstring = ts1+": "+ts3+" "+ts4+" "+ts5+" "+ts6+" "+ts7;
			return resultstring;
		}

		public string BuildTemplateViolationString(int chartpos)
		{
			// Unlike BuildViolationString, the result leaves out the rule set and rule number and
			// puts two spaces after the colon.
			string resultstring = "";
			string ts1 = chartpos == 0 ? SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.primarychart) : SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.secondarychart); //"Primary Chart" : "Secondary Chart";
			string ts3 = SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.violation); //"violation";
			string ts5 = numberValuesForRuleViolation.ToString()+" of "+ numberValuesInCalculation.ToString();
			string ts6 =  getTemplateString(spcRuleTemplate);
			string ts7 = ((int)limitSigmaNum).ToString()+"-"+SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.sigma);

			if(spcRuleTemplate == SPC_RULE_TEMPLATE0)
				ts7 ="";

			else if (spcRuleTemplate == SPC_RULE_TEMPLATE5 
				|| spcRuleTemplate == SPC_RULE_TEMPLATE6
				|| spcRuleTemplate == SPC_RULE_TEMPLATE7
				|| spcRuleTemplate == SPC_RULE_TEMPLATE10
				|| spcRuleTemplate == SPC_RULE_TEMPLATE11)
				ts7 =" ";
			else if( (int)limitSigmaNum == 0)
				ts7 = 	SPCChartStrings.GetString(SPCChartStrings.SPCStringEnum.centerline);//"Center Line";

			resultstring = ts1+":  "+ts3+" "+ts5+" "+ts6+" "+ts7;
			return resultstring;
		}

		public static void SetWERuleConstants(int rule, int numvaluesincalculation, int numvaluesforruleviolation)
		{
            // Writes the SPC_WE tables and the matching WECO table row, but not the separate
            // WECO-with-supplements table. Records already configured keep their copied counts.
            weNumberValuesInCalculationConstants[rule] = numvaluesincalculation;
			weNumberValuesForRuleViolationConstants[rule] = numvaluesforruleviolation;
            SetRuleConstants(WECO_RULES, rule, numvaluesincalculation,numvaluesforruleviolation);
		}
        public static void SetRuleConstants(int ruleset, int rule, int numvaluesincalculation, int numvaluesforruleviolation)
        {
            // Writes n into column 2 and m into column 3 of the shared table, and later
            // SetRuleParameters calls on any record pick them up. rule must be a valid row of that
            // table.
            int[,] arr = GetControlRuleArray(ruleset);
            arr[rule, 2] = numvaluesforruleviolation;
            arr[rule, 3] = numvaluesincalculation;
        }

        public bool ComparisonOperator
		{
			// True makes SimpleLimitTest raise an alarm on equality with the limit (>= or <=);
			// false requires the value to pass the limit strictly.
			set{comparisonOperator = value;}
			get{return comparisonOperator;}
		}

		public int SpcRuleTemplate
		{
			// Sets the template alone. ProcessSPCRuleTemplate and ComplexRuleTest follow it, but
			// controlLimitType, the counts and the strings keep their previous values.
			set{spcRuleTemplate = value;}
			get{return spcRuleTemplate;}
		}

		// access default colors 
		static public Color DefaultHighAlarmColor
		{
			get{return defaultHighAlarmColor;}
			set{ defaultHighAlarmColor = value;}
		}

		static public Color DefaultLowAlarmColor
		{
			get{return defaultLowAlarmColor;}
			set{ defaultLowAlarmColor = value;}
		}
		static public Color DefaultTargetColor
		{
			get{return defaultTargetColor;}
			set{ defaultTargetColor = value;}
		}
		static public Color DefaultTrendingColor
		{
			get{return defaultTrendingColor;}
			set{ defaultTrendingColor = value;}
		}
		static public Color DefaultStratificationColor
		{
			get{return defaultStratificationColor;}
			set{ defaultStratificationColor = value;}
		}
		static public Color DefaultAlternatingColor
		{
			get{return defaultAlternatingColor;}
			set{ defaultAlternatingColor = value;}
		}
		static public bool ControlRuleEnteringPointTest
		{
			get { return (controlRuleEnteringPointTest); }
			// Static, so changing it changes the rule evaluation of every record.
			set { controlRuleEnteringPointTest = value; }
		}

	}
}
