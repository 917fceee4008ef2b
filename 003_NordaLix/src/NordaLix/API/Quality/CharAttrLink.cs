/*
 * Reads and writes the links between characteristic ids and attribute ids as XML requests sent
 * through the middleware. The write methods build an XMLExecBuilder from the caller's session id,
 * the link table and a standard write command, then send it. The read builds an XMLReadBuilder of
 * filters and returns the middleware's DataSet. No state is kept between calls, so the methods can
 * be called in any order.
 */
namespace NordaLix.API.Quality
{
    using System;
    using System.Data;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;

    public class CharAttrLink
    {
        /// <summary>
        /// The private constructor blocks instances; every member is static.
        /// </summary>
        private CharAttrLink() { }

        #region Private Properties

        /// <summary>
        /// The factory is called on every read of this property, so each method gets its middleware
        /// access from its own CreateInstance call rather than from a stored field.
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
        /// lastEditAt is set by the send from the middleware's reply, not from this process's
        /// clock.
        /// </summary>
        public static void Add(int sessionId, int charId, int attrId, DBString lastEditComment, out DateTime lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.CHAR_ATTR_LINK, StdWriteCommands.Add);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);

            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out lastEditAt);
        }

        public static DataSet GetAll(int? charId, int? attrId, string lastEditBy, DateTime? lastEditAt)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.CHAR_ATTR_LINK,
                ActionConstants.GetAll);
            builder.AddFilter(ParamConstants.CHAR_ID, charId);
            builder.AddFilter(ParamConstants.ATTR_ID, attrId);
            builder.AddFilter(ParamConstants.LAST_EDIT_BY, lastEditBy);
            builder.AddFilter(ParamConstants.LAST_EDIT_AT, lastEditAt);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        public static void Delete(int sessionId, int charId, int attrId)
        {
            XMLExecBuilder builder = new XMLExecBuilder(
                sessionId,
                TableConstants.CHAR_ATTR_LINK,
                StdWriteCommands.Delete);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);

            MiddlewareAccess.SendXMLCmd(builder.Xml);
        }

        /// <summary>
        /// Unlike Delete, both ids are nullable, so a caller may give only one of them; DeleteAll
        /// receives both values exactly as passed.
        /// </summary>
        public static void DeleteAll(int sessionId, int? charId, int? attrId)
        {
            XMLExecBuilder builder = new XMLExecBuilder(
                sessionId,
                TableConstants.CHAR_ATTR_LINK,
                StdWriteCommands.DeleteAll);
            builder.AddParam(ParamConstants.CHAR_ID, charId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);

            MiddlewareAccess.SendXMLCmd(builder.Xml);
        }

        #endregion
    }
}
