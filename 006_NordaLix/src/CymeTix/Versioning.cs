namespace CymeTix 
{
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Reflection.Obfuscation(ApplyToMembers = false, Exclude = true)]
    internal sealed class Versioning
    {
        public const string Company = "Ixvoto Systems, Inc.";
        public const string Product = "ElleLix Common";
        public const string Copyright = "(c) 2008, 2012 Ixvoto Systems, Inc.";
        public const string Trademark = "Galleto and ElleLix are trademarks of Ixvoto Systems, Inc.";
        public const string Configuration = "Release";
        /// <summary>
        /// Build number kept as a string constant so it can be stamped into version attributes at
        /// build time.
        /// </summary>
        public const string BuildNumber = "1932"; // to be checked in as build number
        public const string BuildMaintenanceNumber = "0"; // to be checked in as build maintenance number

        /// <summary>
        /// Private constructor stops instances; the class only carries constants.
        /// </summary>
        private Versioning()
        {
        }
    }
}
