namespace NordaLix.Controls {
    using System.Drawing;

    /// <summary>
    /// IFactControls object
    /// </summary>
    public interface IFactControls {
		///<summary>
		/// method Execute
		///</summary>
		///<returns>
		/// void 
		///</returns>
		///<param name = "CommandInfo"> </param>
        void Execute(string CommandInfo);
        
        ///<summary>
        /// method LaunchBrowser
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        ///<param name = "CommandInfo"> </param>
        void LaunchBrowser(string CommandInfo);
        
        ///<summary>
        /// property ButtonBarName
        ///</summary>
        ///<value>
        /// string 
        ///</value>
        string ButtonBarName { get; set; }

        ///<summary>
        /// method ResetButtonBarName
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        void ResetButtonBarName();

        ///<summary>
        /// property IgnoreRefreshEvents
        ///</summary>
        ///<value>
        /// bool 
        ///</value>
        bool IgnoreRefreshEvents { get; set; }

        ///<summary>
        /// property RefreshEnabled
        ///</summary>
        ///<value>
        /// bool 
        ///</value>
        bool RefreshEnabled { get; }

        ///<summary>
        /// method RefreshData
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        void RefreshData();
        
        ///<summary>
        /// method SwitchUser
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        void SwitchUser();

        ///<summary>
        /// method ResetIgnoreRefreshEvents
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        void ResetIgnoreRefreshEvents();

        ///<summary>
        /// method Help
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        void Help();
        
        ///<summary>
        /// property Font
        ///</summary>
        ///<value>
        /// Font 
        ///</value>
        System.Drawing.Font Font { get; set; }

        ///<summary>
        /// property AutoLogOnEnt
        ///</summary>
        ///<value>
        /// bool 
        ///</value>
        bool AutoLogOnEnt { get; set; }

        ///<summary>
        /// method ResetAutoLogOnEnt
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        void ResetAutoLogOnEnt();
        
        ///<summary>
        /// property AutoLogInUser
        ///</summary>
        ///<value>
        /// bool 
        ///</value>
        bool AutoLogInUser { get; set; }

        ///<summary>
        /// method ResetAutoLogInUser
        ///</summary>
        ///<returns>
        /// void 
        ///</returns>
        void ResetAutoLogInUser();
    }
}
