///////////////////////////////////////////////////////////////////////////////////////////////////
// File:            SampleCharRuleLink.cs
// Description:     Links measurement samples to inspection characteristics and rules.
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
	public class SampleCharRuleLink
	{
		private SampleCharRuleLink() 
		{
		}

		///////////////// GENERATED METHODS - DO NOT EDIT OR ADD TO THIS GENERATED SECTION /////////

		public static DataSet GetAll(int? sampleId, int? charId, int? ruleId, DateTime? lastEditAt)
		{
			IMiddlewareAccess MiddlewareAccess = NordaLix.Client.MiddlewareAccess.MiddlewareAccessFactory.CreateInstance();
			XMLReadBuilder exec = new XMLReadBuilder("sample_char_rule_link", "getall");
			exec.AddFilter("sample_id", sampleId);
			exec.AddFilter("char_id", charId);
			exec.AddFilter("rule_id", ruleId);
			exec.AddFilter("last_edit_at", lastEditAt);
			DataSet ds = MiddlewareAccess.GetDS(exec.Xml);
			return ds;
		}

		public static DataSet GetByKey(int sampleId, int charId, int ruleId)
		{
			IMiddlewareAccess MiddlewareAccess = NordaLix.Client.MiddlewareAccess.MiddlewareAccessFactory.CreateInstance();
			XMLReadBuilder exec = new XMLReadBuilder("sample_char_rule_link", "getbykey");
			exec.AddFilter("sample_id", sampleId);
			exec.AddFilter("char_id", charId);
			exec.AddFilter("rule_id", ruleId);
			DataSet ds = MiddlewareAccess.GetDS(exec.Xml);
			return ds;
		}

		///////////// END GENERATED CODE /////////////////////////////////
	}
}
