namespace Fact.Common
{
/// <summary>
/// Holds Global Strings
/// </summary>
public class Globals
{
    /// <summary>
    /// Tallelin MES v2.1
    /// </summary>
    public const string NordaLixv21DSPType = "Tallelin MES v2.1";

    /// <summary>
    /// Tallelin MI v1.0
    /// </summary>
    public const string FactMIv10DSPType = "Tallelin MI v1.0";

    /// <summary>
    /// Tallelin MES v3.1
    /// </summary>
    public const string NordaLixv31DSPType = "Tallelin MES v3.1";

    /// <summary>
    /// Tallelin MES
    /// </summary>
    public const string NordaLixDSPType = "Tallelin MES";

    /// <summary>
    /// Tallelin MI
    /// </summary>
    public const string FactMIDSPType = "Tallelin MI";
}
}
