using System.Collections.Generic;
using System.ServiceModel;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// Hands the proxies the server's configuration items (ConfigItemKey names to values).
    /// </summary>
    [ServiceContract]
    public interface IProxyConfigContract
    {
        [OperationContract]
        IDictionary<string, string> GetConfigData();
    }
}
