/*
 * Keeps one HttpClient, one handler and one cookie container in static fields, so every subclass
 * shares them. The first subclass constructed supplies the handler, and Instance lazily builds the
 * client around it with JSON Accept and app-version default headers. The client gets no
 * BaseAddress, so callers build absolute URLs with GetUrl from the subclass's base URL.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;

namespace SelviRo.Core.Services.HttpClients
{
    public abstract class HttpClientBase : IHttpClient
    {
        private static CookieContainer _cookies;
        private static HttpClientHandler _handler;

        private static HttpClient _httpClient;
        /// <summary>
        /// Returns null until some subclass has been constructed; after that, every caller gets the
        /// same client.
        /// </summary>
        public HttpClient Instance
        {
            get
            {
                    if (_httpClient == null && _handler != null)
                    {

                        if (_cookies == null)
                        {
                            _cookies = new CookieContainer();
                        }

                        _handler.CookieContainer = _cookies;
                        _httpClient = new HttpClient(_handler, disposeHandler: false);
                        _httpClient.DefaultRequestHeaders.Clear();
                        _httpClient.DefaultRequestHeaders.Add("X-Application-Version", new List<string>() { VersionTracking.CurrentVersion });
                        _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));


                    }
                return _httpClient;
            }
        }

        protected HttpClientBase(IHttpClientHandlerService handler)
        {
            if (_handler == null)
            {
                _handler = handler.GetHttpClientHandler();
            }
        }

        protected abstract string GetBaseUrl();

        public string GetUrl(string pathAndQuery)
        {
            // Drops one leading slash so a base ending in a slash joins cleanly: "api/" plus
            // "/users" gives "api/users".
            return GetBaseUrl() + (pathAndQuery.StartsWith("/") ? pathAndQuery.Substring(1) : pathAndQuery);
        }

        private Uri GetBaseUri()
        {
            return new Uri(GetBaseUrl());
        }
    }
}
