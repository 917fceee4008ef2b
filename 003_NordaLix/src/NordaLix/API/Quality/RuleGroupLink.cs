/*
 * Reads the links between rule group ids and rule ids: it sends a filtered GetAll request for the
 * link table through the middleware and returns the DataSet. Only this read is offered, and
 * nothing is kept between calls.
 */
namespace NordaLix.API.Quality
{
    using System;
    using System.Data;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;


    public class RuleGroupLink
    {
        /// <summary>
        /// The private constructor blocks instances; only the static read is used.
        /// </summary>
        private RuleGroupLink() { }

        #region Private Properties

        /// <summary>
        /// Calls the factory on every access instead of keeping an instance.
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
        /// The four arguments are added as filters as given, nulls included, and the middleware's
        /// DataSet is returned unchanged.
        /// </summary>
        public static DataSet GetAll(int? ruleGroupId, int? ruleId, string lastEditBy, DateTime? lastEditAt)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.RULE_GROUP_LINK,
                ActionConstants.GetAll);
            builder.AddFilter(ParamConstants.RULE_GROUP_ID, ruleGroupId);
            builder.AddFilter(ParamConstants.RULE_ID, ruleId);
            builder.AddFilter(ParamConstants.LAST_EDIT_BY, lastEditBy);
            builder.AddFilter(ParamConstants.LAST_EDIT_AT, lastEditAt);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        #endregion
    }
}
