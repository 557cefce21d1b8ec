/*
 * Builds one HttpClient lazily and keeps it, its handler and its cookie jar in static fields, so
 * every instance returns the same client. Only the first constructor call stores a handler, and
 * the first read of Instance then adds cookies, a base address and a JSON Accept header.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace SelviRo.Core.Services
{
    public class VelberelHttpClient : IVelberelHttpClient
    {
        private static CookieContainer _cookies;
        private static HttpClientHandler _handler;
        private static HttpClient _client;

        public VelberelHttpClient(IHttpClientHandlerService httpClientHandlerService)
        {
            if (_handler == null)
            {
                _handler = httpClientHandlerService.GetHttpClientHandler();
            }
        }

        public HttpClient Instance
        {
            get
            {
                // Returns null while no handler exists; once the client is built, later reads skip
                // this setup.
                if (_client == null && _handler != null)
                {
                    if (_cookies == null)
                    {
                        _cookies = new CookieContainer();
                    }

                    _handler.CookieContainer = _cookies;

                    _client = new HttpClient(_handler, false)
                    {
                        BaseAddress = GetBaseUri()
                    };

                    _client.DefaultRequestHeaders.Clear();
                    _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                }

                return _client;
            }
        }

        /// <summary>
        /// The trailing slash keeps the last path segment when relative request paths resolve
        /// against BaseAddress.
        /// </summary>
        private string GetBaseUrl()
        {
            if (!AppConfig.BaseApiUrl.EndsWith("/"))
            {
                return AppConfig.BaseApiUrl + "/";
            }

            return AppConfig.BaseApiUrl;
        }

        private Uri GetBaseUri()
        {
            return new Uri(GetBaseUrl());
        }
    }
}
