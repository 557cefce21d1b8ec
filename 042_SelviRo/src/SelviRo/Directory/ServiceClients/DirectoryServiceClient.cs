/*
 * Fetches directory data by posting to ServiceUrls paths through the inherited Post helper, with
 * each call flagged authenticated and read back as a response DTO.
 */
using SelviRo.Core.ServiceClients;
using SelviRo.Directory.Models;
using System.Threading.Tasks;

namespace SelviRo.Directory.ServiceClients
{
    public class DirectoryServiceClient : ServiceClientBase, IDirectoryServiceClient
    {
        public async Task<DirectoryListResponseDTO> GetAllDirectories()
        {
            return await Post<DirectoryListResponseDTO>(ServiceUrls.GetAllDirectoriesUrl, authenticated: true);
        }

        public async Task<DirectoryUserDetailResponseDTO> GetDirectoryUserList(string directoryId)
        {
            // The id travels inside a request DTO, while the list call passes no request.
            return await Post<DirectoryUserDetailResponseDTO>(ServiceUrls.GetDirectoryUserListUrl, request: new DirectoryUserDetailRequestDTO { DirectoryID = directoryId }, authenticated: true);
        }
    }
}
