namespace CymeTix
{
    /// <summary>
    /// Only holds constants for the assembly attributes. Being const, their values are compiled
    /// into every assembly that reads them.
    /// </summary>
    internal sealed class Versioning
    {
        public const string Company = "Contoso Automation Ltd.";
        public const string Product = "Contoso Suite";
        public const string Copyright = "(c) 2008, 2012 Contoso Automation Ltd.";
        public const string Trademark = "Contoso Suite and Contoso Platform are trademarks of Contoso Automation Ltd.";
        public const string Configuration = "Release";
        public const string BuildNumber = "1932";
        public const string BuildMaintenanceNumber = "0";

        private Versioning()
        {
        }
    }
}
