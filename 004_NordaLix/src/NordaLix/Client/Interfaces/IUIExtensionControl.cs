using System;
using System.Windows.Forms;

namespace NordaLix.Client.Interfaces
{
    /// <summary>
    /// Interface implemented by all UI extensions
    /// </summary>
    public interface IUIExtensionControl
    {
        /// <summary>
        /// This event is fired whenever a change in the current user override access for this control occurs.
        /// </summary>
        event EventHandler CurrentUserHasAccessChanged;

        /// <summary>
        /// Start the extension
        /// </summary>
        /// <param name="callerInfo">Anything that uniquely identifies the caller</param>
        /// <param name="item_id">the item_id</param>
        /// <param name="op_id">the op_id</param>
        /// <param name="seq_no">the seq_no</param>
        /// <param name="wo_id">the wo_id</param>
        /// <param name="ent_id">the entry_id</param>
        /// <returns>Status: true if startup successful</returns>
        bool StartExtension(string callerInfo, string item_id, string op_id,
            int seq_no, string wo_id, int ent_id);

        /// <summary>
        /// Stop the extension
        /// </summary>
        void StopExtension();

        /// <summary>
        /// Save task
        /// </summary>
        void SaveExtension();

        /// <summary>
        /// The display title of the extension (tab title, screen title, etc)
        /// </summary>
        string Title
        {
            // The host form uses this as the caption wherever the extension is shown, for example
            // as a tab title.
            get;
        }

        /// <summary>
        /// Gets the tag data of the extension
        /// </summary>
        object TagData
        {
            // Under the DATAEDITORTABCONTROL key this value must be a tab control, because other
            // extensions registered under that key are added to it.
            get;
        }

        /// <summary>
        /// We want to have user identifiaction if not done so far, and Check if the identified user has access to the form and
        /// whether we should make the controls visible or not.
        /// </summary>
        /// <returns>True in case of success</returns>
        bool CurrentUserHasAccess
        {
            // Hosts read this to decide whether the controls are shown, and an implementation
            // raises CurrentUserHasAccessChanged when the value changes.
            get;
        }

        /// <summary>
        /// We want to have the extension report if there are any unsaved changes if the control is disposed.
        /// </summary>
        bool HasChangesToSave
        {
            // This is read when the control is disposed, so it has to stay readable at that point
            // to report unsaved changes.
            get;
        }
    }
}
