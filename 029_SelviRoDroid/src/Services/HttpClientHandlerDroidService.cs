/*
 * Supplies an AndroidClientHandler, so HttpClient requests use the Android native HTTP stack; each
 * call returns a new handler.
 */
using System.Net.Http;
using Xamarin.Android.Net;
using SelviRo.Core.Services;

namespace SelviRo.Droid.Services
{
    public class HttpClientHandlerDroidService : IHttpClientHandlerService
    {
        public HttpClientHandler GetHttpClientHandler()
        {
            return new AndroidClientHandler();
        }
    }
}
