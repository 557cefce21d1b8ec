/*
 * Supplies an HttpClientHandler; HttpClientBase keeps only the first one it obtains.
 */
using System.Net.Http;

namespace SelviRo.Core.Services
{
    public interface IHttpClientHandlerService
    {
        HttpClientHandler GetHttpClientHandler();
    }
}
