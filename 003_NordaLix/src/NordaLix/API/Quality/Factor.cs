/*
 * Looks up factor rows by sample size: it sends a GetByKey read request for the factor table
 * through the middleware and returns the resulting DataSet.
 */
namespace NordaLix.API.Quality
{
    using System.Data;
    using System.Xml;

    using Fact.Common;

    using NordaLix.Client.Interfaces;
    using NordaLix.Client.MiddlewareAccess;

    public class Factor
    {
        private Factor() { }

        #region Private Properties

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
        /// The sample size is the whole key, so a call with 5 sends one sample-size filter of 5 and
        /// returns the middleware's DataSet unchanged.
        /// </summary>
        public static DataSet GetByKey(int sampleSize)
        {
            XMLReadBuilder builder = new XMLReadBuilder(
                TableConstants.FACTOR,
                ActionConstants.GetByKey);
            builder.AddFilter(ParamConstants.SAMPLE_SIZE, sampleSize);

            DataSet ds = MiddlewareAccess.GetDS(builder.Xml);

            return ds;
        }

        #endregion
    }
}
