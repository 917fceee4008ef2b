using System.Xml;


namespace Fact.Common
{
    /// <summary>
    /// This is the base class for all XML functionality.
    /// </summary>
    public abstract class XMLCommon
    {        
        #region Protected Constants

        //XML version
        protected const string XML_VERSION_STRING       =   "version='1.0'";
       
        //Top-Level node strings.
        protected const string REQUEST_NODENAME         =   "request";
        /// <summary>
        /// Default root for XMLBatchReadBuilder.
        /// </summary>
        protected const string BATCH_REQUEST_NODENAME   =   "requests";
        /// <summary>
        /// Default root for XMLBatchExecBuilder.
        /// </summary>
        protected const string TRANSACTION_NODENAME     =   "transaction";

        /// <summary>
        /// Response node name. XMLBuilder never writes it into a request.
        /// </summary>
        protected const string RESPONSE_NODENAME        =   "response";
       
        protected const string OBJECT_NODENAME          =   "object";
        protected const string MSGTYPE_NODENAME         =   "msgtype";
        protected const string CMD_NODENAME             =   "cmd";
        protected const string SCHEMA_NODENAME          =   "schema";
        /// <summary>
        /// Parent element for getall parameters, chosen in XMLBuilder.AddRequest.
        /// </summary>
        protected const string GETALL_FILTER_NODENAME  =   "filter";
        protected const string VALIDATE_NODENAME        =   "validate";

        /// <summary>
        /// Written by XMLBuilder.AddRequest only when the builder's session id is zero or greater.
        /// </summary>
        protected const string SESSION_ID_NODENAME      =   "session_id";

        //values for the "type" parameter of the Schema Column
        protected const string SCHEMA_TYPE_ELEMENT      =   "element";

        //Command strings
        protected const string MSGTYPE_EXEC             =   "exec";
        protected const string MSGTYPE_GETALL           =   "getall";
        protected const string MSGTYPE_GETBYKEY         =   "getbykey";
        protected const string MSGTYPE_GETSPECIFIC      =   "getspec";
        protected const string MSGTYPE_GETBYSQL         =   "getbysql";
        protected const string MSGTYPE_EXECBATCH        =   "execbatch";

        /// <summary>
        /// Together with MSGTYPE_EXECBATCH and CMD_EXECBATCH, this forms the default object,
        /// msgtype and cmd of a batch exec root.
        /// </summary>
        protected const string CUSTOM_OBJECT            =   "custom";

        protected const string CMD_EXECBATCH            =   "ExecuteBatchXMLCmds";
                
        //node names for the output parameters.
        protected const string ERROR_NODENAME           =   "error";
        protected const string DESC_NODENAME            =   "desc";
        protected const string NUMBER_NODENAME          =   "number";
        protected const string SOURCE_NODENAME          =   "source";

        protected const string FILTERS_NODENAME         =   "filters";
        protected const string IDENTITY_NODENAME        =   "identity";
        protected const string MODID_NODENAME           =   "mod_id";
        
        protected const string PARAMETER_NODENAME       =   "parameter";
        protected const string PARAMETERS_NODENAME      =   "parameters";

        protected const string RESULT_NODENAME          =   "result";
        /// <summary>
        /// Note the mapping: "-1" stands for false and "0" for true.
        /// </summary>
        protected const string RESULT_FALSE             =   "-1";
        protected const string RESULT_TRUE              =   "0";

        //Used in ExecSql() function
        protected const string SQL_NODENAME             =   "sql";

        //Used in ExecStoredProc() function
        protected const string SP_NODENAME              =   "sp";
        protected const string SP_BLOCK                 =   "sp_block";
        protected const string SP_PARAMETERS            =   "sp_parameters";
        protected const string SP_PARAMETER             =   "parameter";
        protected const string SP_PARAM_NAME            =   "name";
        protected const string SP_PARAM_DIRECTION       =   "direction";
        protected const string SP_PARAM_DATATYPE        =   "datatype";
        protected const string SP_PARAM_SIZE            =   "size";
        protected const string SP_PARAM_VALUE           =   "value";
        
        #endregion

        /// <summary>
        /// Shared by derived builders. XMLBuilder.Reset replaces it with a new document.
        /// </summary>
        protected XmlDocument   xmlDoc;

        /// <summary>
        /// Protected constructor so that this class's instance cannot be instantiated and can be used only
        /// a base class for the derived classes.
        /// </summary>        
        protected XMLCommon()
        {
            xmlDoc =   new XmlDocument();
        }

        /// <summary>
        /// Gets the XmlDocument.
        /// </summary>
        /// <value>
        /// The XmlDocument.
        /// </value>
        public XmlDocument XmlDoc
        {
            get
            {
                return xmlDoc;
            }
        }
        
        /// <summary>
        /// This property returns a string that contains the root node and all the subnodes of the
        /// underlying XML.
        /// </summary>
        public string Xml
        {
            get
            {
                // OuterXml includes the xml processing instruction added by BuildRootNode.
                return xmlDoc.OuterXml;
            }
        }
    }
}
