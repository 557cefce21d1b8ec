using System;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.WorkOrder.ViewModels
{
    /// <summary>
    /// Shown instead of the form when the picked maintenance item is the homeowner's to look after:
    /// it shows the item, its category and the homeowner-responsibility note.
    /// </summary>
    public class NewWorkOrderMaintenanceItemViewModel : ViewModelBase
    {
        private WorkOrderMaintenanceItem _maintenanceItem;

        public NewWorkOrderMaintenanceItemViewModel(IConfigService configService) : base(configService)
        {
        }

        public WorkOrderMaintenanceItem MaintenanceItem
        {
            get => _maintenanceItem;
            set
            {
                if (Equals(_maintenanceItem, value)) return;
                _maintenanceItem = value;
                OnPropertyChanged(nameof(MaintenanceItem));
            }
        }

        /// <summary>
        /// Goes back with GoBackToWorkOrderPage, so the category page closes too and the list shows.
        /// </summary>
        public Command CloseCommand => new Command(async () =>
        {
            try
            {
                await NavigationService.GoBackAsync(new NavigationParameters { { "GoBackToWorkOrderPage", true } });
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderMaintenanceItemViewModel), nameof(CloseCommand)));
            }
        });

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                MaintenanceItem = parameters?.GetValue<WorkOrderForPortfolio>(nameof(WorkOrderForPortfolio))?.ResponsibilityMaintenanceItem;
                base.OnNavigatedTo(parameters);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderMaintenanceItemViewModel), nameof(OnNavigatedTo)));
            }
        }
    }
}
