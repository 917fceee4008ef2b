/*
 * Holds constant component name and version strings; the private constructor means the class is
 * never instantiated.
 */
namespace CymeTix
{
  public sealed class ComponentVersioning
  {
    public const string ComponentVersion = "0030";
    public const string ComponentMaintenanceVersion = "0000";
    public const string ComponentName = "SpcChart";
    private ComponentVersioning(){}  
  }
}
