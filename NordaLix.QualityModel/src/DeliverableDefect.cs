namespace NordaLix.QualityModel
{
    /// <summary>
    /// A defect recorded against a deliverable.
    /// </summary>
    public class DeliverableDefect
    {
    }
}
