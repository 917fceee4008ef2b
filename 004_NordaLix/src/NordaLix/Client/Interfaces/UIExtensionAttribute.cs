using System;

namespace NordaLix.Client.Interfaces
{
    /// <summary>
    /// This attribute is just a simple declarative way to indicate the key under which a <see cref="IUIExtensionControl"/> is registered as an extension.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class UIExtensionAttribute : Attribute
    {
        /// <summary>
        /// The AddProductionForm will look for an instance of <see cref="IUIExtensionControl"/> 
        /// registered as an extension under this key. If found, the extension will replace the 
        /// Add Serialized Part section of that form.
        /// </summary>
        public const string ADDPRODSERIALIZEDPART = "ReplaceAddProductionSerializedPart";

        /// <summary>
        /// The FormDataEntry form will look for an instance of <see cref="IUIExtensionControl"/> registered as an extension under 
        /// this key. If that extension is provided the <see cref="IUIExtensionControl.TagData"/> value
        /// must be of type tab control. In this case any extension objects registered under this key will be added to the tab control.
        /// Using this method the observed data editing section of the form can be replaced partially or completely.
        /// </summary>
        public const string DATAEDITORTABCONTROL = "DataEditorTabControl";

        /// <summary>
        /// The FormDataEntry form will look for an instance of <see cref="IUIExtensionControl"/>
        /// registered as an extension under this key. If that extension is provided the form will pop up the extension window after logon
        /// </summary>
        public const string POPUPADDPRODAFTERLOGONJOB= "PopupAddProductionAfterLogonJob";

        /// <summary>
        /// The key is stored exactly as passed; null or empty is not rejected here, so a lookup by
        /// key has to cope with either value.
        /// </summary>
        private readonly string _extensionKey;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="extensionKey">This is the key under which this <see cref="IUIExtensionControl"/> is to be registered and used by controls like DataIn as an extension.</param>
        public UIExtensionAttribute(string extensionKey)
        {
            // Because the attribute allows multiple use, one control class can carry several
            // instances and be registered under more than one key, such as the tab-control key and
            // a popup key.
            _extensionKey = extensionKey;
        }

        /// <summary>
        /// The extension key.
        /// </summary>
        public string ExtensionKey
        {
            // This is read-only, so the key of a given attribute instance is fixed once it is
            // constructed.
            get { return _extensionKey; }
        }
    }
}
