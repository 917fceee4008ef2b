/*
 * Reads and writes attribute values stored against a sample, keyed by sample id and attribute id.
 * Write methods build an XMLExecBuilder from the caller's session id and a standard write command,
 * add the key and value parameters and send them through the middleware. Reads return the
 * middleware's DataSet. Update writes back the last edit time the send reports. UpdateSpecific
 * writes one back only when the reply carries a non-empty last_edit_at.
 */
namespace NordaLix.API.Quality
{
    using System;
    using System.Data;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;

    public class SampleAttr
    {
        /// <summary>
        /// The private constructor blocks instances; all members are static.
        /// </summary>
        private SampleAttr() { }

        #region Private Properties

        /// <summary>
        /// Each access calls CreateInstance again, so calls share no middleware access.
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
        /// The sample id and attribute id form the key; the send fills lastEditAt from the
        /// middleware's reply.
        /// </summary>
        public static void Add(int sessionId, int sampleId, int attrId, DBString attrValue, DBString notes, DBString lastEditComment, out DateTime lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.SAMPLE_ATTR, StdWriteCommands.Add);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddParam(ParamConstants.NOTES, notes);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);

            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out lastEditAt);
        }

        public static DataSet GetAll(int? sampleId, int? attrId, string attrValue, string lastEditBy, DateTime? lastEditAt)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.SAMPLE_ATTR,
                ActionConstants.GetAll);
            builder.AddFilter(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddFilter(ParamConstants.ATTR_ID, attrId);
            builder.AddFilter(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddFilter(ParamConstants.LAST_EDIT_BY, lastEditBy);
            builder.AddFilter(ParamConstants.LAST_EDIT_AT, lastEditAt);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// Both parts of the key are required, and the DataSet is returned as the middleware gives
        /// it.
        /// </summary>
        public static DataSet GetByKey(int sampleId, int attrId)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.SAMPLE_ATTR,
                ActionConstants.GetByKey);
            builder.AddFilter(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddFilter(ParamConstants.ATTR_ID, attrId);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// The caller's lastEditAt is sent as a parameter, and the same variable then receives the
        /// value the send returns.
        /// </summary>
        public static void Update(int sessionId, int sampleId, int attrId, DBString attrValue, DBString notes, DBString lastEditComment, ref DateTime lastEditAt)
        {
            // Unlike the other methods here, Update keeps its own local middleware access rather
            // than reading the property.
            IMiddlewareAccess middlewareAccess = MiddlewareAccessFactory.CreateInstance();

            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.SAMPLE_ATTR, StdWriteCommands.Update);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddParam(ParamConstants.NOTES, notes);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);
            builder.AddParam(ParamConstants.LAST_EDIT_AT, lastEditAt);

            middlewareAccess.SendXMLCmd(
                builder.Xml,
                out lastEditAt);
        }

        /// <summary>
        /// If the reply has no non-empty last_edit_at, the caller's nullable lastEditAt, null
        /// included, is left unchanged.
        /// </summary>
        public static void UpdateSpecific(int sessionId, int sampleId, int attrId, DBString attrValue, DBString notes, DBString lastEditComment, ref DateTime? lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.SAMPLE_ATTR, StdWriteCommands.UpdateSpecific);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.ATTR_VALUE, attrValue);
            builder.AddParam(ParamConstants.NOTES, notes);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);
            builder.AddParam(ParamConstants.LAST_EDIT_AT, lastEditAt);
            XMLParser parser;

            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out parser);
            // With a null parser neither CheckResult nor the update of lastEditAt runs.
            if (parser != null)
            {
                parser.CheckResult();

                string lastEditAtString = string.Empty;
                lastEditAtString = parser.GetElemText("//last_edit_at", string.Empty);
                // The reply text is parsed with the current culture, so a value that culture
                // cannot read makes DateTime.Parse throw a FormatException.
                if (!string.IsNullOrEmpty(lastEditAtString))
                {
                    lastEditAt = DateTime.Parse(lastEditAtString, System.Globalization.CultureInfo.CurrentCulture);
                }
            }

        }

        /// <summary>
        /// Removes the single attribute value named by the sample and attribute pair.
        /// </summary>
        public static void Delete(int sessionId, int sampleId, int attrId)
        {
            XMLExecBuilder builder = new XMLExecBuilder(
                sessionId,
                TableConstants.SAMPLE_ATTR,
                StdWriteCommands.Delete);
            builder.AddParam(ParamConstants.SAMPLE_ID, sampleId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);

            MiddlewareAccess.SendXMLCmd(builder.Xml);
        }
        #endregion
    }
}
