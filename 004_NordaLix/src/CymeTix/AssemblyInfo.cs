using System;


namespace CymeTix
{
	/// <summary>
	/// Helper class with a bunch of constants for product and company and other identity strings.
	/// </summary>
	internal sealed class Versioning
	{
		// Product and Company Information
		public const string Company = "Ixvoto Systems, Inc.";
        public const string Product = "ArchestrA Common";
		public const string Copyright = "(c) 2008, 2012 Ixvoto Systems, Inc.";
		public const string Trademark = "Galleto and ArchestrA are trademarks of Ixvoto Systems, Inc.";
        public const string Configuration="Release";

		// Version Information
		public const string BuildNumber = "1932";
		public const string BuildMaintenanceNumber = "0";


		private Versioning() // cannot be instantiated
		{
		}
	}

	/// <summary>
	/// Helper class with a bunch of constants for each component.
	/// </summary>
	internal sealed class ComponentVersioning
	{	
        // Version Information
        public const string ComponentVersion = "0009";
        public const string ComponentMaintenanceVersion = "0000";
        // Component name
        public const string ComponentName = "NordaLix.Client.Interfaces";

		private ComponentVersioning() // cannot be instantiated
		{
		}
	}
}
