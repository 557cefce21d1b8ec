/*
 * Adds contact entries to the sidebar section of the main menu from the ContactUs configuration. A
 * Contact Us item at order 3 appears only when the widget is available. A Contact Info item at
 * order 5 depends on that flag, the hide and show-on-mobile flags, and whether the app's package
 * name appears in either custom contact-info list in AppConfig. When no sidebar section exists,
 * nothing is added.
 */
using SelviRo.Core;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.Services;
using SelviRo.Core.Models.Config;
using SelviRo.Config.Models;
using SelviRo.Config;
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using Xamarin.Essentials;

namespace SelviRo.Common.Services
{
    public class ContactMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var contactUsConfig = (ContactUsConfig)configDetails.GetConfigDetail(ConfigType.ContactUs);
            if (contactUsConfig.WidgetAvailable)
            {
                // The config title is used unless it is blank or whitespace, in which case the
                // localized default is used.
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Sidebar)?.Add(new MoreMenuItem(
                string.IsNullOrWhiteSpace(contactUsConfig.Title) ? StringResources.MenuItemContactUs : contactUsConfig.Title,
                ImageSources.ContactUs,
                "ContactUsPage",
                order: 3));
            }
            // Package names match case-insensitively; null or empty list entries and a null
            // package name never match.
            bool isClientApp = AppConfig.CustomContactInfoClients.Any(s => !IsIt.NullOrEmpty(s) && AppInfo.PackageName?.ToLower() == s.ToLower());
            bool isSpectrumApp = AppConfig.CustomContactInfoSpectrum.Any(r => !IsIt.NullOrEmpty(r) && AppInfo.PackageName?.ToLower() == r.ToLower());

            if (contactUsConfig.WidgetAvailable || isClientApp || isSpectrumApp)
            {
                // A listed app always gets Contact Info here; with only the widget on, it is left
                // out just when the information is hidden and show-on-mobile is off.
                if (!contactUsConfig.HideContactUsInformation || contactUsConfig.ShowContactUsInfoOnMobile || isClientApp || isSpectrumApp)
                {
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Sidebar)?.Add(new MoreMenuItem(
                            StringResources.MenuItemContactInfo,
                            ImageSources.ContactInfo,
                            "ContactInfoPage",
                            order: 5));
                }
            }
            else
            {
                // Both branches below reduce to one rule: with no widget and no package match,
                // Contact Info is added only when ShowContactUsInfoOnMobile is true, whatever the
                // hide flag.
                if (!contactUsConfig.HideContactUsInformation && contactUsConfig.ShowContactUsInfoOnMobile)
                {
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Sidebar)?.Add(new MoreMenuItem(
                            StringResources.MenuItemContactInfo,
                            ImageSources.ContactInfo,
                            "ContactInfoPage",
                            order: 5));
                }
                else if (contactUsConfig.HideContactUsInformation && contactUsConfig.ShowContactUsInfoOnMobile)
                {
                    mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.Sidebar)?.Add(new MoreMenuItem(
                            StringResources.MenuItemContactInfo,
                            ImageSources.ContactInfo,
                            "ContactInfoPage",
                            order: 5));
                }
            }

        }

    }
}
