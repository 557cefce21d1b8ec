/*
 * Exposes the HttpClient that HttpClientBase builds and shares.
 */
using System.Net.Http;

namespace SelviRo.Core.Services.HttpClients
{
    public interface IHttpClient
    {
        HttpClient Instance { get; }
    }
}
