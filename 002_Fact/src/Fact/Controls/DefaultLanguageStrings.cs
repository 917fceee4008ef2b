/*
 * Removes a trailing tag from text: "Open <x>" returns "Open ", and text without one comes back
 * unchanged.
 */
using System;

namespace Fact.Controls
{
	internal class DefaultLanguageStrings : Fact.Common.ILanguageStrings
	{
		public string Translate(string defaultString)
		{
			if (defaultString != null && defaultString.Trim().EndsWith(">"))
			{
				int n = defaultString.LastIndexOf("<");
				if (n >= 0)
					return (defaultString.Substring(0, n));
			}
			return (defaultString);
		}
	}
}
