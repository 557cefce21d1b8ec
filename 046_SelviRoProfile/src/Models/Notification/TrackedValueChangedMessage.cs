/*
 * Declares an empty class with no members, usable only as a type.
 */
namespace SelviRo.Profile.Models.Notification
{
    public class TrackedValueChangedMessage
    {
    }
}
