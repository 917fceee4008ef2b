using System;

namespace Fact.Common
{
    /// <summary>
    /// Used to specify the type of middleware excpetion.
    /// </summary>
    [Serializable]
    public enum MiddlewareExceptionType
    {
        /// <summary>
        /// The numbers are fixed because they may be stored or sent; only add new values, don't
        /// renumber.
        /// </summary>
        General = 1,
        DB = 2,
        DBConn = 3,
        MES = 4,
        Proxy = 5,
        UnkRegionId = 6,
        Authent = 7,
        InvalidSession = 8,
        Transaction = 9,
        ExternalException = 10,
        Critical = 11,
        PipeConnectionClosed = 12,
        AsyncCommandExecFailed = 13,
        Server_Temporarily_not_available = 14,
        Unknown = 15
    }
    /// <summary>
    /// Used to specify the underlying type of database provider.
    /// </summary>
    [Serializable]
    public enum MiddlewareExceptionDBProvider
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid provider.
        /// </summary>
        DBPProviderNone = 0x01,
        DBProviderSQL = 0x02,
        DBProviderORCL = 0x03,
        DBProviderOLEDB = 0x04
    }
    /// <summary>
    /// Used to specify the exception type.
    /// </summary>
    public enum MESExceptionType
    {
        /// <summary>
        /// None is 0, so a default value means no exception type.
        /// </summary>
        None = 0,
        General = 1,
        Validation = 2,
        ValidationDataType = 3,
        ValidationNull = 4,
        ValidationRange = 5,
        ValidationRequired = 6,
        ValidationMaxLength = 7,
        ValidationExpression = 8,
        Expression = 9
    }
}
