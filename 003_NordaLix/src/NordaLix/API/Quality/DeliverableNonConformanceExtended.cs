/*
 * Extends the nonconformance record with an open flag and a quantity held as text; the deliverable
 * variant also carries a lamination value, which the delivery-order variant does not have.
 */
using NordaLix.QualityModel;

namespace NordaLix.API.Quality
{
    public class DeliverableNonConformanceExtended : DeliverableNonConformance
    {
        /// <summary>
        /// is openned Nonconformance
        /// </summary>
        public bool IsOpenned { get; set; }
        public string Lamination { get; set; }
        public string Quantity { get; set; }

    }
     public class DelOrderNonConformanceExtended : DeliverableNonConformance
    {
        /// <summary>
        /// is openned Nonconformance
        /// </summary>
        public bool IsOpenned { get; set; }
        public string Quantity { get; set; }
     }
}
