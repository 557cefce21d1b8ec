/*
 * Sends JSON requests through one HttpClient kept in static fields, so every ApiService instance
 * shares the client, its handler and its cookie container. Before each call except LoginAsync, the
 * shared client gets a Bearer header built from AppCache.AuthToken. POST, PUT and DELETE all go
 * through AlterStateAsync, which reads the whole body, turns a failed status into
 * ResponseException and deserializes the rest. Failures are posted through the exception log
 * service, logged and rethrown. LoginAsync instead swallows them and returns an empty list.
 */
using SelviRo.Core.Exceptions;
using SelviRo.Core.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public class ApiService : IApiService
    {
        /// <summary>
        /// Static, so cookies the server sets survive across all ApiService instances; only the
        /// first constructor creates it.
        /// </summary>
        private static CookieContainer _cookies;
        /// <summary>
        /// Replaced by every constructor call, so the most recently built ApiService decides the
        /// client that all instances send through.
        /// </summary>
        private static HttpClient _httpClient;
        /// <summary>
        /// Used only by GetAsync, and also rebuilt on every construction.
        /// </summary>
        private static JsonSerializer _serializer;
        /// <summary>
        /// Fetched from the handler service only on first construction; later instances reuse it
        /// and never consult the service again.
        /// </summary>
        private static HttpClientHandler _handler;

        private readonly IExceptionLogService _logService;
        private readonly ILogger _logger;

        public ApiService(IHttpClientHandlerService httpClientHandlerService, IExceptionLogService logService, ILogger logger)
        {
            _logService = logService;
            _logger = logger;

            if (_cookies == null) _cookies = new CookieContainer();

            if (_handler == null) _handler = httpClientHandlerService.GetHttpClientHandler();

            // Reassigned on each construction, which keeps the shared handler pointed at the
            // shared cookie container.
            _handler.CookieContainer = _cookies;

            // disposeHandler is false, so disposing this client leaves the shared handler usable
            // for the clients built later.
            _httpClient = new HttpClient(_handler, false);

            // Ensure that the Base Url always has a trailing slash '/'
            var baseApiUrl = AppConfig.BaseApiUrl.EndsWith("/") ? AppConfig.BaseApiUrl : $"{AppConfig.BaseApiUrl}/";

            // The trailing slash matters because a relative path replaces the base's last segment:
            // a base ending "/v1" with "items" resolves to the parent's "/items", while "/v1/"
            // gives "/v1/items".
            _httpClient.BaseAddress = new Uri(baseApiUrl);
            _httpClient.DefaultRequestHeaders.Clear();
            // The client's headers are cleared and rebuilt, so every request asks for no caching
            // and declares JSON as the accepted type.
            _httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(ServicesConstants.ApplicationJson));

            // For reading, NullValueHandling.Ignore leaves a member at its initial value when the
            // JSON holds null.
            _serializer = new JsonSerializer() { DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore };
        }

        /// <summary>
        /// Streams the body straight into the serializer without buffering it as a string.
        /// GetStreamAsync throws HttpRequestException on a non-success status, and the outer catch
        /// posts, logs and rethrows it. For a reference type T, an empty body yields null.
        /// </summary>
        public async Task<T> GetAsync<T>(string url)
        {
            try
            {
                try
                {
                    // AuthToken builds a fresh DTO with encrypted IDs on every read, and the token
                    // is that DTO's JSON text. If no verification data is cached the read throws;
                    // that is only reported, and the request still goes out with whatever
                    // Authorization header the shared client already carried.
                    _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", JsonConvert.SerializeObject(AppCache.AuthToken));
                }
                catch (Exception ex)
                {
                    await _logService.PostException(ex, url);
                    _logger.Log(ex);
                }
                _logger.Log(LogLevel.Debug, "***** REQUEST *****");
                _logger.Log(LogLevel.Debug, "Path: " + url);
                _logger.Log(LogLevel.Debug, "Method: GET");

                Stream str;

                str = await _httpClient.GetStreamAsync(url);

                T model;

                using (str)
                using (StreamReader sr = new StreamReader(str))
                using (JsonTextReader jsonTextReader = new JsonTextReader(sr))
                    model = _serializer.Deserialize<T>(jsonTextReader);

                return model;
            }
            catch (Exception ex)
            {
                await _logService.PostException(ex, url);
                _logger.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Hands back GetAsync's task as it is, so HTTP and parsing failures surface when the
        /// caller awaits it, already posted and logged.
        /// </summary>
        public Task<List<T>> GetAllAsync<T>(string url)
        {
            var response = GetAsync<List<T>>(url);
            if (response == null)
            {
                return Task.FromResult(new List<T>());
            }
            else
            {
                return response;
            }
        }

        /// <summary>
        /// Posts without setting the Authorization header, so the shared client keeps whatever an
        /// earlier call set, and expects a JSON array back. Any failure, including a non-success
        /// status from EnsureSuccessStatusCode, is written to the console and becomes an empty
        /// list, so an empty list covers both a failed request and an empty answer.
        /// </summary>
        public async Task<List<TOut>> LoginAsync<TIn, TOut>(string url, TIn payload = default(TIn))
        {
            try
            {
                var response = await _httpClient.PostAsync(url, GetStringContent(payload));
                response.EnsureSuccessStatusCode();

                return JsonConvert.DeserializeObject<List<TOut>>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return new List<TOut>();
            }
        }

        /// <summary>
        /// Convenience overload in which the payload type is also the expected response type.
        /// </summary>
        public Task<TInOut> PostAsync<TInOut>(string url, TInOut payload = default(TInOut))
        {
            return PostAsync<TInOut, TInOut>(url, payload);
        }

        /// <summary>
        /// POST and PUT differ only in the send step. The body comes from GetStringContent, and a
        /// null content there sends the request without a body.
        /// </summary>
        public Task<TOut> PostAsync<TIn, TOut>(string url, TIn payload = default(TIn))
        {
            return AlterStateAsync<TIn, TOut>(
                (u, p) => _httpClient.PostAsync(u, GetStringContent(p)),
                url,
                payload);
        }

        public Task<TInOut> PutAsync<TInOut>(string url, TInOut payload = default(TInOut))
        {
            return PutAsync<TInOut, TInOut>(url, payload);
        }

        public Task<TOut> PutAsync<TIn, TOut>(string url, TIn payload = default(TIn))
        {
            return AlterStateAsync<TIn, TOut>(
                (u, p) => _httpClient.PutAsync(u, GetStringContent(p)),
                url,
                payload);
        }

        /// <summary>
        /// The lambda ignores the payload, so no body is sent; T serves as both the unused input
        /// type and the response type.
        /// </summary>
        public Task<T> DeleteAsync<T>(string url)
        {
            Func<string, T, Task<HttpResponseMessage>> func = (u, p) =>
            {
                return _httpClient.DeleteAsync(u);
            };
            return AlterStateAsync<T, T>(func, url, default(T));
        }

        /// <summary>
        /// Shared path for POST, PUT and DELETE. It sets the Bearer header, runs sendFunction, then
        /// reads the body fully as a string so it can be logged and parsed either as an error or as
        /// TOut. Unlike GetAsync, a non-success status is detected here rather than thrown by
        /// HttpClient.
        /// </summary>
        private async Task<TOut> AlterStateAsync<TIn, TOut>(Func<string, TIn, Task<HttpResponseMessage>> sendFunction,
            string url, TIn payload = default(TIn))
        {
            try
            {
                try
                {
                    _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", JsonConvert.SerializeObject(AppCache.AuthToken));
                }
                catch (Exception ex)
                {
                    await _logService.PostException(ex, url);
                    _logger.Log(ex);
                }
                _logger.Log(LogLevel.Debug, "***** REQUEST *****");
                _logger.Log(LogLevel.Debug, "Path: " + url);

                HttpResponseMessage response = await sendFunction(url, payload);

                // The verb is read from the response's request message because sendFunction hides
                // which method was used.
                _logger.Log(LogLevel.Debug, $"Method: {response.RequestMessage.Method}");

                Stream streamContent = await response.Content.ReadAsStreamAsync();

                using (streamContent)
                using (StreamReader streamReader = new StreamReader(streamContent))
                {
                    string value = await streamReader.ReadToEndAsync();

                    // This substring check is case-sensitive, and it keeps responses for any URL
                    // containing "MessageCenter" out of the debug log.
                    if (!url.Contains("MessageCenter"))
                    {
                        _logger.Log(LogLevel.Debug, "Response: " + value);
                    }

                    // Get the message from the exception returned by the server
                    if (!response.IsSuccessStatusCode)
                    {
                        System.Collections.Generic.Dictionary<string, object> result = null;
                        try
                        {
                            // An error body that is not a JSON object, such as plain text or an
                            // array, throws a JsonException subtype that is swallowed, leaving
                            // result null.
                            result = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(value);
                        }
                        catch (JsonException)
                        {
                        }
                        // The key lookup is case-sensitive. Example: {"exceptionMessage":"Account
                        // locked"} throws ResponseException("Account locked"), while a plain-text
                        // body "Bad Gateway" throws ResponseException("Bad Gateway").
                        if (result != null && result.TryGetValue("exceptionMessage", out object exceptionMessage))
                        {
                            throw new ResponseException(exceptionMessage.ToString());
                        }
                        else
                        {
                            throw new ResponseException(value);
                        }
                    }

                    // For a reference-type TOut, a success with an empty body gives null.
                    return JsonConvert.DeserializeObject<TOut>(value);
                }
            }
            catch (Exception ex)
            {
                // The ResponseException thrown above also lands here, so server errors are posted
                // and logged before being rethrown.
                await _logService.PostException(ex, url);
                _logger.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// A null payload serializes to the JSON text null and is still sent as a body. A
        /// serialization failure returns null, and the request then carries no content.
        /// </summary>
        private static StringContent GetStringContent<T>(T payload = default(T))
        {
            try
            {
                var serializeObject = JsonConvert.SerializeObject(payload);
                return string.IsNullOrWhiteSpace(serializeObject) ? null
                    : new StringContent(serializeObject, System.Text.Encoding.UTF8, ServicesConstants.ApplicationJson);
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
