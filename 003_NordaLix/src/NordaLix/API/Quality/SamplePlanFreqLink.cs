/*
 * Manages links between sample plans and sample frequencies, each identified by a plan id and
 * frequency id pair. Writes build an XMLExecBuilder for "sample_plan_freq_link" with the session
 * id and send it through a middleware client created in each call. Reads build an XMLReadBuilder
 * and return the DataSet from GetDS. The caller supplies the whole key, so Add returns only the
 * edit timestamp.
 */
using System;
using System.Data;
using Fact.Common;
using NordaLix.Client.MiddlewareAccess;

namespace NordaLix.API.Quality
{
  public class SamplePlanFreqLink
  {
    private SamplePlanFreqLink()
    {}

    /// <summary>
    /// Both ids are non-nullable, so every add names exactly one plan and one frequency.
    /// </summary>
    public static void Add(int sessionId,
                           int planId,
                           int freqId,
                           DBString lastEditComment,
                           out DateTime lastEditAt)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLExecBuilder(sessionId, "sample_plan_freq_link", "add");

      xb.AddParam("plan_id", planId);
      xb.AddParam("freq_id", freqId);
      xb.AddParam("last_edit_comment", lastEditComment);

      middlewareAccess.SendXMLCmd(xb.Xml, out lastEditAt);
    }

    /// <summary>
    /// Removes one link and needs both halves of the key.
    /// </summary>
    public static void Delete(int sessionId,
                              int planId,
                              int freqId)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLExecBuilder(sessionId, "sample_plan_freq_link", "delete");
      xb.AddParam("plan_id", planId);
      xb.AddParam("freq_id", freqId);
      middlewareAccess.SendXMLCmd(xb.Xml);
    }

    /// <summary>
    /// Either id may be null, so deleteall can be sent with just the plan id, just the frequency
    /// id, or neither.
    /// </summary>
    public static void DeleteAll(int sessionId,
                                 int? planId, 
                                 int? freqId)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLExecBuilder(sessionId, "sample_plan_freq_link", "deleteall");
      xb.AddParam("plan_id", planId);
      xb.AddParam("freq_id", freqId);
      middlewareAccess.SendXMLCmd(xb.Xml);
    }

    /// <summary>
    /// Filters on either id, plus the last editor and the edit time.
    /// </summary>
    public static DataSet GetAll(int? planId, int? freqId, string lastEditBy, DateTime? lastEditAt)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLReadBuilder("sample_plan_freq_link", "getall");

      xb.AddFilter("plan_id", planId);
      xb.AddFilter("freq_id", freqId);
      xb.AddFilter("last_edit_by", lastEditBy);
      xb.AddFilter("last_edit_at", lastEditAt);

      var ds = middlewareAccess.GetDS(xb.Xml);
      return ds;
    }

    /// <summary>
    /// Looks up one link by the full pair of ids.
    /// </summary>
    public static DataSet GetByKey(int planId, int freqId)
    {
      var middlewareAccess = MiddlewareAccessFactory.CreateInstance();
      var xb = new XMLReadBuilder("sample_plan_freq_link", "getbykey");
      xb.AddFilter("plan_id", planId);
      xb.AddFilter("freq_id", freqId);

      var ds = middlewareAccess.GetDS(xb.Xml);
      return ds;
    }
  }
}
