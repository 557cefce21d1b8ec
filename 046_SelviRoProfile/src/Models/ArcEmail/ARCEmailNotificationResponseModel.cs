/*
 * Holds a single boolean, Saved, as the whole of this response shape.
 */
namespace SelviRo.Profile.Models.ArcEmail
{
    public class ARCEmailNotificationResponseModel
    {
        public bool Saved { get; set; }
    }
}
