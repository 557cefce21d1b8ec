/*
 * Loads a user's SMS and notification settings when the page is first opened and flattens them
 * into one bindable list of rows. Rows are grouped in order: an optional SMS section with the
 * three phone numbers, an events section with one row per calendar category, and an optional
 * invoice section for board members. Edits are detected through tracked-value messages, which
 * re-evaluate whether Save is enabled. Saving posts the SMS settings first, and only when
 * association access is granted. The notification settings are posted after that, then a result
 * dialog is shown, and success navigates back.
 */
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Models;
using SelviRo.Profile.Models.Notification;
using SelviRo.Profile.Services;
using Prism.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
	public class MyProfileNotificationsViewModel : ViewModelBase
	{
		private readonly IProfileService _profileService;
		/// <summary>
		/// Starts as an empty collection so ShouldSaveButtonEnabled reads false before loading
		/// finishes; Initialize replaces it with a new collection.
		/// </summary>
		private ObservableCollection<MyProfileNotificationListItem> notificationSettings = new ObservableCollection<MyProfileNotificationListItem>();

		/// <summary>
		/// Set from the "MyProfile" navigation parameter; Initialize reads it for the board member
		/// check and SaveItems reads it for AssociationAccessGranted.
		/// </summary>
		private MyProfile _profile;

		public MyProfileNotificationsViewModel(IProfileService profileService, IConfigService configService) : base(configService)
		{
			_profileService = profileService;
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			// Loading happens only on a new navigation, so coming back to this page keeps the
			// existing list and any unsaved edits.
			if (parameters.GetNavigationMode() == NavigationMode.New)
			{
				try
				{
					if (parameters.TryGetValue<MyProfile>("MyProfile", out var profile))
					{
						_profile = profile;
					}
					// Both settings are fetched in sequence in the background, calendar settings
					// before SMS settings, and the list is built only after both have returned.
					TaskWrapper.Run(async () =>
					                {
						                var calendarNotifications = await _profileService.GetNotificationSettings();
						                var res = await _profileService.GetSmsSettings();
						                Initialize(calendarNotifications, res, profile.ReceiveNotice);
					                });
					base.OnNavigatedTo(parameters);
				}
				catch (System.Exception e)
				{
					ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileNotificationsViewModel),
					                                                           nameof(OnNavigatedTo)));
				}
			}
		}

		/// <summary>
		/// Saving runs on the main thread because SaveItems shows dialogs and navigates; a new
		/// Command instance is created on each read.
		/// </summary>
		public ICommand SaveTapped => new Command(() => { MainThread.BeginInvokeOnMainThread(async () => await SaveItems()); });

		public ObservableCollection<MyProfileNotificationListItem> NotificationSettings
		{
			get { return notificationSettings; }
			set
			{
				// ObservableCollection does not override Equals, so this is a reference check; a
				// new collection always replaces the old one and raises both notifications.
				if (Equals(notificationSettings, value))
				{
					return;
				}

				notificationSettings = value;
				// Save availability is derived from the collection, so it is re-raised whenever
				// the collection is swapped.
				OnPropertyChanged(nameof(ShouldSaveButtonEnabled));
				OnPropertyChanged(nameof(NotificationSettings));
			}
		}

		public bool ShouldSaveButtonEnabled
		{
			get
			{
				if (NotificationSettings != null)
				{
					// Save becomes enabled as soon as any single row reports a changed tracked
					// value.
					return NotificationSettings.Any(x => x.TrackedValueChanged);
				}

				return false;
			}
		}

		private void Initialize(CalendarDetailModel calendarDetail, PhoneDetailModel phoneNumbers, bool receiveNotifications)
		{
			try
			{
				var homeEnabled = false;
				var mobileEnabled = false;
				var workEnabled = false;
				// Assigning through the property notifies the bindings of the new collection; the
				// Add calls below then raise CollectionChanged on it.
				NotificationSettings = new ObservableCollection<MyProfileNotificationListItem>();

				// A phone row is shown for every number but is only enabled when its decrypted
				// value is non-null; for example, a null home phone gives a disabled home row.
				if (EncryptionService.Decrypt(phoneNumbers.HomePhone) != null)
				{
					homeEnabled = true;
				}

				if (EncryptionService.Decrypt(phoneNumbers.MobilePhone) != null)
				{
					mobileEnabled = true;
				}

				if (EncryptionService.Decrypt(phoneNumbers.WorkPhone) != null)
				{
					workEnabled = true;
				}

				// The whole SMS section, header and three rows, is added only when IsBroadCastDone
				// is true.
				if (phoneNumbers.IsBroadCastDone)
				{
					NotificationSettings.Add(new MyProfileNotificationListItem
					{
						ItemName = StringResources.SMSSubscribe,
						ListType = MyProfileNotificationListType.Header
					});
					var homeNumber = new MyProfileNotificationListItem
					{
						ItemName = StringResources.HomePhone,
						ListType = MyProfileNotificationListType.SMS,
						Value = EncryptionService.Decrypt(phoneNumbers.HomePhone),
						IsChecked = phoneNumbers.HomePhoneChecked,
						ItemEnabled = homeEnabled,
						Validations = new List<Core.Validation.IValidationRule<string>>
						{
							new Core.Validation.PhoneNumberValidationRule()
						}
					}.FinishInitialization();
					var mobileNumber = new MyProfileNotificationListItem
					{
						ItemName = StringResources.MobilePhone,
						ListType = MyProfileNotificationListType.SMS,
						Value = EncryptionService.Decrypt(phoneNumbers.MobilePhone),
						ItemEnabled = mobileEnabled,
						IsChecked = phoneNumbers.MobilePhoneChecked,
						Validations = new List<Core.Validation.IValidationRule<string>>
						{
							new Core.Validation.PhoneNumberValidationRule()
						}
					}.FinishInitialization();
					var workNumber = new MyProfileNotificationListItem
					{
						ItemName = StringResources.WorkPhone,
						Value = EncryptionService.Decrypt(phoneNumbers.WorkPhone),
						IsChecked = phoneNumbers.WorkPhoneChecked,
						ItemEnabled = workEnabled,
						ListType = MyProfileNotificationListType.SMS,
						Validations = new List<Core.Validation.IValidationRule<string>>
						{
							new Core.Validation.PhoneNumberValidationRule()
						}
					}.FinishInitialization();

					// Validation runs before the rows are added, so stored numbers that fail
					// PhoneNumberValidationRule show their validation state as soon as the list
					// appears.
					homeNumber.Validate();
					mobileNumber.Validate();
					workNumber.Validate();

					NotificationSettings.Add(homeNumber);
					NotificationSettings.Add(mobileNumber);
					NotificationSettings.Add(workNumber);
				}

				NotificationSettings.Add(new MyProfileNotificationListItem
				{
					ItemName = StringResources.EventNotify,
					ListType = MyProfileNotificationListType.Header
				});
				NotificationSettings.Add(new MyProfileNotificationListItem
				{
					ItemName = StringResources.Events,
					ListType = MyProfileNotificationListType.EventsSubHeader
				});
				// Each calendar category becomes one Events row keyed by the category Id.
				foreach (var item in calendarDetail.CalendarCategories)
				{
					// Uses the user's saved days for the matching category, otherwise the category
					// default; e.g. category 3 with no user entry and NoOfDaysDefaultNotification
					// 7 gives SelectedFrequency 7, and a null UserCategories also falls back.
					var days = calendarDetail?.UserCategories?.FirstOrDefault(x => x.CategoryID == item.Id)?.Days;
					NotificationSettings.Add(new MyProfileNotificationListItem
					                         {
						                         ID = item.Id,
						                         ItemName = item.Name,
						                         SelectedFrequency = days ?? item.NoOfDaysDefaultNotification,
						                         ListType = MyProfileNotificationListType.Events
					                         }.FinishInitialization());
				}

				// The invoice section is added only when a profile was passed in and it marks a
				// board member.
				if (_profile is not null && _profile.IsBoardMember)
				{
					NotificationSettings.Add(new MyProfileNotificationListItem
					{
						ItemName = StringResources.PendingApproval,
						ListType = MyProfileNotificationListType.Header
					});
					NotificationSettings.Add(new MyProfileNotificationListItem
					{
						IsChecked = receiveNotifications,
						ItemName = StringResources.InvoiceNotification,
						ListType = MyProfileNotificationListType.Invoice
					}.FinishInitialization());
				}

				// Listens for messages named "true" from any sender, since the source is null;
				// each one re-raises ShouldSaveButtonEnabled.
				MessagingCenter.Subscribe<TrackedValueChangedMessage>(this, "true", OnTrackedValueChanged, null);
			}
			catch (System.Exception e)
			{
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileNotificationsViewModel),
				                                                           nameof(Initialize)));
			}
		}

		/// <summary>
		/// Notification settings are posted only if the SMS post succeeded or was skipped; e.g.
		/// with access granted and a failed SMS post, nothing else is posted and the failure dialog
		/// is shown.
		/// </summary>
		private async Task SaveItems()
		{
			var smsSuccess = false;
			if (_profile.AssociationAccessGranted)
			{
				smsSuccess = await SaveSMSSettings();
			}

			if (smsSuccess || !_profile.AssociationAccessGranted)
			{
				var res = await SaveNotificationSettings();
				await ProcessRequestResults(res);
			}
			else
			{
				await ProcessRequestResults(false);
			}
		}

		private async Task<bool> SaveSMSSettings()
		{
			try
			{
				// The entire list, headers and event rows included, is passed to the service, not
				// just the SMS rows.
				return await _profileService.PostSmsSettings(NotificationSettings.ToList());
			}
			catch (System.Exception e)
			{
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileNotificationsViewModel),
				                                                           nameof(SaveSMSSettings)));
				// An exception counts as a failed save, so SaveItems shows the failure path.
				return false;
			}
		}

		private async Task<bool> SaveNotificationSettings()
		{
			try
			{
				// Only event category rows and the invoice row are sent; headers and SMS rows are
				// left out.
				var listItems = NotificationSettings
				                .Where(e => e.ListType is MyProfileNotificationListType.Events or MyProfileNotificationListType.Invoice).ToList();
				return await _profileService.PostNotificationSettings(listItems);
			}
			catch (System.Exception e)
			{
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileNotificationsViewModel),
				                                                           nameof(SaveSMSSettings)));
				return false;
			}
		}

		private async Task ProcessRequestResults(bool succeeded)
		{
			try
			{
				if (succeeded)
				{
					await DialogService.ShowNotification(StringResources.Notification,
					                                     StringResources.InformationSaved,
					                                     StringResources.DialogOKButton,
					                                     null);
					// On success the page returns with GoBackToAccRequestPage set to true for the
					// previous page to read.
					NavigationParameters parameters = new NavigationParameters {{"GoBackToAccRequestPage", true}};
					await NavigationService.GoBackAsync(parameters);
					return;
				}

				await DialogService.ShowNotification(StringResources.Alert,
				                                     StringResources.SomethingWentWrong,
				                                     StringResources.DialogOKButton, null);
			}
			catch (System.Exception e)
			{
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileNotificationsViewModel),
				                                                           nameof(ProcessRequestResults)));
			}
		}

		private void OnTrackedValueChanged(TrackedValueChangedMessage sender)
		{
			RaisePropertyChanged(nameof(ShouldSaveButtonEnabled));
		}
	}
}
