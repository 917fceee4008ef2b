using System;
using System.Windows;

namespace NordaLix.Controls
{
    #region ChartType

    /// <summary>
    /// Describes the kinds of charts the library supports,
    /// each corrisponds to a group of control rule.
    /// </summary>
    public enum ChartType
    {
        /// <summary>
        /// XBar-R
        /// </summary>
        XBarR       = 2,

        /// <summary>
        /// XBar-Sigma Fixed
        /// </summary>
        XBarSigma   = 3,

        /// <summary>
        /// Individual and Moving Range
        /// </summary>
        IxIr        = 5,

        /// <summary>
        /// Moving Average Moving Range
        /// </summary>
        MARange     = 7,

        /// <summary>
        /// Moving Average Moving Sigma
        /// </summary>
        MASigma     = 8,

        /// <summary>
        /// Percent Defective
        /// </summary>
        PercentDefective    = 16,

        /// <summary>
        /// Number Defective
        /// </summary>
        NumberDefective = 17,

        /// <summary>
        /// Defects Per Unit
        /// </summary>
        DefectsPerUnit  = 18,

        /// <summary>
        /// Number of Defects
        /// </summary>
        NumberOfDefects = 19,

        /// <summary>
        /// Detects Per Million Opportunities
        /// </summary>
        DefectsPerMillionOpportunities = 20,

        /// <summary>
        /// Default
        /// </summary>
        Default = 0,
    };
    #endregion ChartType

    #region Private ControlRuleGroup

    /// <summary>
    /// Describes the control rule groups QCStatistics uses to evaluate
    /// the chart data.
    /// </summary>
    enum ControlRuleGroup
    {
        /// <summary>
        /// Group index for LowerControlRule0 and UpperControlRule0
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule0  = 1,

        /// <summary>
        /// Group index for LowerControlRule1 and Upper ControlRule1
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule1  = 1,

        /// <summary>
        /// Group index for LowerControlRule2 and Upper ControlRule2
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule2  = 6,

        /// <summary>
        /// Group index for LowerControlRule3 and Upper ControlRule3
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule3  = 6,

        /// <summary>
        /// Group index for LowerControlRule4 and Upper ControlRule4
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule4  = 6,

        /// <summary>
        /// Group index for LowerControlRule5 and Upper ControlRule5
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule5  = 4,

        /// <summary>
        /// Group index for LowerControlRule6 and Upper ControlRule6
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule6  = 1,

        /// <summary>
        /// Group index for LowerControlRule7
        /// for XBar-R and XBar-Sigma charts.
        /// </summary>
        ControlRule7  = 3,

        /// <summary>
        /// Group index for LowerControlRule8 and UpperControlRule8
        /// for Min-Max charts.
        /// </summary>
        ControlRule8  = 3,

        /// <summary>
        /// Group index for LowerControlRule9 and UpperControlRule9
        /// for Min-Max charts.
        /// </summary>
        ControlRule9  = 6,

        /// <summary>
        /// Group index for LowerControlRule10 and UpperControlRule10
        /// for Min-Max charts.
        /// </summary>
        ControlRule10 = 6,

        /// <summary>
        /// Group index for LowerControlRule11
        /// for Min-Max charts.
        /// </summary>
        ControlRule11 = 3,

        /// <summary>
        /// Group index for LowerControlRule12 and UpperControlRule12
        /// for Min-Max charts.
        /// </summary>
        ControlRule12 = 4,
    };
    #endregion ControlRuleGroup

    #region Private ControlRuleId

    /// <summary>
    /// Describes the ids of control rules QcStatistics uses to evaluate
    /// the chart data.
    /// </summary>
    enum ControlRuleId
    { 

        /// <summary>
        /// The lower control rule 0
        /// </summary>
        LowerControlRule0   = 1,

        /// <summary>
        /// The upper control rule 0
        /// </summary>
        UpperControlRule0   = 2,

        /// <summary>
        /// The lower control rule 1
        /// </summary>
        LowerControlRule1   = 3,

        /// <summary>
        /// The upper control rule 1
        /// </summary>
        UpperControlRule1   = 4,

        /// <summary>
        /// The lower control rule 2
        /// </summary>
        LowerControlRule2   = 5,

        /// <summary>
        /// The upper control rule 2
        /// </summary>
        UpperControlRule2   = 6,

        /// <summary>
        /// The lower control rule 3
        /// </summary>
        LowerControlRule3   = 7,

        /// <summary>
        /// The upper control rule 3
        /// </summary>
        UpperControlRule3   = 8,

        /// <summary>
        /// The lower control rule 4
        /// </summary>
        LowerControlRule4   = 9,

        /// <summary>
        /// The upper control rule 4
        /// </summary>
        UpperControlRule4   = 10,

        /// <summary>
        /// The lower control rule 5 for XBar-R, XBar-Sigma
        /// </summary>
        LowerControlRule5   = 3,

        /// <summary>
        /// The upper control rule 5 for XBar-R, XBar-Sigma
        /// </summary>
        UpperControlRule5   = 4,

        /// <summary>
        /// The lower control rule 6 for XBar-R, XBar-Sigma
        /// </summary>
        LowerControlRule6   = 7,

        /// <summary>
        /// The upper control rule 6 for XBar-R, XBar-Sigma
        /// </summary>
        UpperControlRule6   = 8,

        /// <summary>
        /// The control rule 7 for XBar-R, XBar-Sigma
        /// </summary>
        ControlRule7       = 12,

        /// <summary>
        /// The lower control rule 8 for Min-Max
        /// </summary>
        LowerControlRule8   = 7,

        /// <summary>
        /// The upper control rule 8 for Min-Max
        /// </summary>
        UpperControlRule8   = 8,

        /// <summary>
        /// The lower control rule 9 for Min-Max
        /// </summary>
        LowerControlRule9   = 13,

        /// <summary>
        /// The upper control rule 9 for Min-Max
        /// </summary>
        UpperControlRule9   = 14,

        /// <summary>
        /// The lower control rule 10 for Min-Max
        /// </summary>
        LowerControlRule10  = 15,

        /// <summary>
        /// The upper control rule 10 for Min-Max
        /// </summary>
        UpperControlRule10  = 16,

        /// <summary>
        /// The control rule 11 for Min-Max
        /// </summary>
        ControlRule11      = 9,

        /// <summary>
        /// The lower control rule 12 for Min-Max
        /// </summary>
        LowerControlRule12  = 5,

        /// <summary>
        /// The upper control rule 12 for Min-Max
        /// </summary>
        UpperControlRule12  = 6,

    };
    #endregion ControlRuleId

    #region DefaultStrings

    /// <summary>
    /// String constants.
    /// </summary>
    enum DefaultStrings
    {
        /// <summary>
        /// String constant for Time displayed string.
        /// </summary>
        TimeString = 9,

        /// <summary>
        /// String constant for Alarm state displayed string.
        /// </summary>
        AlarmString = 10,

        /// <summary>
        /// String constant for High control limit (HCL) displayed string.
        /// </summary>
        HighString = 2,

        /// <summary>
        /// String constant for Low control limit (LCL) displayed string.
        /// </summary>
        LowString = 3,

        /// <summary>
        /// String constant for Yes displayed string.
        /// </summary>
        YesString = 5,

        /// <summary>
        /// String constant for No displayed string.
        /// </summary>
        NoString = 4,

        /// <summary>
        /// String constant for Mean (XBar) displayed string.
        /// </summary>
        MeanString = 24,

        /// <summary>
        /// String constant for Range displayed string.
        /// </summary>
        RangeString = 26,

        /// <summary>
        /// String constant for Sigma displayed string.
        /// </summary>
        SigmaString = 28,

        /// <summary>
        /// String constant for Sum displayed string.
        /// </summary>
        SumString = 29,

        /// <summary>
        /// String constant for Percent Defective displayed string.
        /// </summary>
        PercentDefectiveString = 36,

        /// <summary>
        /// String constant for Number Defective displayed string.
        /// </summary>
        NumberDefectiveString = 38,

        /// <summary>
        /// String constant for Number of Defects displayed string.
        /// </summary>
        NumberDefectsString = 39,

        /// <summary>
        /// String constant for Defects per unit displayed string.
        /// </summary>
        DefectivePerUnitString = 40,

        /// <summary>
        /// String constant for Values (samples) displayed string.
        /// </summary>
        ValuesString = 30, 

        /// <summary>
        /// String constant for Defects per million oppotunities (DPMO) displayed string.
        /// </summary>
        DefectsPerMillionString = 41,

        /// <summary>
        /// String constant for Notes displayed string.
        /// </summary>
        NotesString = 60,

        /// <summary>
        /// String constant for Absolute Range displayed string.
        /// </summary>
        AbsRangeString = 31,

        /// <summary>
        /// String constant for No. Samples (number of inspections) displayed string.
        /// </summary>
        NumberOfInspectionsString = 11,

        /// <summary>
        /// String constant for Trend displayed string.
        /// </summary>
        TrendString = 101,

        /// <summary>
        /// String constant for Beyond displayed string.
        /// </summary>
        BeyondString = 100,

        /// <summary>
        /// String constant for Date displayed string.
        /// </summary>
        DateHeader = 19,
    };

    #endregion DefaultStrings

    #region Private IxneRelChartType

    /// <summary>
    /// Defines the chart types used by Quinn Curtis libraries
    /// </summary>
    enum IxneRelChartType
    {
        /// <summary>
        /// XBar-R
        /// </summary>
        XBarR           = 1,

        /// <summary>
        /// XBar-Sigma
        /// </summary>
        XBarSigma       = 3,

        /// <summary>
        /// XBar-Sigma Variable
        /// </summary>
        XBarSigmaVariable = 6,
        
        /// <summary>
        /// Individual and Moving Range
        /// </summary>
        IxIr            = 5,

        /// <summary>
        /// Moving Average Moving Range
        /// </summary>
        MARange         = 13,

        /// <summary>
        /// Moving Average Moving Sigma
        /// </summary>
        MASigma         = 14,
        
        /// <summary>
        /// Percent Defective
        /// </summary>
        PercentDefective = 28,

        /// <summary>
        /// Number Defective
        /// </summary>
        NumberDefective  = 23,

        /// <summary>
        /// Defects Per Unit
        /// </summary>
        DefectsPerUnit   = 27,

        /// <summary>
        /// Number Of Defects
        /// </summary>
        NumberOfDefects  = 24,

        /// <summary>
        /// Defects Per Million
        /// </summary>
        DefectPerMillion = 30,

     };
    #endregion IxneRelChartType
}
