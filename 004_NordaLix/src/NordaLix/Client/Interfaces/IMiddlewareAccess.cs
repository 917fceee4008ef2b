using System;
using System.Data;
using Fact.Common;

namespace NordaLix.Client.Interfaces
{
	/// <summary>
	/// This interface is used mainly to isolate the UI modules from any change of the implementation of the servers
	/// The client should not need to know or care what the implementation of these methods is. This also makes it easier to 
	/// then re-use the user control if need be.
	/// The client needs only to understand how the methods are used and what the right parameters to pass to them are.
	/// The basic idea is that if we need more parameters in the future these can be added to all the methods included in the 
	/// above interfaces and the client will get them and be able to tweek the behavior if need be.
	/// </summary>
	public interface IMiddlewareAccess
	{
        void SaveTextFile(string fileName, string contents);
        string ReadTextFile(string fileName);

        /// <summary>
        /// This returns a DataSet for an XML request, while the SendXMLCmd overloads below send a
        /// command and return values through out parameters.
        /// </summary>
        DataSet GetDS(string xmlRequest);
		void SendXMLCmd(string      xmlCmd);
		/// <summary>
		/// This overload hands back a parser over the reply for callers that need more than one
		/// value from it.
		/// </summary>
		void SendXMLCmd(string      xmlCmd, out XMLParser xmlParse);
		void SendXMLCmd(string      xmlCmd, out int identity);
		/// <summary>
		/// This returns the new identity and a modification id from a single command.
		/// </summary>
		void SendXMLCmd(string      xmlCmd, out int identity, out string modID);
        /// <summary>
        /// The lastEditAt value can be held for a later edit of the same record.
        /// </summary>
        void SendXMLCmd(string xmlCmd, out int identity, out DateTime lastEditAt);
        void SendXMLCmd(string xmlCmd, out string modID);
        void SendXMLCmd(string xmlCmd, out DateTime lastEditAt);

        /// <summary>
        /// The callback receives each update as CallBackArgs; jobPos picks the job position on the
        /// entity given by siteName, entName and entID.
        /// </summary>
        void SubscribeToJobExecUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entID, int jobPos);
        void SubscribeToRunningJobUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entID, int jobPos);
        /// <summary>
        /// The OEE and utilization subscriptions take no job position because they are scoped to
        /// the whole entity.
        /// </summary>
        void SubscribeToOEEExecUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entID);
        void SubscribeToUtilExecUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entID);
        void SubscribeToDataLogUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entID, int jobPos);
	}
}
