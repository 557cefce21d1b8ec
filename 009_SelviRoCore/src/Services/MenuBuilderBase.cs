/*
 * Base for menu builders that fill grouped main-menu sections from config. Its helpers resolve
 * services from AppCache.AppContainer at call time, either selecting a tab through the registered
 * ITabbedViewModel or navigating by page name with Prism's INavigationService.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Navigation;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.ViewModels;
using Unity;
using SelviRo.Core.DTOs;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using System.Runtime;
using System.Diagnostics.Contracts;

namespace SelviRo.Core.Services
{
    public abstract class MenuBuilderBase : IMenuBuilder
    {

        public abstract void Build(IList<GroupedMenuItem> mainMenuItems, IConfigDetails configDetails);

        /// <summary>
        /// Unlike ViewModelBase.GoToTabPage, this catches nothing, so a resolution failure
        /// propagates to the caller.
        /// </summary>
        protected void GoToTabPage(TabIdentifiers tab)
        {
            var tabbedPage = AppCache.AppContainer.Resolve<ITabbedViewModel>();
            tabbedPage.SetSelectedTab(tab);
        }

        protected async Task GoToPageAsync(string pageName, INavigationParameters parameters)
        {
            var navSvc = AppCache.AppContainer.Resolve<INavigationService>();
            await navSvc.NavigateAsync(pageName, parameters);
        }

    }
}
