namespace CymeTix
{
    /// <summary>
    /// Contains the version and general information about an application.
    /// </summary>
    internal sealed class Versioning
    {
        /// <summary>
        /// Information about the company that distributes this application.
        /// </summary>
        public const string Company = "Ixvoto Systems, Inc.";

        /// <summary>
        /// Information about the product into which this application is incorporated.
        /// </summary>
        public const string Product = "ArchestrA Common";

        /// <summary>
        /// Legal copyright information regarding ownership and redistribution rights.
        /// </summary>
        public const string Copyright = "(c) 2008, 2012 Ixvoto Systems, Inc.";

        /// <summary>
        /// Legal trademark information regarding ownership and redistribution rights.
        /// </summary>
        public const string Trademark = "Galleto and ArchestrA are trademarks of Ixvoto Systems, Inc.";

        /// <summary>
        /// The build configuration: Debug or Release.
        /// </summary>
        public const string Configuration = "Release";

        /// <summary>
        /// The build number (one or more digits).
        /// </summary>
        public const string BuildNumber = "1932";

        /// <summary>
        /// The build maintenance number (one or more digits).
        /// </summary>
        public const string BuildMaintenanceNumber = "0";

        /// <summary>
        /// Prevents a default instance of the Versioning class from being created.
        /// </summary>
        private Versioning()
        {
        }
    }
}
