/*
 * Adds a Photos entry to the More section of the main menu when the Photos config detail exists
 * and marks its widget as available.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;

namespace SelviRo.Photos.Services
{
    public class PhotosMenuBuilder : MenuBuilderBase
    {

        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var photosDetail = configDetails.GetConfigDetail(ConfigType.Photos);

            if (photosDetail != null && photosDetail.WidgetAvailable)
            {
                // If no section has the More ID, the null-conditional Add below does nothing and
                // the entry is left out.
                var moreMenuSection = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.More);

                // A blank or whitespace config title falls back to the localized default label.
                moreMenuSection?.Add(new MoreMenuItem(
                    !string.IsNullOrWhiteSpace(photosDetail.Title) ? photosDetail.Title : StringResources.MenuItemPhotos,
                    ImageSources.Photos,
                    "PhotosPage", 6, false, TabIdentifiers.More));
            }
        }
    }
}
