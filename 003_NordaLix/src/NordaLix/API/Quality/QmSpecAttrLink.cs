/*
 * Reads and writes the links between quality spec ids and attribute ids through the middleware.
 * Add and Delete send standard write commands tagged with the caller's session id, and GetAll
 * sends a filtered read. Each call stands alone and shares no state with the others.
 */
namespace NordaLix.API.Quality
{
    using System;
    using System.Data;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;

    public class QmSpecAttrLink
    {
        /// <summary>
        /// The private constructor blocks instances; callers use the static methods.
        /// </summary>
        private QmSpecAttrLink() { }

        #region Private Properties

        /// <summary>
        /// Each access asks the factory again, so no middleware access is held between calls.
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
        /// The spec id and attribute id together name the new link; the send fills lastEditAt from
        /// the reply.
        /// </summary>
        public static void Add(int sessionId, int qmSpecId, int attrId, DBString lastEditComment, out DateTime lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.QM_SPEC_ATTR_LINK, StdWriteCommands.Add);
            builder.AddParam(ParamConstants.QM_SPEC_ID, qmSpecId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);

            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out lastEditAt);
        }

        /// <summary>
        /// All four values go to AddFilter as given, nulls included; how a null filter is treated
        /// is up to the builder and the middleware.
        /// </summary>
        public static DataSet GetAll(int? qmSpecId, int? attrId, string lastEditBy, DateTime? lastEditAt)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.QM_SPEC_ATTR_LINK,
                ActionConstants.GetAll);
            builder.AddFilter(ParamConstants.QM_SPEC_ID, qmSpecId);
            builder.AddFilter(ParamConstants.ATTR_ID, attrId);
            builder.AddFilter(ParamConstants.LAST_EDIT_BY, lastEditBy);
            builder.AddFilter(ParamConstants.LAST_EDIT_AT, lastEditAt);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// Both ids are required because Delete removes a single link identified by the pair.
        /// </summary>
        public static void Delete(int sessionId, int qmSpecId, int attrId)
        {
            XMLExecBuilder builder = new XMLExecBuilder(
                sessionId,
                TableConstants.QM_SPEC_ATTR_LINK,
                StdWriteCommands.Delete);
            builder.AddParam(ParamConstants.QM_SPEC_ID, qmSpecId);
            builder.AddParam(ParamConstants.ATTR_ID, attrId);

            MiddlewareAccess.SendXMLCmd(builder.Xml);
        }
        #endregion
    }
}
