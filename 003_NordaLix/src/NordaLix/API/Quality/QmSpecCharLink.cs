///////////////////////////////////////////////////////////////////////////////////////////////////
// File:            QmSpecCharLink.cs
// Description:     Links QM specs to inspection characteristics
///////////////////////////////////////////////////////////////////////////////////////////////////
// NOTE: This is a generated file -- only place hand code between the beginning and ending
// generated code lines below.  Additional classes may be added to the end of the namespace.
///////////////////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Data;
using Fact.Common;
using NordaLix.Client.Interfaces;
using NordaLix.Client.MiddlewareAccess;


namespace NordaLix.API.Quality
{
	public class QmSpecCharLink
	{
		private QmSpecCharLink() 
		{
		}

		///////////// GENERATED PROPERTIES - DO NOT EDIT OR ADD TO THIS GENERATED SECTION //////////

		private static NordaLix.Client.Interfaces.IMiddlewareAccess MiddlewareAccess
		{
			get { return NordaLix.Client.MiddlewareAccess.MiddlewareAccessFactory.CreateInstance(); }
		}

		///////////////// GENERATED METHODS - DO NOT EDIT OR ADD TO THIS GENERATED SECTION /////////

		public static void Add(int sessionId, int qmSpecId, int charId, double? target, DBDouble lsv, DBDouble usv, bool? lsvIsOffset, bool? usvIsOffset, bool? lsvOffsetIsPct, bool? usvOffsetIsPct, DBDouble lrv, DBDouble urv, bool? lrvIsMult, bool? urvIsMult, DBInt severityCd, DBInt planId, DBInt sampleSizeSource, DBInt normalSampleSize, DBInt minimumSampleSize, DBInt maximumSampleSize, DBInt clSource, DBInt samplesForCl, DBInt samplesBeforeCl, DBDouble stdAvg, DBInt stdAvgIsTarget, DBDouble stdDeviation, DBDouble clXbar, DBDouble lclXbar, DBDouble uclXbar, DBDouble clRange, DBDouble lclRange, DBDouble uclRange, DBDouble clSigma, DBDouble lclSigma, DBDouble uclSigma, DBDouble clIx, DBDouble lclIx, DBDouble uclIx, DBDouble clImr, DBDouble lclImr, DBDouble uclImr, DBDouble clMa, DBDouble lclMa, DBDouble uclMa, DBDouble clMr, DBDouble lclMr, DBDouble uclMr, DBDouble clMs, DBDouble lclMs, DBDouble uclMs, DBDouble clP, DBDouble lclP, DBDouble uclP, DBDouble clNp, DBDouble lclNp, DBDouble uclNp, DBDouble clC, DBDouble lclC, DBDouble uclC, DBDouble clU, DBDouble lclU, DBDouble uclU, DBInt defaultChart, int? automatedColl, DBInt timeInterval, DBInt timeIntUnit, DBString lastEditComment, out DateTime lastEditAt)
		{
			XMLExecBuilder exec = new XMLExecBuilder(sessionId, "qm_spec_char_link", StdWriteCommands.Add);
			exec.AddParam("qm_spec_id", qmSpecId);
			exec.AddParam("char_id", charId);
			exec.AddParam("target", target);
			exec.AddParam("lsv", lsv);
			exec.AddParam("usv", usv);
			exec.AddParam("lsv_is_offset", lsvIsOffset);
			exec.AddParam("usv_is_offset", usvIsOffset);
			exec.AddParam("lsv_offset_is_pct", lsvOffsetIsPct);
			exec.AddParam("usv_offset_is_pct", usvOffsetIsPct);
			exec.AddParam("lrv", lrv);
			exec.AddParam("urv", urv);
			exec.AddParam("lrv_is_mult", lrvIsMult);
			exec.AddParam("urv_is_mult", urvIsMult);
			exec.AddParam("severity_cd", severityCd);
			exec.AddParam("plan_id", planId);
			exec.AddParam("sample_size_source", sampleSizeSource);
			exec.AddParam("normal_sample_size", normalSampleSize);
			exec.AddParam("minimum_sample_size", minimumSampleSize);
			exec.AddParam("maximum_sample_size", maximumSampleSize);
			exec.AddParam("cl_source", clSource);
			exec.AddParam("samples_for_cl", samplesForCl);
			exec.AddParam("samples_before_cl", samplesBeforeCl);
			exec.AddParam("std_avg", stdAvg);
			exec.AddParam("std_avg_is_target", stdAvgIsTarget);
			exec.AddParam("std_deviation", stdDeviation);
			exec.AddParam("cl_xbar", clXbar);
			exec.AddParam("lcl_xbar", lclXbar);
			exec.AddParam("ucl_xbar", uclXbar);
			exec.AddParam("cl_range", clRange);
			exec.AddParam("lcl_range", lclRange);
			exec.AddParam("ucl_range", uclRange);
			exec.AddParam("cl_sigma", clSigma);
			exec.AddParam("lcl_sigma", lclSigma);
			exec.AddParam("ucl_sigma", uclSigma);
			exec.AddParam("cl_ix", clIx);
			exec.AddParam("lcl_ix", lclIx);
			exec.AddParam("ucl_ix", uclIx);
			exec.AddParam("cl_imr", clImr);
			exec.AddParam("lcl_imr", lclImr);
			exec.AddParam("ucl_imr", uclImr);
			exec.AddParam("cl_ma", clMa);
			exec.AddParam("lcl_ma", lclMa);
			exec.AddParam("ucl_ma", uclMa);
			exec.AddParam("cl_mr", clMr);
			exec.AddParam("lcl_mr", lclMr);
			exec.AddParam("ucl_mr", uclMr);
			exec.AddParam("cl_ms", clMs);
			exec.AddParam("lcl_ms", lclMs);
			exec.AddParam("ucl_ms", uclMs);
			exec.AddParam("cl_p", clP);
			exec.AddParam("lcl_p", lclP);
			exec.AddParam("ucl_p", uclP);
			exec.AddParam("cl_np", clNp);
			exec.AddParam("lcl_np", lclNp);
			exec.AddParam("ucl_np", uclNp);
			exec.AddParam("cl_c", clC);
			exec.AddParam("lcl_c", lclC);
			exec.AddParam("ucl_c", uclC);
			exec.AddParam("cl_u", clU);
			exec.AddParam("lcl_u", lclU);
			exec.AddParam("ucl_u", uclU);
			exec.AddParam("default_chart", defaultChart);
			exec.AddParam("automated_coll", automatedColl);
			exec.AddParam("time_interval", timeInterval);
			exec.AddParam("time_int_unit", timeIntUnit);
			exec.AddParam("last_edit_comment", lastEditComment);
			MiddlewareAccess.SendXMLCmd(exec.Xml, out lastEditAt);
		}

		public static void Delete(int sessionId, int qmSpecId, int charId)
		{
			XMLExecBuilder exec = new XMLExecBuilder(sessionId, "qm_spec_char_link", StdWriteCommands.Delete);
			exec.AddParam("qm_spec_id", qmSpecId);
			exec.AddParam("char_id", charId);
			MiddlewareAccess.SendXMLCmd(exec.Xml);
		}

		public static void DeleteAll(int sessionId, int? qmSpecId, int? charId)
		{
			XMLExecBuilder exec = new XMLExecBuilder(sessionId, "qm_spec_char_link", StdWriteCommands.DeleteAll);
			exec.AddParam("qm_spec_id", qmSpecId);
			exec.AddParam("char_id", charId);
			MiddlewareAccess.SendXMLCmd(exec.Xml);
		}

		public static DataSet GetAll(int? qmSpecId, string qmSpecName, int? charId, string charName, int? type, double? target, double? lsv, double? usv, bool? lsvIsOffset, bool? usvIsOffset, bool? lsvOffsetIsPct, bool? usvOffsetIsPct, double? lrv, double? urv, bool? lrvIsMult, bool? urvIsMult, int? severityCd, int? planId, int? sampleSizeSource, int? normalSampleSize, int? minimumSampleSize, int? maximumSampleSize, int? clSource, int? samplesForCl, double? stdAvg, int? stdAvgIsTarget, double? stdDeviation, double? clXbar, double? lclXbar, double? uclXbar, double? clRange, double? lclRange, double? uclRange, double? clSigma, double? lclSigma, double? uclSigma, double? clIx, double? lclIx, double? uclIx, double? clImr, double? lclImr, double? uclImr, double? clMa, double? lclMa, double? uclMa, double? clMr, double? lclMr, double? uclMr, double? clMs, double? lclMs, double? uclMs, double? clP, double? lclP, double? uclP, double? clNp, double? lclNp, double? uclNp, double? clC, double? lclC, double? uclC, double? clU, double? lclU, double? uclU, int? defaultChart, int? automatedColl, int? timeInterval, int? timeIntUnit, string lastEditBy, DateTime? lastEditAt)
		{
			XMLReadBuilder exec = new XMLReadBuilder("qm_spec_char_link", "getall");
			exec.AddFilter("qm_spec_id", qmSpecId);
			exec.AddFilter("qm_spec_name", qmSpecName);
			exec.AddFilter("char_id", charId);
			exec.AddFilter("char_name", charName);
			exec.AddFilter("type", type);
			exec.AddFilter("target", target);
			exec.AddFilter("lsv", lsv);
			exec.AddFilter("usv", usv);
			exec.AddFilter("lsv_is_offset", lsvIsOffset);
			exec.AddFilter("usv_is_offset", usvIsOffset);
			exec.AddFilter("lsv_offset_is_pct", lsvOffsetIsPct);
			exec.AddFilter("usv_offset_is_pct", usvOffsetIsPct);
			exec.AddFilter("lrv", lrv);
			exec.AddFilter("urv", urv);
			exec.AddFilter("lrv_is_mult", lrvIsMult);
			exec.AddFilter("urv_is_mult", urvIsMult);
			exec.AddFilter("severity_cd", severityCd);
			exec.AddFilter("plan_id", planId);
			exec.AddFilter("sample_size_source", sampleSizeSource);
			exec.AddFilter("normal_sample_size", normalSampleSize);
			exec.AddFilter("minimum_sample_size", minimumSampleSize);
			exec.AddFilter("maximum_sample_size", maximumSampleSize);
			exec.AddFilter("cl_source", clSource);
			exec.AddFilter("samples_for_cl", samplesForCl);
			exec.AddFilter("std_avg", stdAvg);
			exec.AddFilter("std_avg_is_target", stdAvgIsTarget);
			exec.AddFilter("std_deviation", stdDeviation);
			exec.AddFilter("cl_xbar", clXbar);
			exec.AddFilter("lcl_xbar", lclXbar);
			exec.AddFilter("ucl_xbar", uclXbar);
			exec.AddFilter("cl_range", clRange);
			exec.AddFilter("lcl_range", lclRange);
			exec.AddFilter("ucl_range", uclRange);
			exec.AddFilter("cl_sigma", clSigma);
			exec.AddFilter("lcl_sigma", lclSigma);
			exec.AddFilter("ucl_sigma", uclSigma);
			exec.AddFilter("cl_ix", clIx);
			exec.AddFilter("lcl_ix", lclIx);
			exec.AddFilter("ucl_ix", uclIx);
			exec.AddFilter("cl_imr", clImr);
			exec.AddFilter("lcl_imr", lclImr);
			exec.AddFilter("ucl_imr", uclImr);
			exec.AddFilter("cl_ma", clMa);
			exec.AddFilter("lcl_ma", lclMa);
			exec.AddFilter("ucl_ma", uclMa);
			exec.AddFilter("cl_mr", clMr);
			exec.AddFilter("lcl_mr", lclMr);
			exec.AddFilter("ucl_mr", uclMr);
			exec.AddFilter("cl_ms", clMs);
			exec.AddFilter("lcl_ms", lclMs);
			exec.AddFilter("ucl_ms", uclMs);
			exec.AddFilter("cl_p", clP);
			exec.AddFilter("lcl_p", lclP);
			exec.AddFilter("ucl_p", uclP);
			exec.AddFilter("cl_np", clNp);
			exec.AddFilter("lcl_np", lclNp);
			exec.AddFilter("ucl_np", uclNp);
			exec.AddFilter("cl_c", clC);
			exec.AddFilter("lcl_c", lclC);
			exec.AddFilter("ucl_c", uclC);
			exec.AddFilter("cl_u", clU);
			exec.AddFilter("lcl_u", lclU);
			exec.AddFilter("ucl_u", uclU);
			exec.AddFilter("default_chart", defaultChart);
			exec.AddFilter("automated_coll", automatedColl);
			exec.AddFilter("time_interval", timeInterval);
			exec.AddFilter("time_int_unit", timeIntUnit);
			exec.AddFilter("last_edit_by", lastEditBy);
			exec.AddFilter("last_edit_at", lastEditAt);
			DataSet ds = MiddlewareAccess.GetDS(exec.Xml);
			return ds;
		}

		public static DataSet GetByKey(int qmSpecId, int charId)
		{
			XMLReadBuilder exec = new XMLReadBuilder("qm_spec_char_link", "getbykey");
			exec.AddFilter("qm_spec_id", qmSpecId);
			exec.AddFilter("char_id", charId);
			DataSet ds = MiddlewareAccess.GetDS(exec.Xml);
			return ds;
		}

		public static void Update(int sessionId, int qmSpecId, int charId, double target, DBDouble lsv, DBDouble usv, bool lsvIsOffset, bool usvIsOffset, bool lsvOffsetIsPct, bool usvOffsetIsPct, DBDouble lrv, DBDouble urv, bool lrvIsMult, bool urvIsMult, DBInt severityCd, DBInt planId, DBInt sampleSizeSource, DBInt normalSampleSize, DBInt minimumSampleSize, DBInt maximumSampleSize, DBInt clSource, DBInt samplesForCl, DBInt samplesBeforeCl, DBDouble stdAvg, DBInt stdAvgIsTarget, DBDouble stdDeviation, DBDouble clXbar, DBDouble lclXbar, DBDouble uclXbar, DBDouble clRange, DBDouble lclRange, DBDouble uclRange, DBDouble clSigma, DBDouble lclSigma, DBDouble uclSigma, DBDouble clIx, DBDouble lclIx, DBDouble uclIx, DBDouble clImr, DBDouble lclImr, DBDouble uclImr, DBDouble clMa, DBDouble lclMa, DBDouble uclMa, DBDouble clMr, DBDouble lclMr, DBDouble uclMr, DBDouble clMs, DBDouble lclMs, DBDouble uclMs, DBDouble clP, DBDouble lclP, DBDouble uclP, DBDouble clNp, DBDouble lclNp, DBDouble uclNp, DBDouble clC, DBDouble lclC, DBDouble uclC, DBDouble clU, DBDouble lclU, DBDouble uclU, DBInt defaultChart, int automatedColl, DBInt timeInterval, DBInt timeIntUnit, DBString lastEditComment, ref DateTime lastEditAt)
		{
			XMLExecBuilder exec = new XMLExecBuilder(sessionId, "qm_spec_char_link", StdWriteCommands.Update);
			exec.AddParam("qm_spec_id", qmSpecId);
			exec.AddParam("char_id", charId);
			exec.AddParam("target", target);
			exec.AddParam("lsv", lsv);
			exec.AddParam("usv", usv);
			exec.AddParam("lsv_is_offset", lsvIsOffset);
			exec.AddParam("usv_is_offset", usvIsOffset);
			exec.AddParam("lsv_offset_is_pct", lsvOffsetIsPct);
			exec.AddParam("usv_offset_is_pct", usvOffsetIsPct);
			exec.AddParam("lrv", lrv);
			exec.AddParam("urv", urv);
			exec.AddParam("lrv_is_mult", lrvIsMult);
			exec.AddParam("urv_is_mult", urvIsMult);
			exec.AddParam("severity_cd", severityCd);
			exec.AddParam("plan_id", planId);
			exec.AddParam("sample_size_source", sampleSizeSource);
			exec.AddParam("normal_sample_size", normalSampleSize);
			exec.AddParam("minimum_sample_size", minimumSampleSize);
			exec.AddParam("maximum_sample_size", maximumSampleSize);
			exec.AddParam("cl_source", clSource);
			exec.AddParam("samples_for_cl", samplesForCl);
			exec.AddParam("samples_before_cl", samplesBeforeCl);
			exec.AddParam("std_avg", stdAvg);
			exec.AddParam("std_avg_is_target", stdAvgIsTarget);
			exec.AddParam("std_deviation", stdDeviation);
			exec.AddParam("cl_xbar", clXbar);
			exec.AddParam("lcl_xbar", lclXbar);
			exec.AddParam("ucl_xbar", uclXbar);
			exec.AddParam("cl_range", clRange);
			exec.AddParam("lcl_range", lclRange);
			exec.AddParam("ucl_range", uclRange);
			exec.AddParam("cl_sigma", clSigma);
			exec.AddParam("lcl_sigma", lclSigma);
			exec.AddParam("ucl_sigma", uclSigma);
			exec.AddParam("cl_ix", clIx);
			exec.AddParam("lcl_ix", lclIx);
			exec.AddParam("ucl_ix", uclIx);
			exec.AddParam("cl_imr", clImr);
			exec.AddParam("lcl_imr", lclImr);
			exec.AddParam("ucl_imr", uclImr);
			exec.AddParam("cl_ma", clMa);
			exec.AddParam("lcl_ma", lclMa);
			exec.AddParam("ucl_ma", uclMa);
			exec.AddParam("cl_mr", clMr);
			exec.AddParam("lcl_mr", lclMr);
			exec.AddParam("ucl_mr", uclMr);
			exec.AddParam("cl_ms", clMs);
			exec.AddParam("lcl_ms", lclMs);
			exec.AddParam("ucl_ms", uclMs);
			exec.AddParam("cl_p", clP);
			exec.AddParam("lcl_p", lclP);
			exec.AddParam("ucl_p", uclP);
			exec.AddParam("cl_np", clNp);
			exec.AddParam("lcl_np", lclNp);
			exec.AddParam("ucl_np", uclNp);
			exec.AddParam("cl_c", clC);
			exec.AddParam("lcl_c", lclC);
			exec.AddParam("ucl_c", uclC);
			exec.AddParam("cl_u", clU);
			exec.AddParam("lcl_u", lclU);
			exec.AddParam("ucl_u", uclU);
			exec.AddParam("default_chart", defaultChart);
			exec.AddParam("automated_coll", automatedColl);
			exec.AddParam("time_interval", timeInterval);
			exec.AddParam("time_int_unit", timeIntUnit);
			exec.AddParam("last_edit_comment", lastEditComment);
			exec.AddParam("last_edit_at", lastEditAt);
			MiddlewareAccess.SendXMLCmd(exec.Xml, out lastEditAt);
		}

		public static void UpdateSpecific(int sessionId, int qmSpecId, int charId, double? target, DBDouble lsv, DBDouble usv, bool? lsvIsOffset, bool? usvIsOffset, bool? lsvOffsetIsPct, bool? usvOffsetIsPct, DBDouble lrv, DBDouble urv, bool? lrvIsMult, bool? urvIsMult, DBInt severityCd, DBInt planId, DBInt sampleSizeSource, DBInt normalSampleSize, DBInt minimumSampleSize, DBInt maximumSampleSize, DBInt clSource, DBInt samplesForCl, DBInt samplesBeforeCl, DBDouble stdAvg, DBInt stdAvgIsTarget, DBDouble stdDeviation, DBDouble clXbar, DBDouble lclXbar, DBDouble uclXbar, DBDouble clRange, DBDouble lclRange, DBDouble uclRange, DBDouble clSigma, DBDouble lclSigma, DBDouble uclSigma, DBDouble clIx, DBDouble lclIx, DBDouble uclIx, DBDouble clImr, DBDouble lclImr, DBDouble uclImr, DBDouble clMa, DBDouble lclMa, DBDouble uclMa, DBDouble clMr, DBDouble lclMr, DBDouble uclMr, DBDouble clMs, DBDouble lclMs, DBDouble uclMs, DBDouble clP, DBDouble lclP, DBDouble uclP, DBDouble clNp, DBDouble lclNp, DBDouble uclNp, DBDouble clC, DBDouble lclC, DBDouble uclC, DBDouble clU, DBDouble lclU, DBDouble uclU, DBInt defaultChart, int? automatedColl, DBInt timeInterval, DBInt timeIntUnit, DBString lastEditComment, ref DateTime? lastEditAt)
		{
			XMLExecBuilder exec = new XMLExecBuilder(sessionId, "qm_spec_char_link", StdWriteCommands.UpdateSpecific);
			exec.AddParam("qm_spec_id", qmSpecId);
			exec.AddParam("char_id", charId);
			exec.AddParam("target", target);
			exec.AddParam("lsv", lsv);
			exec.AddParam("usv", usv);
			exec.AddParam("lsv_is_offset", lsvIsOffset);
			exec.AddParam("usv_is_offset", usvIsOffset);
			exec.AddParam("lsv_offset_is_pct", lsvOffsetIsPct);
			exec.AddParam("usv_offset_is_pct", usvOffsetIsPct);
			exec.AddParam("lrv", lrv);
			exec.AddParam("urv", urv);
			exec.AddParam("lrv_is_mult", lrvIsMult);
			exec.AddParam("urv_is_mult", urvIsMult);
			exec.AddParam("severity_cd", severityCd);
			exec.AddParam("plan_id", planId);
			exec.AddParam("sample_size_source", sampleSizeSource);
			exec.AddParam("normal_sample_size", normalSampleSize);
			exec.AddParam("minimum_sample_size", minimumSampleSize);
			exec.AddParam("maximum_sample_size", maximumSampleSize);
			exec.AddParam("cl_source", clSource);
			exec.AddParam("samples_for_cl", samplesForCl);
			exec.AddParam("samples_before_cl", samplesBeforeCl);
			exec.AddParam("std_avg", stdAvg);
			exec.AddParam("std_avg_is_target", stdAvgIsTarget);
			exec.AddParam("std_deviation", stdDeviation);
			exec.AddParam("cl_xbar", clXbar);
			exec.AddParam("lcl_xbar", lclXbar);
			exec.AddParam("ucl_xbar", uclXbar);
			exec.AddParam("cl_range", clRange);
			exec.AddParam("lcl_range", lclRange);
			exec.AddParam("ucl_range", uclRange);
			exec.AddParam("cl_sigma", clSigma);
			exec.AddParam("lcl_sigma", lclSigma);
			exec.AddParam("ucl_sigma", uclSigma);
			exec.AddParam("cl_ix", clIx);
			exec.AddParam("lcl_ix", lclIx);
			exec.AddParam("ucl_ix", uclIx);
			exec.AddParam("cl_imr", clImr);
			exec.AddParam("lcl_imr", lclImr);
			exec.AddParam("ucl_imr", uclImr);
			exec.AddParam("cl_ma", clMa);
			exec.AddParam("lcl_ma", lclMa);
			exec.AddParam("ucl_ma", uclMa);
			exec.AddParam("cl_mr", clMr);
			exec.AddParam("lcl_mr", lclMr);
			exec.AddParam("ucl_mr", uclMr);
			exec.AddParam("cl_ms", clMs);
			exec.AddParam("lcl_ms", lclMs);
			exec.AddParam("ucl_ms", uclMs);
			exec.AddParam("cl_p", clP);
			exec.AddParam("lcl_p", lclP);
			exec.AddParam("ucl_p", uclP);
			exec.AddParam("cl_np", clNp);
			exec.AddParam("lcl_np", lclNp);
			exec.AddParam("ucl_np", uclNp);
			exec.AddParam("cl_c", clC);
			exec.AddParam("lcl_c", lclC);
			exec.AddParam("ucl_c", uclC);
			exec.AddParam("cl_u", clU);
			exec.AddParam("lcl_u", lclU);
			exec.AddParam("ucl_u", uclU);
			exec.AddParam("default_chart", defaultChart);
			exec.AddParam("automated_coll", automatedColl);
			exec.AddParam("time_interval", timeInterval);
			exec.AddParam("time_int_unit", timeIntUnit);
			exec.AddParam("last_edit_comment", lastEditComment);
			exec.AddParam("last_edit_at", lastEditAt);
			XMLParser xmlResult;
			MiddlewareAccess.SendXMLCmd(exec.Xml, out xmlResult);
			if (xmlResult == null) return;
			xmlResult.CheckResult();
			string lastEditAtStr = string.Empty;
			lastEditAtStr = xmlResult.GetElemText("//last_edit_at", string.Empty);
			if (!string.IsNullOrEmpty(lastEditAtStr))
				lastEditAt = DateTime.Parse(lastEditAtStr, System.Globalization.CultureInfo.CurrentCulture);

		}

		///////////// END GENERATED CODE /////////////////////////////////
	}
}
