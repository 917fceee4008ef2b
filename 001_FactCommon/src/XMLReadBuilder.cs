/*
 * Builds read requests for a named object: the whole set, a lookup by key, or a named specific
 * query, optionally tied to a session id. AddFilter overloads then append filter elements under
 * the parameter parent, with typed values converted to text and null values skipped.
 */
using System;

namespace Fact.Common
{
    public class XMLReadBuilder : XMLBuilder
    {

        /// <summary>
        /// Constructors without cmd always ask for GETALL; this one uses the base constructor
        /// without a session id.
        /// </summary>
        public XMLReadBuilder(string objName)
        {
            AddRequest(objName, XMLBuilder.MSGTYPE_GETALL, XMLBuilder.MSGTYPE_GETALL);
        }

        public XMLReadBuilder(string objName, int sessionId)
            : base(sessionId)
        {
            AddRequest(objName, XMLBuilder.MSGTYPE_GETALL, XMLBuilder.MSGTYPE_GETALL);
        }

        /// <summary>
        /// cmd is compared case-insensitively, so "getByKey" selects GETBYKEY; any other text, e.g.
        /// "ByLine", becomes a GETSPECIFIC request carrying cmd in its original case. A null cmd
        /// throws NullReferenceException unwrapped.
        /// </summary>
        public XMLReadBuilder(string objName, string cmd)
        {
            if (cmd.ToUpperInvariant() == "GETALL")
            {
                AddRequest(objName, MSGTYPE_GETALL, MSGTYPE_GETALL);
            }
            else if (cmd.ToUpperInvariant() == "GETBYKEY")
            {
                AddRequest(objName, MSGTYPE_GETBYKEY, MSGTYPE_GETBYKEY);
            }
            else
            {
                AddRequest(objName, MSGTYPE_GETSPECIFIC, cmd);
            }
        }

        /// <summary>
        /// Same mapping as the constructor above, plus the session id passed to the base.
        /// </summary>
        public XMLReadBuilder(string objName, string cmd, int sessionId)
            : base(sessionId)
        {
            if (cmd.ToUpperInvariant() == "GETALL")
            {
                AddRequest(objName, MSGTYPE_GETALL, MSGTYPE_GETALL);
            }
            else if (cmd.ToUpperInvariant() == "GETBYKEY")
            {
                AddRequest(objName, MSGTYPE_GETBYKEY, MSGTYPE_GETBYKEY);
            }
            else
            {
                AddRequest(objName, MSGTYPE_GETSPECIFIC, cmd);
            }
        }

        /// <summary>
        /// The string overload is the only one that writes; the other overloads call it with
        /// ToString text, so DateTime and double filters follow the current culture.
        /// </summary>
        public void AddFilter(string fieldName, string fieldValue)
        {
            if (fieldValue != null)
            {
                base.AddElement(paramParentElement, fieldName, fieldValue);
            }

        }
        public void AddFilter(string fieldName, bool fieldValue)
        {
            AddFilter(fieldName, fieldValue.ToString());
        }
        public void AddFilter(string fieldName, bool? fieldValue)
        {
            if (fieldValue != null)
                AddFilter(fieldName, fieldValue.ToString());
        }
        public void AddFilter(string fieldName, DateTime fieldValue)
        {
            AddFilter(fieldName, fieldValue.ToString());
        }

        public void AddFilter(string fieldName, DateTime? fieldValue)
        {
            if (fieldValue != null)
                AddFilter(fieldName, fieldValue.ToString());
        }
        public void AddFilter(string fieldName, double fieldValue)
        {
            AddFilter(fieldName, fieldValue.ToString());
        }
        public void AddFilter(string fieldName, double? fieldValue)
        {
            if (fieldValue != null)
                AddFilter(fieldName, fieldValue.ToString());
        }
        public void AddFilter(string fieldName, int fieldValue)
        {
            AddFilter(fieldName, fieldValue.ToString());
        }
        public void AddFilter(string fieldName, int? fieldValue)
        {
            if (fieldValue != null)
                AddFilter(fieldName, fieldValue.ToString());
        }


    }

}
