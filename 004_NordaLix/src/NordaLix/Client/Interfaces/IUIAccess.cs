using System.Drawing;
using System.Windows.Forms;
using Fact.Common;
using Fact.Controls;
  
namespace NordaLix.Client.Interfaces
{
	/// <summary>
	/// This interface defines the basic methods that all the screens will implement together with any 
	/// other properties that might be useful.
	/// The IUIAccess interface abstracts the actual cliennt from the actual information it works with.
	/// For example it doesnot really care if the info comes from an XML file or is queried from a database or some
	/// other storage or even dynamically generated. This way we can prepare ourselves for future changes as we move towards
	/// a component based architecture where object might be stored and accessed as COM+, Webservices, etc.
	/// </summary>
	public interface IUIAccess
	{
		/// <summary>
		/// initialize the UI access
		/// </summary>
		/// <param name="middlewareAccess">Set the MiddlewareAccess attributes</param>
		void InitializeUIAccess(IMiddlewareAccess middlewareAccess);

        /// <summary>
        /// This is used to find an instance of a buttonbar in a form.  If the buttonbarname is not
        /// found an error is thrown.
        /// </summary>
        /// <param name="control">A control from the form you would like to search for the 
        /// buttonbar</param>
        /// <param name="buttonBarName">The name of the control that you are looking for</param>
        /// <returns>An instance of the buttonbar that has been found</returns>
        ButtonBar FindButtonBar(Control control, string buttonBarName);

        /// <summary>
        ///  This method is used to find the top most control of the given control.
        /// </summary>
        /// <param name="control">The Control for which one wants to find the top level container</param>
        /// <returns>The Top level control container of the given control.</returns>
        Control FindTopLevelControl(Control control);

        /// <summary>
        ///  This method is used to find the top most control of the given control.
        /// </summary>
        /// <param name="control">The Control for which one wants to find the top level container</param>
        /// <returns>The Top level control container as retrieved by <see cref="FindTopLevelControl"/> name, string.Empty in case of no success.</returns>
        string FindTopLevelControlName(Control control);
        
        /// <summary>
        /// This method is used to create and open another form.
        /// </summary>
        /// <param name="formName">The fully qualified name of the form to open.</param>
        /// <param name="formOpenType">The open type for the form.  It can be ModalForm, ModelessForm, Replace, TabPage.</param>
        void OpenForm(string formName, FormOpenType formOpenType);

        /// <summary>
        /// This method is used to close a modeless form.
        /// </summary>
        /// <param name="formName">The name of the form as shown on the current tab page that is to be closed.</param>
        void CloseForm(string formName);

        /// <summary>
        /// Display the dialog to hide or show the tabs of the given tab control
        /// </summary>
        /// <param name="tabControl">The tawget tabControl to hide/popup tabs</param>
        /// <param name="configID">the config for which the settings apply</param>
        /// <param name="screenName">the key to get target screen settings from FormsDefaults.xml</param>
        /// <param name="sectionID">the key to get target section settings from FormsDefaults.xml</param>
        /// <param name="font">the font in the settings dialog</param>
        /// <param name="languageStrings">language to use</param>
        /// <param name="sessionID">The SessionID of current session, which will be used to reset the screen cache...</param>
        /// <returns></returns>
        bool PopupHideTabsForm(Control tabControl, string configID, string screenName, string sectionID, ILanguageStrings languageStrings, Font font, int sessionID);

        /// <summary>
        /// Gets the tabs to restore from the settings saved in FormsDefaults and sets their visibility accordingly
        /// </summary>
        /// <param name="screen">Name of the Screen for which tabs visibility should be restored</param>
        /// <param name="sectn">Name of the Section for which tabs visibility should be restored. Can be an empty string</param>
        /// <param name="tabControl">The TabControl whose tabs visibility should be restored</param>
        void RestoreTabsVisibilityFromDefaults(string screen, string sectn, Control tabControl);
        
        /// <summary>
        /// Gets the tabs to restore from the settings saved in FormsSettings and sets their visibility accordingly
        /// </summary>
        /// <param name="configID"></param>
        /// <param name="screen">Name of the Screen for which tabs visibility should be restored</param>
        /// <param name="sectn">Name of the Section for which tabs visibility should be restored. Can be an empty string</param>
        /// <param name="tabControl">The TabControl whose tabs visibility should be restored</param>
        void RestoreTabsVisibility(string configID, string screen, string sectn, Control tabControl);

        /// <summary>
        /// Saves the current visibility state of the provided TabControl's tabs as the defaults for the specified config
        /// </summary>
        /// <param name="screen">Name of the Screen for which the visibility states of the tabs should be saved</param>
        /// <param name="sectn">Name of the Section for which the visibility states of the tabs should be saved. Can be an empty string</param>
        /// <param name="tabControl">The TabControl containing the tabs whose visibility states should be saved</param>
        /// <param name="sessionID">The SessionID of current session, which will be used to reset the screen cache...</param>
        void SaveTabsVisibilityAsDefaults(string screen, string sectn, Control tabControl, int sessionID);

        /// <summary>
        /// Saves the current visibility state of the provided TabControl's tabs
        /// </summary>
        /// <param name="configID">Name of the Config for which the visibility states of the tabs should be saved</param>
        /// <param name="screen">Name of the Screen for which the visibility states of the tabs should be saved</param>
        /// <param name="sectn">Name of the Section for which the visibility states of the tabs should be saved. Can be an empty string</param>
        /// <param name="tabControl">The TabControl containing the tabs whose visibility states should be saved</param>
        /// <param name="sessionID">The SessionID of current session, which will be used to reset the screen cache...</param>
        void SaveTabsVisibility(string configID, string screen, string sectn, Control tabControl, int sessionID);

        /// <summary>
        /// Get the value of the specified key from the FactControls exe.config file
        /// </summary>
        /// <param name="configKey">The key to get</param>
        /// <returns>The value of the key if successful.  string.Empty if not.</returns>
        string GetStringFromConfigFile(string configKey);
        
        /// <summary>
        /// Set the value of the specified key to the value passed
        /// </summary>
        /// <param name="configKey">THe key to set</param>
        /// <param name="value">The value to set</param>
        void SetConfigFileString(string configKey, string value);

        /// <summary>
        /// This is where local user preferences for forms are stored if retaining them within the database is not preferred
        /// </summary>
        ISelectForm SelectForm { get; }
	}
}
