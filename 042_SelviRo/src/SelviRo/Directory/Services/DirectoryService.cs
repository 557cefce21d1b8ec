/*
 * Exposes directory lookups by forwarding each call unchanged to the injected
 * IDirectoryServiceClient, and the user data service only goes to the ServiceBase constructor.
 */
using SelviRo.Core.Services;
using SelviRo.Directory.Models;
using SelviRo.Directory.ServiceClients;
using System.Threading.Tasks;

namespace SelviRo.Directory.Services
{
    public class DirectoryService : ServiceBase, IDirectoryService
    {
        private readonly IDirectoryServiceClient _directoryServiceClient;

        public DirectoryService(IDirectoryServiceClient directoryServiceClient, IUserDataService userDataService) : base(userDataService)
        {
            // There is no null check here, so a null client fails only when a lookup is first
            // called.
            _directoryServiceClient = directoryServiceClient;
        }

        public async Task<DirectoryListResponseDTO> GetAllDirectory()
        {
            return await _directoryServiceClient.GetAllDirectories();
        }

        public async Task<DirectoryUserDetailResponse> GetDirectoryUserList(string directoryId)
        {
            return await _directoryServiceClient.GetDirectoryUserList(directoryId);
        }
    }
}
