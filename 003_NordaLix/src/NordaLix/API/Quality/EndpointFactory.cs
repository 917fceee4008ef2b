using System.ServiceModel;

namespace NordaLix.API.Quality
{
    /// <summary>
    /// Makes WCF channels from the client endpoints named in the program's config file.
    /// </summary>
    internal static class EndpointFactory
    {
        /// <summary>
        /// A channel of contract T over the client endpoint of that name.
        /// </summary>
        public static T GetSynchChannel<T>(string endpointConfigurationName)
        {
            return new ChannelFactory<T>(endpointConfigurationName).CreateChannel();
        }
    }
}
