/*
 * Adapts a command proxy and an event-broker proxy to the middleware-access and transaction
 * interfaces. Command sends go through SendXMLCmdHelper, which runs the XML on the command proxy
 * and loads the reply into an XMLParser. All but one overload then call CheckResult and read
 * identity, mod_id or last_edit_at from the reply. Subscription methods build ent_id and job_pos
 * filters and register one shared handler with the broker. The static subscriptions dictionary,
 * guarded by a lock, maps each broker subscription id to the caller's callback so the handler can
 * dispatch notifications. Transaction calls pass straight to the command proxy.
 */
using System;
namespace NordaLix.Client.MiddlewareAccess
{
	using System.Collections.Generic;
	using System.Data;

	using Fact.Common;

	using NordaLix.Client.Interfaces;
	using NordaLix.Server.Contracts;
	using NordaLix.Server.Proxies;

	public class WcfMiddlewareAccess : IMiddlewareAccess, ITransactionalMiddlewareAccess
	{
		/// <summary>
		/// The command proxy that receives every command, DataSet query and transaction call.
		/// </summary>
		private ICmdProxyHelper m_Proxy = null;
		
		/// <summary>
		/// Used only by SubscribeToDataChange to register the shared change handler with the
		/// broker.
		/// </summary>
		IEventBrokerProxyHelper evtBrokerProxyHelper;

		#region Ctor
		public WcfMiddlewareAccess(ICmdProxyHelper proxy, IEventBrokerProxyHelper evtBrokerProxyHelper)
		{
			this.m_Proxy = proxy;
			this.evtBrokerProxyHelper = evtBrokerProxyHelper;
		}
		#endregion

		public DataSet GetDS(string xmlRequest)
		{
			return this.m_Proxy.GetDS(xmlRequest);
		}

		/// <summary>
		/// Both file methods always throw NotSupportedException, so file access is not available
		/// through this class.
		/// </summary>
		public string ReadTextFile(string fileName)
		{
			throw new NotSupportedException();
		}

		public void SaveTextFile(string fileName, string contents)
		{
			throw new NotSupportedException();
		}

		public void SendXMLCmd(string xmlCmd, out DateTime lastEditAt)
		{
			XMLParser xmlParse = this.SendXMLCmdHelper(xmlCmd);
			xmlParse.CheckResult();
			// DateTime.Parse uses the current culture, so the reply's timestamp must be readable
			// in the client's locale.
			lastEditAt = DateTime.Parse(xmlParse.GetElemText("//last_edit_at"));
		}

		public void SendXMLCmd(string xmlCmd, out string modID)
		{
			XMLParser xmlParse = this.SendXMLCmdHelper(xmlCmd);
			xmlParse.CheckResult();
			modID = xmlParse.GetElemText("//mod_id");
		}

		public void SendXMLCmd(string xmlCmd, out int identity, out DateTime lastEditAt)
		{
			XMLParser xmlParse = this.SendXMLCmdHelper(xmlCmd);
			xmlParse.CheckResult();
			// int.Parse throws FormatException or OverflowException if the identity text is not a
			// whole number within Int32 range.
			identity = int.Parse(xmlParse.GetElemText("//identity"));
			lastEditAt = DateTime.Parse(xmlParse.GetElemText("//last_edit_at"));
		}

		public void SendXMLCmd(string xmlCmd, out int identity, out string modID)
		{
			XMLParser xmlParse = this.SendXMLCmdHelper(xmlCmd);
			xmlParse.CheckResult();
			identity = int.Parse(xmlParse.GetElemText("//identity"));
			modID = xmlParse.GetElemText("//mod_id");
		}

		public void SendXMLCmd(string xmlCmd, out int identity)
		{
			XMLParser xmlParse = this.SendXMLCmdHelper(xmlCmd);
			xmlParse.CheckResult();
			identity = int.Parse(xmlParse.GetElemText("//identity"));
		}

		/// <summary>
		/// Unlike the other overloads, this one does not call CheckResult. Exceptions from sending
		/// or loading the reply are turned into a result document, so the caller inspects the
		/// parser itself.
		/// </summary>
		public void SendXMLCmd(string xmlCmd, out XMLParser xmlParse)
		{
			try
			{
				xmlParse = SendXMLCmdHelper(xmlCmd);
			}
			catch (Exception ex)
			{
				// We need to handle a few scenarios here:
				// Server not started
				// Network error
				XMLResultBuilder resultBuilder =
					new XMLResultBuilder(
						-1,
						ex.Message,
						-1,
						"Source: " + ex.Source + ", " +
						"InnerException: " + ex.InnerException);

				// The caller receives a parser that holds an error result with -1 codes, the
				// exception message, its source and its inner exception, instead of an exception.
				xmlParse = new XMLParser();
				xmlParse.LoadDoc(resultBuilder.Xml);
			}
		}

		public void SendXMLCmd(string xmlCmd)
		{
			XMLParser xmlParse = this.SendXMLCmdHelper(xmlCmd);
			xmlParse.CheckResult();
		}

		public void SubscribeToJobExecUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entId, int jobPos)
		{
			IList<Filter> filters = new List<Filter>();
			filters.Add(new Filter("ent_id", ConditionType.EqualsTo, entId.ToString()));
			filters.Add(new Filter("job_pos", ConditionType.EqualsTo, jobPos.ToString()));
			// A null change-column name is passed through to the broker, and job_exec rows are
			// filtered on both entity id and job position.
			this.SubscribeToDataChange(callBackMethod, "job_exec.getall", filters,
				null,
				DataChangeColumnType.Guid);
		}

		public void SubscribeToOEEExecUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entId)
		{
			IList<Filter> filters = new List<Filter>();
			filters.Add(new Filter("ent_id", ConditionType.EqualsTo, entId.ToString()));
			this.SubscribeToDataChange(callBackMethod, "oee_exec.getall", filters,
				null,
				DataChangeColumnType.Guid);
		}

		public void SubscribeToRunningJobUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entId, int jobPos)
		{
			IList<Filter> filters = new List<Filter>();
			filters.Add(new Filter("ent_id", ConditionType.EqualsTo, entId.ToString()));
			filters.Add(new Filter("job_pos", ConditionType.EqualsTo, jobPos.ToString()));
			this.SubscribeToDataChange(callBackMethod, "ent.getstatusinfo", filters,
				"no_datachange_column",
				DataChangeColumnType.Guid);
		}

		public void SubscribeToUtilExecUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entId)
		{
			IList<Filter> filters = new List<Filter>();
			filters.Add(new Filter("ent_id", ConditionType.EqualsTo, entId.ToString()));
			this.SubscribeToDataChange(callBackMethod, "util_exec.getall", filters,
				null,
				DataChangeColumnType.Guid);
		}

		public void SubscribeToDataLogUpdates(CallBackDelegate callBackMethod, string siteName, string entName, int entId, int jobPos)
		{
			IList<Filter> filters = new List<Filter>();
			filters.Add(new Filter("ent_id", ConditionType.EqualsTo, entId.ToString()));
			filters.Add(new Filter("job_pos", ConditionType.EqualsTo, jobPos.ToString()));
			// This subscribes twice with the same callback, once for each data-log table, keyed on
			// that table's row-id column as a numeric change column. Each subscription gets its
			// own id and its own dictionary entry.
			this.SubscribeToDataChange(callBackMethod, "data_log_16.GetDataLogAdditions", filters,
				"dl_16_row_id",
				DataChangeColumnType.Numeric);

			this.SubscribeToDataChange(callBackMethod, "data_log_48.GetDataLogAdditions", filters,
				"dl_48_row_id",
				DataChangeColumnType.Numeric);
		}

		#region Helper Methods

		/// <summary>
		/// Returns the parser without checking the result, so each caller decides whether to call
		/// CheckResult.
		/// </summary>
		private XMLParser SendXMLCmdHelper(string xmlCmd)
		{
			string xmlResult = m_Proxy.ExecCmd(xmlCmd);

			var xmlParse = new XMLParser();
			xmlParse.LoadDoc(xmlResult);
			return xmlParse;
		}

		#endregion

		#region Event Broker methods.

		// Static so the callback handler can reference it
		private static IDictionary<string, CallBackDelegate> subscriptions =
			new Dictionary<string, CallBackDelegate>();

		/// <summary>
		/// Registers DataChangeCallbackHandler with the broker, then records the returned
		/// subscription id against the caller's callback. Dictionary.Add throws ArgumentException
		/// on a duplicate id, and that exception propagates after the lock is released.
		/// </summary>
		private void SubscribeToDataChange(CallBackDelegate callBackMethod,
											string tableOrView, IList<Filter> filters,
											string dataChangeColumnName,
											DataChangeColumnType dataChangeColumnType)
		{
			// Monitor.Enter with ref lockTaken lets the finally block release the lock only if it
			// was actually acquired.
			bool lockTaken = false;
			try
			{
				DataChangeCallback dataChangeCallbackDelegate =
					new DataChangeCallback(this.DataChangeCallbackHandler);

				// Server will dispatch to this delegate when something changes.
				var subscriptionId =
					this.evtBrokerProxyHelper.SubscribeToDataChange(
																		tableOrView, filters,
																		dataChangeColumnName, dataChangeColumnType,
																		dataChangeCallbackDelegate);

				// Lock this out as it's referenced in the callback
				System.Threading.Monitor.Enter(subscriptions, ref lockTaken);

				subscriptions.Add(subscriptionId, callBackMethod);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(subscriptions);
				}
			}
		}

		// Called by the server event broker when data has changed.
		private void DataChangeCallbackHandler(object source, DataChangeCallbackArgs args)
		{
			// The callback is copied out under the lock and invoked after the lock is released, so
			// the user's code runs without holding the subscriptions lock.
			CallBackDelegate del = null;
			string subscriptionId = args.SubscriptionId;

			lock (subscriptions)
			{
				if (!subscriptions.ContainsKey(subscriptionId))
				{
					// We've been notified of an event we are no longer subscribed to.
					// Desktops start and shutdown all the time so it can happen.
					return;
				}

				// This lookup is under the same lock that guards Add.
				subscriptions.TryGetValue(subscriptionId, out del);
			}
			if (del == null)
			{
				// Somehow we have a dud delegate.
				return;
			}

			// Fire the user's callback.
			del(this, new CallBackArgs(args.Element, null));
		}

		#endregion

		#region ITransactionalMiddlewareAccess Members

		/// <summary>
		/// Transaction calls are forwarded unchanged, and no transaction state is tracked in this
		/// class.
		/// </summary>
		public void StartTransaction()
		{
			this.m_Proxy.StartTransaction();
		}

		public void CommitTransaction()
		{
			this.m_Proxy.CommitTransaction();
		}

		public void AbortTransaction()
		{
			this.m_Proxy.AbortTransaction();
		}

		#endregion
	}
}
