/*
 * Groups build and branding text as compile-time constants, read through the type name; the
 * private constructor below keeps the class from ever being instantiated.
 */
namespace CymeTix
{
    internal sealed class Versioning
    {
        public const string Company = "Ixvoto Systems, Inc.";
        public const string Product = "Galleto MES";
        public const string Copyright = "(c) 2005, 2012 Ixvoto Systems, Inc.";
        public const string Trademark = "Galleto and ArchestrA are trademarks of Ixvoto Systems, Inc.";
        public const string Configuration = "Release";
        public const string BuildNumber = "1305";
        public const string BuildMaintenanceNumber = "0";

        private Versioning()
        {
        }
    }
}
