using System.Windows.Forms;
using Fact.Common;

namespace Fact.Client
{
	/// <summary>
	/// A message box whose text is shown through the language strings last set.
	/// </summary>
	internal static class TranslatableMessageBox
	{
		private static ILanguageStrings _languageStrings;

		/// <summary>
		/// Sets the language strings that translate the messages; null shows them as given.
		/// </summary>
		public static void SetLanguage(ILanguageStrings languageStrings)
		{
			_languageStrings = languageStrings;
		}

		public static DialogResult Show(string message)
		{
			string text = _languageStrings == null ? message : _languageStrings.Translate(message);
			return MessageBox.Show(text);
		}
	}
}
