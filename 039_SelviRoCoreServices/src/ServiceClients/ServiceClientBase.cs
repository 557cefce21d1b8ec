using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SelviRo.Core.DTOs;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Services;
using SelviRo.Core.Services.HttpClients;
using Unity;

namespace SelviRo.Core.ServiceClients
{
    /// <summary>
    /// Base of the service clients: posts JSON to the API through the app's shared IHttpClient and
    /// reads the JSON answer. Authenticated calls carry the signed-in user's encrypted verification
    /// as the bearer token, as ApiService does.
    /// </summary>
    public abstract class ServiceClientBase
    {
        protected Task<T> Post<T>(string url, bool authenticated = false)
        {
            return Post<T>(url, null, authenticated);
        }

        protected Task<T> Post<T>(string url, object request, bool authenticated = false)
        {
            return Send<T>(url, request, authenticated, false);
        }

        /// <summary>
        /// As Post, but the token carries the association id in plain text (the portfolio lookups
        /// read it so).
        /// </summary>
        protected Task<T> PostUnencryptedAssociation<T>(string url, object request, bool authenticated = false)
        {
            return Send<T>(url, request, authenticated, true);
        }

        private async Task<T> Send<T>(string url, object request, bool authenticated, bool plainAssociation)
        {
            var httpClient = (HttpClientBase)AppCache.AppContainer.Resolve<IHttpClient>();
            var message = new HttpRequestMessage(HttpMethod.Post, httpClient.GetUrl(url));
            // A signed-in user goes with every call; authenticated marks the calls that need one.
            if (authenticated || AppCache.CurrentUserVerificationDTO != null)
            {
                var token = AppCache.AuthToken;
                if (plainAssociation)
                {
                    token.AssociationID = AppCache.CurrentUserVerificationDTO.AssociationID;
                }
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", JsonConvert.SerializeObject(token));
            }
            if (request != null)
            {
                message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, ServicesConstants.ApplicationJson);
            }

            var response = await httpClient.Instance.SendAsync(message);
            if (response is T rawResponse)
            {
                return rawResponse;
            }

            var value = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                // The server refuses a changed login with 401 and a module the association lacks
                // with 403; other errors carry their text in "exceptionMessage".
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new EmailPasswordException();
                }
                if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    throw new AssociationAccessException();
                }
                Dictionary<string, object> error = null;
                try
                {
                    error = JsonConvert.DeserializeObject<Dictionary<string, object>>(value);
                }
                catch (JsonException)
                {
                }
                throw new ResponseException(error != null && error.TryGetValue("exceptionMessage", out var exceptionMessage)
                    ? exceptionMessage?.ToString()
                    : $"{(int)response.StatusCode} {response.ReasonPhrase}");
            }

            return JsonConvert.DeserializeObject<T>(value);
        }

        protected Task<TOut> Post<TIn, TOut>(string url, TIn request, bool authenticated = false)
        {
            return Post<TOut>(url, request, authenticated);
        }

        /// <summary>
        /// The signed-in user's verification with its ids encrypted, for request bodies.
        /// </summary>
        protected UserVerificationDTO GetEncryptedUserVerification()
        {
            return AppCache.AuthToken;
        }
    }
}
