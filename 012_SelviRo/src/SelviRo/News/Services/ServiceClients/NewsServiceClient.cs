/*
 * Implements the news client by posting through the inherited Post helper and returning the reply
 * as a NewsResponseDTO.
 */
using SelviRo.Core.ServiceClients;
using SelviRo.News.Services.DTOs;
using System.Threading.Tasks;

namespace SelviRo.News.Services.ServiceClients
{
    public class NewsServiceClient : ServiceClientBase, INewsServiceClient
    {

        #region Public Method

        /// <summary>
        /// Posts to the same path as GetBroadcastMessages, so both calls return the same reply.
        /// </summary>
        public async Task<NewsResponseDTO> GetAllDirectory()
        {
            return await Post<NewsResponseDTO>(ServiceUrls.GetBroadcastMsg, true);
        }

        public async Task<NewsResponseDTO> GetBroadcastMessages()
        {
            return await Post<NewsResponseDTO>(ServiceUrls.GetBroadcastMsg, true);
        }

        #endregion

    }
}
