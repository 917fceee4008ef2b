/*
 * Builds XML responses: every constructor starts a response root holding the numeric result, then
 * optionally adds an identity, a mod_id, or an error block with description, number and source.
 * AddResult opens further result groups under the root, and AddResultParam fills the group most
 * recently opened.
 */
using System;

namespace Fact.Common
{

    public class XMLResultBuilder : XMLBuilder
    {
        public XMLResultBuilder(int result)
        {
            try
            {
                InitResponse(result);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Identity and mod_id elements are placed after the result element, under the same parent.
        /// </summary>
        public XMLResultBuilder(int result, int identity)
        {
            try
            {
                InitResponse(result);
                this.AddElement(base.requestParentElement, XMLBuilder.IDENTITY_NODENAME, identity.ToString());
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        public XMLResultBuilder(int result, string mod_id)
        {
            try
            {
                InitResponse(result);
                this.AddElement(base.requestParentElement, XMLBuilder.MODID_NODENAME, mod_id);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        public XMLResultBuilder(int result, int identity, string mod_id)
        {
            try
            {
                InitResponse(result);
                this.AddElement(base.requestParentElement, XMLBuilder.IDENTITY_NODENAME, identity.ToString());
                this.AddElement(base.requestParentElement, XMLBuilder.MODID_NODENAME, mod_id);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Besides writing the error block, this points paramParentElement at the error element, so
        /// a later AddResultParam adds its element inside the error block unless AddResult is
        /// called first.
        /// </summary>
        public XMLResultBuilder(int result, string errorDesc, int errorNum, string errorSource)
        {
            try
            {
                InitResponse(result);
                this.paramParentElement = this.AddElement(base.requestParentElement, XMLBuilder.ERROR_NODENAME, "");
                this.AddElement(this.paramParentElement, XMLBuilder.DESC_NODENAME, errorDesc);
                this.AddElement(this.paramParentElement, XMLBuilder.NUMBER_NODENAME, errorNum.ToString());
                this.AddElement(this.paramParentElement, XMLBuilder.SOURCE_NODENAME, errorSource);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder() constructor error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        
        /// <summary>
        /// Each call appends a new element under the root and makes it both request and parameter
        /// parent, so AddResult("row", "") followed by AddResultParam("id", "5") puts id inside
        /// row; the next AddResult starts a fresh group.
        /// </summary>
        public void AddResult(string nodeName, string nodeValue)
        {
            try
            {
                this.requestParentElement = this.AddElement(base.rootElement, nodeName, nodeValue);
                this.paramParentElement = this.requestParentElement;
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder.AddResult() error: {exc.Message}", exc);
                throw exWrap;
            }
        }
        /// <summary>
        /// paramParentElement is whatever the constructor or the last AddResult left it as, so call
        /// order decides where each parameter lands.
        /// </summary>
        public void AddResultParam(string paramName, string paramValue)
        {
            try
            {
                this.AddElement(paramParentElement, paramName, paramValue);
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder.AddResultParam() error: {exc.Message}", exc);
                throw exWrap;
            }
        }

        /// <summary>
        /// Runs first in every constructor, so the result element is the first entry under
        /// requestParentElement. Failures are wrapped here and then wrapped again by the calling
        /// constructor, giving two wrapper layers around the original.
        /// </summary>
        private void InitResponse(int result)
        {
            try
            {
                base.BuildRootNode(XMLBuilder.RESPONSE_NODENAME);
                this.AddElement(this.requestParentElement, XMLBuilder.RESULT_NODENAME, result.ToString());
            }
            catch (Exception exc)
            {
                Exception exWrap = new Exception("XMLResultBuilder.InitResponse() error: {exc.Message}", exc);
                throw exWrap;
            }
        }
    }

}
