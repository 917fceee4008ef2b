using System;
using System.Data.SqlClient;

namespace Fact.Common
{   
    /// <summary>
    /// The XMLBatchExecBuilder is to be used when constructing XML that can be interpreted 
    /// by a system (such as MES Broker) as a batch transaction.
    /// </summary>
    public class XMLBatchExecBuilder : XMLBuilder
    {
		
        #region Constructors
        /// <summary>
        /// Constructor for the XMLBatchExecBuilder class.
        /// 
        /// For a batch transaction request, it is not necessary to specify the object, msgtype, and the command 
        /// as they will be changed for specific individual transactions as they are added.
        /// 
        /// Therefore, the object, msgtype, and the command will be established as "custom", "execbatch", and "ExecuteBatchXMLCmds"
        /// accordingly.
        /// 
        /// Transactions will inherit various parameters set during the Add request, such as validate, object, cmd, and msgtype ("exec").
        /// During the Add, we will know which transactions/commands are different than the parent (e.g., the transaction is a GetBykey or 
        /// another write command instead of an Add).
        /// 
        /// This means that an XMLExecBatchBuilder generated request would look like the following - a wrapper "transaction" node with "add" transactions
        /// as children:
        /// 
        ///     <?xml version="1.0"?>
        ///     <transaction>
        ///         <object>custom</object>
        ///         <msgtype>execbatch</msgtype>
        ///         <cmd>ExecuteBatchXMLCmds</cmd>
        ///         <request>
        ///             <object>lot</object>
        ///             <msgtype>exec</msgtype>
        ///             <cmd>add</cmd>
        ///             <lot>
        ///                 <session_id>0</session_id>
        ///                 <lot_id>null_id</lot_id>
        ///                 <lot_desc>gfdhfd</lot_desc>
        ///             </lot>
        ///             <validate>1</validate>
        ///         </request>
        ///         <request>
        ///             <object>lot</object>
        ///             <msgtype>exec</msgtype>
        ///             <cmd>add</cmd>
        ///             <lot>
        ///                 <session_id>0</session_id>
        ///                 <lot_id>null_id</lot_id>
        ///                 <lot_desc>fdhgfh</lot_desc>
        ///             </lot>
        ///             <validate>1</validate>
        ///         </request>
        ///     </transaction>
        ///     
        ///     as can be seen in the XML, the wrapper node is responsible for the commands, the message type, and flags common to
        ///     all transactions.
        ///     
        ///     The XML would be adjusted if there was a different command/object between the transactions. This can be done via
        ///     calls to the normal AddRequest to update the command/object and add any individual transaction levels flags/commands on
        ///     their own.
        ///                
        /// </summary>
        public XMLBatchExecBuilder(int sessionId) : base(sessionId)
        {
            // The root and its common object, msgtype and cmd are built here, so every AddRequest
            // call appends a request after them.
            AddTopLevelElements(TRANSACTION_NODENAME, CUSTOM_OBJECT, MSGTYPE_EXECBATCH, CMD_EXECBATCH);
        }

        /// <summary>
        /// Constructor for the XMLBatchExecBuilder class.
        /// 
        /// For a batch transaction request, it is not necessary to specify the object, msgtype, and the command 
        /// as they will be changed for specific individual transactions as they are added.
        /// 
        /// Therefore, the object, msgtype, and the command will be established as "custom", "execbatch", and "ExecuteBatchXMLCmds"
        /// accordingly.
        /// 
        /// Also - a user may specify a root name other than "transaction", if required when the transaction is sent to the
        /// interpreter (such as when using "execsql" to execute a stored procedure, which would require a unique root node 
        /// for specific use/deserialization by the receiving interpreter.
        /// </summary>
        public XMLBatchExecBuilder(int sessionId, string rootName) : base(sessionId)
        {
            // rootName replaces "transaction". The object, msgtype and cmd keep the batch
            // defaults.
            AddTopLevelElements(rootName, CUSTOM_OBJECT, MSGTYPE_EXECBATCH, CMD_EXECBATCH);
        }

        /// <summary>
        /// Constructor for the XMLBatchExecBuilder class.
        /// 
        /// For a batch transaction request, it is not necessary to specify the object, msgtype, and the command 
        /// as they will be changed for specific individual transactions as they are added.
        /// 
        /// However, the user may specify parameters for the overall batch transaction request (such as for a packaged sql statement - 
        /// execsql), if required.
        /// 
        /// Transactions will inherit various parameters set during the Add request, such as validate, object, cmd, and msgtype ("exec").
        /// During the Add, we will know which transactions/commands are different than the parent (e.g., the transaction is a GetBykey or 
        /// another write command instead of an Add).
        /// 
        /// </summary>
        public XMLBatchExecBuilder(int sessionId, string objectName, string msgType, string cmd) : base(sessionId)
        {
            // The caller's object, msgtype and cmd describe the whole batch under the default
            // "transaction" root.
            AddTopLevelElements(TRANSACTION_NODENAME, objectName, msgType, cmd);

        }

        /// <summary>
        /// Constructor for the XMLBatchExecBuilder class.
        /// 
        /// For a batch transaction request, it is not necessary to specify the object, msgtype, and the command 
        /// as they will be changed for specific individual transactions as they are added.
        /// 
        /// However, the user may specify parameters for the overall batch transaction request (such as for a packaged sql statement - 
        /// execsql), if required.
        /// 
        /// Transactions will inherit various parameters set during the Add request, such as validate, object, cmd, and msgtype ("exec").
        /// During the Add, we will know which transactions/commands are different than the parent (e.g., the transaction is a GetBykey or 
        /// another write command instead of an Add).
        /// 
        /// Also - a user may specify a root name other than "transaction", if required when the transaction is sent to the
        /// interpreter (such as when using "execsql" to execute a stored procedure, which would require a unique root node 
        /// for specific use/deserialization by the receiving interpreter.
        /// </summary>
        public XMLBatchExecBuilder(int sessionId, string rootName, string objectName, string msgType, string cmd) : base(sessionId)
        {
            // Both the root name and the batch-level values come from the caller.
            AddTopLevelElements(rootName, objectName, msgType, cmd);

        }

        /// <summary>
        /// Adds the top level elements of the transaction.
        /// 
        /// A user may specify a root name other than "transaction", if required when the transaction is sent to the
        /// interpreter (such as when using "execsql" to execute a stored procedure, which would require a unique root node 
        /// for specific use/deserialization by the receiving interpreter.
        /// </summary>
        /// <param name="rootName">Defines the batch element's node name.</param>
        /// <param name="objectName">Defines the generalized batch object.</param>
        /// <param name="msgType">Defines the generalized batch message type.</param>
        /// <param name="cmd">Defines the generalized batch element's command.</param>
        private void AddTopLevelElements(string rootName, string objectName, string msgType, string cmd)
        {
            try
            {
                // BuildRootNode must run first: it sets rootElement, which the three elements
                // below are appended to.
                BuildRootNode(rootName);

                AddElement(rootElement, OBJECT_NODENAME, objectName);
                AddElement(rootElement, MSGTYPE_NODENAME, msgType);
                AddElement(rootElement, CMD_NODENAME, cmd);
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBatchExecBuilder.AddTopLevelElements() error: {xxx}", e);
                throw MESe;
            }
        }

        #endregion Constructors

        #region AddRequest
        /// <summary>
        /// Adds a batch transaction request to the XML.
        /// </summary>
        /// <param name="objectName">Name of the entity (or stored procedure) for the transaction.</param>
        /// <param name="cmd">The command of the transaction (if not a "write" command).</param>
        public void AddRequest(string objectName, string cmd)
        {
	        
            try
            {
                // After Reset the root is built again, as the (sessionId) constructor builds it.
                if (rootElement == null)
                    AddTopLevelElements(TRANSACTION_NODENAME, CUSTOM_OBJECT, MSGTYPE_EXECBATCH, CMD_EXECBATCH);

                //create a wrapper "request" node for the transaction
                requestParentElement    =   AddElement(rootElement, REQUEST_NODENAME, "");                            

                // The match ignores case. Only the five write commands get a validate flag, and it
                // is always "1".
                switch (cmd.ToUpperInvariant())
                {

                    case "ADD":
                    case "UPDATE":
                    case "UPDATESPECIFIC":
                    case "DELETE":
                    case "DELETEALL":
                        BuildWriteCmd(objectName, cmd.ToLowerInvariant(), true);
                        break;

                    //for something like "ExecuteStoredProc" and other READ type commands - no explicit validation required from the MES system
                    default:
                        // Other commands, including reads, get no validate element.
                        BuildExecCmd(objectName, cmd.ToLowerInvariant());
                        break;
                }                
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBatchExecBuilder.AddRequest() error: {xxx}", e);
                throw MESe;
            }
            
        }

        /// <summary>
        /// Adds a batch transaction request to the XML.
        /// </summary>
        /// <param name="objectName">Name of the entity for the transaction.</param>
        /// <param name="cmd">The StdWriteCommands enumeration flag for a Add, Update, UpdateSpecific, Delete, or DeleteAll.</param>
        public void AddRequest(string objectName, StdWriteCommands cmd)
        {
            // Each enum value maps to its lowercase command text, which sends the parameters to
            // the element named after the object.
            string commandName;
            try
            {
                // After Reset the root is built again, as the (sessionId) constructor builds it.
                if (rootElement == null)
                    AddTopLevelElements(TRANSACTION_NODENAME, CUSTOM_OBJECT, MSGTYPE_EXECBATCH, CMD_EXECBATCH);

                //create a wrapper "request" node for the transaction
                requestParentElement    =   AddElement(rootElement, REQUEST_NODENAME, "");

                switch(cmd)
                {
                    case StdWriteCommands.Add:
                        commandName = "add";
                        break;
                    case StdWriteCommands.Update:
                        commandName     =   "update";
                        break;
                    case StdWriteCommands.UpdateSpecific:
                        commandName     =   "updatespecific";
                        break;
                    case StdWriteCommands.Delete:
                        commandName     =   "delete";
                        break;
                    case StdWriteCommands.DeleteAll:
                        commandName     =   "deleteall";
                        break;
                    default:
                        // An unlisted value gives an empty cmd. Parameters then go directly on the
                        // request, and validate is still written.
                        commandName     =   "";
                        break;

                }

                //always use "true" for validate (e.g., expecting feedback from the MES system.    
                BuildWriteCmd(objectName, commandName, true);
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBatchExecBuilder.AddRequest() error: {xxx}", e);
                throw MESe;
            }
        }
        #endregion AddRequest

        #region AddParams
        
        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, string paramValue)
        {
            // A null value adds no element at all, so the field is left out of the request. This
            // differs from sending an empty one.
            if (paramValue == null)
                return;

            // Parameters go under the element chosen by the latest AddRequest, so add them right
            // after the request they belong to.
            AddElement(paramParentElement, paramName, paramValue);
        }
        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, DBString paramValue)
        {
            if (paramValue == null)
                return;

            // The DB* wrappers supply their own text through ToString.
            AddParam(paramName, paramValue.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, bool paramValue)
        {
            // bool.ToString gives "True" or "False", not "1" or "0".
            AddParam(paramName, paramValue.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, bool? paramValue)
        {
            // A null nullable is skipped the same way as a null string.
            if (paramValue.HasValue == false) return;
            
            AddParam(paramName, paramValue.Value.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>
       public void AddParam(string paramName, DateTime paramValue)
        {
            // DateTime.ToString uses the current culture's format, so the text depends on the
            // machine's settings.
            AddParam(paramName, paramValue.ToString());
        }

       /// <summary>
       /// Add a parameter to the transaction's command element.
       /// </summary>
       /// <param name="paramName">Name of the paramerter.</param>
       /// <param name="paramValue">Value of the parameter value.</param>
       public void AddParam(string paramName, DateTime? paramValue)
       {
           if (paramValue.HasValue == false) return;

           AddParam(paramName, paramValue.Value.ToString());
       }
       /// <summary>
       /// Add a parameter to the transaction's command element.
       /// </summary>
       /// <param name="paramName">Name of the paramerter.</param>
       /// <param name="paramValue">Value of the parameter value.</param>
       public void AddParam(string paramName, DBDateTime paramValue)
       {
           if (paramValue == null)
               return;

           AddParam(paramName, paramValue.ToString());
       }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, double paramValue)
        {
            // double.ToString uses the current culture, so the decimal separator can be a comma.
            AddParam(paramName, paramValue.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, double? paramValue)
        {
            if (paramValue.HasValue == false)
                return;            

            AddParam(paramName, paramValue.Value.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>              
        public void AddParam(string paramName, DBDouble paramValue)
        {
            if (paramValue == null)
                return;

            AddParam(paramName, paramValue.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, int paramValue)
        {
            // int.ToString uses the current culture, which normally affects only the sign symbol.
            AddParam(paramName, paramValue.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>       
        public void AddParam(string paramName, Int32? paramValue)
        {
            if (paramValue.HasValue == false)
                return;            

            AddParam(paramName, paramValue.Value.ToString());
        }

        /// <summary>
        /// Add a parameter to the transaction's command element.
        /// </summary>
        /// <param name="paramName">Name of the paramerter.</param>
        /// <param name="paramValue">Value of the parameter value.</param>
        public void AddParam(string paramName, DBInt paramValue)
        {
            if (paramValue == null)
                return;

            AddParam(paramName, paramValue.ToString());
        }
        #endregion AddParams
   }
}
