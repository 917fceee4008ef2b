namespace CymeTix
{
  /// <summary>
  /// Component Versioning Constants
  /// </summary>
  public sealed class ComponentVersioning
  {
    // Component version constants

    public const string ComponentVersion = "0018";
    public const string ComponentMaintenanceVersion = "0000";
    public const string ComponentName = "ButtonBar";

    /// <summary>
    /// Private constructor so this holder of constants is never instantiated.
    /// </summary>
    private ComponentVersioning()
    {
    }
  }
}
