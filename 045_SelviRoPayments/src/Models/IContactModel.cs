/*
 * Exposes read-only email and phone values shared by address models.
 */
namespace SelviRo.Payments.Models
{
    public interface IContactModel
    {
        string Email { get; }

        string Phone { get; }
    }
}
