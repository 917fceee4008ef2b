namespace Fact.Common {
    using System.Collections;
    using System.Drawing;

    /// <summary>
    /// IPersistImage object
    /// </summary>
    public interface IPersistImage {
		///<summary>
		/// method SaveImage
		///</summary>
		///<returns>
		/// void 
		///</returns>
		///<param name = "name"> </param>
		///<param name = "image"> </param>
        void SaveImage(string name, Image image);
        
        ///<summary>
        /// method LoadImage
        ///</summary>
        ///<returns>
        /// Image 
        ///</returns>
        ///<param name = "name"> </param>
        Image LoadImage(string name);
        
        ///<summary>
        /// method ListImageNames
        ///</summary>
        ///<returns>
        /// ArrayList 
        ///</returns>
        ArrayList ListImageNames();
    }
}
