/*
 * Holds the component name and version strings as constants; the private constructor stops anyone
 * creating an instance.
 */
namespace CymeTix
{
   sealed class ComponentVersioning
   {
      public const string ComponentVersion = "0000";
      public const string ComponentMaintenanceVersion = "0000";
      public const string ComponentName = "NordaLix.Server.Proxies";
  private ComponentVersioning() {}
   }
}
