/*
 * Adds a Violations entry to the main-features menu section when the configuration enables the
 * widget, and otherwise leaves the menu unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using SelviRo.Core.Enums.Config;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using Xamarin.Forms;

namespace SelviRo.Violations.Services
{
	public class ViolationsMenuBuilder : MenuBuilderBase
	{
		public override void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
		{
			var violationsConfigDetail = configDetails.GetConfigDetail(ConfigType.Violations);
			// A missing Violations config detail is treated the same as a disabled widget.
			if (violationsConfigDetail != null && violationsConfigDetail.WidgetAvailable)
			{
				// If there is no MainFeatures section, nothing is added; a blank configured title
				// falls back to the localized default label, and the item targets
				// "ViolationsPage".
				mainMenuItems.FirstOrDefault(item => item.SectionId == Core.Models.MenuSection.MainFeatures)?
							 .Add(new Core.Models.MoreMenuItem(
									 !string.IsNullOrWhiteSpace(violationsConfigDetail.Title)
											 ? violationsConfigDetail.Title
											 : StringResources.MenuItemViolations,
									 ImageSources.Violations as ImageSource,
									 "ViolationsPage")
							 );
			}
		}
	}
}
