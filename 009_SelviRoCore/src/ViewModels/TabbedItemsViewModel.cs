/*
 * View model for the tabbed main page that also serves as the app-wide ITabbedViewModel: its
 * constructor registers the instance in AppCache.AppContainer, so menu builders and other view
 * models resolve it to switch tabs. SetSelectedTab turns a TabIdentifiers value into a page index
 * and assigns SelectedTab, whose change notification moves the bound tab. It finds the index by
 * looking up the tab's title in TabIdentifierMapping and then finding that title among
 * TabbedItemsPage. Both collections must be filled by other code before a lookup can succeed;
 * until then the enum value itself is used as the index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviRo.Config.Services;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using Prism.Mvvm;
using Prism.Services;
using Unity;
using Unity.Lifetime;
using Xamarin.Forms;
using Page = Xamarin.Forms.Page;

namespace SelviRo.Core.ViewModels
{
    public class TabbedItemsViewModel : ViewModelBase, ITabbedViewModel
    {
        #region Attributes

        private int _selectedTab;
        private string imageSource;
        private IList<Page> tabbedItemsPage;
        private Dictionary<int, string> tabIdentifierMapping = new Dictionary<int, string>();

        #endregion
        #region Proprietes

        public TabbedItemsViewModel(IConfigService configService) : base(configService)
        {
            // Registered with a container-controlled lifetime, so a later
            // Resolve<ITabbedViewModel> returns this same instance rather than a new one.
            AppCache.AppContainer
                   .RegisterInstance
                   <ITabbedViewModel>
                            (this, new ContainerControlledLifetimeManager());

            // Phones always use EllipsisNew1.png; on other idioms Android keeps it and every other
            // platform uses EllipsisNew2.png.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                ImageSource = "EllipsisNew1.png";
            }
            else
            {
                ImageSource = (Device.RuntimePlatform == Device.Android) ? "EllipsisNew1.png" : "EllipsisNew2.png";
            }
        }

        public string ImageSource
        {
            get => imageSource;
            set
            {
                if (string.Equals(imageSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                imageSource = value;
                OnPropertyChanged(nameof(ImageSource));
            }
        }

        public int SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (_selectedTab == value)
                {
                    return;
                }
                SetProperty(ref _selectedTab, value);
            }
        }

        public IList<Page> TabbedItemsPage
        {
            get => tabbedItemsPage;
            set
            {
                if (Equals(tabbedItemsPage, value))
                {
                    return;
                }

                tabbedItemsPage = value;
                OnPropertyChanged(nameof(TabbedItemsPage));
            }
        }

        public Dictionary<int, string> TabIdentifierMapping
        {
            get => tabIdentifierMapping;
            set
            {
                if (Equals(tabIdentifierMapping, value))
                {
                    return;
                }

                tabIdentifierMapping = value;
                OnPropertyChanged(nameof(TabIdentifierMapping));
            }
        }
        #endregion

        #region Methodes
        public void SetSelectedTab(TabIdentifiers tabIdentifier)
        {
            SelectedTab = GetTabId(tabIdentifier);
        }

        /// <summary>
        /// For More, the page with a null Title is taken as the More tab. For other tabs, the
        /// enum's integer value keys TabIdentifierMapping, and the mapped title is matched
        /// case-insensitively against page titles. Example: a mapping of 2 to "Calendar", with
        /// pages Home, Calendar and an untitled page, gives index 1 for tab value 2.
        /// </summary>
        private int GetTabId(TabIdentifiers tabIdentifier)
        {
            if (TabbedItemsPage != null)
            {
                Page currentPage = null;

                if (tabIdentifier == TabIdentifiers.More)
                {
                    currentPage = TabbedItemsPage.FirstOrDefault(x => x.Title == null);
                }
                else
                {
                    var id = (int)tabIdentifier;

                    if (TabIdentifierMapping.ContainsKey(id))
                    {
                        var title = TabIdentifierMapping[id];
                        currentPage = TabbedItemsPage.FirstOrDefault(p => p.Title != null
                            && p.Title.Equals(title, StringComparison.CurrentCultureIgnoreCase));
                    }
                }

                if (currentPage != null)
                {
                    return TabbedItemsPage.IndexOf(currentPage);
                }
            }
            // Fallback when the pages are not set, no mapping exists or no page matches: the
            // enum's integer value is used directly as the tab index.
            return (int)tabIdentifier;
        }
        #endregion
    }
}
