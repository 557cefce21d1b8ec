/*
 * Declares the two asynchronous news calls, each returning a NewsResponseDTO.
 */
using SelviRo.News.Services.DTOs;
using System.Threading.Tasks;

namespace SelviRo.News.Services.ServiceClients
{
    public interface INewsServiceClient
    {
          Task<NewsResponseDTO> GetAllDirectory();
        Task<NewsResponseDTO> GetBroadcastMessages();
    }
}
