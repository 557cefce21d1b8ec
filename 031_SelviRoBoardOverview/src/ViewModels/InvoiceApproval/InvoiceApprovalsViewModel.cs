using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.ViewModels.Enums;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Extensions;
using SelviRo.Core.Localization;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    /// <summary>
    /// Lists the invoices awaiting board approval and routes approve, decline and detail actions
    /// through the shared base.
    /// </summary>
    public class InvoiceApprovalsViewModel : InvoiceApprovalViewModelBase
    {
        private bool _shouldShowNoDataFound;
        private List<BoardInvoiceModel> _boardInvoices;
        #region Bindable Properties
        public bool ShouldShowNoDataFound
        {
            get => _shouldShowNoDataFound;
            set => SetProperty(ref _shouldShowNoDataFound, value);
        }
        public List<BoardInvoiceModel> BoardInvoices
        {
            get => _boardInvoices;
            set => SetProperty(ref _boardInvoices, value);
        }
        public override HelpTextModule HelpTextModuleName => HelpTextModule.BoardInvoiceApproval;
        #endregion

        #region Commands
        /// <summary>
        /// Passes InitializeValues as the follow-up, so the list is reloaded only after a
        /// confirmed, saved approval.
        /// </summary>
        public Command ApproveInvoiceCommand =>
            new Command(async (invoice) => await ApproveInvoice((BoardInvoiceModel)invoice, InitializeValues));
        public Command DeclineInvoiceCommand =>
            new Command(async (invoice) => await DeclineInvoice((BoardInvoiceModel)invoice, DeclineInvoiceFrom.MainPage));
        /// <summary>
        /// The whole list travels with the selected invoice so the details page gets the same set
        /// the list shows.
        /// </summary>
        public Command OnInvoiceSelected => new Command(async (invoice) =>
        {
            await NavigationService.NavigateAsync(nameof(Views.InvoiceApproval.InvoiceApprovalDetailsPage), new NavigationParameters()
            {
               {"currentInvoice", invoice },
               {"boardInvoices",BoardInvoices}
            });
        });
        #endregion
        public InvoiceApprovalsViewModel(IBoardInvoiceApprovalService boardInvoiceApprovalService, IConfigService configService) : base(boardInvoiceApprovalService, configService)
        {
            // A blank or whitespace configured title falls back to the localized menu label.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.BoardInvoiceApproval?.Title)
                    ? StringResources.MenuItemBoardInvoiceApproval
                    : ConfigService.ConfigDetails.BoardInvoiceApproval.Title;
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // The load is queued on the main thread and not awaited, so exceptions thrown
                // inside it are not caught by the surrounding try.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    IsBusy = true;
                    await InitializeValues();
                    IsBusy = false;
                });
                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalApproveViewModel), nameof(OnNavigatedTo)), true);
                IsBusy = false;
            }
        }
        /// <summary>
        /// A null list from the service and an empty list both show the no-data state.
        /// </summary>
        private async Task InitializeValues()
        {
            BoardInvoices = (await Service.GetListOfInvoices()).BoardInvoiceList;
            ShouldShowNoDataFound = BoardInvoices == null || !BoardInvoices.Any();
        }
    }
}
