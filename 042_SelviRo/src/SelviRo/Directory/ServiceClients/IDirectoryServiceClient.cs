/*
 * Contract for the two remote directory calls, which DirectoryService receives through its
 * constructor.
 */
using SelviRo.Directory.Models;
using System.Threading.Tasks;

namespace SelviRo.Directory.ServiceClients
{
    public interface IDirectoryServiceClient
    {
        Task<DirectoryListResponseDTO> GetAllDirectories();
        Task<DirectoryUserDetailResponseDTO> GetDirectoryUserList(string directoryId);
    }
}
