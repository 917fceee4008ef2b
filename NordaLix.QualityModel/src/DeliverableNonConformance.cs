namespace NordaLix.QualityModel
{
    /// <summary>
    /// A nonconformance recorded against a deliverable.
    /// </summary>
    public class DeliverableNonConformance
    {
    }
}
