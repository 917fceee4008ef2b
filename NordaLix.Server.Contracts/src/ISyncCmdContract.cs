/*
 * Declares the request-reply operations that clients call on the command service. Each operation
 * takes the caller's client id and declares a string fault, and all but GetServerMsgVersion also
 * take a version number. Reads return either a DataSet or its XML text, built from an XML request
 * or from SQL.
 */
using System.Data;
using System.ServiceModel;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// The middleware's synchronous command service: XML commands and reads, SQL reads and server
    /// transactions, each for a client id. Errors come back as a fault carrying the serialized
    /// MiddlewareException.
    /// </summary>
    [ServiceContract]
    public interface ISyncCmdContract
    {
        [OperationContract, FaultContract(typeof(string))]
        double GetServerMsgVersion(string clientId);

        /// <summary>
        /// The transaction calls carry no transaction handle, so only the client id and version
        /// tell them which transaction they act on.
        /// </summary>
        [OperationContract, FaultContract(typeof(string))]
        void StartTransaction(string clientId, double ver);

        [OperationContract, FaultContract(typeof(string))]
        void CommitTransaction(string clientId, double ver);

        [OperationContract, FaultContract(typeof(string))]
        void AbortTransaction(string clientId, double ver);

        [OperationContract, FaultContract(typeof(string))]
        string ExecCmd(string xmlRequest, string clientId, string culture, string region, double ver, MessageDetails details);

        [OperationContract, FaultContract(typeof(string))]
        DataSet GetDS(string xmlRequest, string clientId, string culture, string region, double ver);

        /// <summary>
        /// Takes the same arguments as GetDS but returns the result as a string instead of a
        /// DataSet.
        /// </summary>
        [OperationContract, FaultContract(typeof(string))]
        string GetDSasXML(string xmlRequest, string clientId, string culture, string region, double ver);

        [OperationContract, FaultContract(typeof(string))]
        DataSet GetDSbySQL(string sql, string clientId, string culture, string region, double ver);

        [OperationContract, FaultContract(typeof(string))]
        string GetDSbySQLasXML(string sql, string clientId, string culture, string region, double ver);
    }
}
