namespace Fact.Common
{
    /// <summary>
    /// Product and version constants shared across assemblies.
    /// </summary>
    public static class TallelinInfo
    {
        /// <summary>
        /// Both values must stay in step when the version changes.
        /// </summary>
        public const string FileVersionPrefix = "4.5.0";
        public const string AssemblyVersion = "4.5.0.0";

        public const string CompanyName = "Ixvoto Systems, Inc.";
        public const string ProductName = "Galleto MES 2012";
        public const string Copyright = "© 2008-2012 Ixvoto Systems, Inc.  All rights reserved.";
    }
}
