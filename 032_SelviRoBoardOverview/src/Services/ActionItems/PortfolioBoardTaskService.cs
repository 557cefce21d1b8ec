/*
 * Bridges portfolio board tasks between view models and the service client: each method maps its
 * input to a DTO where needed, calls the client and maps the response back with AutoMapper.
 * Reading covers the task list, the messages of one task and one attachment. SaveMessage is the
 * only write: it maps the message, adds at most one attachment, and returns only whether the save
 * succeeded.
 */
using AutoMapper;
using SelviRo.BoardOverview.DTOs;
using SelviRo.BoardOverview.Models;
using SelviRo.BoardOverview.ServiceClients.ActionItems;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.BoardOverview.Services.ActionItems
{
    public class PortfolioBoardTaskService : ServiceBase, IPortfolioBoardTaskService
    {
        private readonly IMapper _mapperService;
        private readonly IPortfolioBoardTaskServiceClient _serviceClient;

        public PortfolioBoardTaskService(IPortfolioBoardTaskServiceClient portFolioBoardTaskServiceClient,
                                            IMapper mapperService,
                                            IUserDataService userDataService) : base(userDataService)
        {
            _serviceClient = portFolioBoardTaskServiceClient;
            _mapperService = mapperService;
        }

        /// <summary>
        /// The request model is mapped to PortfolioBoardTaskRequestDTO before the call, so any new
        /// filter field needs a mapping to reach the service.
        /// </summary>
        public async Task<PortfolioBoardTaskResponseModel> GetPortfolioBoardTasks(PortfolioBoardTaskRequestModel request)
        {
            var requestDTO = _mapperService.Map<PortfolioBoardTaskRequestDTO>(request);

            var response = await _serviceClient.GetPortfolioBoardTasks(requestDTO);

            return _mapperService.Map<PortfolioBoardTaskResponseModel>(response);
        }

        public async Task<PortfolioBoardTaskDetailMessageResponseModel> GetPortfolioBoardTaskMessage(string portfolioBoardTaskId)
        {
            var response = await _serviceClient.GetPortfolioBoardTaskMessage(portfolioBoardTaskId);

            return _mapperService.Map<PortfolioBoardTaskDetailMessageResponseModel>(response);
        }

        /// <summary>
        /// The attachment is fetched by its image link id alone, with no task id.
        /// </summary>
        public async Task<BoardTaskAttachmentResponseModel> GetPortfolioBoardTaskAttachment(string imageLinkId)
        {
            var response = await _serviceClient.GetPortfolioBoardTaskAttachment(imageLinkId);

            return _mapperService.Map<BoardTaskAttachmentResponseModel>(response);
        }

        /// <summary>
        /// The attachment is optional and defaults to null, so a message can be saved without one.
        /// </summary>
        public async Task<bool> SaveMessage(InsertPortfolioBoardTaskNewMessagesModel portfolioBoardTaskNewMessage, AttachmentModel attachment = null)
        {
            var portfolioBoardTaskNewMessageDTO = _mapperService.Map<InsertPortfolioBoardTaskMessageRequestDTO>(portfolioBoardTaskNewMessage);
            var attachmentDTO = _mapperService.Map<AttachmentDTO>(attachment);

            // strBoardTaskId is copied by hand after mapping, so the task id is set even if the
            // mapping leaves it out.
            portfolioBoardTaskNewMessageDTO.strBoardTaskId = portfolioBoardTaskNewMessage.strBoardTaskId;
            // A DTO from the attachment mapping becomes a one-element list; otherwise
            // listAttachmentDTO keeps whatever the message mapping produced.
            if (attachmentDTO != null)
            {
                portfolioBoardTaskNewMessageDTO.listAttachmentDTO = new List<AttachmentDTO>() { attachmentDTO };
            }

            return (await _serviceClient.SavePortfolioNewMessage(portfolioBoardTaskNewMessageDTO)).Saved;
        }
    }
}
