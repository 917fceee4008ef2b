/*
 * Configuration key names and their integer defaults for proxy settings. Each key in ConfigItemKey
 * is paired with the ConfigItemDefault constant of the same name. SyncCmdProxy reads
 * DeadlockRetryCount and DeadlockRetryWaitMax through these pairs to bound its retry loop. With
 * the default count of 6, one call can be attempted up to seven times before its error is thrown.
 */
using System.Runtime.InteropServices;
using ArchestrA.Diagnostics;
using Fact.Common;

namespace NordaLix.Server.Proxies
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public static class ConfigItemKey
    {
        public const string TransactionTimeout = "TRANSACTIONTIMEOUT";
        public const string DeadlockRetryCount = "DEADLOCKRETRYCOUNT";
        public const string DeadlockRetryWaitMax = "DEADLOCKRETRYWAITMAX";
        public const string SendTimeout = "SENDTIMEOUT";
        public const string ReceiveTimeout = "RECEIVETIMEOUT";
        public const string MaxMessageSize = "MAXMESSAGESIZE";
    }

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public static class ConfigItemDefault
    {
        public const int TransactionTimeout = 60;
        public const int DeadlockRetryCount = 6;
        public const int DeadlockRetryWaitMax = 1500;
        public const int SendTimeout = 35;
        public const int ReceiveTimeout = 35;
        public const int MaxMessageSize = 20;
    }
}
