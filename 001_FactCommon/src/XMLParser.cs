/*
 * Reads an XML response into one XmlDocument and pulls element text out by XPath. LoadDoc must run
 * before any query, since every lookup goes through the loaded document and UnloadDoc sets it back
 * to null. CheckResult turns a nonzero result element into a MiddlewareException built from the
 * error description and source. GetIdentity and GetModId return trimmed values from their
 * elements.
 */
using System;
using System.Xml;
using System.Xml.Schema;

namespace Fact.Common
{
    public class XMLParser : XMLCommon
    {
        public XMLParser()
        {

        }
        /// <summary>
        /// Reuses the existing XmlDocument if there is one; LoadXml replaces its whole content, so
        /// earlier data never mixes with the new response. Malformed XML is rethrown wrapped, with
        /// the parse error as the inner exception.
        /// </summary>
        public void LoadDoc(string xmlIn)
        {
            if (this.xmlDoc == null)
            {
                this.xmlDoc = new XmlDocument();
            }
            try
            {
                this.xmlDoc.LoadXml(xmlIn);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLParser.LoadDoc() error{exc.Message}", exc);
                throw exWrap;
            }
        }
        public void UnloadDoc()
        {
            this.xmlDoc = null;
        }

        /// <summary>
        /// Strict lookup: a missing node, or one with no child nodes such as &lt;result/&gt;,
        /// throws a General MiddlewareException. When the first child is text its value is
        /// returned, otherwise the node's InnerXml, so &lt;a&gt;&lt;b&gt;1&lt;/b&gt;&lt;/a&gt;
        /// yields "&lt;b&gt;1&lt;/b&gt;".
        /// </summary>
        public string GetElemText(string ElemName)
        {
            if (this.DoesElementExist(ElemName))
            {
                XmlNode xmlNode = xmlDoc.SelectSingleNode(ElemName);
                if (xmlNode != null)
                {
                    if (xmlNode.HasChildNodes)
                    {
                        if (xmlNode.FirstChild.NodeType == XmlNodeType.Text)
                        {
                            return xmlNode.FirstChild.Value;
                        }
                        else
                        {
                            return xmlNode.InnerXml;
                        }

                    }
                    else
                    {
                        MiddlewareException exc = new MiddlewareException(string.Format("XMLParser.GetElemText() error: node '{0}' has no text data", ElemName), MiddlewareExceptionType.General);
                        throw exc;
                    }
                }
            }
            else
            {
                MiddlewareException exc = new MiddlewareException(string.Format("XMLParser.GetElemText() error: could not find node '{0}'", ElemName), MiddlewareExceptionType.General);
                throw exc;
            }
            return "";
        }
       
        /// <summary>
        /// Lenient lookup with the same text rules, returning DefaultValue.ToString() when the node
        /// is missing or empty; DefaultValue must therefore be non-null whenever the node may be
        /// absent.
        /// </summary>
        public string GetElemText(string ElemName, Object DefaultValue)
        {
            XmlNode xmlNode = xmlDoc.SelectSingleNode(ElemName);
            if (xmlNode != null)
            {
                if (xmlNode.HasChildNodes)
                {
                    if (xmlNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        return xmlNode.FirstChild.Value;
                    }
                    else
                    {
                        return xmlNode.InnerXml;
                    }

                }
            }
            return DefaultValue.ToString();
        }

        /// <summary>
        /// Only a first //result whose trimmed text is exactly "0" passes; "1" or "00" throws. A
        /// response with no result node throws from GetElemText instead of reaching this branch.
        /// </summary>
        public void CheckResult()
        {
            String result = this.GetElemText("//result");
            if (result.Trim() != "0")
            {
                // read error details and thow as MiddlewareException....
                MiddlewareException exc = new MiddlewareException(GetErrorDetails(), MiddlewareExceptionType.General);
                exc.Source = GetErrorSource();
                throw exc;
            }
        }
        public bool DoesElementExist(string ElemName)
        {
            XmlNode xmlNode = xmlDoc.SelectSingleNode(ElemName);
            if (xmlNode == null)
                return false;
            else
                return true;
        }
        /// <summary>
        /// The trimmed identity text is parsed with Convert.ToInt32, so " 42 " gives 42, while
        /// non-numeric or out-of-range text throws and is wrapped.
        /// </summary>
        public int GetIdentity()
        {
            try
            {
                string identityStr = GetElemText("//identity");
                return Convert.ToInt32(identityStr.Trim());
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLParser.GetIdentity() error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        public string GetModId()
        {
            try
            {
                string modId = GetElemText("//mod_id");
                return modId.Trim();
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLParser.GetModId() error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        /// <summary>
        /// Any lookup failure, including a desc element that exists but is empty, is swallowed and
        /// replaced by the fixed message, so building the error never throws here; GetErrorSource
        /// below follows the same pattern.
        /// </summary>
        private string GetErrorDetails()
        {
            string errDetails = "";
            try
            {
                errDetails = GetElemText("//error/desc");
            }
            catch
            {
                if (errDetails == "")
                {
                    errDetails = "No description details included in XML response.";
                }
            }
            return errDetails;
        }
        private string GetErrorSource()
        {
            string errSource = "";
            try
            {
                errSource = GetElemText("//error/source");
            }
            catch
            {
                if (errSource == "")
                {
                    errSource = "No source details included in XML response.";
                }
            }
            return errSource;
        }

    }

}
