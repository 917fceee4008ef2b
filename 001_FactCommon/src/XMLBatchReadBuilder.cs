using System;
using System.Data.SqlClient;

namespace Fact.Common
{
    /// <summary>
    /// The XMLBatchReadBuilder is to be used when constructing XML that can be interpreted 
    /// by a system (such as MES Broker) as a batch transaction.
    /// </summary>
    public class XMLBatchReadBuilder : XMLBuilder		//extended from XMLBuilder
    {
		
        public XMLBatchReadBuilder()
        {
            // The root is "requests". Each Add*Request call appends its own request under it.
            BuildRootNode(BATCH_REQUEST_NODENAME);
        }

        public XMLBatchReadBuilder(int sessionId)
            : base(sessionId)
        {
            // With a session id of zero or greater, every request added later gets a session_id
            // element.
            BuildRootNode(BATCH_REQUEST_NODENAME);
        }

        public XMLBatchReadBuilder(string rootName)
        {
            // rootName replaces "requests". No session id is written because the base constructor
            // leaves it at -1.
            BuildRootNode(rootName);
        }

        public XMLBatchReadBuilder(string rootName, int sessionId)
            : base(sessionId)
        {
            BuildRootNode(rootName);
        }

        public void AddGetAllRequest(string objectName)
        {

            try
            {
                // After Reset the root is built again, as the default constructor builds it.
                if (rootElement == null)
                    BuildRootNode(BATCH_REQUEST_NODENAME);

                //create a wrapper "request" node for the transaction
                requestParentElement = AddElement(rootElement, REQUEST_NODENAME, "");

                // "getall" is used as both msgtype and cmd, which places filters under a "filter"
                // element.
                AddRequest(objectName, MSGTYPE_GETALL, MSGTYPE_GETALL);
                
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBatchReadBuilder.AddRequest() error: {xxx}", e);
                throw MESe;
            } 
        }

        public void AddGetByKeyRequest(string objectName)
        {
            
            try
            {
                // After Reset the root is built again, as the default constructor builds it.
                if (rootElement == null)
                    BuildRootNode(BATCH_REQUEST_NODENAME);

                //create a wrapper "request" node for the transaction
                requestParentElement = AddElement(rootElement, REQUEST_NODENAME, "");

                // "getbykey" as cmd places key fields under an element named after the lowercased
                // object.
                AddRequest(objectName, MSGTYPE_GETBYKEY, MSGTYPE_GETBYKEY);
                
            }
            catch (Exception e)
            {
                // Unlike the other methods here, this wraps the failure in MESException.
                MESException MESe = new MESException("XMLBatchReadBuilder.AddRequest() error: {xxx}", e);
                throw MESe;
            }   
        }

        public void AddGetSpecRequest(string objectName, string cmd)
        {            
            try
            {
                // After Reset the root is built again, as the default constructor builds it.
                if (rootElement == null)
                    BuildRootNode(BATCH_REQUEST_NODENAME);

                //create a wrapper "request" node for the transaction
                requestParentElement = AddElement(rootElement, REQUEST_NODENAME, "");

                // A getall cmd in any case is sent as a plain getall. Any other cmd goes as
                // getspec with its parameters directly on the request.
                if (cmd.ToUpperInvariant() == "GETALL")
                {
                    AddRequest(objectName, MSGTYPE_GETALL, MSGTYPE_GETALL);
                }
                else
                {
                    AddRequest(objectName, MSGTYPE_GETSPECIFIC, cmd.ToLowerInvariant());  
                }                
            }
            catch (Exception e)
            {
                Exception MESe = new Exception("XMLBatchReadBuilder.AddRequest() error: {xxx}", e);
                throw MESe;
            } 
        }
        
        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, string fieldValue)
        {
            // A null value adds no element, so the field is left out of the filter.
            if (fieldValue == null)
                return;

            // Filters go under the parameter parent set by the latest Add*Request call.
            AddElement(paramParentElement, fieldName, fieldValue);
        }

        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, bool fieldValue)
        {           
                // bool.ToString gives "True" or "False", not "1" or "0".
                AddFilter(fieldName, fieldValue.ToString());   
        }

        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, bool? fieldValue)
        {
            if (fieldValue.HasValue == false)
            {
                //do not include the node in the XML if it is truly a Nullable field
                return;
            }
            else
            {
                AddFilter(fieldName, fieldValue.Value.ToString());
            }
        }

        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, DateTime fieldValue)
        {
            // DateTime.ToString uses the current culture's format.
            AddFilter(fieldName, fieldValue.ToString());
        }

        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, DateTime? fieldValue)
        {
            if (fieldValue.HasValue == false)
            {
                //do not include the node in the XML if it is truly a Nullable field
                return;
            }
            else
            {
                AddFilter(fieldName, fieldValue.Value.ToString());
            }
        }
        
        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, double fieldValue)
        {
            // double.ToString uses the current culture, so the decimal separator can be a comma.
            AddFilter(fieldName, fieldValue.ToString());
        }

        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, double? fieldValue)
        {
            if (fieldValue.HasValue == false)
            {
                //do not include the node in the XML if it is truly a Nullable field
                return;
            }
            else
            {
                AddFilter(fieldName, fieldValue.Value.ToString());
            }
        }

        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, int fieldValue)
        {
            AddFilter(fieldName, fieldValue.ToString());
        }

        /// <summary>
        /// Add a filter parameter to the transaction's filter element.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">Value of the field.</param>       
        public void AddFilter(string fieldName, int? fieldValue)
        {
            if (fieldValue.HasValue == false)
            {
                //do not include the node in the XML if it is truly a Nullable field
                return;
            }
            else
            {
                AddFilter(fieldName, fieldValue.Value.ToString());
            }
        }

       
   }
}
