/*
 * Holds product and component version details as compile-time string constants in two sealed
 * classes that cannot be instantiated, so callers read them only through the class names.
 */
namespace CymeTix
{
    // ------------------------------------------------------------------------ 
    // This class contains the product version information for NordaLix. 

    internal sealed class Versioning
    {
        public const string Company = "Ixvoto Systems, Inc.";

        public const string Product = "ElleLix Common";

        public const string Copyright = "(c) 2008, 2012 Ixvoto Systems, Inc.";

        public const string Trademark = 
            "Galleto and ElleLix are trademarks of Ixvoto Systems, Inc.";

        public const string Configuration = "Release";

        /// <summary>
        /// Build numbers are kept as strings, not integers, so any comparison or arithmetic needs
        /// parsing first.
        /// </summary>
        public const string BuildNumber = "1932";

        public const string BuildMaintenanceNumber = "0";

        /// <summary>
        /// The private constructor stops instances being made, since every member is a constant.
        /// </summary>
        private Versioning()
        {
        }
    }

    // ------------------------------------------------------------------------ 
    // This class contains the component version information for NordaLix. 

    internal sealed class ComponentVersioning
    {
        /// <summary>
        /// Component versions are four-digit strings with leading zeros.
        /// </summary>
        public const string ComponentVersion = "0007";

        public const string ComponentMaintenanceVersion = "0000";

        public const string ComponentName = "FactCommonInterfaces";

        private ComponentVersioning()
        {
        }
    }
}
