/*
 * Sends add, delete, update and read requests for sample plan records to the middleware as XML.
 * Each method creates its own middleware client from MiddlewareAccessFactory. Writes fill an
 * XMLExecBuilder tagged with the session id, and reads fill an XMLReadBuilder with no session,
 * each with one entry per field under the "sample_plan" object. Writes return the new plan id and
 * edit timestamps through out or ref arguments, and reads return the DataSet from GetDS. Nothing
 * is shared between calls.
 */
using System;
using System.Data;
using Fact.Common;
using NordaLix.Client.MiddlewareAccess;

namespace NordaLix.API.Quality
{
  /// <summary>
  /// Exposes only static methods, and the private constructor stops callers from creating
  /// instances.
  /// </summary>
  public class SamplePlan
  {
    private SamplePlan()
    {
    }

    /// <summary>
    /// Creates a plan. plan_id is not sent because SendXMLCmd supplies the generated id in planId,
    /// along with lastEditAt.
    /// </summary>
    public static void Add(int sessionId,
                           string planName,
                           DBString planDesc,
                           DBInt categoryId,
                           bool? verifiedWrite,
                           string sampleName,
                           int? resetOption,
                           DBString spare1,
                           DBString spare2,
                           DBString spare3,
                           DBString spare4,
                           DBString lastEditComment,
                           out int planId,
                           out DateTime lastEditAt)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      // Add, Delete and DeleteAll name their command as a lowercase string literal, while Update
      // and UpdateSpecific use StdWriteCommands constants.
      var xb = new XMLExecBuilder(sessionId, "sample_plan", "add");

      xb.AddParam("plan_name", planName);
      xb.AddParam("plan_desc", planDesc);
      xb.AddParam("category_id", categoryId);
      xb.AddParam("verified_write", verifiedWrite);
      xb.AddParam("sample_name", sampleName);
      xb.AddParam("reset_option", resetOption);
      xb.AddParam("spare1", spare1);
      xb.AddParam("spare2", spare2);
      xb.AddParam("spare3", spare3);
      xb.AddParam("spare4", spare4);
      xb.AddParam("last_edit_comment", lastEditComment);

      middlewareAccess.SendXMLCmd(xb.Xml, out planId, out lastEditAt);
    }

    /// <summary>
    /// Deletes one plan by its id, and no result is read back.
    /// </summary>
    public static void Delete(int sessionId,
                              int planId)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLExecBuilder(sessionId, "sample_plan", "delete");
      xb.AddParam("plan_id", planId);
      middlewareAccess.SendXMLCmd(xb.Xml);
    }

    /// <summary>
    /// Sends the deleteall command with a nullable plan id, so it can go out without an id value.
    /// </summary>
    public static void DeleteAll(int sessionId,
                                 int? planId)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLExecBuilder(sessionId, "sample_plan", "deleteall");
      xb.AddParam("plan_id", planId);
      middlewareAccess.SendXMLCmd(xb.Xml);
    }

    /// <summary>
    /// Reads plans matching any mix of the supplied filters. Unlike the frequency read, plan_id is
    /// added as the first filter.
    /// </summary>
    public static DataSet GetAll(int? planId,
                                 string planName,
                                 string planDesc,
                                 int? categoryId,
                                 bool? verifiedWrite,
                                 string sampleName,
                                 int? resetOption,
                                 string spare1,
                                 string spare2,
                                 string spare3,
                                 string spare4,
                                 string lastEditBy,
                                 DateTime? lastEditAt)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLReadBuilder("sample_plan", "getall");

      xb.AddFilter("plan_id", planId);
      xb.AddFilter("plan_name", planName);
      xb.AddFilter("plan_desc", planDesc);
      xb.AddFilter("category_id", categoryId);
      xb.AddFilter("verified_write", verifiedWrite);
      xb.AddFilter("sample_name", sampleName);
      xb.AddFilter("reset_option", resetOption);
      xb.AddFilter("spare1", spare1);
      xb.AddFilter("spare2", spare2);
      xb.AddFilter("spare3", spare3);
      xb.AddFilter("spare4", spare4);
      xb.AddFilter("last_edit_by", lastEditBy);
      xb.AddFilter("last_edit_at", lastEditAt);

      var ds = middlewareAccess.GetDS(xb.Xml);
      return ds;
    }

    /// <summary>
    /// Filters only on name and description. The command is written as "GetByFilter" in mixed case,
    /// while the other read commands here are lowercase.
    /// </summary>
    public static DataSet GetByFilter(string planName, string planDesc)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();

      DataSet ds = null;
      var xb = new XMLReadBuilder("sample_plan", "GetByFilter");
      xb.AddFilter("plan_name", planName);
      xb.AddFilter("plan_desc", planDesc);

      ds = middlewareAccess.GetDS(xb.Xml);
      return ds;
    }

    /// <summary>
    /// Looks up one plan by its non-nullable id with the getbykey command.
    /// </summary>
    public static DataSet GetByKey(int planId)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLReadBuilder("sample_plan", "getbykey");
      xb.AddFilter("plan_id", planId);

      var ds = middlewareAccess.GetDS(xb.Xml);
      return ds;
    }

    /// <summary>
    /// Full update in which verifiedWrite and resetOption are non-nullable. The samplePlan argument
    /// is sent under sample_name, the same parameter that Add fills from sampleName.
    /// </summary>
    public static void Update(int sessionId,
                              int planId,
                              string planName,
                              DBString planDesc,
                              DBInt categoryId,
                              bool verifiedWrite,
                              string samplePlan,
                              int resetOption,
                              DBString spare1,
                              DBString spare2,
                              DBString spare3,
                              DBString spare4,
                              DBString lastEditComment,
                              ref DateTime lastEditAt)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLExecBuilder(sessionId, "sample_plan", StdWriteCommands.Update);

      xb.AddParam("plan_id", planId);
      xb.AddParam("plan_name", planName);
      xb.AddParam("plan_desc", planDesc);
      xb.AddParam("category_id", categoryId);
      xb.AddParam("verified_write", verifiedWrite);
      xb.AddParam("sample_name", samplePlan);
      xb.AddParam("reset_option", resetOption);
      xb.AddParam("spare1", spare1);
      xb.AddParam("spare2", spare2);
      xb.AddParam("spare3", spare3);
      xb.AddParam("spare4", spare4);
      xb.AddParam("last_edit_comment", lastEditComment);
      // The caller's lastEditAt goes out with the request and is then replaced by the timestamp
      // SendXMLCmd returns.
      xb.AddParam("last_edit_at", lastEditAt);

      middlewareAccess.SendXMLCmd(xb.Xml, out lastEditAt);
    }

    /// <summary>
    /// Same fields as Update, but the flag, the reset option and lastEditAt may be null.
    /// </summary>
    public static void UpdateSpecific(int sessionId,
                                      int planId,
                                      string planName,
                                      DBString planDesc,
                                      DBInt categoryId,
                                      bool? verifiedWrite,
                                      string samplePlan,
                                      int? resetOption,
                                      DBString spare1,
                                      DBString spare2,
                                      DBString spare3,
                                      DBString spare4,
                                      DBString lastEditComment,
                                      ref DateTime? lastEditAt)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLExecBuilder(sessionId, "sample_plan", StdWriteCommands.UpdateSpecific);

      xb.AddParam("plan_id", planId);
      xb.AddParam("plan_name", planName);
      xb.AddParam("plan_desc", planDesc);
      xb.AddParam("category_id", categoryId);
      xb.AddParam("verified_write", verifiedWrite);
      xb.AddParam("sample_name", samplePlan);
      xb.AddParam("reset_option", resetOption);
      xb.AddParam("spare1", spare1);
      xb.AddParam("spare2", spare2);
      xb.AddParam("spare3", spare3);
      xb.AddParam("spare4", spare4);
      xb.AddParam("last_edit_comment", lastEditComment);
      xb.AddParam("last_edit_at", lastEditAt);

      // SendXMLCmd fills a non-nullable DateTime, so a temporary receives it and is then copied
      // into the nullable ref argument. After a normal return, lastEditAt therefore holds a value
      // even if the caller passed null.
      DateTime tempLastEditAt;

      middlewareAccess.SendXMLCmd(xb.Xml, out tempLastEditAt);

      lastEditAt = tempLastEditAt;
    }
  }
}
