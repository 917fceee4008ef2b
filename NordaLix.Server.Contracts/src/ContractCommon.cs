using System;

namespace NordaLix.Server.Contracts
{
    /// <summary>
    /// What a subscription's change column holds: the column the server compares to find new rows.
    /// </summary>
    public enum DataChangeColumnType
    {
        IdColumn,
        TimeColumn,
        DataInt,
        Guid,
        Numeric
    }

    /// <summary>
    /// Details of a command message that the server takes into account, such as logging it.
    /// </summary>
    [Flags]
    public enum MessageDetails
    {
        None = 0,
        IsNonVerboseLog = 1
    }

    /// <summary>
    /// Values shared by the server and its clients.
    /// </summary>
    public static class ContractCommon
    {
        /// <summary>
        /// The queue of the async command service, appended to net.msmq://host.
        /// </summary>
        public const string QUEUEPATH = "/private/NordaLix.Server.Host/AsyncCmdSvc";
    }
}
