/*
 * Response shape for the request that lists directories, pairing the returned directory entries
 * with the validation and exception messages that come back alongside them.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.Directory.Models
{
    public class DirectoryListResponseDTO : IResponseDTO
    {
        public List<DirectoryListDTO> ListDirectoryListDTO { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
