/*
 * Wraps the portfolio board task endpoints: listing tasks, reading a task's messages, posting a
 * new message and downloading a message attachment. Each method posts one request DTO to its
 * ServiceUrls address through the inherited Post helper and returns the response as is. Only the
 * save path reads the current user, which it gets from the injected user data service.
 */
using SelviRo.BoardOverview.DTOs;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using SelviRo.Core.Models;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.ServiceClients.ActionItems
{
    public class PortfolioBoardTaskServiceClient : ServiceClientBase, IPortfolioBoardTaskServiceClient
    {
        private readonly IUserDataService _userDataService;
        public PortfolioBoardTaskServiceClient(IUserDataService userDataService)
        {
            _userDataService = userDataService;
        }
        /// <summary>
        /// The caller's request object is posted unchanged, so any filtering it carries must be
        /// built by the caller.
        /// </summary>
        public async Task<PortfolioBoardTaskResponseDTO> GetPortfolioBoardTasks(PortfolioBoardTaskRequestDTO request)
        {
            PortfolioBoardTaskResponseDTO result = await Post<PortfolioBoardTaskResponseDTO>(ServiceUrls.GetPortfolioBoardTaskListUrl, request, true);
            return result;
        }

        public async Task<PortfolioBoardTaskDetailMessageResponseDTO> GetPortfolioBoardTaskMessage(string taskId)
        {
            var requestDTO = new PortfolioBoardTaskMessageRequestDTO {PortfolioBoardTaskID = taskId };
            PortfolioBoardTaskDetailMessageResponseDTO result = await Post<PortfolioBoardTaskDetailMessageResponseDTO>(ServiceUrls.GetPortfolioBoardTaskMessageUrl, requestDTO, true);
            return result;
        }

        public async Task<InsertPortfolioBoardTaskMessageResponseDTO> SavePortfolioNewMessage(InsertPortfolioBoardTaskMessageRequestDTO request)
        {
            // The author name is taken from the signed-in user and overwrites any FirstName or
            // LastName the caller set. The passed request object is mutated in place, not copied.
            User user = _userDataService.GetUser();
            request.FirstName = user.FirstName;
            request.LastName = user.LastName;
            InsertPortfolioBoardTaskMessageResponseDTO result = await Post<InsertPortfolioBoardTaskMessageResponseDTO>(ServiceUrls.SaveNewPortfolioBoardTaskMessageUrl, request, true);
            return result;
        }
        
        public async Task<BoardTaskAttachmentResponse> GetPortfolioBoardTaskAttachment(string imageLinkId)
        {
            // The image link id is sent as given, without decryption or re-encryption.
            var requestDTO = new DownLoadPortfolioBoardMessageFileRequestDTO { ImageLinkId = imageLinkId };
            var result = await Post<BoardTaskAttachmentResponse>(ServiceUrls.GetPortfolioBoardTaskAttachmentUrl, requestDTO, true);
            return result;
        }
    }
}
