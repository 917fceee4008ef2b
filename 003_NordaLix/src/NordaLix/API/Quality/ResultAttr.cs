/*
 * Reads and writes attribute values recorded against one result value, identified by sample id,
 * characteristic id, value number and attribute id. Write methods build an XMLExecBuilder tagged
 * with the caller's session id and a standard write command, then send it through the middleware.
 * Reads return the middleware's DataSet. Update and UpdateSpecific both send the caller's last
 * edit time and write a new one back into the caller's variable. Update always does so through the
 * send's out value, while UpdateSpecific does so only when the reply holds a non-empty
 * last_edit_at.
 */
namespace NordaLix.API.Quality
{
    using System;
    using System.Data;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;

    public class ResultAttr
    {
        /// <summary>
        /// The private constructor blocks instances; the class has only static members.
        /// </summary>
        private ResultAttr() { }

        #region Private Properties

        /// <summary>
        /// Each read calls the factory again, so no middleware access is kept between calls.
        /// </summary>
        private static IMiddlewareAccess MiddlewareAccess
        {
            get
            {
                return MiddlewareAccessFactory.CreateInstance();
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// The four ids together name the row; attrValue, notes and the comment are DBString values
        /// passed straight to the builder.
        /// </summary>
        public static void Add(int sessionId, int sampleId, int charId, int valueNo, int attrId, DBString attrValue, DBString notes, DBString lastEditComment, out DateTime lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.RESULT_ATTR, StdWriteCommands.Add);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.VALUE_NO, valueNo);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddParam(ParamConstants.NOTES, notes);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);

            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out lastEditAt);
        }

        /// <summary>
        /// All filters, nulls included, are handed to AddFilter; whether a null narrows the read is
        /// decided outside this method.
        /// </summary>
        public static DataSet GetAll(int? sampleId, int? charId, int? valueNo, int? attrId, string attrValue, string lastEditBy, DateTime? lastEditAt)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.RESULT_ATTR,
                ActionConstants.GetAll);
            builder.AddFilter(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddFilter(ParamConstants.CHAR_ID, charId);
            builder.AddFilter(ParamConstants.VALUE_NO, valueNo);
            builder.AddFilter(ParamConstants.ATTR_ID, attrId);
            builder.AddFilter(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddFilter(ParamConstants.LAST_EDIT_BY, lastEditBy);
            builder.AddFilter(ParamConstants.LAST_EDIT_AT, lastEditAt);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// The parameter order puts attrId first, unlike Add, Update and Delete. Since all four ids
        /// are ints, swapped positional arguments still compile but query a different row.
        /// </summary>
        public static DataSet GetByKey(int attrId, int sampleId, int charId, int valueNo)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.RESULT_ATTR,
                ActionConstants.GetByKey);
            builder.AddFilter(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddFilter(ParamConstants.ATTR_ID, attrId);
            builder.AddFilter(ParamConstants.CHAR_ID, charId);
            builder.AddFilter(ParamConstants.VALUE_NO, valueNo);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// The value passed in for lastEditAt is sent as a parameter, then the same variable is
        /// overwritten with the value the send reports back.
        /// </summary>
        public static void Update(int sessionId, int sampleId, int charId, int valueNo, int attrId, DBString attrValue, DBString notes, DBString lastEditComment, ref DateTime lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.RESULT_ATTR, StdWriteCommands.Update);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.VALUE_NO, valueNo);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddParam(ParamConstants.NOTES, notes);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);
            builder.AddParam(ParamConstants.LAST_EDIT_AT, lastEditAt);

            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out lastEditAt);
        }

        /// <summary>
        /// lastEditAt is nullable here. If the reply holds no usable last_edit_at, the caller's
        /// value, null included, is left as it was.
        /// </summary>
        public static void UpdateSpecific(int sessionId, int sampleId, int charId, int valueNo, int attrId, DBString attrValue, DBString notes, DBString lastEditComment, ref DateTime? lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.RESULT_ATTR, StdWriteCommands.UpdateSpecific);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.VALUE_NO, valueNo);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddParam(ParamConstants.NOTES, notes);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);
            builder.AddParam(ParamConstants.LAST_EDIT_AT, lastEditAt);
            XMLParser parser;
            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out parser);
            // A null parser skips both CheckResult and the update of lastEditAt.
            if (parser != null)
            {
                parser.CheckResult();

                string lastEditAtString = string.Empty;
                // The text is read from the first last_edit_at element anywhere in the reply, with
                // an empty default when it is missing.
                lastEditAtString = parser.GetElemText("//last_edit_at", string.Empty);
                if (!string.IsNullOrEmpty(lastEditAtString))
                {
                    // Parsing uses the current culture; a string that culture cannot read makes
                    // DateTime.Parse throw a FormatException.
                    lastEditAt = DateTime.Parse(lastEditAtString, System.Globalization.CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// The signature order is sample, char, value number, attribute, but the parameters are
        /// added in a different order; only the names sent to the builder identify each value.
        /// </summary>
        public static void Delete(int sessionId, int sampleId, int charId, int valueNo, int attrId)
        {
            XMLExecBuilder builder = new XMLExecBuilder(
                sessionId,
                TableConstants.RESULT_ATTR,
                StdWriteCommands.Delete);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.VALUE_NO, valueNo);

            MiddlewareAccess.SendXMLCmd(builder.Xml);
        }
        #endregion
    }
}
