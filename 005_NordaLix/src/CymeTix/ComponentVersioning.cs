namespace CymeTix
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines version number for prereqs source code.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class ComponentVersioning
    {
        /// <summary>
        /// Version number of the StampVersion class.
        /// </summary>
        public const string ComponentVersion = "0017";

        /// <summary>
        /// Maintenance version number of the StampVersion class.
        /// </summary>
        public const string ComponentMaintenanceVersion = "0000";

        /// <summary>
        /// Name of the assembly that holds this code.
        /// </summary>
        public const string ComponentName = "NordaLix.MiddlewareAccess";

        /// <summary>
        /// Prevents a default instance of the ComponentVersioning class from being created.
        /// </summary>
        private ComponentVersioning()
        {
        }
    }
}
