namespace Fact.Common {
    /// <summary>
    /// IAvailableButtons object
    /// </summary>
    public interface IAvailableButtons {
		///<summary>
		/// method LoadButtons
		///</summary>
		///<returns>
		/// string 
		///</returns>
        string LoadButtons();
    }
}
