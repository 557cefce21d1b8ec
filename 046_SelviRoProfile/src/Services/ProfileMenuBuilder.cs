using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.Profile.Services
{
    /// <summary>
    /// Adds My Profile to the My Information section when the Profile widget is enabled (the menu
    /// header opens the same page).
    /// </summary>
    public class ProfileMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var profileDetail = configDetails.GetConfigDetail(ConfigType.Profile);

            if (profileDetail != null && profileDetail.WidgetAvailable)
            {
                mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.MyInformation)?.Add(new MoreMenuItem(
                    !string.IsNullOrWhiteSpace(profileDetail.Title) ? profileDetail.Title : StringResources.MenuItemMyProfile,
                    ImageSources.ContactInfo,
                    "MyProfilePage",
                    order: 1));
            }
        }
    }
}
