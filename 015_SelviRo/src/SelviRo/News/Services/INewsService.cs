/*
 * Declares an asynchronous source for the broadcast news messages.
 */
using SelviRo.News.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.News.Services
{
    public interface INewsService
    {
        Task<List<NewsMessage>> GetBroadcastMessages();
    }
}
