/*
 * Reports a web user's ID and whether that user is approved and registered.
 */
namespace SelviRo.Common.Models.Registration
{
    public class RegistrationDetailsResponse
    {
        public string WebUserID { get; set; }
        public bool Approved { get; set; }
        public bool Registered { get; set; }
    }
}
