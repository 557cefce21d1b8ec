/*
 * Tab view model that reruns its OnNavigatedTo logic with NavigationMode.New whenever Prism
 * toggles IsActive, so switching tabs acts like a fresh navigation.
 */
using System;
using SelviRo.Config.Services;
using Prism;
using Prism.Navigation;

namespace SelviRo.Core.ViewModels
{
    public class BaseTabbedItemViewModel : ViewModelBase, IActiveAware
    {
        public BaseTabbedItemViewModel(IConfigService configService) : base(configService)
        {

        }

        public event EventHandler IsActiveChanged;

        private bool _isActive;
        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive == value)
                {
                    return;
                }

                // SetProperty stores the value and then invokes RaiseIsActiveChanged, on
                // deactivation as well as activation.
                SetProperty(ref _isActive, value, RaiseIsActiveChanged);
            }
        }

        protected virtual void RaiseIsActiveChanged()
        {
            OnNavigatedTo(new NavigationParameters { { KnownNavigationParameters.NavigationMode, NavigationMode.New } });
        }
    }
}
