/*
 * Fetches broadcast messages through the news service client and maps the reply's message detail
 * list into NewsMessage models with AutoMapper. The client and mapper come in through the
 * constructor, and the user data service goes to the base class.
 */
using AutoMapper;
using SelviRo.Core.Services;
using SelviRo.News.Models;
using SelviRo.News.Services.DTOs;
using SelviRo.News.Services.ServiceClients;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.News.Services.Services
{

    public class NewsService : ServiceBase, INewsService
    {
        #region Fields

        private readonly IMapper _mapperService;

        private readonly INewsServiceClient _newsServiceClient;

        #endregion

        #region Constructor

        public NewsService(INewsServiceClient newsServiceClient, IUserDataService userDataService, IMapper mapperService) : base(userDataService)
        {
            _newsServiceClient = newsServiceClient;
            _mapperService = mapperService;
        }

        #endregion

        #region Public Method
        public async Task<List<NewsMessage>> GetBroadcastMessages()
        {
            var response = await _newsServiceClient.GetBroadcastMessages();
            // Only the detail list is mapped here, so the reply's validation and exception lists
            // are dropped.
            return _mapperService.Map<List<NewsMessage>>(response.ListMessageDetailDTO);
        }
        #endregion

    }
}
