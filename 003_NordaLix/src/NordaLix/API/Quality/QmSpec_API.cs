using System;
using System.Data;
using System.Globalization;
using Fact.Common;

using NordaLix.Client.Interfaces;
using NordaLix.Client.MiddlewareAccess;

namespace NordaLix.API.Quality
{
	/// <summary>
	/// C# API for MES Quality Specification.
	/// </summary>
	public class QmSpec
	{
		/// <summary>
		/// The constructor is private, so the class is only used through its static methods.
		/// </summary>
		private QmSpec()
		{
		}

		private static IMiddlewareAccess MiddlewareAccess
		{
			// Each read of this property calls the factory again and nothing is cached here, so
			// every method below gets its middleware access from a fresh factory call.
			get { return MiddlewareAccessFactory.CreateInstance(); }
		}

		/// <summary>
		/// Inserts a Quality Spec (via middleware).
		/// </summary>
		/// <param name="sessionId"></param>
		/// <param name="qmSpecName">QmSpecName</param>
		/// <param name="qmSpecDesc">QmSpecDesc</param>
		/// <param name="editLevel">EditLevel</param>
		/// <param name="verId">VerId</param>
		/// <param name="startEffLocal">StartEffLocal</param>
		/// <param name="endEffLocal">EndEffLocal</param>
		/// <param name="entId">EntId</param>
		/// <param name="itemId">ItemId</param>
		/// <param name="itemCategoryId">ItemCategoryId</param>
		/// <param name="processId">ProcessId</param>
		/// <param name="operId">OperId</param>
		/// <param name="categoryId">CategoryId</param>
		/// <param name="planId">PlanId</param>
		/// <param name="numberPointsPerPage">NumberPointsPerPage</param>
		/// <param name="spare1">Spare1</param>
		/// <param name="spare2">Spare2</param>
		/// <param name="spare3">Spare3</param>
		/// <param name="spare4">Spare4</param>
		/// <param name="lastEditComment">LastEditComment</param>
		/// <param name="lastEditAt">LastEditAt</param>
		/// <param name="qmSpecId">QmSpecId</param>
		public static void Add(int sessionId, string qmSpecName, DBString qmSpecDesc,
			Nullable<int> editLevel, string verId, DateTime startEffLocal, DBDateTime endEffLocal,
			DBInt entId, DBString itemId, DBInt itemCategoryId, DBString processId, DBString operId,
			Nullable<int> categoryId, DBInt planId, DBInt numberPointsPerPage, DBString spare1,
			DBString spare2, DBString spare3, DBString spare4, DBString lastEditComment,
			out DateTime lastEditAt, out int qmSpecId)
		{
			// Add is used for inserts. The new id and edit time come back through the out
			// parameters rather than from the builder.
			XMLExecBuilder xb = new XMLExecBuilder(sessionId, "qm_spec",
				StdWriteCommands.Add);

			xb.AddParam("qm_spec_name", qmSpecName);
			xb.AddParam("qm_spec_desc", qmSpecDesc);
			xb.AddParam("edit_level", editLevel);
			xb.AddParam("ver_id", verId);
			xb.AddParam("start_eff_local", startEffLocal);
			xb.AddParam("end_eff_local", endEffLocal);
			xb.AddParam("ent_id", entId);
			xb.AddParam("item_id", itemId);
			xb.AddParam("item_category_id", itemCategoryId);
			xb.AddParam("process_id", processId);
			xb.AddParam("oper_id", operId);
			xb.AddParam("category_id", categoryId);
			xb.AddParam("plan_id", planId);
			xb.AddParam("num_pts_per_page", numberPointsPerPage);
			xb.AddParam("spare1", spare1);
			xb.AddParam("spare2", spare2);
			xb.AddParam("spare3", spare3);
			xb.AddParam("spare4", spare4);
			xb.AddParam("last_edit_comment", lastEditComment);

			// The out arguments are given in the order id, then timestamp, which is the reverse of
			// this method's own parameter list. Keep that order if the call changes.
			MiddlewareAccess.SendXMLCmd(xb.Xml, out qmSpecId, out lastEditAt);
		}

		/// <summary>
		/// Deletes a Quality Spec (via middleware).
		/// </summary>
		/// <param name="sessionId"></param>
		/// <param name="qmSpecId">QmSpecId</param>
		public static void Delete(int sessionId, int qmSpecId)
		{
			XMLExecBuilder xb = new XMLExecBuilder(sessionId, "qm_spec",
				StdWriteCommands.Delete);

			xb.AddParam("qm_spec_id", qmSpecId);
			MiddlewareAccess.SendXMLCmd(xb.Xml);
		}

		/// <summary>
		/// Deletes Quality Specs (via middleware).
		/// </summary>
		/// <param name="sessionId"></param>
		/// <param name="qmSpecId">QmSpecId</param>
		public static void DeleteAll(int sessionId, int? qmSpecId)
		{
			// DeleteAll takes a nullable id, and that value is added as given, null included.
			XMLExecBuilder xb = new XMLExecBuilder(sessionId, "qm_spec",
				StdWriteCommands.DeleteAll);

			// The id is the only parameter sent. Any further scoping of the delete is decided
			// outside this method.
			xb.AddParam("qm_spec_id", qmSpecId);
			MiddlewareAccess.SendXMLCmd(xb.Xml);
		}

		/// <summary>
		/// Gets 'all' Quality Specs (via middleware).
		/// </summary>
		/// <param name="qmSpecId">QmSpecId</param>
		/// <param name="qmSpecName">QmSpecName</param>
		/// <param name="qmSpecDesc">QmSpecDesc</param>
		/// <param name="editLevel">EditLevel</param>
		/// <param name="verId">VerId</param>
		/// <param name="startEffUtc">StartEffUtc</param>
		/// <param name="startEffLocal">StartEffLocal</param>
		/// <param name="endEffUtc">EndEffUtc</param>
		/// <param name="endEffLocal">EndEffLocal</param>
		/// <param name="entId">EntId</param>
		/// <param name="itemId">ItemId</param>
		/// <param name="itemCategoryId">ItemCategoryId</param>
		/// <param name="processId">ProcessId</param>
		/// <param name="operId">OperId</param>
		/// <param name="categoryId">CategoryId</param>
		/// <param name="planId">PlanId</param>
		/// <param name="numberPointsPerPage">NumberPointsPerPage</param>
		/// <param name="spare1">Spare1</param>
		/// <param name="spare2">Spare2</param>
		/// <param name="spare3">Spare3</param>
		/// <param name="spare4">Spare4</param>
		/// <param name="lastEditBy">LastEditBy</param>
		/// <param name="lastEditAt">LastEditAt</param>
		public static DataSet GetAll(
			Nullable<int> qmSpecId, string qmSpecName, string qmSpecDesc,
			Nullable<int> editLevel, string verId,
			Nullable<DateTime> startEffUtc, Nullable<DateTime> startEffLocal,
			Nullable<DateTime> endEffUtc, Nullable<DateTime> endEffLocal,
			Nullable<int> entId, string itemId, Nullable<int> itemCategoryId,
			string processId, string operId, Nullable<int> categoryId, Nullable<int> planId,
			Nullable<int> numberPointsPerPage, string spare1, string spare2, string spare3,
			string spare4, string lastEditBy, Nullable<DateTime> lastEditAt)
		{

			// Reads go through XMLReadBuilder and carry no session id, unlike the writes, which
			// use XMLExecBuilder with sessionId.
			XMLReadBuilder xb = new XMLReadBuilder("qm_spec", "getall");

			// Every argument is added as a filter, including null ones. How an unset filter is
			// treated is left to the builder and the middleware.
			xb.AddFilter("qm_spec_name", qmSpecName);
			xb.AddFilter("qm_spec_desc", qmSpecDesc);
			xb.AddFilter("edit_level", editLevel);
			xb.AddFilter("ver_id", verId);
			xb.AddFilter("start_eff_utc", startEffUtc);
			xb.AddFilter("start_eff_local", startEffLocal);
			xb.AddFilter("end_eff_utc", endEffUtc);
			xb.AddFilter("end_eff_local", endEffLocal);
			xb.AddFilter("ent_id", entId);
			xb.AddFilter("item_id", itemId);
			xb.AddFilter("item_category_id", itemCategoryId);
			xb.AddFilter("process_id", processId);
			xb.AddFilter("oper_id", operId);
			xb.AddFilter("category_id", categoryId);
			xb.AddFilter("plan_id", planId);
			xb.AddFilter("num_pts_per_page", numberPointsPerPage);
			xb.AddFilter("spare1", spare1);
			xb.AddFilter("spare2", spare2);
			xb.AddFilter("spare3", spare3);
			xb.AddFilter("spare4", spare4);
			xb.AddFilter("last_edit_by", lastEditBy);
			xb.AddFilter("last_edit_at", lastEditAt);
			// The key filter is added last here, while Delete and Update send qm_spec_id first.
			xb.AddFilter("qm_spec_id", qmSpecId);
			DataSet ds = MiddlewareAccess.GetDS(xb.Xml);

			return ds;
		}

		/// <summary>
		/// Gets a specific Quality Spec (via middleware).
		/// </summary>
		/// <param name="qmSpecId">QmSpecId</param>
		public static DataSet GetByKey(int qmSpecId)
		{
			// A single key filter is sent. The DataSet is returned as the middleware gives it, so
			// an unknown id is not turned into an exception here.
			XMLReadBuilder xb = new XMLReadBuilder("qm_spec", "getbykey");

			xb.AddFilter("qm_spec_id", qmSpecId);
			DataSet ds = MiddlewareAccess.GetDS(xb.Xml);

			return ds;
		}

		/// <summary>
		/// Gets some Quality Specs (via middleware).
		/// </summary>
		/// <param name="qmSpecName">QmSpecName</param>
		/// <param name="qmSpecDesc">QmSpecDesc</param>
		/// <param name="verId">VerId</param>
		/// <param name="startDate">StartDate</param>
		/// <param name="endDate">EndDate</param>
		/// <param name="entId">EntId</param>
		/// <param name="itemId">ItemId</param>
		/// <param name="itemCategoryId">ItemCategoryId</param>
		/// <param name="processId">ProcessId</param>
		/// <param name="operId">OperId</param>
		public static DataSet GetByFilter(
			string qmSpecName, string qmSpecDesc,
			string verId, DateTime? startDate, DateTime? endDate,
			int? entId, string itemId, int? itemCategoryId,
			string processId, string operId)
		{
			XMLReadBuilder xb = new XMLReadBuilder("qm_spec", "getbyfilter");

			xb.AddFilter("qm_spec_name", qmSpecName);
			xb.AddFilter("qm_spec_desc", qmSpecDesc);
			xb.AddFilter("ver_id", verId);
			// The startDate and endDate arguments filter on the local effective columns, not the
			// UTC ones.
			xb.AddFilter("start_eff_local", startDate);
			xb.AddFilter("end_eff_local", endDate);
			xb.AddFilter("ent_id", entId);
			xb.AddFilter("item_id", itemId);
			xb.AddFilter("item_category_id", itemCategoryId);
			xb.AddFilter("process_id", processId);
			xb.AddFilter("oper_id", operId);
			DataSet ds = MiddlewareAccess.GetDS(xb.Xml);

			return ds;
		}

		/// <summary>
		/// Gets some Quality Specs (via middleware).
		/// </summary>
		/// <param name="qmSpecName">QmSpecName</param>
		/// <param name="qmSpecDesc">QmSpecDesc</param>
		/// <param name="verId">VerId</param>
		/// <param name="startDate">StartDate</param>
		/// <param name="endDate">EndDate</param>
		/// <param name="entId">EntId</param>
		/// <param name="itemId">ItemId</param>
		/// <param name="itemCategoryId">ItemCategoryId</param>
		/// <param name="processId">ProcessId</param>
		/// <param name="operId">OperId</param>
		/// <param name="activeSpecs">ActiveSpecs</param>
		public static DataSet GetByFilter(
			string qmSpecName, string qmSpecDesc,
			string verId, DateTime? startDate, DateTime? endDate,
			int? entId, string itemId, int? itemCategoryId,
			string processId, string operId, bool? activeSpecs)
		{
			// This overload matches the one above and adds only the active_specs filter. Change
			// both together when a shared filter changes.
			XMLReadBuilder xb = new XMLReadBuilder("qm_spec", "getbyfilter");

			xb.AddFilter("qm_spec_name", qmSpecName);
			xb.AddFilter("qm_spec_desc", qmSpecDesc);
			xb.AddFilter("ver_id", verId);
			xb.AddFilter("start_eff_local", startDate);
			xb.AddFilter("end_eff_local", endDate);
			xb.AddFilter("ent_id", entId);
			xb.AddFilter("item_id", itemId);
			xb.AddFilter("item_category_id", itemCategoryId);
			xb.AddFilter("process_id", processId);
			xb.AddFilter("oper_id", operId);
			// A nullable bool is passed through, so a null here is sent in the same way as the
			// other unset filters.
			xb.AddFilter("active_specs", activeSpecs);
			DataSet ds = MiddlewareAccess.GetDS(xb.Xml);

			return ds;
		}

		/// <summary>
		/// Gets the number of Quality Specs that match the filter (via middleware).
		/// </summary>
		/// <param name="qmSpecName">QmSpecName</param>
		/// <param name="qmSpecDesc">QmSpecDesc</param>
		/// <param name="verId">VerId</param>
		/// <param name="startDate">StartDate</param>
		/// <param name="endDate">EndDate</param>
		/// <param name="entId">EntId</param>
		/// <param name="itemId">ItemId</param>
		/// <param name="itemCategoryId">ItemCategoryId</param>
		/// <param name="processId">ProcessId</param>
		/// <param name="operId">OperId</param>
		/// <param name="activeSpecs">ActiveSpecs</param>
		/// <param name="noOfRows">no_of_rows</param>
		public static void GetFilterCount(
			string qmSpecName, string qmSpecDesc,
			string verId, DateTime? startDate, DateTime? endDate,
			int? entId, string itemId, int? itemCategoryId,
			string processId, string operId, bool? activeSpecs, out int noOfRows)
		{
			// Set before anything can return, so the out value is always defined. It stays 0 when
			// no parser comes back or when the reply has no no_of_rows text.
			noOfRows = 0;

			// The count is built with -1 as the session id because this method takes no session
			// argument. The other write-style calls pass the caller's sessionId instead.
			XMLExecBuilder xb = new XMLExecBuilder(-1, "qm_spec",
				"getfiltercount");

			// The parameters mirror GetByFilter with activeSpecs, so a count matches that overload
			// only while both send the same set of names.
			xb.AddParam("qm_spec_name", qmSpecName);
			xb.AddParam("qm_spec_desc", qmSpecDesc);
			xb.AddParam("ver_id", verId);
			xb.AddParam("start_eff_local", startDate);
			xb.AddParam("end_eff_local", endDate);
			xb.AddParam("ent_id", entId);
			xb.AddParam("item_id", itemId);
			xb.AddParam("item_category_id", itemCategoryId);
			xb.AddParam("process_id", processId);
			xb.AddParam("oper_id", operId);
			xb.AddParam("active_specs", activeSpecs);
			XMLParser xp;
			MiddlewareAccess.SendXMLCmd(xb.Xml, out xp);
			// With no parser there is nothing to check or read, so the method returns and the
			// count stays 0.
			if (xp == null)
			{	
				return;
			}
			// The result is checked before the count element is read, so an error reply is handled
			// by CheckResult rather than being parsed as a number.
			xp.CheckResult();
			string val = string.Empty;
			val = xp.GetElemText("//no_of_rows", string.Empty);
			if (!string.IsNullOrEmpty(val))
			{
				// This is parsed with the current culture. Text that is not a whole number throws
				// FormatException, and a value beyond the int range throws OverflowException.
				noOfRows = int.Parse(val, CultureInfo.CurrentCulture);
			}
		}
			
		/// <summary>
		/// Updates a Quality Spec (via middleware).
		/// </summary>
		/// <param name="sessionId"></param>
		/// <param name="qmSpecId">QmSpecId</param>
		/// <param name="qmSpecName">QmSpecName</param>
		/// <param name="qmSpecDesc">QmSpecDesc</param>
		/// <param name="editLevel">EditLevel</param>
		/// <param name="verId">VerId</param>
		/// <param name="startEffLocal">StartEffLocal</param>
		/// <param name="endEffLocal">EndEffLocal</param>
		/// <param name="entId">EntId</param>
		/// <param name="itemId">ItemId</param>
		/// <param name="itemCategoryId">ItemCategoryId</param>
		/// <param name="processId">ProcessId</param>
		/// <param name="operId">OperId</param>
		/// <param name="categoryId">CategoryId</param>
		/// <param name="planId">PlanId</param>
		/// <param name="numberPointsPerPage">NumberPointsPerPage</param>
		/// <param name="spare1">Spare1</param>
		/// <param name="spare2">Spare2</param>
		/// <param name="spare3">Spare3</param>
		/// <param name="spare4">Spare4</param>
		/// <param name="lastEditComment">LastEditComment</param>
		/// <param name="lastEditAt">LastEditAt</param>
		public static void Update(
			int sessionId, int qmSpecId, string qmSpecName, DBString qmSpecDesc,
			int editLevel, string verId, DateTime startEffLocal, DBDateTime endEffLocal,
			DBInt entId, DBString itemId, DBInt itemCategoryId,
			DBString processId, DBString operId, int categoryId,
			DBInt planId, DBInt numberPointsPerPage, DBString spare1,
			DBString spare2, DBString spare3, DBString spare4, DBString lastEditComment,
			ref DateTime lastEditAt)
		{

			// Update sends every field. UpdateSpecific below accepts nullable
			// editLevel and categoryId.
			XMLExecBuilder xb = new XMLExecBuilder(sessionId, "qm_spec",
				StdWriteCommands.Update);

			xb.AddParam("qm_spec_id", qmSpecId);
			xb.AddParam("qm_spec_name", qmSpecName);
			xb.AddParam("qm_spec_desc", qmSpecDesc);
			// editLevel and categoryId are plain ints in this overload, so a value must always be
			// supplied for them.
			xb.AddParam("edit_level", editLevel);
			xb.AddParam("ver_id", verId);
			xb.AddParam("start_eff_local", startEffLocal);
			xb.AddParam("end_eff_local", endEffLocal);
			xb.AddParam("ent_id", entId);
			xb.AddParam("item_id", itemId);
			xb.AddParam("item_category_id", itemCategoryId);
			xb.AddParam("process_id", processId);
			xb.AddParam("oper_id", operId);
			xb.AddParam("category_id", categoryId);
			xb.AddParam("plan_id", planId);
			xb.AddParam("num_pts_per_page", numberPointsPerPage);
			xb.AddParam("spare1", spare1);
			xb.AddParam("spare2", spare2);
			xb.AddParam("spare3", spare3);
			xb.AddParam("spare4", spare4);
			xb.AddParam("last_edit_comment", lastEditComment);
			// The lastEditAt passed in goes out with the update. The out argument below then
			// overwrites the caller's variable, making the ref parameter a round trip.
			xb.AddParam("last_edit_at", lastEditAt);

			// After this returns, lastEditAt holds whatever the middleware sends back rather than
			// the value the caller supplied.
			MiddlewareAccess.SendXMLCmd(xb.Xml, out lastEditAt);
		}

		/// <summary>
		/// Updates specific fields of a Quality Spec (via middleware).
		/// </summary>
		/// <param name="qmSpecId">QmSpecId</param>
		/// <param name="qmSpecName">QmSpecName</param>
		/// <param name="qmSpecDesc">QmSpecDesc</param>
		/// <param name="editLevel">EditLevel</param>
		/// <param name="verId">VerId</param>
		/// <param name="startEffLocal">StartEffLocal</param>
		/// <param name="endEffLocal">EndEffLocal</param>
		/// <param name="entId">EntId</param>
		/// <param name="itemId">ItemId</param>
		/// <param name="itemCategoryId">ItemCategoryId</param>
		/// <param name="processId">ProcessId</param>
		/// <param name="operId">OperId</param>
		/// <param name="categoryId">CategoryId</param>
		/// <param name="planId">PlanId</param>
		/// <param name="numberPointsPerPage">NumberPointsPerPage</param>
		/// <param name="spare1">Spare1</param>
		/// <param name="spare2">Spare2</param>
		/// <param name="spare3">Spare3</param>
		/// <param name="spare4">Spare4</param>
		/// <param name="lastEditComment">LastEditComment</param>
		/// <param name="lastEditAt">LastEditAt</param>
		public static void UpdateSpecific(
			int sessionId, int qmSpecId, string qmSpecName, DBString qmSpecDesc,
			int? editLevel, string verId, DateTime startEffLocal, DBDateTime endEffLocal,
			DBInt entId, DBString itemId, DBInt itemCategoryId,
			DBString processId, DBString operId, int? categoryId,
			DBInt planId, DBInt numberPointsPerPage, DBString spare1,
			DBString spare2, DBString spare3, DBString spare4, DBString lastEditComment,
			ref DateTime? lastEditAt)
		{

			// UpdateSpecific sends the same parameter names as Update, but editLevel, categoryId and
			// lastEditAt may be null here.
			XMLExecBuilder xb = new XMLExecBuilder(sessionId, "qm_spec",
				StdWriteCommands.UpdateSpecific);

			xb.AddParam("qm_spec_id", qmSpecId);
			xb.AddParam("qm_spec_name", qmSpecName);
			xb.AddParam("qm_spec_desc", qmSpecDesc);
			xb.AddParam("edit_level", editLevel);
			xb.AddParam("ver_id", verId);
			xb.AddParam("start_eff_local", startEffLocal);
			xb.AddParam("end_eff_local", endEffLocal);
			xb.AddParam("ent_id", entId);
			xb.AddParam("item_id", itemId);
			xb.AddParam("item_category_id", itemCategoryId);
			xb.AddParam("process_id", processId);
			xb.AddParam("oper_id", operId);
			xb.AddParam("category_id", categoryId);
			xb.AddParam("plan_id", planId);
			xb.AddParam("num_pts_per_page", numberPointsPerPage);
			xb.AddParam("spare1", spare1);
			xb.AddParam("spare2", spare2);
			xb.AddParam("spare3", spare3);
			xb.AddParam("spare4", spare4);
			xb.AddParam("last_edit_comment", lastEditComment);
			// The caller's current last_edit_at is sent with the change, and on success it is
			// replaced by the value in the reply. A null is passed through as given.
			xb.AddParam("last_edit_at", lastEditAt);
			XMLParser xp;
			MiddlewareAccess.SendXMLCmd(xb.Xml, out xp);
			// With no parser the method returns without touching lastEditAt, so the caller keeps
			// the value it passed in.
			if (xp == null)
			{	
				return;
			}
			// The result is checked before last_edit_at is read, so an error reply never
			// overwrites the caller's timestamp.
			xp.CheckResult();
			string val = string.Empty;
			val = xp.GetElemText("//last_edit_at", string.Empty);
			// An empty or missing last_edit_at leaves the ref value as it was. Only a non-empty
			// reply replaces it.
			if (!string.IsNullOrEmpty(val))
			{
				// This is parsed with the current culture, so the reply text must match that
				// culture's date format or DateTime.Parse throws.
				lastEditAt = DateTime.Parse(val, CultureInfo.CurrentCulture);
			}
		}
	}

	/// <summary>
	/// C# object representation of a sample attribute
	/// </summary>
	public class SampleAttribute
	{
		#region Constructor

		/// <summary>
		/// The values are stored exactly as given, and null is accepted for any of them.
		/// </summary>
		public SampleAttribute(
			string attrDesc,
			string value,
			string notes)
		{
			AttrDesc = attrDesc;
			Value = value;
			Notes = notes;
		}

		#endregion

		#region Public Properties

        /// <summary>
        /// Attribute description
        /// </summary>
        public string AttrDesc { get; set; }


        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }


        /// <summary>
        /// Notes
        /// </summary>
        public string Notes { get; set; }

		#endregion
	}
}
