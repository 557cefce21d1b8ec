/*
 * Fills the sign-off section of the main menu with About, an optional Switch Account entry and
 * Logout, appended in that order after any items the section already holds.
 */
using System;
using System.Linq;
using SelviRo.Core.Enums;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;

namespace SelviRo.Core.Services
{
    public class SignOffMenuBuilder : MenuBuilderBase
    {
        public override void Build(System.Collections.Generic.IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails)
        {
            // ------------------------------- SignOff MenuItems -------------------------------

            // Get SignOff section's MenuItems collection
            var list = mainMenuItems.FirstOrDefault(item => item.SectionId == MenuSection.SignOff);
            // When the grouped menu has no SignOff section, an error goes to standard error and no
            // items are added.
            if (list == null)
            {
                Console.Error.WriteLine("No SignOff MenuItem found.");
                return;
            }

            list.Add(new MoreMenuItem(
                StringResources.MenuItemAboutApp,
                ImageSources.About,
                "AboutAppPage", 
                0,
                false,
                TabIdentifiers.More));

            // only show switch acct menu item if this user as associates on different account
            if (AppCache.JALVEVOLogins != null && AppCache.JALVEVOLogins.Count() > 1)
            {
                // Added only when AppCache holds more than one login; a tap runs the
                // switch-account navigation built below.
                list.Add(new MoreMenuItem(
                StringResources.MenuItemSwitchAccount,
                ImageSources.SwapImageSource,
                new Action<MoreMenuItem>(async (item) => await CreateSwitchAccountAction()(item))));
            }


            list.Add(new MoreMenuItem(
                StringResources.MenuItemLogout,
                ImageSources.SignOut,
                "Logout"));
        }

        /// <summary>
        /// Returns a delegate that opens SelectLoginPage with the cached logins, the remember-me
        /// flag and the remembered username. The delegate is created inside the tap handler, so
        /// AppCache is read when the item is tapped, not when the menu is built.
        /// </summary>
        private Func<MoreMenuItem, System.Threading.Tasks.Task> CreateSwitchAccountAction()
        {
            return async (item) => {
                await GoToPageAsync
                    ("SelectLoginPage", new Prism.Navigation.NavigationParameters
                        {
                            { "items", AppCache.JALVEVOLogins },
                            { "rememberMe", AppCache.IsRememberMe},
                            {"username", AppCache.RememberedUsername}
                        });
            };
        }
    }
}
