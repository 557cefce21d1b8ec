/*
 * Loads one reservation from the "id" navigation parameter, fills display properties from it and
 * from the cached current user, and exposes commands to cancel, pay and print. OnNavigatedTo
 * queues the load on the main thread, sets Model, then calls InitializeViewModel to derive the
 * address, name and cancel-button flag. CancelCommand's can-execute reads Model, so the Model
 * setter announces a change to CancelCommand and bound controls fetch a fresh command. Cancelling
 * asks for confirmation, calls the service, and on success navigates back with a "refresh" flag.
 */
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelviRo.Core.Enums;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Templates;
using SelviRo.Core.ViewModels;
using SelviRo.Payments.Services;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.Services.Reservations;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using Prism.Common;
using Prism.Navigation;

namespace SelviRo.Reservation.ViewModels.Reservations
{
    /// <summary>
    /// Reservation details screen; all service access goes through the injected reservation
    /// service, and dialogs and navigation come from the base class.
    /// </summary>
    public class ReservationDetailsViewModel : ViewModelBase, IReservationDetailsViewModel
    {
        #region Constructor

        private readonly IPrintService _printService;
        private readonly IReservationService _service;
        private MyReservationDetailsModel myReservationDetailsModel;
        private User user;
        private Address address;
        private string name;
        private bool showCancelButton;

        public ReservationDetailsViewModel(IReservationService service, IPrintService printService, IConfigService configService) : base(configService)
        {
            _service = service;
            _printService = printService;
            Title = StringResources.MyReservation;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Raising CancelCommand before Model makes bindings re-read the command, whose can-execute
        /// depends on the new model.
        /// </summary>
        public MyReservationDetailsModel Model
        {
            get => myReservationDetailsModel;
            set
            {
                if (Equals(myReservationDetailsModel, value)) return;
                myReservationDetailsModel = value;
                OnPropertyChanged(nameof(CancelCommand));
                OnPropertyChanged(nameof(Model));
            }
        }
        public User User
        {
            get => user;
            set
            {
                if (Equals(user, value)) return;
                user = value;
                OnPropertyChanged(nameof(User));
            }
        }
        public Address PropertyAddress
        {
            get => address;
            set
            {
                if (Equals(address, value)) return;
                address = value;
                OnPropertyChanged(nameof(PropertyAddress));
            }
        }
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        /// <summary>
        /// Private setter: only InitializeViewModel sets this, from the loaded model.
        /// </summary>
        public bool ShowCancelButton
        {
            get => showCancelButton;
            private set
            {
                if (showCancelButton == value)
                    return;

                showCancelButton = value;
                OnPropertyChanged(nameof(ShowCancelButton));
            }
        }

        #endregion

        #region Overrides

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // The id must arrive as a string; any other type becomes null through "as" and nothing
            // is loaded.
            if (parameters != null && parameters.ContainsKey("id"))
            {
                var id = parameters["id"] as string;
                if (id != null)
                {
                    // BeginInvokeOnMainThread only queues the work, so base.OnNavigatedTo runs
                    // before the reservation has loaded; any failure in the load is caught inside
                    // and shown as a dialog.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            // Model is assigned before InitializeViewModel because that method
                            // reads Model.ShowCancelButton.
                            Model = await _service.FindById(id);
                            InitializeViewModel();
                        }
                        catch (Exception ex)
                        {
                            await DialogService.ShowNotification(
                                "Error loading reservation: " + ex.Message,
                                StringResources.DialogOKButton);
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                }
            }

            base.OnNavigatedTo(parameters);
        }

        private void InitializeViewModel()
        {
            // A null current user would throw on the next statement; that exception reaches the
            // load's catch and shows as a load error.
            User = AppCache.CurrentUser;

            // The address comes from the user's property fields, not from the reservation.
            PropertyAddress = new Address
            {
                Address1 = User.PropertyAddress1,
                Address2 = User.PropertyAddress2,
                StreetNumber = User.PropertyStreetNumber,
                Unit = User.PropertyUnit,
                City = User.PropertyCity,
                State = User.PropertyState,
                Zip = User.PropertyZip
            };

            // For example "Ana" and "Ion" give "Ana Ion"; a null part concatenates as empty,
            // leaving only the space.
            Name = User.FirstName + " " + User.LastName;

            // The property pattern yields false when Model is null, so no loaded model means no
            // cancel button.
            ShowCancelButton = Model is {ShowCancelButton: true};
        }

        #endregion

        #region Methods

        /// <summary>
        /// Receives the command parameter as text; the cancel runs only after the user confirms the
        /// dialog.
        /// </summary>
        private async Task CancelReservation(string id)
        {
            try
            {
                var confirm = await DialogService.ShowMessage(
                    "Are you sure you want to cancel this reservation?",
                    StringResources.DialogOKButton,
                    StringResources.Cancel);

                if (confirm)
                {
                    var cancelReservationResult = await _service.CancelById(id);

                    // A null result or a false CancelFlag counts as refused, and the refusal
                    // message quotes Model.CancellationWindow, e.g. 24 gives "within 24 hours".
                    if (cancelReservationResult != null && cancelReservationResult.CancelFlag)
                    {
                        // The back navigation with refresh=true is passed to the dialog as a
                        // callback rather than awaited here.
                        await DialogService.ShowNotification(
                            "Reservation Cancelled. ", 
                            "Click " + StringResources.DialogOKButton + " to go back to the my reservation page.",
                            StringResources.DialogOKButton,
                            () => NavigationService.GoBackAsync(new NavigationParameters
                            {
                                { "refresh", true }
                            }));
                    }
                    else
                    {
                        await DialogService.ShowNotification(
                            $"Reservation cancellations are not allowed within {Model?.CancellationWindow} hours of the reservation start time.", 
                            "Click " + StringResources.DialogOKButton + " to go back to the my reservation page.",
                            StringResources.DialogOKButton);
                    }
                }
            }
            catch (Exception ex)
            {
                await DialogService.ShowNotification(
                    "Error canceling reservation: " + ex.Message,
                    StringResources.DialogOKButton);
            }
        }
        #endregion

        /// <summary>
        /// Returns a new Command on each read; it only shows a notification.
        /// </summary>
        public Command PayNowCommand
        {
            get
            {
                return new Command(item =>
                    DialogService.ShowNotification("Pay Now clicked!", StringResources.DialogOKButton));
            }
        }

        public Command CancelCommand
        {
            get
            {
                // Can execute only when a model is loaded and it is not already cancelled; a new
                // instance is built on each read.
                return new Command(async id => await CancelReservation(id.ToString()), id =>
                {
                    return Model != null && !Model.CancelFlag;
                });
            }
        }

        public Command PrintCommand
        {
            get
            {
                // Like PayNowCommand, a new Command per read that only shows a notification.
                return new Command(item =>
                    DialogService.ShowNotification("Print clicked!", StringResources.DialogOKButton));
            }
        }

    }
}
