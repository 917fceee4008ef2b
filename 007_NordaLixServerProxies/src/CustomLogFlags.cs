/*
 * Registers six custom log flags with the ArchestrA logger and exposes the id returned for each
 * through a read-only static property. All registration runs in the static field initializers, so
 * it happens once, before any property is first read, and reading a property never registers
 * again.
 */
using ArchestrA.Diagnostics;

namespace NordaLix.Server.Proxies
{
    /// <summary>
    /// Helper wrapper for custom log flags.
    /// </summary>
    static class CustomLogFlags
    {
        /// <summary>
        /// The int returned by the registration call is cached here, and every getter below only
        /// returns its cached field.
        /// </summary>
        static private int _logDeadlocksFlag = ArchestrA.Diagnostics.Logger.LogRegisterCustomFlag("LogDeadlocks");
        static public int LogDeadlocksFlag
        {
            get
            {
                return _logDeadlocksFlag;
            }
        }

        /// <summary>
        /// Static initializers run top to bottom, so flags are registered in the order their fields
        /// appear.
        /// </summary>
        static private int _logValidationErrorFlag = ArchestrA.Diagnostics.Logger.LogRegisterCustomFlag("LogValidationError");
        static public int LogValidationErrorFlag
        {
            get
            {
                return _logValidationErrorFlag;
            }
        }

        static private int _logErrorXMLFlag = ArchestrA.Diagnostics.Logger.LogRegisterCustomFlag("LogErrorXML");
        static public int LogErrorXMLFlag
        {
            get
            {
                return _logErrorXMLFlag;
            }
        }

        static private int _logDataChangeEvtFlag = ArchestrA.Diagnostics.Logger.LogRegisterCustomFlag("LogDataChangeEvents");
        static public int LogDataChangeEvtFlag
        {
            get
            {
                return _logDataChangeEvtFlag;
            }
        }

        static private int _logEvtBrokerHeartbeatFlag = ArchestrA.Diagnostics.Logger.LogRegisterCustomFlag("LogEvtBrokerHeartbeat");
        static public int LogEvtBrokerHeartbeatFlag
        {
            get
            {
                return _logEvtBrokerHeartbeatFlag;
            }
        }

        static private int _logSequenceDetailsFlag = ArchestrA.Diagnostics.Logger.LogRegisterCustomFlag("LogSequenceDetails");
        static public int LogSequenceDetailsFlag
        {
            get
            {
                return _logSequenceDetailsFlag;
            }
        }

    }
}
