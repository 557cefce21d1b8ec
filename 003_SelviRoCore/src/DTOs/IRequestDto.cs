/*
 * Same shape as IRequest, but the property is named UserVerficationDTO.
 */
namespace SelviRo.Core.DTOs
{
    public interface IRequestDto
    {
        UserVerificationDTO UserVerficationDTO { get; set; }        
    }
}
