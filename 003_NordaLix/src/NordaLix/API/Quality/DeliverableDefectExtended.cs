using NordaLix.QualityModel;

namespace NordaLix.API.Quality
{
    public class DeliverableDefectExtended : DeliverableDefect
    {
        /// <summary>
        /// is openned Defect
        /// </summary>
        public bool IsOpenned { get; set; }
        public string Quantity { get; set; }
    }

     /// <summary>
     /// Same members as DeliverableDefectExtended, but a separate type returned by the
     /// delivery-based defect query.
     /// </summary>
     public class DelOrderDefectExtended : DeliverableDefect
    {
        /// <summary>
        /// is openned Defect
        /// </summary>
        public bool IsOpenned { get; set; }
        public string Quantity { get; set; }
    }
}
