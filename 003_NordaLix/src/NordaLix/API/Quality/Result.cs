/*
 * Records and queries measured results. Add, GetAll and GetByKey send single write or read
 * requests for the result table, and each method gets its own middleware access from the factory.
 * RecordResultData and RecordSampleCharacteristicData send custom actions carrying a sample id, a
 * characteristic name and an operator. They attach the measured values as an XML fragment of
 * result elements, built from ResultAttribute objects in a scratch builder. Only RecordResultData
 * reads the reply, from which it returns the control rule violation text. ResultAttribute holds
 * one value's order, measurement and optional sample size.
 */
namespace NordaLix.API.Quality
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;

    public class Result
    {
        /// <summary>
        /// The private constructor blocks instances; the class is used only through its static
        /// methods.
        /// </summary>
        private Result() { }

        #region Public Methods

        /// <summary>
        /// Takes the measured value as a double. createdBy and createdAtLocal come from the caller
        /// rather than from the middleware.
        /// </summary>
        public static void Add(int sessionId, int sampleId, int charId, int valueNo, double resultValue, DBInt actSampleSize, string createdBy, DateTime createdAtLocal, int? superseded, DBString lastEditComment,
            out int rowId, out DateTime lastEditAt)
        {
            IMiddlewareAccess middlewareAccess = MiddlewareAccessFactory.CreateInstance();

            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.RESULT, ActionConstants.Add);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.VALUE_NO, valueNo);
            builder.AddParam(ParamConstants.RESULT_VALUE, resultValue);
            builder.AddParam(ParamConstants.ACT_SAMPLE_SIZE, actSampleSize);
            builder.AddParam(ParamConstants.CREATED_BY, createdBy);
            builder.AddParam(ParamConstants.CREATED_AT_LOCAL, createdAtLocal);
            builder.AddParam(ParamConstants.SUPERSEDED, superseded);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);

            // This overload of the send returns two values, the new row id and the last edit time,
            // both taken from the middleware's reply.
            middlewareAccess.SendXMLCmd(builder.Xml, out rowId, out lastEditAt);
        }

        /// <summary>
        /// Every column can serve as a filter; all eleven arguments go to AddFilter as given, nulls
        /// included.
        /// </summary>
        public static DataSet GetAll(int? rowId, int? sampleId, int? charId, int? valueNo, double? resultValue, int? actSampleSize, string createdBy, DateTime? createdAt, int? superseded, string lastEditBy, DateTime? lastEditAt)
        {
            IMiddlewareAccess middlewareAccess = MiddlewareAccessFactory.CreateInstance();

            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.RESULT,
                ActionConstants.GetAll);
            builder.AddFilter(ParamConstants.ROW_ID, rowId);
            builder.AddFilter(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddFilter(ParamConstants.CHAR_ID, charId);
            builder.AddFilter(ParamConstants.VALUE_NO, valueNo);
            builder.AddFilter(ParamConstants.RESULT_VALUE, resultValue);
            builder.AddFilter(ParamConstants.ACT_SAMPLE_SIZE, actSampleSize);
            builder.AddFilter(ParamConstants.CREATED_BY, createdBy);
            builder.AddFilter(ParamConstants.CREATED_AT, createdAt);
            builder.AddFilter(ParamConstants.SUPERSEDED, superseded);
            builder.AddFilter(ParamConstants.LAST_EDIT_BY, lastEditBy);
            builder.AddFilter(ParamConstants.LAST_EDIT_AT, lastEditAt);

            DataSet ds = middlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// rowId is the only key for a result row, and the DataSet comes back exactly as the
        /// middleware returns it.
        /// </summary>
        public static DataSet GetByKey(int rowId)
        {
            IMiddlewareAccess middlewareAccess = MiddlewareAccessFactory.CreateInstance();

            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.RESULT,
                ActionConstants.GetByKey);
            builder.AddFilter(ParamConstants.ROW_ID, rowId);

            DataSet ds = middlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// Sends the values in results for one sample and characteristic name, and hands back
        /// whatever violation text the reply holds.
        /// </summary>
        public static void RecordResultData(int sampleId, string charName, string createdBy, ResultAttribute[] results, out string controlRuleViolations)
        {
            IMiddlewareAccess middlewareAccess = MiddlewareAccessFactory.CreateInstance();

            // The session id is fixed at -1 here instead of being taken from the caller, and the
            // action name is a literal string rather than a shared constant.
            XMLExecBuilder builder = new XMLExecBuilder(-1, TableConstants.RESULT, "recordresultdata");

            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.CHAR_NAME, charName);
            builder.AddParam(ParamConstants.OPERATOR, createdBy);

            // With a null array no results fragment is built, but the command is still sent with
            // its sample, characteristic and operator parameters.
            if (results != null)
            {
                // This builder serves only as scratch space for the fragment; its own session,
                // table and action are never sent, because only the results element's OuterXml is
                // passed on.
                XMLExecBuilder tempBuilder = new XMLExecBuilder(0, "dummy", "dummy");
                XmlElement resultsElement = tempBuilder.AddElement("request", "results", string.Empty);

                foreach (ResultAttribute result in results)
                {
                    // Null entries are skipped, so an array of {a, null, b} yields two result
                    // elements.
                    if (result != null)
                    {
                        XmlElement resultElement = tempBuilder.AddElement("results", "result", string.Empty);

                        // The numbers are formatted with the current culture, so 1.5f becomes
                        // "1.5" under en-US but "1,5" under de-DE.
                        tempBuilder.AddAttribute("value_order", result.OrderValue.ToString(CultureInfo.CurrentCulture));
                        tempBuilder.AddAttribute("result_value", result.ResultValue.ToString(CultureInfo.CurrentCulture));

                        // act_sample_size is written only when a value is present, so new
                        // ResultAttribute(2, 3.5f) gives a result with only value_order and
                        // result_value.
                        if (result.ActualSampleSize != null)
                        {
                            tempBuilder.AddAttribute("act_sample_size", result.ActualSampleSize.Value.ToString(CultureInfo.CurrentCulture));
                        }

                        // AddAttribute names no target element and relies on the builder's state,
                        // so keep the attribute calls between creating the result element and
                        // adding this result_attr child.
                        tempBuilder.AddElement(resultElement, "result_attr", string.Empty);
                    }
                }

                if (resultsElement.ChildNodes.Count > 1)
                {
                    builder.AddParam("resultsxml", resultsElement.OuterXml);
                }
            }

            XMLParser parser;
            middlewareAccess.SendXMLCmd(builder.Xml, out parser);
            // When the send leaves parser null, CheckResult is skipped and the out value is set to
            // an empty string.
            if (parser != null)
            {
                parser.CheckResult();
                // CheckResult runs before the text is read. The violations come from the first
                // control_rule_violations element anywhere in the reply, with an empty string when
                // it is missing.
                controlRuleViolations = parser.GetElemText("//control_rule_violations", string.Empty);
            }
            else
            {
                controlRuleViolations = string.Empty;
            }
        }

        /// <summary>
        /// Builds the same results fragment as RecordResultData, and also sends the note, cause and
        /// equipment values and the control move and ignore-sample flags.
        /// </summary>
        public static void RecordSampleCharacteristicData(int sampleId, string charName, string note, string causeGroupDesc, string causeDesc, bool? controlMove, bool? ignoreSample, string equipment, string createdBy, ResultAttribute[] results)
        {
            IMiddlewareAccess middlewareAccess = MiddlewareAccessFactory.CreateInstance();

            // The session id is fixed at -1 and the action is a literal string; no value from the
            // reply reaches the caller.
            XMLExecBuilder builder = new XMLExecBuilder(-1, TableConstants.RESULT, "RecordSampleCharacteristicData");

            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.CHAR_NAME, charName);
            builder.AddParam(ParamConstants.NOTE, note);
            // This parameter name is a literal string, while the other parameters use
            // ParamConstants.
            builder.AddParam("cause_grp_desc", causeGroupDesc);
            builder.AddParam(ParamConstants.CAUSE_DESC, causeDesc);
            builder.AddParam(ParamConstants.CONTROL_MOVE, controlMove);
            builder.AddParam(ParamConstants.IGNORE_SAMPLE, ignoreSample);
            builder.AddParam(ParamConstants.EQUIPMENT, equipment);
            builder.AddParam(ParamConstants.OPERATOR, createdBy);

            if (results != null)
            {
                XMLExecBuilder tempBuilder = new XMLExecBuilder(0, "dummy", "dummy");
                XmlElement resultsElement = tempBuilder.AddElement("request", "results", string.Empty);

                foreach (ResultAttribute result in results)
                {
                    if (result != null)
                    {
                        XmlElement resultElement = tempBuilder.AddElement("results", "result", string.Empty);

                        tempBuilder.AddAttribute("value_order", result.OrderValue.ToString(CultureInfo.CurrentCulture));
                        tempBuilder.AddAttribute("result_value", result.ResultValue.ToString(CultureInfo.CurrentCulture));

                        if (result.ActualSampleSize != null)
                        {
                            tempBuilder.AddAttribute("act_sample_size", result.ActualSampleSize.Value.ToString(CultureInfo.CurrentCulture));
                        }

                        tempBuilder.AddElement(resultElement, "result_attr", string.Empty);
                    }
                }

                if (resultsElement.ChildNodes.Count > 1)
                {
                    builder.AddParam("resultsxml", resultsElement.OuterXml);
                }
            }

            // This overload takes no reply, so the method returns nothing about the outcome.
            middlewareAccess.SendXMLCmd(builder.Xml);
        }
        #endregion
    }

    /// <summary>
    /// Holds one measured value for the record methods above, which write OrderValue as
    /// value_order, ResultValue as result_value and ActualSampleSize as act_sample_size.
    /// </summary>
    public class ResultAttribute
    {
        public int OrderValue { get; set; }
        /// <summary>
        /// Stored as a float, while Result.Add takes a double.
        /// </summary>
        public float ResultValue { get; set; }
        public int? ActualSampleSize { get; set; }
        public MESResultAttribute MESResultAttribute { get; set; }

        /// <summary>
        /// The shorter constructors chain to the four-argument one and pass null for the values
        /// they leave out.
        /// </summary>
        public ResultAttribute(int orderValue, float resultValue)
            : this(orderValue, resultValue, null, null)
        {
        }

        public ResultAttribute(int orderValue, float resultValue, int? actSampleSize)
            : this(orderValue, resultValue, actSampleSize, null)
        { }

        public ResultAttribute(int orderValue, float resultValue, int? actSampleSize, MESResultAttribute mesResultAttribute)
        {
            this.OrderValue = orderValue;
            this.ResultValue = resultValue;
            this.ActualSampleSize = actSampleSize;
            this.MESResultAttribute = mesResultAttribute;
        }
    }

    public class MESResultAttribute
    {
        public MESResultAttribute()
        {
        }
    }
 }
