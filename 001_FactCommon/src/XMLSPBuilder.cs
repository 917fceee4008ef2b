/*
 * Builds request XML for running stored procedures or SQL text against a custom or named object
 * within a session. A constructor creates the request root and one request of exec or get-by-SQL
 * type. AddSQL then adds SQL text, and AddSP opens a procedure block whose parameters container
 * receives the parameter elements that later AddSPParameter calls append. AddSP must come before
 * its parameters, because each parameter goes to whatever paramParentElement was last set to.
 */
using System;

namespace Fact.Common
{
    public class XMLSPBuilder : XMLBuilder
    {

        /// <summary>
        /// Targets CUSTOM_OBJECT, with MSGTYPE_EXEC passed for both message arguments of
        /// AddRequest.
        /// </summary>
        public XMLSPBuilder(int sessionId)
            : base(sessionId)
        {
            try
            {
                base.BuildRootNode(XMLBuilder.REQUEST_NODENAME);
                AddRequest(CUSTOM_OBJECT, XMLBuilder.MSGTYPE_EXEC, XMLBuilder.MSGTYPE_EXEC);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Only SPMessageTypes.Exec yields an exec request; GetBySQL, and any other cast value,
        /// yields MSGTYPE_GETBYSQL.
        /// </summary>
        public XMLSPBuilder(SPMessageTypes messageType, int sessionId)
            : base(sessionId)
        {
            try
            {
                base.BuildRootNode(XMLBuilder.REQUEST_NODENAME);
                if (messageType == SPMessageTypes.Exec)
                    AddRequest(CUSTOM_OBJECT, XMLBuilder.MSGTYPE_EXEC, XMLBuilder.MSGTYPE_EXEC);
                else
                    AddRequest(CUSTOM_OBJECT, XMLBuilder.MSGTYPE_GETBYSQL, XMLBuilder.MSGTYPE_GETBYSQL);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Same as the first constructor, but addresses the given object name instead of
        /// CUSTOM_OBJECT.
        /// </summary>
        public XMLSPBuilder(string objectName, int sessionId)
            : base(sessionId)
        {
            try
            {
                base.BuildRootNode(XMLBuilder.REQUEST_NODENAME);
                AddRequest(objectName, XMLBuilder.MSGTYPE_EXEC, XMLBuilder.MSGTYPE_EXEC);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Appends an SQL element under the root and makes it the request parent;
        /// paramParentElement is left unchanged, so parameters added afterwards go wherever it
        /// pointed before.
        /// </summary>
        public void AddSQL(string sql)
        {
            try
            {
                requestParentElement = AddElement(rootElement, SQL_NODENAME, sql);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSQL() error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        /// <summary>
        /// Each call opens a new block with the procedure name and an empty parameters container,
        /// then redirects paramParentElement to that container. Calling AddSP("a"), two
        /// AddSPParameter calls, then AddSP("b") leaves two parameters in a and none yet in b.
        /// </summary>
        public void AddSP(string spName)
        {
            try
            {
                requestParentElement = AddElement(rootElement, XMLBuilder.SP_BLOCK, "");
                AddElement(requestParentElement, XMLBuilder.SP_NODENAME, spName);
                paramParentElement = AddElement(requestParentElement, XMLBuilder.SP_PARAMETERS, "");
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSPToBatch() error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Creates an empty parameter element, then adds name, data type and direction attributes;
        /// AddAttribute names no element, so the attribute calls directly follow AddElement.
        /// dataType and direction are written verbatim as given.
        /// </summary>
        public void AddSPParameter(string paramName, string dataType, string direction)
        {
            try
            {
                AddElement(paramParentElement, "parameter", "");
                AddAttribute(XMLBuilder.SP_PARAM_NAME, paramName);
                AddAttribute(XMLBuilder.SP_PARAM_DATATYPE, dataType);
                AddAttribute(XMLBuilder.SP_PARAM_DIRECTION, direction);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSPParameter() error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        /// <summary>
        /// Adds a size attribute after the three common ones; size is passed as text and written
        /// unchanged.
        /// </summary>
        public void AddSPParameter(string paramName, string dataType, string direction, string size)
        {
            try
            {
                AddElement(paramParentElement, "parameter", "");
                AddAttribute(XMLBuilder.SP_PARAM_NAME, paramName);
                AddAttribute(XMLBuilder.SP_PARAM_DATATYPE, dataType);
                AddAttribute(XMLBuilder.SP_PARAM_DIRECTION, direction);
                AddAttribute(XMLBuilder.SP_PARAM_SIZE, size);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSPParameter() error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// The fullest string form, which also carries the parameter value as an attribute, so
        /// values travel in attributes rather than in element text.
        /// </summary>
        public void AddSPParameter(string paramName, string dataType, string direction, string size, string paramValue)
        {
            try
            {
                AddElement(paramParentElement, "parameter", "");
                AddAttribute(XMLBuilder.SP_PARAM_NAME, paramName);
                AddAttribute(XMLBuilder.SP_PARAM_DATATYPE, dataType);
                AddAttribute(XMLBuilder.SP_PARAM_DIRECTION, direction);
                AddAttribute(XMLBuilder.SP_PARAM_SIZE, size);
                AddAttribute(XMLBuilder.SP_PARAM_VALUE, paramValue);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSPParameter() error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Enum overloads write the numeric enum values, so SPParamDataTypes.String with
        /// SPParamDirections.Output produces data type "200" and direction "2".
        /// </summary>
        public void AddSPParameter(string paramName, SPParamDataTypes dataType, SPParamDirections direction, string size, string paramValue)
        {
            try
            {
                AddElement(paramParentElement, "parameter", "");
                AddAttribute(XMLBuilder.SP_PARAM_NAME, paramName);
                AddAttribute(XMLBuilder.SP_PARAM_DATATYPE, ((int)dataType).ToString());
                AddAttribute(XMLBuilder.SP_PARAM_DIRECTION, ((int)direction).ToString());
                AddAttribute(XMLBuilder.SP_PARAM_SIZE, size);
                AddAttribute(XMLBuilder.SP_PARAM_VALUE, paramValue);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSPParameter() error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        /// <summary>
        /// Enum form without size or value, matching the three-attribute string overload.
        /// </summary>
        public void AddSPParameter(string paramName, SPParamDataTypes dataType, SPParamDirections direction)
        {
            try
            {
                AddElement(paramParentElement, "parameter", "");
                AddAttribute(XMLBuilder.SP_PARAM_NAME, paramName);
                AddAttribute(XMLBuilder.SP_PARAM_DATATYPE, ((int)dataType).ToString());
                AddAttribute(XMLBuilder.SP_PARAM_DIRECTION, ((int)direction).ToString());
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSPParameter() error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Enum form with size but no value.
        /// </summary>
        public void AddSPParameter(string paramName, SPParamDataTypes dataType, SPParamDirections direction, string size)
        {
            try
            {
                AddElement(paramParentElement, "parameter", "");
                AddAttribute(XMLBuilder.SP_PARAM_NAME, paramName);
                AddAttribute(XMLBuilder.SP_PARAM_DATATYPE, ((int)dataType).ToString());
                AddAttribute(XMLBuilder.SP_PARAM_DIRECTION, ((int)direction).ToString());
                AddAttribute(XMLBuilder.SP_PARAM_SIZE, size);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLSPBuilder.AddSPParameter() error: {exc.Message}", exc);
                throw exWrap;
            }
        }


    }

}
