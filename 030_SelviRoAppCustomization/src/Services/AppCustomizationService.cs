/*
 * Loads the customization settings and pushes them into app-wide state. The API version, franchise
 * id, message interval and payment URL go to AppCache and AppConfig. Colors, logos, fonts and
 * onboarding images and text go into the AppCache.Resources dictionary. Colors are checked with
 * the Xamarin.Forms ColorTypeConverter and replaced by fixed hex defaults when they cannot be
 * parsed. Other values are written only when present and non-blank, so existing entries otherwise
 * stay as they were. A lighter shade of the secondary menu color is also derived and stored.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.AppCustomization.ServiceClients;
using SelviRo.Core;
using SelviRo.Core.AppCustomization.DTOs;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using Xamarin.Forms;

namespace SelviRo.AppCustomization.Services
{
    public class AppCustomizationService : IAppCustomizationService
    {
        private readonly IAppCustomizationServiceClient _serviceClient;

        public AppCustomizationService(IAppCustomizationServiceClient serviceClient)
        {
            _serviceClient = serviceClient;
        }

        public async Task<AppCustomizationSettingsDTO> PopulateAppResources()
        {
            // Onboarding content is requested only while AppCache reports that onboarding has not
            // been shown.
            var settings = await GetAppCustomizationSettings(!AppCache.IsOnBoardingShown);
            // A null result leaves every config value and resource untouched.
            if (settings == null)
            {
                return null;
            }

            AppCache.ApiVersion = settings.ApiVersion;
            AppConfig.FranchiseId = settings.FranchiseId;
            AppConfig.BackgroundMessageInterval = settings.BackgroundMessageInterval;
            AppConfig.RevoPayUrl = settings.RevoPayUrl;

            PopulateCustomizationResources(settings);
            PopulateOnBoardingResources(settings);
            
            return settings;
        }

        public async Task<AppCustomizationSettingsDTO> GetAppCustomizationSettings(bool includeOnBoarding)
        {
            return await _serviceClient.GetAppCustomizationSettings(includeOnBoarding);
        }

        private static void PopulateCustomizationResources(AppCustomizationSettingsDTO settings)
        {
            // Each color falls back to its hex default when the setting is missing or cannot be
            // parsed.
            UpdateColorResource("SectionMenuHeaderColor", settings.SectionMenuHeaderColor, "#2C8686");
            UpdateColorResource("SectionMenuHeaderFontColor", settings.SectionMenuHeaderFontColor, "#FFFFFF");
            UpdateColorResource("PrimaryMenuColor", settings.PrimaryMenuColor, "#2C8686");
            UpdateColorResource("SecondaryMenuColor", settings.SecondaryMenuColor, "#FFFFFF");
            UpdateColorResource("PrimaryMenuTextColor", settings.PrimaryMenuTextColor, "#D3D3D3");
            UpdateColorResource("SecondaryMenuTextColor", settings.SecondaryMenuTextColor, "#FFFFFF");
            UpdateColorResource("ButtonTextColor", settings.ButtonTextColor, "#FFFFFF");

            if (!string.IsNullOrWhiteSpace(settings.SecondaryMenuColor) && IsValidColor(settings.SecondaryMenuColor))
            {
                var menuColor = (Color)new ColorTypeConverter().ConvertFromInvariantString(settings.SecondaryMenuColor);
                // Each channel is in 0..1: zero becomes 0.15, below 0.2 it is scaled by 1.3,
                // otherwise by 1.10. For #000080, red and green become 0.15 and blue 0.502 becomes
                // about 0.552.
                double r = (menuColor.R == 0.0) ? 0.15 : (menuColor.R < 0.2 ? menuColor.R * 1.3 : menuColor.R * 1.10);
                double g = (menuColor.G == 0.0) ? 0.15 : (menuColor.G < 0.2 ? menuColor.G * 1.3 : menuColor.G * 1.10);
                double b = (menuColor.B == 0.0) ? 0.15 : (menuColor.B < 0.2 ? menuColor.B * 1.3 : menuColor.B * 1.10);
                AppCache.Resources[ServicesConstants.APP_CUSTOMIZATION_SECONDARY_LIGHT_MENU_COLOR_KEY] = new Color(r, g, b);
            }

            // Both the general and the payment button backgrounds take the same ButtonColor and
            // default.
            UpdateColorResource(ServicesConstants.APP_CUSTOMIZATION_BUTTON_BACKGROUND_COLOR_KEY, settings.ButtonColor, "#016299");
            UpdateColorResource(ServicesConstants.APP_CUSTOMIZATION_PAYMENT_BUTTON_BACKGROUND_COLOR_KEY, settings.ButtonColor, "#016299");

            // A null or blank image value writes nothing, so any earlier entry for the key
            // remains.
            UpdateResource("AppLogo", settings.AppLogo);
            UpdateResource("LoginBackground", settings.LoginBackgroundImage);
            UpdateResource("SideMenuLogo", settings.SideMenuLogo);

            // Font family keys always get these fixed names, whatever the settings hold.
            UpdateResource("AppFontFamily", "CustomFont");
            UpdateResource("AppFontFamily-Bold", "CustomFont-Bold");
            UpdateResource("AppFontFamily-BoldItalic", "CustomFont-BoldItalic");
            UpdateResource("AppFontFamily-Italic", "CustomFont-Italic");
        }

        private static bool IsValidColor(string color)
        {
            try
            {
                // The converter throws on text it cannot parse; the catch turns that into false.
                return new ColorTypeConverter().ConvertFromInvariantString(color) != null;
            }
            catch
            { return false; }
        }
        
        private static void PopulateOnBoardingResources(AppCustomizationSettingsDTO settings)
        {
            // No onboarding resources are written when the settings are null or IsIt.NullOrEmpty
            // reports no screens.
            if (settings == null || IsIt.NullOrEmpty(settings.OnBoardingScreens))
            {
                return ;
            }

            // Screens map by position to welcome, dashboard, account, payments and account-request
            // keys, and any screen beyond the fifth is ignored. A null entry yields null values,
            // so its keys are not written.
            UpdateResource("WelcomeImage", settings.OnBoardingScreens.ElementAt(0)?.Image);
            UpdateResource("WelcomeText", settings.OnBoardingScreens.ElementAt(0)?.Text);
            // With three screens, the welcome, dashboard and account keys are written, and the
            // method returns at the check for fewer than four.
            if (settings.OnBoardingScreens.Count() < 2)
            {
                return;
            }

            UpdateResource("DashboardImage", settings.OnBoardingScreens.ElementAt(1)?.Image);
            UpdateResource("DashboardText", settings.OnBoardingScreens.ElementAt(1)?.Text);
            if (settings.OnBoardingScreens.Count() < 3)
            {
                return;
            }

            UpdateResource("AccountImage", settings.OnBoardingScreens.ElementAt(2)?.Image);
            UpdateResource("AccountText", settings.OnBoardingScreens.ElementAt(2)?.Text);
            if (settings.OnBoardingScreens.Count() < 4)
            {
                return;
            }

            UpdateResource("PaymentsImage", settings.OnBoardingScreens.ElementAt(3)?.Image);
            UpdateResource("PaymentsText", settings.OnBoardingScreens.ElementAt(3)?.Text);
            if (settings.OnBoardingScreens.Count() < 5)
            {
                return;
            }

            UpdateResource("AccRequestImage", settings.OnBoardingScreens.ElementAt(4)?.Image);
            UpdateResource("AccRequestText", settings.OnBoardingScreens.ElementAt(4)?.Text);
        }
        
        private static void UpdateColorResource(string key, string obj, string objDefault)
        {
            // The value passed on is the setting when it parses as a color, otherwise the default.
            UpdateResource(key, IsValidColor(obj) ? obj : objDefault, objDefault);
        }

        /// <summary>
        /// Writes a resource entry unless the key is empty or AppCache.Resources is null. A null
        /// non-string value falls back to objDefault when one is given.
        /// </summary>
        private static void UpdateResource(string key, object obj, object objDefault = null)
        {
            if (String.IsNullOrEmpty(key))
            {
                return;
            }

            if (AppCache.Resources == null)
            {
                return;
            }

            // A blank string returns here without using objDefault, leaving the existing entry.
            if (obj is string str)
            {
                if (!string.IsNullOrWhiteSpace(str))
                {
                    AppCache.Resources[key] = str;
                }
                return;
            }

            if (obj != null)
            {
                AppCache.Resources[key] = obj;
                return;
            }

            if (objDefault != null)
            {
                AppCache.Resources[key] = objDefault;
            }
        }
    }
}
