/*
 * Declares the proxy that runs XML requests, returning text or a DataSet, and brackets
 * transactions.
 */
using System.Data;

namespace NordaLix.Client.MiddlewareAccess
{
    public interface ICmdProxyHelper
    {
        string ExecCmd(string xmlRequest);
        DataSet GetDS(string xmlRequest);
        void StartTransaction();
        void CommitTransaction();
        void AbortTransaction();
    }
}
