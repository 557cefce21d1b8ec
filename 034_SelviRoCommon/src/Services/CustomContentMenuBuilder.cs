/*
 * Fills the AdditionalItems menu section with one item per custom-content document, then chooses
 * at tap time between in-app navigation and the browser. Build passes the work to TaskWrapper.Run
 * without awaiting it, so items can arrive after Build returns. Each item keeps its list model in
 * Data, which the tap handler enriches from a per-document lookup.
 */
using SelviRo.Core;
using SelviRo.Core.DTOs;
using SelviRo.Core.Extensions;
using SelviRo.Core.Icons;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Common.Services
{
    public class CustomContentMenuBuilder : MenuBuilderBase
    {
        private readonly INavigationService _navigationService;
        private readonly ICustomContentService _service;
        private readonly IUserDataService _userDataService;

        public CustomContentMenuBuilder(
            ICustomContentService service, 
            IUserDataService userDataService, 
            INavigationService navigationService)
        {
            _service = service;
            _userDataService = userDataService;
            _navigationService = navigationService;
        }

        public override void Build(IList<GroupedMenuItem> menuItems, IConfigDetails configDetails)
        {
            TaskWrapper.Run(async () =>
            {
                // Without an AdditionalItems section, a message goes to standard error and no
                // content is fetched.
                var menuItem = menuItems.FirstOrDefault(item => item.SectionId == MenuSection.AdditionalItems);
                if (menuItem == null)
                {
                    await Console.Error.WriteLineAsync("No AdditionalItems MenuItem found.");
                    return;
                }

                var customContentResponseModels = await _service.GetAllCustomContentString();
                var customContent = customContentResponseModels.WSCCTDocumentsMobileAppCustomContentList.ToList().OrderBy(o => o.OrderID).ToList().OrderBy(model => model.OrderID);

                foreach (var content in customContent)
                {
                    if (!IsIt.NullOrEmpty(content))
                    {
                        // A null OrderID is passed as order 0, and the same model goes into both
                        // the navigation parameters and Data.
                        menuItem.Add(new MoreMenuItem(
                            content.DocumentTitle,
                            ImageSources.CustomContent,
                            "CustomContentDetailsPage",
                            order: content.OrderID.GetValueOrDefault(),
                            navigationParameters: (new NavigationParameters()).SetData(content),
                            navigate: GetNavigateAction()) { Data = content });
                    }
                }
            });
        }

        /// <summary>
        /// Builds the tap handler shared by every custom-content item; it acts only when the item's
        /// Data is a WSCCTDocumentsMobileAppListModel and the document lookup returns a non-empty
        /// list.
        /// </summary>
        private Action<MoreMenuItem> GetNavigateAction()
        {
            return async item =>
            {
                var targetContent = item.Data;

                if (targetContent is WSCCTDocumentsMobileAppListModel content)
                {
                    UserVerificationDTO userVerification = _userDataService.GetUserVerificationDTO();

                    // The user's AssociationID is converted with Convert.ToInt32 before the lookup
                    // by DocumentIDString.
                    var ccResult = await _service.GetCustomContentByDocumentIdString(0, content.DocumentIDString, Convert.ToInt32(userVerification.AssociationID));
                    if (!IsIt.NullOrEmpty(ccResult.WSCCTDocumentsMobileAppCustomContentList))
                    {
                        var customContent = ccResult.WSCCTDocumentsMobileAppCustomContentList.FirstOrDefault();
                        if (customContent != null)
                        {
                            // The fields are copied onto the model held in Data, so later taps
                            // start from these values.
                            content.ExternalLink = customContent.ExternalLink;
                            content.ExternalContentLink = customContent.ExternalContentLink;
                            content.PublishedContent = customContent.PublishedContent;
                        }

                        // ExternalLink takes precedence; ExternalContentLink is used only when
                        // ExternalLink is empty.
                        string linkPath = IsIt.NullOrEmpty(content.ExternalLink) ? content.ExternalContentLink : content.ExternalLink;

                        // In-app navigation is chosen when published content exists, when there is
                        // no link, or when the link contains CustomContentApi, compared
                        // case-insensitively.
                        if (!IsIt.NullOrEmpty(content.PublishedContent) ||
                            IsIt.NullOrEmpty(linkPath) ||
                            linkPath.ToLower().Contains(MainMenuViewModel.CustomContentApi.ToLower()))
                        {
                            // The path resolves to the item's page under MainMenuPage, and empty
                            // parameters are replaced with a new empty set.
                            await _navigationService.NavigateAsync(
                                $"/../MainMenuPage/{item.NavigationPath}",
                                !IsIt.NullOrEmpty(item.NavigationParameters) ? item.NavigationParameters : (INavigationParameters)new NavigationParameters());
                        }
                        else
                        {
                            if (!linkPath.StartsWith("http"))
                            {
                                linkPath = "https://" + linkPath;
                            }
                            // A link that is still not an absolute URI is dropped, and the tap
                            // does nothing.
                            if (Uri.IsWellFormedUriString(linkPath, UriKind.Absolute))
                            {
                                await Browser.OpenAsync(linkPath, BrowserLaunchMode.SystemPreferred);
                            }


                        }
                    }
                }
            };
        }
    }
}
