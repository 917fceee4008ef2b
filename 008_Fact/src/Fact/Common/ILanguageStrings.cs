namespace Fact.Common {
    /// <summary>
    /// ILanguageStrings object
    /// </summary>
    public interface ILanguageStrings {
		///<summary>
		/// method Translate
		///</summary>
		///<returns>
		/// string 
		///</returns>
		///<param name = "defaultString"> </param>
        string Translate(string defaultString);
    }
}
