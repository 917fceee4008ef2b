namespace Fact.Common {
    /// <summary>
    /// IPersistUISettings object
    /// </summary>
    public interface IPersistUISettings {
		///<summary>
		/// method SaveUISettings
		///</summary>
		///<returns>
		/// void 
		///</returns>
		///<param name = "settingsXML"> </param>
        void SaveUISettings(string settingsXML);
        
        ///<summary>
        /// method SaveUISettingsAsDefault
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        ///<param name = "settingsXML"> </param>
        void SaveUISettingsAsDefault(string settingsXML);
        
        ///<summary>
        /// method LoadUISettings
        ///</summary>
        ///<returns>
        /// string 
        ///</returns>
        string LoadUISettings();
    }
}
