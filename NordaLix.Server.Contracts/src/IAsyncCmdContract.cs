using System;
using System.ServiceModel;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// The middleware's queued command service: one-way XML commands, ordered per message source
    /// by their sequence number.
    /// </summary>
    [ServiceContract]
    public interface IAsyncCmdContract
    {
        [OperationContract(IsOneWay = true)]
        void ExecCmd(string xmlRequest, string clientId, string culture, string timeZone, double ver,
                     string msgSourceKey, string msgSubSourceKey, long sequence, DateTime eventTimestampUtc);
    }
}
