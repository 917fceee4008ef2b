/*
 * Holds product, legal and build text as compile-time string constants. The private constructor
 * stops instances from being created, so the values are read only through the type name.
 */
namespace CymeTix
{
  /// <summary>
  /// Centralized Versioning Constants
  /// </summary>
  internal sealed class Versioning
  {
    // UTF-8 non-escaped string constants

    public const string Company = "Ixvoto Systems, Inc.";
    public const string Product = "ElleLix Common";
    public const string Copyright = "(c) 2008, 2012 Ixvoto Systems, Inc.";
    public const string Trademark = "Galleto and ElleLix are trademarks of Ixvoto Systems, Inc.";
    public const string Configuration = "Release";

    // Build number constants

    public const string BuildNumber = "1932";
    public const string BuildMaintenanceNumber = "0";

    private Versioning()
    {
    }
  }
}
