/*
 * Builds the XML request for a write command or a named object command within a session. A
 * constructor picks the message shape from the command, given either as a free-form name or as a
 * StdWriteCommands value. The AddParam overloads then append parameter elements under the
 * builder's parameter parent. Every typed overload converts its value to text and funnels into the
 * string overload, which is the only one that writes, and null values add nothing.
 */
using System;

namespace Fact.Common
{
    public class XMLExecBuilder : XMLBuilder
    {
        /// <summary>
        /// Matches cmdName case-insensitively against the five write names and passes the
        /// lowercased name on, so "UpdateSpecific" becomes BuildWriteCmd(objName, "updatespecific",
        /// true), while any other name such as "Recalc" goes to BuildExecCmd as "recalc". A null
        /// cmdName fails at ToUpperInvariant and surfaces as the wrapped exception below.
        /// </summary>
        public XMLExecBuilder(int sessionId, string objName, string cmdName)
            : base(sessionId)
        {
            try
            {
                switch (cmdName.ToUpperInvariant())
                {
                    case "ADD":
                    case "UPDATE":
                    case "UPDATESPECIFIC":
                    case "DELETE":
                    case "DELETEALL":
                        BuildWriteCmd(objName, cmdName.ToLowerInvariant(), true);
                        break;
                    default:
                        BuildExecCmd(objName, cmdName.ToLowerInvariant());
                        break;
                }
                
            }
            catch (Exception exc)
            {
                // Any failure, including one from the base builder methods, is rethrown as a plain
                // Exception with the original kept as the inner exception.
                Exception exWrap = new Exception("XMLExecBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Yields the same lowercase names as the string constructor, so both routes produce
        /// identical write requests.
        /// </summary>
        public XMLExecBuilder(int sessionId, string objName, StdWriteCommands cmd)
            : base(sessionId)
        {
            try
            {
                string cmdString;
                switch (cmd)
                {
                    case StdWriteCommands.Add:
                        cmdString = "add";
                        break;
                    case StdWriteCommands.Update:
                        cmdString = "update";
                        break;
                    case StdWriteCommands.UpdateSpecific:
                        cmdString = "updatespecific";
                        break;
                    case StdWriteCommands.Delete:
                        cmdString = "delete";
                        break;
                    case StdWriteCommands.DeleteAll:
                        cmdString = "deleteall";
                        break;
                    // Reached only by a value cast from outside 1 to 5, such as
                    // (StdWriteCommands)0; BuildWriteCmd then receives an empty command name.
                    default:
                        cmdString = "";
                        break;
                }
                BuildWriteCmd(objName, cmdString, true);

            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLExecBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Appends one element named paramName under paramParentElement; a null value is skipped
        /// rather than written as an empty element.
        /// </summary>
        public void AddParam(string paramName, string paramValue)
        {
            if (paramValue != null)
            {
                AddElement(this.paramParentElement, paramName, paramValue);
            }
        }
        public void AddParam(string paramName, DBString paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }
        /// <summary>
        /// bool values are written as "True" or "False".
        /// </summary>
        public void AddParam(string paramName, bool paramValue)
        {
            AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, bool? paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }
        /// <summary>
        /// DateTime and double text come from the parameterless ToString, so it follows the current
        /// culture: 1.5 becomes "1,5" where the comma is the decimal separator.
        /// </summary>
        public void AddParam(string paramName, DateTime paramValue)
        {
            AddParam(paramName, paramValue.ToString());
        }

        public void AddParam(string paramName, DateTime? paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, DBDateTime paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, double paramValue)
        {
            AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, double? paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, DBDouble paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, int paramValue)
        {
            AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, int? paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }
        public void AddParam(string paramName, DBInt paramValue)
        {
            if (paramValue != null)
                AddParam(paramName, paramValue.ToString());
        }


    }

}
