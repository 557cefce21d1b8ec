/*
 * Shared string constants: keys for preferences and app customization, the JSON media type that
 * ApiService uses for Accept and request bodies, and the name of an application version header.
 */
using System;

namespace SelviRo.Core
{
    public class ServicesConstants
    {
        #region App Preferences
        public static readonly string PREFERENCES_ON_BOARDING_IS_SHOWN = "OnBoardingIsShown";
        public static readonly string APP_CUSTOMIZATION_SECONDARY_LIGHT_MENU_COLOR_KEY = "SecondaryLightMenuColor";
        public static readonly string APP_CUSTOMIZATION_BUTTON_BACKGROUND_COLOR_KEY = "ButtonBackgroundColor";
        public static readonly string APP_CUSTOMIZATION_PAYMENT_BUTTON_BACKGROUND_COLOR_KEY = "PaymentButtonColor";
        public const string ApplicationJson = "application/json";
        public const string AppVersionHeader = "X-Application-Version";
        #endregion
    }
}
