/*
 * Fetches the app customization settings over the no-auth HTTP client and turns the JSON reply
 * into a settings object. It also picks the icon color for MoreMenuItem and records the API
 * version in AppCache. A failed call is handed to the exception handling service rather than
 * thrown. A non-success status leaves the default-constructed settings in place, and the method
 * returns those.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelviRo.Core;
using SelviRo.Core.AppCustomization.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;
using SelviRo.Core.Services.HttpClients;
using Newtonsoft.Json;

namespace SelviRo.AppCustomization.ServiceClients
{
    public class AppCustomizationServiceClient : ServiceClientBase, IAppCustomizationServiceClient
    {
        private readonly IExceptionHandlingService _exceptionHandlingService;
        private readonly INoAuthHttpClient _httpClient;

        public AppCustomizationServiceClient(INoAuthHttpClient httpClient, IExceptionHandlingService exceptionHandlingService)
        {
            _httpClient = httpClient;
            _exceptionHandlingService = exceptionHandlingService;
        }

        public async Task<AppCustomizationSettingsDTO> GetAppCustomizationSettings(bool includeOnBoarding)
        {
            var settings = new AppCustomizationSettingsDTO();

            try
            {
                var path = $"{AppConfig.NoAuthUrl}api/Settings/app?includeOnboarding={includeOnBoarding}";
                // Drops one leading slash so the path is combined with the client's base address
                // rather than replacing its path.
                path = path.StartsWith("/") ? path.Substring(1) : path;
                var response = await _httpClient.Instance.GetAsync(path);
                if (response.IsSuccessStatusCode)
                {
                    response.EnsureSuccessStatusCode();
                    var json = await response.Content.ReadAsStringAsync();
                    // A JSON body of "null" deserializes to null, so the empty default object is
                    // kept instead.
                    settings = JsonConvert.DeserializeObject<AppCustomizationSettingsDTO>(json) ?? settings;
                    MoreMenuItem.IconColor = settings.PrimaryMenuTextColor;
                    // The primary menu text color wins only if it is a #RGB or #RRGGBB string;
                    // "#FFF" passes, while "red" or "#AABBCCDD" falls back to IconColor.
                    if (!ValidateHexCode(MoreMenuItem.IconColor) || string.IsNullOrEmpty(settings.PrimaryMenuTextColor))
                    {
                        MoreMenuItem.IconColor = settings.IconColor;
                    }
                }
            }
            catch (Exception ex)
            {
                _exceptionHandlingService.HandleException(ex, "AppCustomizationServiceClient.GetAppCustomizationSettings", false, null, null, true);
            }

            // Also runs after a failed request, which then stores the default object's ApiVersion.
            AppCache.ApiVersion = settings.ApiVersion;

            return settings;
        }

        public static bool ValidateHexCode(string hexCode)
        {
            const String pattern = "^#([A-Fa-f0-9]{6}|[A-Fa-f0-9]{3})$";
            // A null input returns false without running the regex.
            return hexCode != null && Regex.IsMatch(hexCode, pattern);
        }
    }
}
