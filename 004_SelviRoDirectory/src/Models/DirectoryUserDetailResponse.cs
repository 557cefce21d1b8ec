/*
 * Response shape for a directory's user listing, combining the user rows with validation and
 * exception messages.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Directory.Models
{
    public class DirectoryUserDetailResponse
    {
        public List<DirectoryUserListDTO> DirectoryUserListDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
