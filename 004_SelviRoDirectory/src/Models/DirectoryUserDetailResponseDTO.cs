/*
 * Adds the response interface to the user-listing response without adding any members.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Directory.Models
{
    public class DirectoryUserDetailResponseDTO :
         DirectoryUserDetailResponse, IResponseDTO
    {
    }
}
