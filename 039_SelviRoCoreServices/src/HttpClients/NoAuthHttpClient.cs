/*
 * Supplies AppConfig.NoAuthUrl as the base URL and adds a trailing slash when it is missing, so
 * GetUrl joins paths correctly. The HttpClient is the shared one from HttpClientBase.
 */
using Xamarin.Essentials;

namespace SelviRo.Core.Services.HttpClients
{
    public class NoAuthHttpClient : HttpClientBase, INoAuthHttpClient
    {
        public NoAuthHttpClient(IHttpClientHandlerService httpClientHandlerService) : base(httpClientHandlerService)
        {

        }

        protected override string GetBaseUrl()
        {
            if(!AppConfig.NoAuthUrl.EndsWith("/"))
                return $"{AppConfig.NoAuthUrl}/";
            return AppConfig.NoAuthUrl;
        }
    }
}
