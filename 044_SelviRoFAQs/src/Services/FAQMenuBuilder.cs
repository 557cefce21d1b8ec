/*
 * Adds an FAQ entry to the More section of the main menu, but only when the FAQ config detail has
 * its widget turned on.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using Xamarin.Forms;

namespace SelviRo.FAQs.Services
{
    public class FAQMenuBuilder : MenuBuilderBase
    {
        public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            var faqConfigDetail = configDetails.GetConfigDetail(ConfigType.Faq);
            // The property pattern also fails on a null detail, so a missing FAQ config adds
            // nothing.
            if (faqConfigDetail is not { WidgetAvailable: true }) 
                return;

            // If no More section exists, the null-conditional call below skips the add without
            // error.
            var item = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.More);
            // A blank or whitespace config title falls back to "FAQ".
            item?.Add(
                new MoreMenuItem(
                    string.IsNullOrWhiteSpace(faqConfigDetail.Title) ? "FAQ" : faqConfigDetail.Title,
                    new ClipboardQuestionImageSource(), "FAQPage", 100, false,TabIdentifiers.FAQ));
        }
    }
}
