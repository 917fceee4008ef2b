/*
 * Wraps create, read, update and delete requests for sample frequency records as XML messages sent
 * to the middleware. Each write method builds an XMLExecBuilder with the caller's session id, the
 * "sample_freq" object and a command. It adds one named parameter per field and sends the message
 * with SendXMLCmd, which hands back generated ids and edit timestamps through out arguments. Read
 * methods build an XMLReadBuilder with no session id, add filters, and return the DataSet that
 * GetDS produces. No state is kept between calls, and each request gets its middleware client
 * through the MiddlewareAccess property.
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
  public class SampleFreq
  {
    private SampleFreq()
    {
    }

    /// <summary>
    /// Calls MiddlewareAccessFactory.CreateInstance on every read of the property, so each method
    /// asks the factory for its client at the moment it sends, and this class caches nothing.
    /// </summary>
    private static NordaLix.Client.Interfaces.IMiddlewareAccess MiddlewareAccess
    {
      get
      {
        return MiddlewareAccessFactory.CreateInstance();
      }
    }

    /// <summary>
    /// Creates a record. The arguments map one to one onto XML parameter names. freq_id is not sent
    /// because the new id comes back from SendXMLCmd in freqId, together with lastEditAt.
    /// </summary>
    public static void Add(int sessionId,
                           string freqName,
                           DBString freqDesc,
                           int? freqType,
                           DBDouble interval,
                           DBInt intervalUnit,
                           DBInt prodResetOption,
                           DBInt offsetStart,
                           DBInt offsetStartUnit,
                           DBInt offsetEnd,
                           DBInt offsetEndUnit,
                           DBInt samplesPerShift,
                           int? multiplier,
                           bool? enabled,
                           DBInt expiryTime,
                           DBInt expiryUnit,
                           DBInt warningTime,
                           int? warningUnit,
                           DBString spare1,
                           DBString spare2,
                           DBString spare3,
                           DBString spare4,
                           DBString lastEditComment,
                           out DateTime lastEditAt,
                           out int freqId)
    {
      // StdWriteCommands.Add selects the add command, and the session id travels inside the
      // message rather than as a separate argument to the send.
      XMLExecBuilder xb = new XMLExecBuilder(sessionId, "sample_freq", StdWriteCommands.Add);

      xb.AddParam("freq_name", freqName);
      xb.AddParam("freq_desc", freqDesc);
      xb.AddParam("freq_type", freqType);
      xb.AddParam("interval", interval);
      xb.AddParam("interval_unit", intervalUnit);
      xb.AddParam("prod_reset_option", prodResetOption);
      xb.AddParam("offset_start", offsetStart);
      xb.AddParam("offset_start_unit", offsetStartUnit);
      xb.AddParam("offset_end", offsetEnd);
      xb.AddParam("offset_end_unit", offsetEndUnit);
      xb.AddParam("samples_per_shift", samplesPerShift);
      xb.AddParam("multiplier", multiplier);
      xb.AddParam("enabled", enabled);
      xb.AddParam("expiry_time", expiryTime);
      xb.AddParam("expiry_unit", expiryUnit);
      xb.AddParam("warning_time", warningTime);
      xb.AddParam("warning_unit", warningUnit);
      xb.AddParam("spare1", spare1);
      xb.AddParam("spare2", spare2);
      xb.AddParam("spare3", spare3);
      xb.AddParam("spare4", spare4);
      xb.AddParam("last_edit_comment", lastEditComment);

      // Passes freqId before lastEditAt, the reverse of their order in this method's signature.
      MiddlewareAccess.SendXMLCmd(xb.Xml, out freqId, out lastEditAt);
    }

    /// <summary>
    /// Deletes one record by its id. Only freq_id is sent and nothing is read back.
    /// </summary>
    public static void Delete(int sessionId,
                              int freqId)
    {
      XMLExecBuilder xb = new XMLExecBuilder(sessionId, "sample_freq", StdWriteCommands.Delete);
      xb.AddParam("freq_id", freqId);
      MiddlewareAccess.SendXMLCmd(xb.Xml);
    }

    /// <summary>
    /// Same request shape as Delete, but with the deleteall command and a nullable id, so a caller
    /// can send the command without an id value.
    /// </summary>
    public static void DeleteAll(int sessionId,
                                 int? freqId)
    {
      XMLExecBuilder xb = new XMLExecBuilder(sessionId, "sample_freq", StdWriteCommands.DeleteAll);
      xb.AddParam("freq_id", freqId);
      MiddlewareAccess.SendXMLCmd(xb.Xml);
    }

    /// <summary>
    /// Reads records matching any combination of column filters. It takes plain nullable types
    /// rather than the DB wrapper types used by the write methods, and it needs no session id.
    /// </summary>
    public static DataSet GetAll(int? freqId,
                                 string freqName,
                                 string freqDesc,
                                 int? freqType,
                                 double? interval,
                                 int? intervalUnit,
                                 int? prodResetOption,
                                 int? offsetStart,
                                 int? offsetStartUnit,
                                 int? offsetEnd,
                                 int? offsetEndUnit,
                                 int? samplesPerShift,
                                 int? multiplier,
                                 bool? enabled,
                                 int? expiryTime,
                                 int? expiryUnit,
                                 int? warningTime,
                                 int? warningUnit,
                                 string spare1,
                                 string spare2,
                                 string spare3,
                                 string spare4,
                                 string lastEditBy,
                                 DateTime? lastEditAt)
    {
      XMLReadBuilder xb = new XMLReadBuilder("sample_freq", "getall");

      xb.AddFilter("freq_name", freqName);
      xb.AddFilter("freq_desc", freqDesc);
      xb.AddFilter("freq_type", freqType);
      xb.AddFilter("interval", interval);
      xb.AddFilter("interval_unit", intervalUnit);
      xb.AddFilter("prod_reset_option", prodResetOption);
      xb.AddFilter("offset_start", offsetStart);
      xb.AddFilter("offset_start_unit", offsetStartUnit);
      xb.AddFilter("offset_end", offsetEnd);
      xb.AddFilter("offset_end_unit", offsetEndUnit);
      xb.AddFilter("samples_per_shift", samplesPerShift);
      xb.AddFilter("multiplier", multiplier);
      xb.AddFilter("enabled", enabled);
      xb.AddFilter("expiry_time", expiryTime);
      xb.AddFilter("expiry_unit", expiryUnit);
      xb.AddFilter("warning_time", warningTime);
      xb.AddFilter("warning_unit", warningUnit);
      xb.AddFilter("spare1", spare1);
      xb.AddFilter("spare2", spare2);
      xb.AddFilter("spare3", spare3);
      xb.AddFilter("spare4", spare4);
      xb.AddFilter("last_edit_by", lastEditBy);
      xb.AddFilter("last_edit_at", lastEditAt);
      // freq_id is added after every other filter even though it is the first parameter of the
      // method.
      xb.AddFilter("freq_id", freqId);

      // GetDS sends the read request, and its DataSet is returned to the caller unchanged.
      DataSet ds = MiddlewareAccess.GetDS(xb.Xml);
      return ds;
    }

    /// <summary>
    /// Looks up a single record with the getbykey read command. The id is non-nullable, so a value
    /// is always supplied.
    /// </summary>
    public static DataSet GetByKey(int freqId)
    {
      XMLReadBuilder xb = new XMLReadBuilder("sample_freq", "getbykey");
      xb.AddFilter("freq_id", freqId);

      DataSet ds = MiddlewareAccess.GetDS(xb.Xml);
      return ds;
    }

    /// <summary>
    /// Narrower read that filters only on name, description and type through the getbyfilter
    /// command.
    /// </summary>
    public static DataSet GetByFilter(string freqName, string freqDesc, int? freqType)
    {
      XMLReadBuilder xb = new XMLReadBuilder("sample_freq", "getbyfilter");
      xb.AddFilter("freq_name", freqName);
      xb.AddFilter("freq_desc", freqDesc);
      xb.AddFilter("freq_type", freqType);
      DataSet ds = MiddlewareAccess.GetDS(xb.Xml);
      return ds;
    }

    /// <summary>
    /// Full update in which freqType, multiplier, enabled and warningUnit are non-nullable, so
    /// every call must supply them. UpdateSpecific accepts null for the same four, and also for
    /// lastEditAt.
    /// </summary>
    public static void Update(int sessionId,
                              int freqId,
                              string freqName,
                              DBString freqDesc,
                              int freqType,
                              DBDouble interval,
                              DBInt intervalUnit,
                              DBInt prodResetOption,
                              DBInt offsetStart,
                              DBInt offsetStartUnit,
                              DBInt offsetEnd,
                              DBInt offsetEndUnit,
                              DBInt samplesPerShift,
                              int multiplier,
                              bool enabled,
                              DBInt expiryTime,
                              DBInt expiryUnit,
                              DBInt warningTime,
                              int warningUnit,
                              DBString spare1,
                              DBString spare2,
                              DBString spare3,
                              DBString spare4,
                              DBString lastEditComment,
                              ref DateTime lastEditAt)
    {
      XMLExecBuilder xb = new XMLExecBuilder(sessionId, "sample_freq", StdWriteCommands.Update);

      xb.AddParam("freq_id", freqId);
      xb.AddParam("freq_name", freqName);
      xb.AddParam("freq_desc", freqDesc);
      xb.AddParam("freq_type", freqType);
      xb.AddParam("interval", interval);
      xb.AddParam("interval_unit", intervalUnit);
      xb.AddParam("prod_reset_option", prodResetOption);
      xb.AddParam("offset_start", offsetStart);
      xb.AddParam("offset_start_unit", offsetStartUnit);
      xb.AddParam("offset_end", offsetEnd);
      xb.AddParam("offset_end_unit", offsetEndUnit);
      xb.AddParam("samples_per_shift", samplesPerShift);
      xb.AddParam("multiplier", multiplier);
      xb.AddParam("enabled", enabled);
      xb.AddParam("expiry_time", expiryTime);
      xb.AddParam("expiry_unit", expiryUnit);
      xb.AddParam("warning_time", warningTime);
      xb.AddParam("warning_unit", warningUnit);
      xb.AddParam("spare1", spare1);
      xb.AddParam("spare2", spare2);
      xb.AddParam("spare3", spare3);
      xb.AddParam("spare4", spare4);
      xb.AddParam("last_edit_comment", lastEditComment);
      // The caller's current lastEditAt is sent with the update. The same variable is then
      // overwritten by the timestamp SendXMLCmd returns, which is why it is a ref parameter.
      xb.AddParam("last_edit_at", lastEditAt);

      MiddlewareAccess.SendXMLCmd(xb.Xml, out lastEditAt);
    }

    /// <summary>
    /// Mirrors Update with nullable arguments, but reads the reply itself through an XMLParser
    /// instead of receiving a timestamp out argument.
    /// </summary>
    public static void UpdateSpecific(int sessionId,
                                      int freqId,
                                      string freqName,
                                      DBString freqDesc,
                                      int? freqType,
                                      DBDouble interval,
                                      DBInt intervalUnit,
                                      DBInt prodResetOption,
                                      DBInt offsetStart,
                                      DBInt offsetStartUnit,
                                      DBInt offsetEnd,
                                      DBInt offsetEndUnit,
                                      DBInt samplesPerShift,
                                      int? multiplier,
                                      bool? enabled,
                                      DBInt expiryTime,
                                      DBInt expiryUnit,
                                      DBInt warningTime,
                                      int? warningUnit,
                                      DBString spare1,
                                      DBString spare2,
                                      DBString spare3,
                                      DBString spare4,
                                      DBString lastEditComment,
                                      ref DateTime? lastEditAt)
    {
      XMLExecBuilder xb = new XMLExecBuilder(sessionId, "sample_freq", StdWriteCommands.UpdateSpecific);

      xb.AddParam("freq_id", freqId);
      xb.AddParam("freq_name", freqName);
      xb.AddParam("freq_desc", freqDesc);
      xb.AddParam("freq_type", freqType);
      xb.AddParam("interval", interval);
      xb.AddParam("interval_unit", intervalUnit);
      xb.AddParam("prod_reset_option", prodResetOption);
      xb.AddParam("offset_start", offsetStart);
      xb.AddParam("offset_start_unit", offsetStartUnit);
      xb.AddParam("offset_end", offsetEnd);
      xb.AddParam("offset_end_unit", offsetEndUnit);
      xb.AddParam("samples_per_shift", samplesPerShift);
      xb.AddParam("multiplier", multiplier);
      xb.AddParam("enabled", enabled);
      xb.AddParam("expiry_time", expiryTime);
      xb.AddParam("expiry_unit", expiryUnit);
      xb.AddParam("warning_time", warningTime);
      xb.AddParam("warning_unit", warningUnit);
      xb.AddParam("spare1", spare1);
      xb.AddParam("spare2", spare2);
      xb.AddParam("spare3", spare3);
      xb.AddParam("spare4", spare4);
      xb.AddParam("last_edit_comment", lastEditComment);
      xb.AddParam("last_edit_at", lastEditAt);

      XMLParser xmlResult;
      // This overload returns the parsed reply, so the timestamp can be pulled out by element name
      // below.
      MiddlewareAccess.SendXMLCmd(xb.Xml, out xmlResult);
      // A null reply ends the method early. lastEditAt is left as the caller passed it, and
      // CheckResult is not called.
      if (xmlResult == null)
        return;

      // CheckResult runs before the timestamp is read, so any result handling it does happens
      // first.
      xmlResult.CheckResult();
      var tempLastEditAt = string.Empty;
      // GetElemText returns the supplied default of an empty string when there is no text for
      // last_edit_at, and the check below treats that as no new timestamp.
      tempLastEditAt = xmlResult.GetElemText("//last_edit_at", string.Empty);
      // With no text returned, lastEditAt keeps the value that was sent in the request.
      if (!string.IsNullOrEmpty(tempLastEditAt))
      {
        // Parsing uses the current culture, so the text must be in a format that culture accepts.
        // Otherwise DateTime.Parse throws a FormatException.
        lastEditAt = DateTime.Parse(tempLastEditAt, System.Globalization.CultureInfo.CurrentCulture);
      }

    }
  }
}
