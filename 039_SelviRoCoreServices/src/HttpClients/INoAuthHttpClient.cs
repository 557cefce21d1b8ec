using System.Net.Http;

namespace SelviRo.Core.Services.HttpClients
{
    /// <summary>
    /// HTTP client for the calls made before sign-in; it sends no authorization header.
    /// </summary>
    public interface INoAuthHttpClient
    {
        HttpClient Instance { get; }
    }
}
