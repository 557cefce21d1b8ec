/*
 * Shows a property's work orders. On any arrival other than Back, it reads "propertyId" and, on
 * the main thread, loads the work-order list from the accounts-receivable service into
 * ListWorkOrderActivity while IsBusy is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.BoardOverview.Services.AccountReceivable;
using SelviRo.Config.Services;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Models;
using Prism.Navigation;
using Xamarin.Essentials;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    /// <summary>
    /// Lists a property's work orders. Data loads only when the navigation mode is not Back.
    /// </summary>
    public class WorkOrderActivityViewModel : ViewModelBase
    {
        #region ::Constructor::
        readonly IBoardAccountsReceivablesService _service;
        public WorkOrderActivityViewModel(IBoardAccountsReceivablesService service, IConfigService configService) : base(configService)
        {
            _service = service;
        }
        #endregion
        #region ::Overrides::
        /// <summary>
        /// The list is replaced as a whole. Assigning the same instance raises no change event.
        /// </summary>
        private List<SelviRo.WorkOrder.Models.WorkOrder> listWorkOrderActivity;
        public List<SelviRo.WorkOrder.Models.WorkOrder> ListWorkOrderActivity
        {
            get => listWorkOrderActivity; set
            {
                if (object.Equals(listWorkOrderActivity, value))
                {
                    return;
                }
                listWorkOrderActivity = value;
                OnPropertyChanged(nameof(ListWorkOrderActivity));
            }
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    // Unlike the collection and violation activity view models, this one awaits
                    // the load. IsBusy stays true until the list is set, and service errors reach
                    // the inner catch here.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            var pId = parameters.GetValue<string>("propertyId");
                            await GetAllWoActivities(pId);
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandlingSvc.HandleException(ex,
                                    GetExceptionSource(
                                        $"{nameof(WorkOrderActivityViewModel)}",
                                        $"{nameof(OnNavigatedTo)}"));
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                    // The base handler runs once the load is queued, without waiting for it.
                    base.OnNavigatedTo(parameters);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,
                                    GetExceptionSource(
                                        $"{nameof(WorkOrderActivityViewModel)}",
                                        $"{nameof(OnNavigatedTo)}"));
            }
        }
        /// <summary>
        /// This method has no try of its own. Any failure propagates to the awaiting caller in
        /// OnNavigatedTo, which hands it to ExceptionHandlingSvc and leaves the earlier list in
        /// place.
        /// </summary>
        private async Task GetAllWoActivities(string propertyId2)
        { 
            ListWorkOrderActivity = (await _service.GetBoardARCWorkOrder(propertyId2)).WorkOrderListModel;
        }
        #endregion
    }
}
