/*
 * Contract for fetching all directories and the users of one directory.
 */
using SelviRo.Directory.Models;
using System.Threading.Tasks;

namespace SelviRo.Directory.Services
{
    public interface IDirectoryService
    {
        Task<DirectoryListResponseDTO> GetAllDirectory();

        Task<DirectoryUserDetailResponse> GetDirectoryUserList(string directoryId);
    }
}
