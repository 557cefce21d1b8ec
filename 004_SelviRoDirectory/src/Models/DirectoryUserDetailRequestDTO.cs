/*
 * Request shape asking for the users of one directory, plus verification data.
 */
using SelviRo.Core.DTOs;

namespace SelviRo.Directory.Models
{
    public class DirectoryUserDetailRequestDTO : IRequestDto
    {
        public string DirectoryID { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
