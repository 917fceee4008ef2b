/*
 * Reads and writes the links between quality spec ids and rule ids through the middleware. Write
 * methods build an XMLExecBuilder tagged with the caller's session id and a standard write
 * command, add the id pair and send it. GetAll builds a filtered read and returns the middleware's
 * DataSet. No state is kept, so calls need no particular order.
 */
namespace NordaLix.API.Quality
{
    using System;
    using System.Data;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;

    public class QmSpecRuleLink
    {
        /// <summary>
        /// The private constructor blocks instances; all access goes through static members.
        /// </summary>
        private QmSpecRuleLink() { }

        #region Private Properties

        /// <summary>
        /// Reads the factory each time, so every method works through its own CreateInstance
        /// result.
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
        /// lastEditAt is an out value filled from the middleware's reply to the add command.
        /// </summary>
        public static void Add(int sessionId, int qmSpecId, int ruleId, DBString lastEditComment, out DateTime lastEditAt)
        {
            XMLExecBuilder builder = new XMLExecBuilder(sessionId, TableConstants.QM_SPEC_RULE_LINK, StdWriteCommands.Add);
            builder.AddParam(ParamConstants.QM_SPEC_ID, qmSpecId);
            builder.AddParam(ParamConstants.RULE_ID, ruleId);
            builder.AddParam(ParamConstants.LAST_EDIT_COMMENT, lastEditComment);

            MiddlewareAccess.SendXMLCmd(
                builder.Xml,
                out lastEditAt);
        }

        /// <summary>
        /// Each filter argument is passed on as given, including nulls; the builder decides what a
        /// null filter adds.
        /// </summary>
        public static DataSet GetAll(int? qmSpecId, int? ruleId, string lastEditBy, DateTime? lastEditAt)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.QM_SPEC_RULE_LINK,
                ActionConstants.GetAll);
            builder.AddFilter(ParamConstants.QM_SPEC_ID, qmSpecId);
            builder.AddFilter(ParamConstants.RULE_ID, ruleId);
            builder.AddFilter(ParamConstants.LAST_EDIT_BY, lastEditBy);
            builder.AddFilter(ParamConstants.LAST_EDIT_AT, lastEditAt);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        /// <summary>
        /// Delete takes both ids as plain ints, naming one spec-rule link exactly.
        /// </summary>
        public static void Delete(int sessionId, int qmSpecId, int ruleId)
        {
            XMLExecBuilder builder = new XMLExecBuilder(
                sessionId,
                TableConstants.QM_SPEC_RULE_LINK,
                StdWriteCommands.Delete);
            builder.AddParam(ParamConstants.QM_SPEC_ID, qmSpecId);
            builder.AddParam(ParamConstants.RULE_ID, ruleId);

            MiddlewareAccess.SendXMLCmd(builder.Xml);
        }

        /// <summary>
        /// The ids are nullable here, so one side may be left out; both are still added as
        /// parameters of the DeleteAll command.
        /// </summary>
        public static void DeleteAll(int sessionId, int? qmSpecId, int? ruleId)
        {
            XMLExecBuilder builder = new XMLExecBuilder(
                sessionId,
                TableConstants.QM_SPEC_RULE_LINK,
                StdWriteCommands.DeleteAll);
            builder.AddParam(ParamConstants.QM_SPEC_ID, qmSpecId);
            builder.AddParam(ParamConstants.RULE_ID, ruleId);

            MiddlewareAccess.SendXMLCmd(builder.Xml);
        }

        #endregion
    }
}
