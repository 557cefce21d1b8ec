/*
 * Shows a property's collection activity as a list. On any arrival other than Back, it reads
 * "propertyId" from the navigation parameters. It then loads the matching collection records from
 * the accounts-receivable service into Items on the main thread.
 */
using SelviRo.Config.Services;
using SelviRo.Core.ViewModels;
using SelviRo.BoardOverview.Models.BoardAccountReceivables;
using SelviRo.BoardOverview.Services.AccountReceivable;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace SelviRo.BoardOverview.ViewModels.AccountReceivable
{
    /// <summary>
    /// Lists a property's collection activity. It loads when the page is opened, not when it is
    /// returned to.
    /// </summary>
    public class CollectionActivityViewModel : ViewModelBase
    {
        #region ::Constructor::
        readonly IBoardAccountsReceivablesService _service;
        public CollectionActivityViewModel(IBoardAccountsReceivablesService service, IConfigService configService) : base(configService)
        {
            _service = service;
        }
        #endregion
        #region ::Overrides::
        /// <summary>
        /// Items is replaced as a whole list. Assigning the same instance raises no change event.
        /// </summary>
        private List<CollectionModel> items;
        public List<CollectionModel> Items
        {
            get => items; set
            {
                if (object.Equals(items, value))
                {
                    return;
                }
                items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // On NavigationMode.Back nothing loads, and base.OnNavigatedTo is skipped as well.
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            // GetAllCollectionActivities is async void and is not awaited. The
                            // finally therefore clears IsBusy as soon as the call reaches its
                            // first await, usually before the records arrive. Errors after that
                            // point are handled inside the method, not by this catch.
                            IsBusy = true;
                            var pId = parameters.GetValue<string>("propertyId");
                            GetAllCollectionActivities(pId);
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandlingSvc.HandleException(ex,
                                 GetExceptionSource(
                                    $"{nameof(CollectionActivityViewModel)}",
                                    $"{nameof(OnNavigatedTo)}"));
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                    // The base handler runs right after the load is queued, before the load has
                    // started.
                    base.OnNavigatedTo(parameters);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,
                 GetExceptionSource(
                    $"{nameof(CollectionActivityViewModel)}",
                    $"{nameof(OnNavigatedTo)}"));
            }
        }
        #endregion
        private async void GetAllCollectionActivities(string propertyId)
        {
            try
            {
                // On success, Items takes the response's list directly. On failure, the exception
                // goes to ExceptionHandlingSvc and Items keeps its earlier value.
                var response = await _service.GetBoardARCCollection(propertyId);
                Items = response.ListCollectionModel;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,
                 GetExceptionSource(
                    $"{nameof(CollectionActivityViewModel)}",
                    $"{nameof(GetAllCollectionActivities)}"));
            }
        }
    }
}
