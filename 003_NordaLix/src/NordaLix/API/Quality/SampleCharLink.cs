using System;
using System.Data;
using System.Xml;
using Fact.Common;
using NordaLix.Client.Interfaces;
using NordaLix.Client.MiddlewareAccess;


namespace NordaLix.API.Quality
{
	/// <summary>
	/// SampleCharLink class
	/// </summary>
	public class SampleCharLink
	{
      #region Constructor

		/// <summary>
		/// The constructor is private, so the type is used only through its static methods and is
		/// never instantiated.
		/// </summary>
		private SampleCharLink()
		{
		}

      #endregion


		#region Methods

		/// <summary>
		/// Adds a record to the database.
		/// </summary>
      /// <param name="sessionId">The session id.</param>
      /// <param name="sampleId">The sample id.</param>
      /// <param name="charId">The char id.</param>
      /// <param name="qmSpecId">The qm spec id.</param>
      /// <param name="note">The note.</param>
      /// <param name="causeId">The cause id.</param>
      /// <param name="controlMove">if set to <c>true</c> [control move].</param>
      /// <param name="ignoreSample">if set to <c>true</c> [ignore sample].</param>
      /// <param name="equipment">The equipment.</param>
      /// <param name="lastEditComment">The last edit comment.</param>
      /// <param name="lastEditAt">Equals the process_date of the transaction. </param>
		public static void Add(int sessionId, int sampleId, int charId, DBInt qmSpecId, DBString note, DBInt causeId, 
			bool? controlMove, bool? ignoreSample, DBString equipment, DBString lastEditComment, 
         out DateTime lastEditAt)
		{
			IMiddlewareAccess acc = MiddlewareAccessFactory.CreateInstance();
			// Sample and characteristic ids together form the key; every write and GetByKey sends
			// both.
			XMLExecBuilder xec = new XMLExecBuilder(sessionId, "sample_char_link", "add");
			xec.AddParam("sample_id", sampleId);
			xec.AddParam("char_id", charId);
			xec.AddParam("qm_spec_id", qmSpecId);
			xec.AddParam("note", note);
			xec.AddParam("cause_id", causeId);
			// The nullable flags are passed through as they are, so a null value reaches the
			// builder unchanged instead of being turned into false here.
			xec.AddParam("control_move", controlMove);
			xec.AddParam("ignore_sample", ignoreSample);
			xec.AddParam("equipment", equipment);
			xec.AddParam("last_edit_comment", lastEditComment);
			// The returned timestamp is the transaction's process date; callers holding it can use
			// it as lastEditAt for a following Update of the same key.
			acc.SendXMLCmd(xec.Xml, out lastEditAt);
		}


		/// <summary>
		/// Deletes a record from the database.
		/// </summary>
      /// <param name="sessionId">The session id.</param>
      /// <param name="sampleId">The sample id.</param>
      /// <param name="charId">The char id.</param>
		public static void Delete(int sessionId, int sampleId, int charId)
		{
			IMiddlewareAccess acc = MiddlewareAccessFactory.CreateInstance();
			XMLExecBuilder xec = new XMLExecBuilder(sessionId, "sample_char_link", "delete");
			xec.AddParam("sample_id", sampleId);
			xec.AddParam("char_id", charId);
			// Delete sends no session-independent timestamp, so it does not check lastEditAt the
			// way Update does.
			acc.SendXMLCmd(xec.Xml);
		}


		/// <summary>
		/// Gets the dataset containing all records
		/// </summary>
		/// <returns>The DataSet object containing a list of sample_char_link records</returns>
		public static DataSet GetAll(int? sampleId, int? charId, int? qmSpecId, string note, int? causeId, 
			bool? controlMove, bool? ignoreSample, string equipment, int? actualSampleSize, string lastEditBy, DateTime? lastEditAt)
		{
			IMiddlewareAccess acc = MiddlewareAccessFactory.CreateInstance();
			XMLReadBuilder xrb = new XMLReadBuilder("sample_char_link", "getall");
			xrb.AddFilter("sample_id", sampleId);
			xrb.AddFilter("char_id", charId);
			xrb.AddFilter("qm_spec_id", qmSpecId);
			xrb.AddFilter("note", note);
			xrb.AddFilter("cause_id", causeId);
			xrb.AddFilter("control_move", controlMove);
			xrb.AddFilter("ignore_sample", ignoreSample);
			xrb.AddFilter("equipment", equipment);
			// The filter name here differs from the parameter name; the filter key, not the C#
			// name, is what the middleware matches on.
			xrb.AddFilter("act_sample_size", actualSampleSize);
			xrb.AddFilter("last_edit_by", lastEditBy);
			// Each filter receives the caller's value unchanged, including null, so any mix of
			// criteria can be given in one call.
			xrb.AddFilter("last_edit_at", lastEditAt);
			DataSet dataSet = acc.GetDS(xrb.Xml);
			return dataSet;
		}


		/// <summary>
		/// Gets a dataset containing a single record with the specified key.
		/// </summary>
		/// <param name="sampleId">The sample id.</param>
		/// <param name="charId">The char id.</param>
		/// <returns>The DataSet object containing the single record specified.</returns>
		public static DataSet GetByKey(int sampleId, int charId)
		{
			IMiddlewareAccess acc = MiddlewareAccessFactory.CreateInstance();
			// Only the two key fields are sent, so the result holds at most the one record with
			// that key.
			XMLReadBuilder xrb = new XMLReadBuilder("sample_char_link", "getbykey");
			xrb.AddFilter("sample_id", sampleId);
			xrb.AddFilter("char_id", charId);
			DataSet dataSet = acc.GetDS(xrb.Xml);
			return dataSet;
		}


		/// <summary>
		/// Updates a record in the database. To update all properties. This generates 
		/// an error if the record with the given key does not exist.
		/// </summary>
      /// <param name="sessionId">The session id.</param>
      /// <param name="sampleId">The sample id.</param>
      /// <param name="charId">The char id.</param>
      /// <param name="qmSpecId">The qm spec id.</param>
      /// <param name="note">The note.</param>
      /// <param name="causeId">The cause id.</param>
      /// <param name="controlMove">if set to <c>true</c> [control move].</param>
      /// <param name="ignoreSample">if set to <c>true</c> [ignore sample].</param>
      /// <param name="equipment">The equipment.</param>
      /// <param name="lastEditComment">The last edit comment.</param>
      /// <param name="lastEditAt">The last edit at.</param>
		public static void Update(int sessionId, int sampleId, int charId, DBInt qmSpecId, DBString note, DBInt causeId, 
			bool controlMove, bool ignoreSample, DBString equipment, DBString lastEditComment, 
         ref DateTime lastEditAt)
		{
			IMiddlewareAccess acc = MiddlewareAccessFactory.CreateInstance();
			// The full update uses the StdWriteCommands value, while Add and Delete pass the
			// command as a literal string; the table name must match across all methods.
			XMLExecBuilder xec = new XMLExecBuilder(sessionId, "sample_char_link", StdWriteCommands.Update);
			xec.AddParam("sample_id", sampleId);
			xec.AddParam("char_id", charId);
			xec.AddParam("qm_spec_id", qmSpecId);
			xec.AddParam("note", note);
			xec.AddParam("cause_id", causeId);
			// Update takes plain bools, so both flags are always sent with a definite value; a
			// full update cannot leave them out.
			xec.AddParam("control_move", controlMove);
			xec.AddParam("ignore_sample", ignoreSample);
			xec.AddParam("equipment", equipment);
			xec.AddParam("last_edit_comment", lastEditComment);
			xec.AddParam("last_edit_at", lastEditAt);
			// The same variable is sent as the concurrency value and then overwritten with the new
			// process date, so after a successful call it holds the value to pass on the next
			// Update.
			acc.SendXMLCmd(xec.Xml, out lastEditAt);
		}


		/// <summary>
		/// Updates a record in the database. To update specific properties. This does
		/// not generate an error if the record with the key does not exist. It will 
		/// create a new record which contains the primary key and supplied fields.
		/// </summary>
      /// <param name="sessionId">The session id.</param>
      /// <param name="sampleId">The sample id.</param>
      /// <param name="charId">The char id.</param>
      /// <param name="qmSpecId">The qm spec id.</param>
      /// <param name="note">The note.</param>
      /// <param name="causeId">The cause id.</param>
      /// <param name="controlMove">if set to <c>true</c> [control move].</param>
      /// <param name="ignoreSample">if set to <c>true</c> [ignore sample].</param>
      /// <param name="equipment">The equipment.</param>
      /// <param name="lastEditComment">The last edit comment.</param>
      /// <param name="lastEditAt">The last edit at.</param>
      public static void UpdateSpecific(int sessionId, int sampleId, int charId, DBInt qmSpecId, DBString note, DBInt causeId, 
			bool? controlMove, bool? ignoreSample, DBString equipment, DBString lastEditComment,
         ref DateTime? lastEditAt)
		{
			IMiddlewareAccess acc = MiddlewareAccessFactory.CreateInstance();
			XMLExecBuilder xec = new XMLExecBuilder(sessionId, "sample_char_link", StdWriteCommands.UpdateSpecific);
			xec.AddParam("sample_id", sampleId);
			xec.AddParam("char_id", charId);
			xec.AddParam("qm_spec_id", qmSpecId);
			xec.AddParam("note", note);
			xec.AddParam("cause_id", causeId);
			xec.AddParam("control_move", controlMove);
			xec.AddParam("ignore_sample", ignoreSample);
			xec.AddParam("equipment", equipment);
			xec.AddParam("last_edit_comment", lastEditComment);
			// Unlike Update, the caller's value may be null here; it is still sent, and on return
			// it is replaced with the new process date, so a null passed in never comes back null
			// after a successful call.
			xec.AddParam("last_edit_at", lastEditAt);
			// A nullable cannot be passed as an out argument of type DateTime, so the result is
			// read into this local first and then assigned.
			DateTime dt;
			acc.SendXMLCmd(xec.Xml, out dt);
			lastEditAt = dt;
		}


		#endregion


	}
}
