using NordaLix.API.Quality;
using Xunit;

namespace QualityAPI.Tests
{
    /// <summary>
    /// QualityAPIClient over the config file's endpoint, against the stand-in's quality service.
    /// </summary>
    [Collection(QualityCollection.Name)]
    public class QualityServiceTests
    {
        [Fact]
        public void ClientListsNonconformancesAndFindsOneById()
        {
            QualityAPIClient client = new QualityAPIClient();

            Assert.Equal(2, client.GetNonconformanceList().Count);
            Assert.NotNull(client.NonconformanceGetByID(2));
            Assert.Null(client.NonconformanceGetByID(3));
            // The id is quoted into the SQL with its quotes doubled, so it cannot widen the query.
            Assert.Null(client.NonconformanceGetByID("3' OR id<>'3"));
        }
    }
}
