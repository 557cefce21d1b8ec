/*
 * Appends the cached auth token, JSON-serialized and then encrypted, to absolute URLs as a token
 * query parameter; any other string is returned unchanged.
 */
using System;
using SelviRo.Core.Services;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace SelviRo.Core
{
    public static class AttachmentHelper
    {
        public static string GetUrlWithToken(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return url;
            }
            return url + "?token=" + EncryptionService.EncryptData(JsonConvert.SerializeObject(AppCache.AuthToken));
        }
    }
}
