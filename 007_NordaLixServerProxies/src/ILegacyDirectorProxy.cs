/*
 * COM interface with a fixed GUID. It sends XML requests or raw SQL and returns the replies either
 * as strings or as ADODB Recordset objects. It also has a Close method.
 */
using System;
using System.Runtime.InteropServices;
using ADODB;
using ArchestrA.Diagnostics;
using Fact.Common;

namespace NordaLix.Server.Proxies
{
    [Guid("4E94045C-D5F2-4852-AF74-80B81E895C34")]
    public interface ILegacyDirectorProxy
    {
        string GenericXMLRequest(string xmlRequest);
        string ExecuteXMLCmd(string xmlRequest);
        Recordset GetRSbyXML(string xmlRequest);
        string GetRSasXML(string xmlRequest);
        Recordset GetSpecificRS(string xmlRequest);
        string GetSpecificRSasXML(string xmlRequest);
        Recordset GetRSbySQL(string sql);
        string GetRSbySQLasXML(string sql);
        void Close();
    }
}
