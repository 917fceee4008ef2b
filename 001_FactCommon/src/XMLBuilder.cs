using System;
using System.Xml;
using System.Data.SqlClient;

namespace Fact.Common
{
    /// <summary>
    /// XMLBuilder, extended from XMLCommon, is an XML builder to create and build the XML that
    /// is to be sent to the XMLInterpreter (such as MES XMLBroker).
    /// 
    /// The XML-building code has been refactored out of XMLExec and XMLRead classes and then built into
    /// the XMLBuilder class so that any XML functionality between the two classes is properly abstracted
    /// and encapsulated.
    /// 
    /// This refactoring is necessary because of a new functionality being introduced - batch transactions.
    /// </summary>
    public class XMLBuilder : XMLCommon         //Abstract class XMLCommon derived as the base class
    {
        /// <summary>
        /// -1 means no session. AddRequest writes a session_id element only when this is zero or
        /// greater.
        /// </summary>
        private int _sessionId;

        /// <summary>
        /// The last element added. This is used when a specific builder class needs to build the XML in 
        /// method calls.
        /// </summary>
        protected XmlElement    lastElement;        
        
        /// <summary>
        /// The root element.
        /// </summary>
        protected XmlElement    rootElement;
        
        /// <summary>
        /// The request parent element.
        /// </summary>
        protected XmlElement    requestParentElement;
        
        /// <summary>
        /// The param parent element.
        /// </summary>
        protected XmlElement    paramParentElement;

        public XMLBuilder()
        {
            _sessionId = -1;
        }

        public XMLBuilder(int sessionId)
        {
            _sessionId = sessionId;
        }

        /// <summary>
        /// Resets all the internal XML and XMLBuilder data with a new instance of XMLCommon.xmlDoc.
        /// </summary>
        public void Reset()
        {
            lastElement =   null;
            rootElement =   null;
            requestParentElement = null;
            paramParentElement  = null;

            //Reset the base class's xmlDoc
            xmlDoc    =   null;
            // A fresh document is needed because elements created by one XmlDocument cannot be
            // appended to another. The null pointers above let the next AddRequest build a new
            // root; a batch builder's next Add*Request builds its default root.
            xmlDoc    =   new XmlDocument();
        }

        /// <summary>
        /// This function builds the XML string with the given root name.
        /// </summary>
        /// <param name="rootName">Name of the root.</param>
        /// <exception cref="System.Exception"></exception>
        public void BuildRootNode(string rootName)
        {
            // Call this once per document. A second call appends a second root, which XmlDocument
            // rejects, and the error is rethrown wrapped.
            try
            {
                // Insert Xml headers for root node.
                xmlDoc.AppendChild(xmlDoc.CreateProcessingInstruction("xml", XML_VERSION_STRING));

                rootElement =   xmlDoc.CreateElement(rootName);
                xmlDoc.AppendChild(rootElement);

                // All pointers start at the root, so the first request's elements go directly
                // under it.
                lastElement =   rootElement;
                requestParentElement    =   rootElement;
                paramParentElement      =   requestParentElement;
            }
            catch(Exception e)
            {
                Exception MESe = new Exception("XMLBuilder.BuildRootNode() error: {xxx}", e);
                throw MESe;
            }
        }

        /// <summary>
        /// This function builds the standard part of the XMl request node that includes the 'object'
        /// the 'msgtype' and the 'cmd'.
        /// 
        /// for example, the usual "Add" XML will be built in the format as follows:
        /// 
        /// <request>
        ///     <object>lot</object>
        ///     <msgtype>exec</msgtype>
        ///     <cmd>add</cmd>
        ///     <lot>
        ///         <lot_id>65</lot_id>
        ///         <lot_desc>dgfdhfg</lot_desc>
        ///         <lot_prev_desc>dfgdghg</lot_prev_desc>
        ///         <lot_parent>NULL</lot_parent>
        ///         <lot_route_id>234</lot_route_id>
        ///     </lot>    
        /// </request>
        /// 
        /// </summary>
        public void AddRequest(string objectName, string msgType, string cmd)
        {
            try
            {
                // A single request builds its "request" root on first use. Batch builders have
                // already set requestParentElement, so no new root is made for them.
                if (requestParentElement == null)
                {
                    BuildRootNode(REQUEST_NODENAME);
                }

                // The order object, msgtype, cmd is kept in every request.
                AddElement(requestParentElement, OBJECT_NODENAME, objectName);
                AddElement(requestParentElement, MSGTYPE_NODENAME, msgType);
                AddElement(requestParentElement, CMD_NODENAME, cmd);

                // The parameter parent depends on the command. Entity commands use an element
                // named after the lowercased object, getall uses "filter", and all other commands
                // put parameters directly on the request.
                switch (cmd.ToUpperInvariant())
                {
                    case "ADD":
                    case "UPDATE":
                    case "UPDATESPECIFIC":
                    case "DELETE":
                    case "DELETEALL":
                    case "GETBYKEY":
                        paramParentElement =    AddElement(requestParentElement, objectName.ToLowerInvariant(), "");
                        break;

                    case "GETALL":
                        paramParentElement =    AddElement(requestParentElement, GETALL_FILTER_NODENAME, "");
                        break;

                    default:
                        paramParentElement =    requestParentElement;
                        break;
                }

                // session_id becomes the first child of the parameter parent, ahead of any
                // parameters.
                if (_sessionId >= 0)
                    AddElement(paramParentElement, SESSION_ID_NODENAME, _sessionId.ToString());
            }
            catch(Exception e)
            {
                Exception me = new Exception("XML Err while setting request Object: AddRequest()", e);
                throw me;                
            }
        }

        /// <summary>
        /// Adds an element to the last element.
        /// </summary>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="nodeText">The node text.</param>
        /// <exception cref="System.Exception"></exception>
        public XmlElement AddElement(string nodeName, string nodeText)
        {
            try
            {
                XmlElement ele = xmlDoc.CreateElement(nodeName);
                ele.InnerText = nodeText;

                // This nests under the previously added element. Before BuildRootNode, lastElement
                // is null and the call throws, wrapped below.
                lastElement.AppendChild(ele);
                lastElement = ele;

                return ele;
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBuilder.AddElement() error: {xxx}", e);
                throw MESe;
            }
        }

        /// <summary>
        /// Adds an element to the specified parent element.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="nodeText">The node text.</param>
        /// <exception cref="System.Exception"></exception>
        public XmlElement AddElement(XmlElement parentElement, string nodeName, string nodeText)
        {
            try
            {
                XmlElement ele = xmlDoc.CreateElement(nodeName);
                ele.InnerText = nodeText;

                parentElement.AppendChild(ele);
                // lastElement is updated so that a following AddAttribute targets this element.
                lastElement = ele;

                return ele;
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBuilder.AddElement() error: {xxx}", e);
                throw MESe;
            }
        }

        /// <summary>
        /// Adds an element to the specified parent node.
        /// </summary>
        /// <param name="parentNodeName">Name of the parent node.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="nodeText">The node text.</param>
        /// <exception cref="System.Exception"></exception>
        public XmlElement AddElement(string parentNodeName, string nodeName, string nodeText)
        {
            try
            {
                // The XPath "//" finds the first element with that name anywhere in the document,
                // so with repeated names only the first is used. The name must be a valid XPath
                // name.
                XmlNode pNode = xmlDoc.SelectSingleNode("//" + parentNodeName);

                if (pNode == null)
                {
                    Exception e = new Exception("XMLBuilder.AddElement() error: could not find parent node '%1'{xxx},ParentNode");
                    throw e;
                }

                XmlElement ele = xmlDoc.CreateElement(nodeName);
                ele.InnerText = nodeText;

                pNode.AppendChild(ele);
                lastElement = ele;

                return ele;
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBuilder.AddElement() error: {xxx}", e);
                throw MESe;
            }
        }


        /// <summary>
        /// Adds the attribute for the last element.
        /// </summary>
        /// <param name="AttrName">Name of the attribute.</param>
        /// <param name="AttrValue">The attribute value.</param>
        /// <exception cref="System.Exception"></exception>
        public void AddAttribute(string AttrName, string AttrValue)
        {
            try
            {
                // The attribute goes on whichever element was added last by any AddElement
                // overload.
                lastElement.SetAttribute(AttrName, AttrValue);
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBuilder.AddAttribute() error: {xxx}", e);
                throw MESe;
            }
        }

        /// <summary>
        /// This function is used to build an "Exec" command.
        /// </summary>
        /// <param name="objName">Name of the object (entity/cmd), e.g. "lot" for "AddLot"</param>
        protected void BuildExecCmd(string objName, string Cmd)
        {
            try
            {
                // Both object and command are lowercased, so the element names and cmd text are
                // always lower case.
                AddRequest(objName.ToLowerInvariant(), MSGTYPE_EXEC, Cmd.ToLowerInvariant());
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLExecBuilder.BuildExecCmd() error: {xxx}", e);
                throw MESe;
            }
        }

        /// <summary>
        /// This function conditionally builds the "Write" command.
        /// It is separated from the constructor so that any generic object (isp/isu) can call this function.
        /// </summary>
        /// <param name="objName">Name of the object(entity/cmd), e.g. "lot" for "AddLot".</param>
        protected void BuildWriteCmd(string objName, string Cmd, bool validate)
        {            
            try
            {
                AddRequest(objName.ToLowerInvariant(), MSGTYPE_EXEC, Cmd.ToLowerInvariant());

                // validate is appended to the request after the parameter parent element, as its
                // sibling rather than inside it.
                if (validate)
                {
                    //Set a flag indicating that this message needs to validated by the MES system
                    AddElement(requestParentElement, VALIDATE_NODENAME, "1");
                }
                else
                {
                    //Set a flag indicating that this message DOES NOT need to validated by the MES system                    
                    AddElement(requestParentElement, VALIDATE_NODENAME, "0");
                }
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLExecBuilder.BuildWriteCmd() error: {xxx}", e);
                throw MESe;
            }
        }             
    }
}
