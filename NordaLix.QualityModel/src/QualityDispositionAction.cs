namespace NordaLix.QualityModel
{
    /// <summary>
    /// A disposition action of the quality service.
    /// </summary>
    public class QualityDispositionAction
    {
    }
}
