namespace Fact.Common {
    /// <summary>
    /// ISelectForm object
    /// </summary>
    public interface ISelectForm {
        
        ///<summary>
        /// method PopupSelectForm
        ///</summary>
        ///<returns>
        /// bool 
        ///</returns>
        ///<param name = "title"> </param>
        ///<param name = "formName"> </param>
        bool PopupSelectForm(string title, ref string formName);
        
        ///<summary>
        /// property AllowOpenTypeSelection
        ///</summary>
        ///<value>
        /// bool 
        ///</value>
        bool AllowOpenTypeSelection { get; }
    }
}
