/*
 * Holds version, maintenance version and component name as string constants in a class whose
 * private constructor blocks creation from outside.
 */
namespace CymeTix
{
  #region  Component Versioning

  internal sealed class ComponentVersioning
  {
    public const string ComponentVersion = "0086";
    public const string ComponentMaintenanceVersion = "0000";
    public const string ComponentName = "NordaLix.API.Quality";

    private ComponentVersioning()
    {
    }
  }
  #endregion
}
