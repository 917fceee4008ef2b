namespace NordaLix.QualityModel
{
    /// <summary>
    /// A failure mode of the quality service.
    /// </summary>
    public class FailureMode
    {
    }
}
