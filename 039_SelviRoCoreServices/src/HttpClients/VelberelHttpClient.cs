/*
 * Supplies AppConfig.BaseApiUrl as the base URL and adds a trailing slash when it is missing. It
 * uses the same static HttpClient as every other HttpClientBase subclass.
 */
using Xamarin.Essentials;

namespace SelviRo.Core.Services.HttpClients
{
    public class VelberelHttpClient : HttpClientBase, IHttpClient
    {
        public VelberelHttpClient(IHttpClientHandlerService handler) : base(handler)
        {

        }

        protected override string GetBaseUrl()
        {
            if(!AppConfig.BaseApiUrl.EndsWith("/"))
            {
                return $"{AppConfig.BaseApiUrl}/";
            }
            return AppConfig.BaseApiUrl;
        }
    }
}
