/*
 * Wraps create, read, update and delete requests for characteristic records, sent to a middleware
 * as XML. Each write builds an XMLExecBuilder from the caller's session id, the object name
 * "characteristic" and a standard write command, adds one named parameter per field, and sends the
 * XML through the middleware access object. Each read builds an XMLReadBuilder from a query name
 * and filter values, and returns the middleware's DataSet as it comes back. The class keeps no
 * state between calls: every method gets its middleware access through the factory and builds a
 * new request. Add returns the new id and edit timestamp through out parameters. Update and
 * UpdateSpecific send the caller's last edit timestamp and replace it with the one the middleware
 * returns.
 */
using System;
using System.Data;
using System.Xml;
using Fact.Common;
using NordaLix.Client.MiddlewareAccess;
using NordaLix.Client.Interfaces;

namespace NordaLix.API.Quality
{
    /// <summary>
    /// Holds only static methods that turn typed arguments into middleware requests, so callers use
    /// it as Characteristic.Add(...), Characteristic.GetByKey(...) and so on.
    /// </summary>
    public class Characteristic
    {

        /// <summary>
        /// The constructor is private and empty, so no instances can be made and every member must
        /// stay static.
        /// </summary>
        private Characteristic()
        {
        }

        /// <summary>
        /// Each read of this property calls MiddlewareAccessFactory.CreateInstance() again, and
        /// this class caches nothing. Every request method reads it once, at the point where it
        /// sends.
        /// </summary>
        static private IMiddlewareAccess MiddlewareAccess
        {
            get { return MiddlewareAccessFactory.CreateInstance(); }
        }

        /// <summary>
        /// Sends an Add command for a new characteristic. No char_id is sent: the id and the last
        /// edit time exist only once the middleware has answered, and they reach the caller through
        /// the two out parameters. Arguments typed int?, bool?, DBInt, DBDouble and DBString are
        /// all passed to AddParam as they are, and this method adds no checks of its own.
        /// </summary>
        static public void Add(int sessionId, string charName, DBString charDesc, int? type, int uomId, int? severityCd, int? defaultChart, bool? automatedColl, DBInt timeInterval, DBInt timeIntUnit, int? numberDecimals, DBInt sampleSizeSource, int? normalSampleSize, int? minimumSampleSize, DBInt maximumSampleSize, DBInt numberDefectOpp, DBInt movAvgSpan, DBInt sigmaEst, bool? trendLimits, bool? useStdErr, DBInt clSource, DBInt samplesForCl, int? samplesBeforeCl, DBDouble stdAvg, bool? stdAvgIsTarget, DBDouble stdDeviation, DBDouble clXbar, DBDouble lclXbar, DBDouble uclXbar, DBDouble clRange, DBDouble lclRange, DBDouble uclRange, DBDouble clSigma, DBDouble lclSigma, DBDouble uclSigma, DBDouble clIx, DBDouble lclIx, DBDouble uclIx, DBDouble clImr, DBDouble lclImr, DBDouble uclImr, DBDouble clMa, DBDouble lclMa, DBDouble uclMa, DBDouble clMr, DBDouble lclMr, DBDouble uclMr, DBDouble clMs, DBDouble lclMs, DBDouble uclMs, DBDouble clP, DBDouble lclP, DBDouble uclP, DBDouble clNp, DBDouble lclNp, DBDouble uclNp, DBDouble clC, DBDouble lclC, DBDouble uclC, DBDouble clU, DBDouble lclU, DBDouble uclU, DBInt fittest, DBInt histCapabilitySigma, bool? filterByEntId, bool? filterByItemId, bool? filterByWoId, bool? filterByOperId, bool? filterByProcessId, bool? filterBySegmentReqId, bool? filterBySegmentRespId, bool? filterBySpare1, bool? filterBySpare2, bool? filterBySpare3, bool? filterBySpare4, DBString spare1, DBString spare2, DBString spare3, DBString spare4, DBString lastEditComment, out DateTime lastEditAt, out int charId)
        {
            // The session id goes into the builder once here rather than as a parameter. Reads
            // have no such argument, so only writes carry a session.
            XMLExecBuilder aBuilder = new XMLExecBuilder(sessionId, "characteristic", StdWriteCommands.Add);
            // Each string is the field name the middleware receives, and it does not always match
            // the C# argument name. For example, numberDecimals is sent as num_decimals and
            // fittest as fit_test. Renaming an argument is harmless, but changing one of these
            // strings changes the request.
            aBuilder.AddParam("char_name", charName);
            aBuilder.AddParam("char_desc", charDesc);
            // Of the write methods in this class, only Add sends a type parameter. Update and
            // UpdateSpecific build their requests without it.
            aBuilder.AddParam("type", type);
            aBuilder.AddParam("uom_id", uomId);
            aBuilder.AddParam("severity_cd", severityCd);
            aBuilder.AddParam("default_chart", defaultChart);
            aBuilder.AddParam("automated_coll", automatedColl);
            aBuilder.AddParam("time_interval", timeInterval);
            aBuilder.AddParam("time_int_unit", timeIntUnit);
            aBuilder.AddParam("num_decimals", numberDecimals);
            aBuilder.AddParam("sample_size_source", sampleSizeSource);
            aBuilder.AddParam("normal_sample_size", normalSampleSize);
            aBuilder.AddParam("minimum_sample_size", minimumSampleSize);
            aBuilder.AddParam("maximum_sample_size", maximumSampleSize);
            aBuilder.AddParam("num_defect_opp", numberDefectOpp);
            aBuilder.AddParam("mov_avg_span", movAvgSpan);
            aBuilder.AddParam("sigma_est", sigmaEst);
            aBuilder.AddParam("trend_limits", trendLimits);
            aBuilder.AddParam("use_std_err", useStdErr);
            // cl_source, samples_for_cl and samples_before_cl are sent next to the limit values
            // that follow. samples_before_cl takes an int?, while the other two take DBInt.
            aBuilder.AddParam("cl_source", clSource);
            aBuilder.AddParam("samples_for_cl", samplesForCl);
            aBuilder.AddParam("samples_before_cl", samplesBeforeCl);
            aBuilder.AddParam("std_avg", stdAvg);
            aBuilder.AddParam("std_avg_is_target", stdAvgIsTarget);
            aBuilder.AddParam("std_deviation", stdDeviation);
            // From here the limits go in groups of three per suffix, always in the order cl_,
            // lcl_, ucl_, and the same suffixes and order repeat in Update and UpdateSpecific. If
            // a suffix is added, it needs all three names in each write method and in the large
            // GetAll.
            aBuilder.AddParam("cl_xbar", clXbar);
            aBuilder.AddParam("lcl_xbar", lclXbar);
            aBuilder.AddParam("ucl_xbar", uclXbar);
            aBuilder.AddParam("cl_range", clRange);
            aBuilder.AddParam("lcl_range", lclRange);
            aBuilder.AddParam("ucl_range", uclRange);
            aBuilder.AddParam("cl_sigma", clSigma);
            aBuilder.AddParam("lcl_sigma", lclSigma);
            aBuilder.AddParam("ucl_sigma", uclSigma);
            aBuilder.AddParam("cl_ix", clIx);
            aBuilder.AddParam("lcl_ix", lclIx);
            aBuilder.AddParam("ucl_ix", uclIx);
            aBuilder.AddParam("cl_imr", clImr);
            aBuilder.AddParam("lcl_imr", lclImr);
            aBuilder.AddParam("ucl_imr", uclImr);
            aBuilder.AddParam("cl_ma", clMa);
            aBuilder.AddParam("lcl_ma", lclMa);
            aBuilder.AddParam("ucl_ma", uclMa);
            aBuilder.AddParam("cl_mr", clMr);
            aBuilder.AddParam("lcl_mr", lclMr);
            aBuilder.AddParam("ucl_mr", uclMr);
            aBuilder.AddParam("cl_ms", clMs);
            aBuilder.AddParam("lcl_ms", lclMs);
            aBuilder.AddParam("ucl_ms", uclMs);
            aBuilder.AddParam("cl_p", clP);
            aBuilder.AddParam("lcl_p", lclP);
            aBuilder.AddParam("ucl_p", uclP);
            aBuilder.AddParam("cl_np", clNp);
            aBuilder.AddParam("lcl_np", lclNp);
            aBuilder.AddParam("ucl_np", uclNp);
            aBuilder.AddParam("cl_c", clC);
            aBuilder.AddParam("lcl_c", lclC);
            aBuilder.AddParam("ucl_c", uclC);
            aBuilder.AddParam("cl_u", clU);
            aBuilder.AddParam("lcl_u", lclU);
            aBuilder.AddParam("ucl_u", uclU);
            // The argument named fittest is sent under fit_test, and the same mapping is used in
            // every method that sends it.
            aBuilder.AddParam("fit_test", fittest);
            aBuilder.AddParam("hist_capability_sigma", histCapabilitySigma);
            // The eleven filter_by_ flags are sent as booleans. The four filter_by_spareN flags go
            // together with the four spareN strings sent just below them.
            aBuilder.AddParam("filter_by_ent_id", filterByEntId);
            aBuilder.AddParam("filter_by_item_id", filterByItemId);
            aBuilder.AddParam("filter_by_wo_id", filterByWoId);
            aBuilder.AddParam("filter_by_oper_id", filterByOperId);
            aBuilder.AddParam("filter_by_process_id", filterByProcessId);
            aBuilder.AddParam("filter_by_segment_req_id", filterBySegmentReqId);
            aBuilder.AddParam("filter_by_segment_resp_id", filterBySegmentRespId);
            aBuilder.AddParam("filter_by_spare1", filterBySpare1);
            aBuilder.AddParam("filter_by_spare2", filterBySpare2);
            aBuilder.AddParam("filter_by_spare3", filterBySpare3);
            aBuilder.AddParam("filter_by_spare4", filterBySpare4);
            aBuilder.AddParam("spare1", spare1);
            aBuilder.AddParam("spare2", spare2);
            aBuilder.AddParam("spare3", spare3);
            aBuilder.AddParam("spare4", spare4);
            // The edit comment is sent with the Add command. The time of the edit is not sent; it
            // comes back from the middleware.
            aBuilder.AddParam("last_edit_comment", lastEditComment);
            // SendXMLCmd fills charId and lastEditAt from the middleware's reply. Because they are
            // out parameters, the caller's previous values are never read.
            MiddlewareAccess.SendXMLCmd(aBuilder.Xml, out charId, out lastEditAt);
        }

        /// <summary>
        /// Delete characteristic
        /// </summary>
        /// <param name="charId">id of characteristic to delete</param>
        static public void Delete(int sessionId, int charId)
        {
            // Delete identifies the record only by the non-nullable char_id, and the session id
            // goes into the builder.
            XMLExecBuilder aBuilder = new XMLExecBuilder(sessionId, "characteristic", StdWriteCommands.Delete);
            aBuilder.AddParam("char_id", charId);
            // This overload of SendXMLCmd returns nothing to the caller, so Delete gives no result
            // value and no timestamp.
            MiddlewareAccess.SendXMLCmd(aBuilder.Xml);
        }

        /// <summary>
        /// Delete all characteristics for input char_id
        /// </summary>
        static public void DeleteAll(int sessionId, int? charId)
        {
            // Uses the DeleteAll command on the same object name. Unlike Delete, it takes a
            // nullable charId.
            XMLExecBuilder aBuilder = new XMLExecBuilder(sessionId, "characteristic", StdWriteCommands.DeleteAll);
            // A null charId is handed to AddParam as it is, and this method adds no check before
            // sending.
            aBuilder.AddParam("char_id", charId);
            MiddlewareAccess.SendXMLCmd(aBuilder.Xml);
        }

        /// <summary>
        /// Get all characteristics, filtered if params are not null
		/// </summary>
		static public DataSet GetAll(int? charId, string charName, string charDesc, int? type, int? uomId, int? severityCd, int? defaultChart, bool? automatedColl, int? timeInterval, int? timeIntUnit, int? numberDecimals, int? sampleSizeSource, int? normalSampleSize, int? minimumSampleSize, int? maximumSampleSize, int? numberDefectOpp, int? movAvgSpan, int? sigmaEst, bool? trendLimits, bool? useStdErr, int? clSource, int? samplesForCl, double? stdAvg, bool? stdAvgIsTarget, double? stdDeviation, double? clXbar, double? lclXbar, double? uclXbar, double? clRange, double? lclRange, double? uclRange, double? clSigma, double? lclSigma, double? uclSigma, double? clIx, double? lclIx, double? uclIx, double? clImr, double? lclImr, double? uclImr, double? clMa, double? lclMa, double? uclMa, double? clMr, double? lclMr, double? uclMr, double? clMs, double? lclMs, double? uclMs, double? clP, double? lclP, double? uclP, double? clNp, double? lclNp, double? uclNp, double? clC, double? lclC, double? uclC, double? clU, double? lclU, double? uclU, int? fittest, int? histCapabilitySigma, bool? filterByEntId, bool? filterByItemId, bool? filterByWoId, bool? filterByOperId, bool? filterByProcessId, bool? filterBySegmentReqId, bool? filterBySegmentRespId, bool? filterBySpare1, bool? filterBySpare2, bool? filterBySpare3, bool? filterBySpare4, string spare1, string spare2, string spare3, string spare4, string lastEditBy, DateTime? lastEditAt)
        {
            // Reads take no session id: XMLReadBuilder is built from just the object name and the
            // query name "getall".
            XMLReadBuilder aBuilder = new XMLReadBuilder("characteristic", "getall");
            // Each argument becomes a filter under the same field names the write methods use,
            // plus char_id, last_edit_by and last_edit_at.
            aBuilder.AddFilter("char_id", charId);
            aBuilder.AddFilter("char_name", charName);
            aBuilder.AddFilter("char_desc", charDesc);
            aBuilder.AddFilter("type", type);
            aBuilder.AddFilter("uom_id", uomId);
            aBuilder.AddFilter("severity_cd", severityCd);
            aBuilder.AddFilter("default_chart", defaultChart);
            aBuilder.AddFilter("automated_coll", automatedColl);
            aBuilder.AddFilter("time_interval", timeInterval);
            aBuilder.AddFilter("time_int_unit", timeIntUnit);
            aBuilder.AddFilter("num_decimals", numberDecimals);
            aBuilder.AddFilter("sample_size_source", sampleSizeSource);
            aBuilder.AddFilter("normal_sample_size", normalSampleSize);
            aBuilder.AddFilter("minimum_sample_size", minimumSampleSize);
            aBuilder.AddFilter("maximum_sample_size", maximumSampleSize);
            aBuilder.AddFilter("num_defect_opp", numberDefectOpp);
            aBuilder.AddFilter("mov_avg_span", movAvgSpan);
            aBuilder.AddFilter("sigma_est", sigmaEst);
            aBuilder.AddFilter("trend_limits", trendLimits);
            aBuilder.AddFilter("use_std_err", useStdErr);
            aBuilder.AddFilter("cl_source", clSource);
            aBuilder.AddFilter("samples_for_cl", samplesForCl);
            // The statistical filters take plain double?, not the DBDouble type the write methods
            // use for the same fields.
            aBuilder.AddFilter("std_avg", stdAvg);
            aBuilder.AddFilter("std_avg_is_target", stdAvgIsTarget);
            aBuilder.AddFilter("std_deviation", stdDeviation);
            aBuilder.AddFilter("cl_xbar", clXbar);
            aBuilder.AddFilter("lcl_xbar", lclXbar);
            aBuilder.AddFilter("ucl_xbar", uclXbar);
            aBuilder.AddFilter("cl_range", clRange);
            aBuilder.AddFilter("lcl_range", lclRange);
            aBuilder.AddFilter("ucl_range", uclRange);
            aBuilder.AddFilter("cl_sigma", clSigma);
            aBuilder.AddFilter("lcl_sigma", lclSigma);
            aBuilder.AddFilter("ucl_sigma", uclSigma);
            aBuilder.AddFilter("cl_ix", clIx);
            aBuilder.AddFilter("lcl_ix", lclIx);
            aBuilder.AddFilter("ucl_ix", uclIx);
            aBuilder.AddFilter("cl_imr", clImr);
            aBuilder.AddFilter("lcl_imr", lclImr);
            aBuilder.AddFilter("ucl_imr", uclImr);
            aBuilder.AddFilter("cl_ma", clMa);
            aBuilder.AddFilter("lcl_ma", lclMa);
            aBuilder.AddFilter("ucl_ma", uclMa);
            aBuilder.AddFilter("cl_mr", clMr);
            aBuilder.AddFilter("lcl_mr", lclMr);
            aBuilder.AddFilter("ucl_mr", uclMr);
            aBuilder.AddFilter("cl_ms", clMs);
            aBuilder.AddFilter("lcl_ms", lclMs);
            aBuilder.AddFilter("ucl_ms", uclMs);
            aBuilder.AddFilter("cl_p", clP);
            aBuilder.AddFilter("lcl_p", lclP);
            aBuilder.AddFilter("ucl_p", uclP);
            aBuilder.AddFilter("cl_np", clNp);
            aBuilder.AddFilter("lcl_np", lclNp);
            aBuilder.AddFilter("ucl_np", uclNp);
            aBuilder.AddFilter("cl_c", clC);
            aBuilder.AddFilter("lcl_c", lclC);
            aBuilder.AddFilter("ucl_c", uclC);
            aBuilder.AddFilter("cl_u", clU);
            aBuilder.AddFilter("lcl_u", lclU);
            aBuilder.AddFilter("ucl_u", uclU);
            aBuilder.AddFilter("fit_test", fittest);
            aBuilder.AddFilter("hist_capability_sigma", histCapabilitySigma);
            aBuilder.AddFilter("filter_by_ent_id", filterByEntId);
            aBuilder.AddFilter("filter_by_item_id", filterByItemId);
            aBuilder.AddFilter("filter_by_wo_id", filterByWoId);
            aBuilder.AddFilter("filter_by_oper_id", filterByOperId);
            aBuilder.AddFilter("filter_by_process_id", filterByProcessId);
            aBuilder.AddFilter("filter_by_segment_req_id", filterBySegmentReqId);
            aBuilder.AddFilter("filter_by_segment_resp_id", filterBySegmentRespId);
            aBuilder.AddFilter("filter_by_spare1", filterBySpare1);
            aBuilder.AddFilter("filter_by_spare2", filterBySpare2);
            aBuilder.AddFilter("filter_by_spare3", filterBySpare3);
            aBuilder.AddFilter("filter_by_spare4", filterBySpare4);
            aBuilder.AddFilter("spare1", spare1);
            aBuilder.AddFilter("spare2", spare2);
            aBuilder.AddFilter("spare3", spare3);
            aBuilder.AddFilter("spare4", spare4);
            // last_edit_by appears only as a read filter in this class, and none of the write
            // methods here send it.
            aBuilder.AddFilter("last_edit_by", lastEditBy);
            // lastEditAt is a nullable DateTime here, so a caller can leave the edit time out of
            // the filter.
            aBuilder.AddFilter("last_edit_at", lastEditAt);
            // GetDS returns the DataSet the middleware produces for this query, and this method
            // does no further processing.
            return MiddlewareAccess.GetDS(aBuilder.Xml);
        }

        /// <summary>
        /// Get all characteristics, filtered by id, name and description where those are not null
        /// </summary>
        static public DataSet GetAll(int? charId, string charName, string charDesc)
        {
            // Uses the same "getall" query name as the large overload but sends only the three
            // identifying filters, so a caller can search by id, name or description without
            // passing every field.
            XMLReadBuilder aBuilder = new XMLReadBuilder("characteristic", "getall");
            aBuilder.AddFilter("char_id", charId);
            aBuilder.AddFilter("char_name", charName);
            aBuilder.AddFilter("char_desc", charDesc);
            return MiddlewareAccess.GetDS(aBuilder.Xml);
        }

        /// <summary>
        /// Get a specific characteristic
        /// </summary>
        /// <param name="charId">id of characteristic to get</param>
        static public DataSet GetByKey(int charId)
        {
            // Uses the separate "getbykey" query. charId is a non-nullable int, so a key value is
            // always supplied.
            XMLReadBuilder aBuilder = new XMLReadBuilder("characteristic", "getbykey");
            aBuilder.AddFilter("char_id", charId);
            return MiddlewareAccess.GetDS(aBuilder.Xml);
        }

        /// <summary>
        /// Get a collection of characteristics filtered by filter params
        /// </summary>
        static public DataSet GetByFilter(string charName, string charDesc, int? categoryId, int? type, int? severityCd)
        {
            // "getbyfilter" accepts category_id, which none of the write methods in this class
            // send as a field.
            XMLReadBuilder aBuilder = new XMLReadBuilder("characteristic", "getbyfilter");
            aBuilder.AddFilter("char_name", charName);
            aBuilder.AddFilter("char_desc", charDesc);
            aBuilder.AddFilter("category_id", categoryId);
            aBuilder.AddFilter("type", type);
            aBuilder.AddFilter("severity_cd", severityCd);
            return MiddlewareAccess.GetDS(aBuilder.Xml);
        }

        /// <summary>
        /// Get a collection of characteristics by qm spec filter
        /// </summary>
        /// <param name="qmSpecIdList">comma seperated list of qm specs</param>
        static public DataSet GetByQMSpec(string qmSpecIdList)
        {
            XMLReadBuilder aBuilder = new XMLReadBuilder("characteristic", "getbyqmspec");
            // The comma-separated list goes out as one string under qm_spec_id_list. This method
            // neither splits it nor checks it.
            aBuilder.AddFilter("qm_spec_id_list", qmSpecIdList);
            return MiddlewareAccess.GetDS(aBuilder.Xml);

        }

        /// <summary>
        /// Update takes many fields as non-nullable int and bool, so every call sends a value for
        /// each of them. lastEditAt is passed by ref: the caller's value is sent, and then the
        /// returned value replaces it.
        /// </summary>
        static public void Update(int sessionId, int charId, string charName, DBString charDesc, int uomId, int severityCd, int defaultChart, bool automatedColl, DBInt timeInterval, DBInt timeIntUnit, int numberDecimals, DBInt sampleSizeSource, int normalSampleSize, int minimumSampleSize, DBInt maximumSampleSize, DBInt numberDefectOpp, DBInt movAvgSpan, DBInt sigmaEst, bool trendLimits, bool useStdErr, DBInt clSource, DBInt samplesForCl, int samplesBeforeCl, DBDouble stdAvg, bool stdAvgIsTarget, DBDouble stdDeviation, DBDouble clXbar, DBDouble lclXbar, DBDouble uclXbar, DBDouble clRange, DBDouble lclRange, DBDouble uclRange, DBDouble clSigma, DBDouble lclSigma, DBDouble uclSigma, DBDouble clIx, DBDouble lclIx, DBDouble uclIx, DBDouble clImr, DBDouble lclImr, DBDouble uclImr, DBDouble clMa, DBDouble lclMa, DBDouble uclMa, DBDouble clMr, DBDouble lclMr, DBDouble uclMr, DBDouble clMs, DBDouble lclMs, DBDouble uclMs, DBDouble clP, DBDouble lclP, DBDouble uclP, DBDouble clNp, DBDouble lclNp, DBDouble uclNp, DBDouble clC, DBDouble lclC, DBDouble uclC, DBDouble clU, DBDouble lclU, DBDouble uclU, DBInt fittest, DBInt histCapabilitySigma, bool filterByEntId, bool filterByItemId, bool filterByWoId, bool filterByOperId, bool filterByProcessId, bool filterBySegmentReqId, bool filterBySegmentRespId, bool filterBySpare1, bool filterBySpare2, bool filterBySpare3, bool filterBySpare4, DBString spare1, DBString spare2, DBString spare3, DBString spare4, DBString lastEditComment, ref DateTime lastEditAt)
        {
            // Uses the standard Update command, and the record is identified by the char_id
            // parameter added next.
            XMLExecBuilder aBuilder = new XMLExecBuilder(sessionId, "characteristic", StdWriteCommands.Update);
            // char_id selects the record to change, and char_name is sent with it.
            aBuilder.AddParam("char_id", charId);
            aBuilder.AddParam("char_name", charName);
            aBuilder.AddParam("char_desc", charDesc);
            // The parameters skip from char_desc to uom_id, so no type is sent by Update.
            aBuilder.AddParam("uom_id", uomId);
            aBuilder.AddParam("severity_cd", severityCd);
            aBuilder.AddParam("default_chart", defaultChart);
            aBuilder.AddParam("automated_coll", automatedColl);
            aBuilder.AddParam("time_interval", timeInterval);
            aBuilder.AddParam("time_int_unit", timeIntUnit);
            aBuilder.AddParam("num_decimals", numberDecimals);
            aBuilder.AddParam("sample_size_source", sampleSizeSource);
            aBuilder.AddParam("normal_sample_size", normalSampleSize);
            aBuilder.AddParam("minimum_sample_size", minimumSampleSize);
            aBuilder.AddParam("maximum_sample_size", maximumSampleSize);
            aBuilder.AddParam("num_defect_opp", numberDefectOpp);
            aBuilder.AddParam("mov_avg_span", movAvgSpan);
            aBuilder.AddParam("sigma_est", sigmaEst);
            aBuilder.AddParam("trend_limits", trendLimits);
            aBuilder.AddParam("use_std_err", useStdErr);
            aBuilder.AddParam("cl_source", clSource);
            aBuilder.AddParam("samples_for_cl", samplesForCl);
            aBuilder.AddParam("samples_before_cl", samplesBeforeCl);
            aBuilder.AddParam("std_avg", stdAvg);
            aBuilder.AddParam("std_avg_is_target", stdAvgIsTarget);
            aBuilder.AddParam("std_deviation", stdDeviation);
            aBuilder.AddParam("cl_xbar", clXbar);
            aBuilder.AddParam("lcl_xbar", lclXbar);
            aBuilder.AddParam("ucl_xbar", uclXbar);
            aBuilder.AddParam("cl_range", clRange);
            aBuilder.AddParam("lcl_range", lclRange);
            aBuilder.AddParam("ucl_range", uclRange);
            aBuilder.AddParam("cl_sigma", clSigma);
            aBuilder.AddParam("lcl_sigma", lclSigma);
            aBuilder.AddParam("ucl_sigma", uclSigma);
            aBuilder.AddParam("cl_ix", clIx);
            aBuilder.AddParam("lcl_ix", lclIx);
            aBuilder.AddParam("ucl_ix", uclIx);
            aBuilder.AddParam("cl_imr", clImr);
            aBuilder.AddParam("lcl_imr", lclImr);
            aBuilder.AddParam("ucl_imr", uclImr);
            aBuilder.AddParam("cl_ma", clMa);
            aBuilder.AddParam("lcl_ma", lclMa);
            aBuilder.AddParam("ucl_ma", uclMa);
            aBuilder.AddParam("cl_mr", clMr);
            aBuilder.AddParam("lcl_mr", lclMr);
            aBuilder.AddParam("ucl_mr", uclMr);
            aBuilder.AddParam("cl_ms", clMs);
            aBuilder.AddParam("lcl_ms", lclMs);
            aBuilder.AddParam("ucl_ms", uclMs);
            aBuilder.AddParam("cl_p", clP);
            aBuilder.AddParam("lcl_p", lclP);
            aBuilder.AddParam("ucl_p", uclP);
            aBuilder.AddParam("cl_np", clNp);
            aBuilder.AddParam("lcl_np", lclNp);
            aBuilder.AddParam("ucl_np", uclNp);
            aBuilder.AddParam("cl_c", clC);
            aBuilder.AddParam("lcl_c", lclC);
            aBuilder.AddParam("ucl_c", uclC);
            aBuilder.AddParam("cl_u", clU);
            aBuilder.AddParam("lcl_u", lclU);
            aBuilder.AddParam("ucl_u", uclU);
            aBuilder.AddParam("fit_test", fittest);
            aBuilder.AddParam("hist_capability_sigma", histCapabilitySigma);
            aBuilder.AddParam("filter_by_ent_id", filterByEntId);
            aBuilder.AddParam("filter_by_item_id", filterByItemId);
            aBuilder.AddParam("filter_by_wo_id", filterByWoId);
            aBuilder.AddParam("filter_by_oper_id", filterByOperId);
            aBuilder.AddParam("filter_by_process_id", filterByProcessId);
            aBuilder.AddParam("filter_by_segment_req_id", filterBySegmentReqId);
            aBuilder.AddParam("filter_by_segment_resp_id", filterBySegmentRespId);
            aBuilder.AddParam("filter_by_spare1", filterBySpare1);
            aBuilder.AddParam("filter_by_spare2", filterBySpare2);
            aBuilder.AddParam("filter_by_spare3", filterBySpare3);
            aBuilder.AddParam("filter_by_spare4", filterBySpare4);
            aBuilder.AddParam("spare1", spare1);
            aBuilder.AddParam("spare2", spare2);
            aBuilder.AddParam("spare3", spare3);
            aBuilder.AddParam("spare4", spare4);
            aBuilder.AddParam("last_edit_comment", lastEditComment);
            // The timestamp the caller holds goes into the request as last_edit_at before anything
            // is overwritten.
            aBuilder.AddParam("last_edit_at", lastEditAt);
            // The same variable receives, through out, the last edit time from the middleware's
            // reply. After a successful call, the caller holds the new timestamp and can pass it
            // to the next Update.
            MiddlewareAccess.SendXMLCmd(aBuilder.Xml, out lastEditAt);
        }

		/// <summary>
		/// Update specific characteristic
		/// </summary>
		static public void UpdateSpecific(int sessionId, int charId, string charName, DBString charDesc, int? uomId, int? severityCd, int? defaultChart, bool? automatedColl, DBInt timeInterval, DBInt timeIntUnit, int? numberDecimals, DBInt sampleSizeSource, int? normalSampleSize, int? minimumSampleSize, DBInt maximumSampleSize, DBInt numberDefectOpp, DBInt movAvgSpan, DBInt sigmaEst, bool? trendLimits, bool? useStdErr, DBInt clSource, DBInt samplesForCl, int? samplesBeforeCl, DBDouble stdAvg, bool? stdAvgIsTarget, DBDouble stdDeviation, DBDouble clXbar, DBDouble lclXbar, DBDouble uclXbar, DBDouble clRange, DBDouble lclRange, DBDouble uclRange, DBDouble clSigma, DBDouble lclSigma, DBDouble uclSigma, DBDouble clIx, DBDouble lclIx, DBDouble uclIx, DBDouble clImr, DBDouble lclImr, DBDouble uclImr, DBDouble clMa, DBDouble lclMa, DBDouble uclMa, DBDouble clMr, DBDouble lclMr, DBDouble uclMr, DBDouble clMs, DBDouble lclMs, DBDouble uclMs, DBDouble clP, DBDouble lclP, DBDouble uclP, DBDouble clNp, DBDouble lclNp, DBDouble uclNp, DBDouble clC, DBDouble lclC, DBDouble uclC, DBDouble clU, DBDouble lclU, DBDouble uclU, DBInt fittest, DBInt histCapabilitySigma, bool? filterByEntId, bool? filterByItemId, bool? filterByWoId, bool? filterByOperId, bool? filterByProcessId, bool? filterBySegmentReqId, bool? filterBySegmentRespId, bool? filterBySpare1, bool? filterBySpare2, bool? filterBySpare3, bool? filterBySpare4, DBString spare1, DBString spare2, DBString spare3, DBString spare4, DBString lastEditComment, ref DateTime? lastEditAt)
		{
			// UpdateSpecific uses its own command and takes the fields as nullable types or DBInt,
			// DBDouble and DBString. The caller can therefore pass null for fields, and AddParam
			// receives each one as it is. char_id and char_name are still sent as a non-nullable
			// int and a string.
			XMLExecBuilder aBuilder = new XMLExecBuilder(sessionId, "characteristic", StdWriteCommands.UpdateSpecific);
			aBuilder.AddParam("char_id", charId);
			aBuilder.AddParam("char_name", charName);
			aBuilder.AddParam("char_desc", charDesc);
			aBuilder.AddParam("uom_id", uomId);
			aBuilder.AddParam("severity_cd", severityCd);
			aBuilder.AddParam("default_chart", defaultChart);
			aBuilder.AddParam("automated_coll", automatedColl);
			aBuilder.AddParam("time_interval", timeInterval);
			aBuilder.AddParam("time_int_unit", timeIntUnit);
			aBuilder.AddParam("num_decimals", numberDecimals);
			aBuilder.AddParam("sample_size_source", sampleSizeSource);
			aBuilder.AddParam("normal_sample_size", normalSampleSize);
			aBuilder.AddParam("minimum_sample_size", minimumSampleSize);
			aBuilder.AddParam("maximum_sample_size", maximumSampleSize);
			aBuilder.AddParam("num_defect_opp", numberDefectOpp);
			aBuilder.AddParam("mov_avg_span", movAvgSpan);
			aBuilder.AddParam("sigma_est", sigmaEst);
			aBuilder.AddParam("trend_limits", trendLimits);
			aBuilder.AddParam("use_std_err", useStdErr);
			aBuilder.AddParam("cl_source", clSource);
			aBuilder.AddParam("samples_for_cl", samplesForCl);
			aBuilder.AddParam("samples_before_cl", samplesBeforeCl);
			aBuilder.AddParam("std_avg", stdAvg);
			aBuilder.AddParam("std_avg_is_target", stdAvgIsTarget);
			aBuilder.AddParam("std_deviation", stdDeviation);
			aBuilder.AddParam("cl_xbar", clXbar);
			aBuilder.AddParam("lcl_xbar", lclXbar);
			aBuilder.AddParam("ucl_xbar", uclXbar);
			aBuilder.AddParam("cl_range", clRange);
			aBuilder.AddParam("lcl_range", lclRange);
			aBuilder.AddParam("ucl_range", uclRange);
			aBuilder.AddParam("cl_sigma", clSigma);
			aBuilder.AddParam("lcl_sigma", lclSigma);
			aBuilder.AddParam("ucl_sigma", uclSigma);
			aBuilder.AddParam("cl_ix", clIx);
			aBuilder.AddParam("lcl_ix", lclIx);
			aBuilder.AddParam("ucl_ix", uclIx);
			aBuilder.AddParam("cl_imr", clImr);
			aBuilder.AddParam("lcl_imr", lclImr);
			aBuilder.AddParam("ucl_imr", uclImr);
			aBuilder.AddParam("cl_ma", clMa);
			aBuilder.AddParam("lcl_ma", lclMa);
			aBuilder.AddParam("ucl_ma", uclMa);
			aBuilder.AddParam("cl_mr", clMr);
			aBuilder.AddParam("lcl_mr", lclMr);
			aBuilder.AddParam("ucl_mr", uclMr);
			aBuilder.AddParam("cl_ms", clMs);
			aBuilder.AddParam("lcl_ms", lclMs);
			aBuilder.AddParam("ucl_ms", uclMs);
			aBuilder.AddParam("cl_p", clP);
			aBuilder.AddParam("lcl_p", lclP);
			aBuilder.AddParam("ucl_p", uclP);
			aBuilder.AddParam("cl_np", clNp);
			aBuilder.AddParam("lcl_np", lclNp);
			aBuilder.AddParam("ucl_np", uclNp);
			aBuilder.AddParam("cl_c", clC);
			aBuilder.AddParam("lcl_c", lclC);
			aBuilder.AddParam("ucl_c", uclC);
			aBuilder.AddParam("cl_u", clU);
			aBuilder.AddParam("lcl_u", lclU);
			aBuilder.AddParam("ucl_u", uclU);
			aBuilder.AddParam("fit_test", fittest);
			aBuilder.AddParam("hist_capability_sigma", histCapabilitySigma);
			aBuilder.AddParam("filter_by_ent_id", filterByEntId);
			aBuilder.AddParam("filter_by_item_id", filterByItemId);
			aBuilder.AddParam("filter_by_wo_id", filterByWoId);
			aBuilder.AddParam("filter_by_oper_id", filterByOperId);
			aBuilder.AddParam("filter_by_process_id", filterByProcessId);
			aBuilder.AddParam("filter_by_segment_req_id", filterBySegmentReqId);
			aBuilder.AddParam("filter_by_segment_resp_id", filterBySegmentRespId);
			aBuilder.AddParam("filter_by_spare1", filterBySpare1);
			aBuilder.AddParam("filter_by_spare2", filterBySpare2);
			aBuilder.AddParam("filter_by_spare3", filterBySpare3);
			aBuilder.AddParam("filter_by_spare4", filterBySpare4);
			aBuilder.AddParam("spare1", spare1);
			aBuilder.AddParam("spare2", spare2);
			aBuilder.AddParam("spare3", spare3);
			aBuilder.AddParam("spare4", spare4);
			aBuilder.AddParam("last_edit_comment", lastEditComment);
			// lastEditAt is a nullable DateTime passed by ref, and its current value, which may be
			// null, is sent as last_edit_at.
			aBuilder.AddParam("last_edit_at", lastEditAt);
			// Unlike Update, this method takes the reply as an XMLParser and reads the timestamp
			// out of it itself.
			XMLParser aResultXml;
			// This overload of SendXMLCmd hands back the reply document through aResultXml.
			MiddlewareAccess.SendXMLCmd(aBuilder.Xml, out aResultXml);
			// If no reply document comes back, the method returns here, and lastEditAt keeps
			// whatever value the caller passed in.
			if (aResultXml == null)
				return;
			// CheckResult is called on the reply before any field is read from it.
			aResultXml.CheckResult();
			// lDummy holds the raw timestamp text from the reply.
			string lDummy = string.Empty;
			// The XPath "//last_edit_at" matches an element of that name at any depth in the
			// reply. The empty string given as the second argument is the fallback value passed to
			// GetElemText.
			lDummy = aResultXml.GetElemText("//last_edit_at", string.Empty);
			// If the text is empty, the caller's lastEditAt is left as it was, the same as when no
			// reply document comes back.
			if (!string.IsNullOrEmpty(lDummy))
				lastEditAt = System.DateTime.Parse(lDummy, System.Globalization.CultureInfo.CurrentCulture);
		}
    }
}
