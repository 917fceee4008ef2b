namespace NordaLix.QualityModel
{
    /// <summary>
    /// A failure mode as the quality service's view returns it, looked up by id.
    /// </summary>
    public class VFailureMode
    {
    }
}
