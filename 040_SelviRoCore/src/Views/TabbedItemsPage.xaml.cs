/*
 * Builds the app's tab bar from a list of injected tab pages. The dashboard and menu tabs are
 * always added, while the payments, calendar and documents tabs appear only when the config
 * service reports their widget as available. Each chosen page is wrapped in a NavigationPage, and
 * the tab's title and icon are set on that wrapper. When the selected tab changes, its index is
 * stored and broadcast through MessagingCenter. On appearing, the page gives its children to the
 * view model and fills the view model's map from tab key to title for the same features.
 */
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Core.Views
{
    /// <summary>
    /// Prism pub/sub event whose payload is a bool; it adds no members of its own.
    /// </summary>
    public class UpdateNavBarEvent : Prism.Events.PubSubEvent<bool>
    {
    }

    public partial class TabbedItemsPage : SelectableTabbedPage
    {
        #region Private Fields

        /// <summary>
        /// Read in the constructor and again on every appearing, so the feature flags decide which
        /// tabs exist and which mapping entries are added.
        /// </summary>
        private readonly IConfigService _configService;
        /// <summary>
        /// Candidate root pages; each tab uses the first entry whose Id equals the matching
        /// page-name constant.
        /// </summary>
        private readonly List<TabbedBasePage> _navigationPages;

        #endregion Private Fields

        #region Public Constructors

        public TabbedItemsPage(
             IConfigService configService,
            List<TabbedBasePage> navigationPages)
        {
            _configService = configService;
            _navigationPages = navigationPages;

            InitializeComponent();

            {
                // Insertion order fixes tab order: dashboard, then the enabled optional tabs, then
                // menu. With only calendar enabled, the children are dashboard at 0, calendar at 1
                // and menu at 2.
                this.Children.Add(new NavigationPage(_navigationPages.FirstOrDefault(page => page.Id == PageNameConstants.NAMEOF_DASHBOARD_PAGE))
                {
                    Title = StringResources.MenuItemDashboard,
                    IconImageSource = "DashboardNew.png"
                });

                if (_configService.ConfigDetails.PaymentModAvailable.WidgetAvailable)
                {
                    this.Children.Add(new NavigationPage(_navigationPages.FirstOrDefault(page => page.Id == PageNameConstants.NAMEOF_PAYMENTS_PAGE))
                    {
                        Title = StringResources.MenuItemPayments,
                        IconImageSource = "PaymentsNew.png"
                    });
                }
                if (_configService.ConfigDetails.Calendar.WidgetAvailable)
                {
                    this.Children.Add(new NavigationPage(_navigationPages.FirstOrDefault(page => page.Id == PageNameConstants.NAMEOF_CALENDAR_PAGE))
                    {
                        Title = StringResources.MenuItemCalendar,
                        IconImageSource = "CalendarNew.png"
                    });
                }
                if (_configService.ConfigDetails.Document.WidgetAvailable)
                {
                    this.Children.Add(new NavigationPage(_navigationPages.FirstOrDefault(page => page.Id == PageNameConstants.NAMEOF_DOCUMENTS_PAGE))
                    {
                        Title = StringResources.MenuItemDocuments,
                        IconImageSource = "DocumentNew.png"
                    });
                }
                // The menu tab title is a literal string, unlike the other tabs, whose titles come
                // from StringResources.
                this.Children.Add(new NavigationPage(_navigationPages.FirstOrDefault(page => page.Id == PageNameConstants.NAMEOF_MAINMENU_PAGE))
                {
                    Title = "Menu",
                    IconImageSource = "bar.png"
                });
            }
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // IndexOf returns -1 when CurrentPage is not among Children; subscribers to
            // SELECTED_TAB_CHANGED receive this integer as the payload.
            SelectedTabIndex = this.Children.IndexOf(this.CurrentPage);

            MessagingCenter.Send(this, "SELECTED_TAB_CHANGED", SelectedTabIndex);
        }

        protected override void OnAppearing()
        {
            if (BindingContext is TabbedItemsViewModel viewModel)
            {
                viewModel.TabbedItemsPage = this.Children;
                // The ContainsKey checks mean repeated appearances add nothing new, and existing
                // entries are never replaced here. Keys 1 to 3 belong to a feature, not to its
                // position in Children. With payments off, calendar keeps key 2 even though it is
                // the tab at index 1.
                if (!viewModel.TabIdentifierMapping.ContainsKey(0))
                {
                    viewModel.TabIdentifierMapping.Add(0, StringResources.MenuItemDashboard);
                }
                if (_configService.ConfigDetails.PaymentModAvailable.WidgetAvailable)
                {
                    if (!viewModel.TabIdentifierMapping.ContainsKey(1))
                    {
                        viewModel.TabIdentifierMapping.Add(1, StringResources.MenuItemPayments);
                    }
                }
                if (_configService.ConfigDetails.Calendar.WidgetAvailable)
                {
                    if (!viewModel.TabIdentifierMapping.ContainsKey(2))
                    {
                        viewModel.TabIdentifierMapping.Add(2, StringResources.MenuItemCalendar);
                    }
                }
                if (_configService.ConfigDetails.Document.WidgetAvailable)
                {
                    if (!viewModel.TabIdentifierMapping.ContainsKey(3))
                    {
                        viewModel.TabIdentifierMapping.Add(3, StringResources.MenuItemDocuments);
                    }
                }
            }
            base.OnAppearing();
        }

        #endregion Protected Methods
    }
}
