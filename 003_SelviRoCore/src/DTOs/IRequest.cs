/*
 * A request carrying a UserVerificationDTO that identifies the requesting user.
 */
namespace SelviRo.Core.DTOs
{
    public interface IRequest
    {
        UserVerificationDTO UserVerfication { get; set; }
    }
}
