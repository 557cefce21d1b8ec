/*
 * Lists the violations of a property and lets the user open one. On any arrival other than Back,
 * it reads "propertyId" and loads the violation list from the accounts-receivable service on the
 * main thread. The list is wrapped in an ObservableCollection for Items. Tapping an entry runs
 * NavigateToViolationCommand, which opens BoardAccountsReceivableViolationDetailsPage with the
 * entry's ViolationID under the key "ViolationId".
 */
using System;
using System.Collections.ObjectModel;
using SelviRo.Core.Services;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.Services.AccountReceivable;
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    public class ViolationsActivityViewModel : ViewModelBase, IViolationsActivityViewModel
    {
        #region ::Constructor::
        readonly IBoardAccountsReceivablesService _service;

        public ViolationsActivityViewModel(IBoardAccountsReceivablesService service, IConfigService configService) : base(configService)
        {
            _service = service;
        }
        #endregion

        /// <summary>
        /// Each read builds a new Command, and items of any other type are ignored. The navigation
        /// is queued on the main thread rather than awaited, so errors it raises do not reach this
        /// catch.
        /// </summary>
        public Command NavigateToViolationCommand
        {
            get
            {
                return new Command((item) =>
                {
                    try
                    {
                        if (item is BoardTaskViolationsListResponseModel items)
                        {
                            MainThread.BeginInvokeOnMainThread(async () => await NavigationService
                               .NavigateAsync("BoardAccountsReceivableViolationDetailsPage", new NavigationParameters() {
                                    {"ViolationId", items.ViolationID}
                                }));
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex,
                            $"{nameof(AccountsReceivableViewModel)}.{nameof(NavigateToViolationCommand)}");
                    }
                });
            }
        }
        private ObservableCollection<BoardTaskViolationsListResponseModel> items;
        /// <summary>
        /// Items is replaced as a whole collection. Assigning the same instance raises no change
        /// event.
        /// </summary>
        public ObservableCollection<BoardTaskViolationsListResponseModel> Items
        {
            get => items;
            set
            {
                if (object.Equals(items, value))
                {
                    return;
                }


                items = value;
                OnPropertyChanged(nameof(Items));
            }
        }
        /// <summary>
        /// On Back navigation nothing loads, and the base handler is skipped too. This override has
        /// no outer try, so an exception while reading the navigation mode propagates to the
        /// caller.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() != NavigationMode.Back)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // GetAllViolationActivities is async void and is not awaited. IsBusy is
                        // therefore reset as soon as the call reaches its first await, usually
                        // before the list arrives.
                        IsBusy = true;
                        var pId = parameters.GetValue<string>("propertyId");
                        GetAllViolationActivities(pId);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandlingSvc.HandleException(ex,
                            GetExceptionSource(
                                nameof(AccountsReceivableViewModel),
                                nameof(OnNavigatedTo)));
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
                base.OnNavigatedTo(parameters);
            }
        }

        private async void GetAllViolationActivities(string propertyId2)
        {
            try
            {
                var response = await _service.GetBoardARCViolation(propertyId2);
                // A null list makes the ObservableCollection constructor throw
                // ArgumentNullException. Like a service failure, it is handled below and Items
                // keeps its earlier value.
                Items = new ObservableCollection<BoardTaskViolationsListResponseModel>(response.BoardTaskViolationsListResponseModel);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,
                                GetExceptionSource(
                                    nameof(AccountsReceivableViewModel),
                                    nameof(GetAllViolationActivities)));
            }
        }
    }
}
