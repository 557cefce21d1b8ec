/*
 * Pairs an association ID with its number of pending registrations.
 */
namespace SelviRo.Core.DTOs
{
    public class AssociationPendingRegistrationCount
    {
        public int AssocID { get; set; }

        public int PendingRegistrationCount { get; set; }
    }
}
