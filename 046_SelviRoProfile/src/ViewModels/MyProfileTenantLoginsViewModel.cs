/*
 * Drives the login preferences page, which has a biometric login switch and a tenant-login switch.
 * The values loaded or last saved are kept in the "Orig" properties and compared with the current
 * switches to enable Save. Save asks for confirmation and applies a tenant change through the
 * profile service first. A biometric change is then applied by authenticating, or by clearing the
 * cached biometric token in AppCache. Leaving the page through back navigation asks before
 * discarding pending changes.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Profile.Services;

using Prism.Navigation;

using Xamarin.Forms;

namespace SelviRo.Profile.ViewModels
{
	public class MyProfileTenantLoginsViewModel : ViewModelBase, IMyProfileTenantLoginsViewModel
	{
		private readonly IBiometricLoginService _biometricLoginService;
		private readonly IProfileService        _profileService;

		/// <summary>
		/// Snapshot of the biometric switch at load or last save; SaveButtonEnabled and the save
		/// command compare against it.
		/// </summary>
		private bool   _biometricsEnabledOrig;
		/// <summary>
		/// Snapshot of the tenant-login switch at load or last save, used the same way as the
		/// biometric snapshot.
		/// </summary>
		private bool   _tenantLoginEnabledOrig;
		/// <summary>
		/// Changing this swaps BiometricsLabel through the OnPropertyChanged override.
		/// </summary>
		private bool   _biometricsEnabledOnDevice;
		private bool   _bioMetricLoginEnabled;
		private string _biometricsLabel = StringResources.App_LoginPreferencesAllowBiometrics;
		private bool   _isTenantLoginAllowed;
		private bool   _showTenantLoginSection;

		public MyProfileTenantLoginsViewModel(IBiometricLoginService biometricLoginService, IProfileService profileService, IConfigService configService) : base(configService)
		{
			_biometricLoginService = biometricLoginService;
			_profileService        = profileService;

			Title = StringResources.App_LoginPreferencesPageTitle;
		}

		#region BioMetric related methods

		/// <summary>
		/// Used by the save command, which then compares IsTenantLoginAllowed with the requested
		/// value to tell whether the call succeeded.
		/// </summary>
		private async Task UpdateTenantLoginAllowed(bool enable)
		{
			try
			{
				// The switch is set to the requested value on success and to the opposite on
				// failure or on an exception.
				if (await _profileService.UpdateTenantLoginAllowed(enable))
				{
					IsTenantLoginAllowed = enable;
				}
				else
				{
					IsTenantLoginAllowed = !enable;
				}

			}
			catch (Exception e)
			{
				IsTenantLoginAllowed = !enable;
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileTenantLoginsViewModel),
				                                                           nameof(OnNavigatedTo)));
			}
		}
		private void EnableBiometrics()
		{
			Device.BeginInvokeOnMainThread(async () => { await EnableBiometricsAsync(); });

		}

		/// <summary>
		/// Authenticates only when the service reports availability. Success enables login and
		/// caches the current user verification as the biometric token. NotAvailableOnDevice clears
		/// the device flag, and any other result disables login and clears the token. An exception
		/// shows its message and leaves both flags unchanged.
		/// </summary>
		private async Task EnableBiometricsAsync()
		{
			try
			{
				if (await _biometricLoginService.IsAvailable())
				{
					var result = await _biometricLoginService.Authenticate(true);
					BioMetricLoginEnabled     = result == BiometricResult.Success;
					BiometricsEnabledOnDevice = result != BiometricResult.NotAvailableOnDevice;
					AppCache.BiometricToken   = (result == BiometricResult.Success) ? AppCache.CurrentUserVerificationDTO : null;
				}
				else
				{
					BioMetricLoginEnabled     = false;
					BiometricsEnabledOnDevice = false;
				}
			}
			catch (Exception e)
			{
				await DialogService.ShowNotification(StringResources.App_BioMetrics_Error, e.Message,
				                                               StringResources.DialogOKButton);
			}
			// Both properties are raised again even when their setters already did, so bindings
			// refresh after the exception path too.
			RaisePropertyChanged(nameof(BioMetricLoginEnabled));
			RaisePropertyChanged(nameof(BiometricsEnabledOnDevice));
		}

		/// <summary>
		/// Clearing the cached token is what makes OnNavigatedTo show biometrics as off next time.
		/// </summary>
		private void DisableBiometrics()
		{
			BioMetricLoginEnabled = false;
			AppCache.BiometricToken = null;
		}

		#endregion

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			try
			{
				// The presence of a cached biometric token is what marks biometric login as
				// already on.
				if (AppCache.BiometricToken != null)
				{
					BiometricsEnabledOrig = true;
					BioMetricLoginEnabled = true;
				}

				// TenantLoginEnabledOrig is set to the loaded value so Save stays disabled right
				// after loading; the tenant setting is fetched only when the profile shows that
				// section.
				TaskWrapper.Run(async () =>
				                {
					                BiometricsEnabledOnDevice = await _biometricLoginService.IsAvailable();
					                var myProfile             = await _profileService.GetMyProfile();
					                ShowTenantLoginSection = myProfile.ShowTenantSection;
					                if (ShowTenantLoginSection)
					                {
						                IsTenantLoginAllowed = await _profileService.IsTenantLoginAllowed();
						                TenantLoginEnabledOrig = IsTenantLoginAllowed;
					                }
				                });

				base.OnNavigatedTo(parameters);
			}
			catch (Exception e)
			{
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileTenantLoginsViewModel),
				                                                           nameof(OnNavigatedTo)));
			}
		}

		/// <summary>
		/// Keeps the label in step with device availability after every change to
		/// BiometricsEnabledOnDevice.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			base.OnPropertyChanged(args);

			if (args.PropertyName == nameof(BiometricsEnabledOnDevice))
			{
				BiometricsLabel = BiometricsEnabledOnDevice ? StringResources.App_LoginPreferencesAllowBiometrics : StringResources.App_LoginPreferencesAllowBiometricsDisabled;
			}
		}

		private bool BiometricsEnabledOrig
		{
			get => _biometricsEnabledOrig;
			set
			{
				if (_biometricsEnabledOrig == value)
				{
					return;
				}

				_biometricsEnabledOrig = value;
				OnPropertyChanged(nameof(SaveButtonEnabled));
				OnPropertyChanged(nameof(BiometricsEnabledOrig));
			}
		}

		private bool TenantLoginEnabledOrig
		{
			get => _tenantLoginEnabledOrig;
			set
			{
				if (_tenantLoginEnabledOrig == value)
				{
					return;
				}

				_tenantLoginEnabledOrig = value;
				OnPropertyChanged(nameof(SaveButtonEnabled));
				OnPropertyChanged(nameof(TenantLoginEnabledOrig));
			}
		}

		public bool SaveButtonEnabled
		{
			// True when either switch differs from its snapshot; e.g. biometrics snapshot false
			// with the switch now true gives true.
			get => BiometricsEnabledOrig != BioMetricLoginEnabled || TenantLoginEnabledOrig != IsTenantLoginAllowed;
		}

		public bool BiometricsEnabledOnDevice
		{
			get { return _biometricsEnabledOnDevice; }
			set
			{
				if (_biometricsEnabledOnDevice == value)
				{
					return;
				}

				_biometricsEnabledOnDevice = value;
				OnPropertyChanged(nameof(BiometricsEnabledOnDevice));
			}
		}

		public bool BioMetricLoginEnabled
		{
			get
			{
				return _bioMetricLoginEnabled;
			}
			set
			{
				if (_bioMetricLoginEnabled == value)
				{
					return;
				}

				_bioMetricLoginEnabled = value;
				OnPropertyChanged(nameof(SaveButtonEnabled));
				OnPropertyChanged(nameof(BiometricLoginTapped));
				OnPropertyChanged(nameof(BioMetricLoginEnabled));
			}
		}

		public string BiometricsLabel
		{
			get { return _biometricsLabel; }
			set
			{
				// Ordinal comparison, so only an exact text change raises a notification.
				if (string.Equals(_biometricsLabel, value, StringComparison.Ordinal))
				{
					return;
				}

				_biometricsLabel = value;
				OnPropertyChanged(nameof(BiometricsLabel));
			}
		}

		public bool IsTenantLoginAllowed
		{
			get { return _isTenantLoginAllowed; }
			set
			{
				if (_isTenantLoginAllowed == value)
				{
					return;
				}

				_isTenantLoginAllowed = value;
				OnPropertyChanged(nameof(SaveButtonEnabled));
				OnPropertyChanged(nameof(TenantLoginAllowedTapped));
				OnPropertyChanged(nameof(IsTenantLoginAllowed));
			}
		}

		public bool ShowTenantLoginSection
		{
			get { return _showTenantLoginSection; }
			private set
			{
				if (_showTenantLoginSection == value)
				{
					return;
				}

				_showTenantLoginSection = value;
				OnPropertyChanged(nameof(ShowTenantLoginSection));
			}
		}

		public Command SaveButtonTapped
		{
			get
			{
				return new Command(async () =>
				                   {
					                   // Both differences are captured before any call, because
					                   // the updates below change the snapshots.
					                   var biometricsChanged = BiometricsEnabledOrig != BioMetricLoginEnabled;
					                   var tenantChanged = TenantLoginEnabledOrig != IsTenantLoginAllowed;
					                   if (biometricsChanged || tenantChanged)
					                   {
						                   string message;
						                   // The confirmation text depends on which switches
						                   // changed: both, biometrics only, or tenant login only.
						                   if (biometricsChanged && tenantChanged)
						                   {
							                   message = StringResources.ProfileLoginSaveMessage;
						                   }
						                   else if (biometricsChanged)
						                   {
							                   message = StringResources.App_UseBiometricsDialogMessage;
						                   }
						                   else
						                   {
							                   message = StringResources.TenantLoginSave;
						                   }

						                   var result = await DialogService.ShowMessage(StringResources.UpdateLoginPreference,
						                                                                message,
						                                                                StringResources.DialogYes,
						                                                                StringResources.DialogNo);
						                   if (result)
						                   {
							                   // The tenant change is applied before biometrics; on
							                   // its failure the method returns before biometrics
							                   // are touched and without the success dialog.
							                   if (tenantChanged)
							                   {
								                   var requestedTenantLogin = IsTenantLoginAllowed;
								                   await UpdateTenantLoginAllowed(requestedTenantLogin);
								                   // A failed service call flipped the switch back,
								                   // so nothing is marked saved and the page stays.
								                   if (IsTenantLoginAllowed != requestedTenantLogin)
								                   {
									                   return;
								                   }
								                   TenantLoginEnabledOrig = IsTenantLoginAllowed;
							                   }

							                   if (biometricsChanged)
							                   {
								                   // Enabling authenticates only when no token is
								                   // cached. The snapshot takes whatever authentication
								                   // produced, so a failed authentication leaves both
								                   // the switch and the snapshot false.
								                   if (BioMetricLoginEnabled && AppCache.BiometricToken == null)
								                   {
									                   await EnableBiometricsAsync();
									                   BiometricsEnabledOrig = BioMetricLoginEnabled;
								                   }
								                   else if (!BioMetricLoginEnabled && AppCache.BiometricToken != null)
								                   {
									                   DisableBiometrics();
									                   BiometricsEnabledOrig = BioMetricLoginEnabled;
								                   }
							                   }

							                   await DialogService.ShowNotification(StringResources.TenantLoginSavedSuccessMessage,
							                                                        StringResources.DialogOKButton);
							                   await NavigationService.GoBackAsync();
						                   }
						                   else
						                   {
							                   // Declining the dialog restores both switches to
							                   // their snapshots, which also disables Save again.
							                   BioMetricLoginEnabled = BiometricsEnabledOrig;
							                   IsTenantLoginAllowed = TenantLoginEnabledOrig;
						                   }
					                   }
				                   });
			}
		}

		public Command BiometricLoginTapped
		{
			get
			{
				return new Command(() =>
				                   {
					                   BioMetricLoginEnabled = !BioMetricLoginEnabled;
				                   });
			}
		}

		public Command TenantLoginAllowedTapped
		{
			get
			{
				return new Command(() =>
				                   {
					                   IsTenantLoginAllowed = !IsTenantLoginAllowed;
				                   });
			}
		}

		/// <summary>
		/// The back button goes through Cancel, which decides whether to leave.
		/// </summary>
		public override async Task<bool> GoBackButtonPressed()
		{
			return await Cancel();
		}

		public override bool SkipBaseGoBack()
		{
			return true;
		}

		/// <summary>
		/// Asks for confirmation only when changes are pending. It navigates back if the user
		/// agrees or nothing changed, and returns whether it did so. An exception returns false and
		/// stays on the page.
		/// </summary>
		private async Task<bool> Cancel()
		{
			try
			{
				var cancelMessage = true;
				if (SaveButtonEnabled)
				{
					cancelMessage = await DialogService.ShowMessage(StringResources.TenantAlert,
					                                                StringResources.ConfirmCancelProfileChanges,
					                                                StringResources.DialogOKButton,
					                                                StringResources.Cancel);
				}

				if (cancelMessage)
				{
					await NavigationService.GoBackAsync();
				}

				return cancelMessage;
			}
			catch (Exception e)
			{
				ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(MyProfileTenantLoginsViewModel), nameof(Cancel)));
			}

			return false;
		}
	}
}
