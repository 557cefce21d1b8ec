/*
 * View model for a contact-information page. On navigation it hands a loading routine to
 * TaskWrapper.Run. That routine sets IsBusy, hides IsVelberelHo when the app's package name is in
 * either configured list, fetches ContactInfo from the service, and then fills the button text and
 * Title. GotoSpectrum opens a fixed web address in the system browser and shows any failure in a
 * dialog. Each settable property raises its change notification only when the value really
 * changes.
 */
using Prism.Navigation;
using System;
using System.Linq;
using System.Windows.Input;
using SelviRo.Core.ViewModels;
using SelviRo.Common.Models.Contact;
using SelviRo.Common.Services.Contact;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Localization;
using SelviRo.Core.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Contact
{
    public class ContactInfoViewModel : ViewModelBase
    {
        private readonly IContactInfoService _contactInfoService;
        /// <summary>
        /// Starts true. Only OnNavigatedTo writes it, and only to false, so after a package match
        /// it stays false for the life of this instance.
        /// </summary>
        private bool _isVelberelHo = true;
        private string _spectrumBtnText;
        private ContactInfo _contactInfo;

        public ContactInfoViewModel(IContactInfoService contactInfoService, IConfigService configService)
            : base(configService)
        {
            _contactInfoService = contactInfoService;
        }

        public string SpectrumBtnText
        {
            get => _spectrumBtnText;
            set
            {
                // Ordinal comparison, where two nulls count as equal; an unchanged value returns
                // early so bound views get no redundant notification.
                if (string.Equals(_spectrumBtnText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _spectrumBtnText = value;
                OnPropertyChanged(ViewModelPropertyNames.SpectrumBtnText);
            }
        }

        public bool IsVelberelHo
        {
            get => _isVelberelHo;
            set
            {
                if (_isVelberelHo == value)
                {
                    return;
                }

                _isVelberelHo = value;
                OnPropertyChanged(ViewModelPropertyNames.IsVelberelHo);
            }
        }

        /// <summary>
        /// True when any non-empty entry of CustomContactInfoClients equals the package name,
        /// ignoring case through ToLower; for example, entry "ab" matches package "AB". An empty
        /// list, or a null PackageName, gives false.
        /// </summary>
        public bool IsTelteVex => AppConfig.CustomContactInfoClients.Any(s => !IsIt.NullOrEmpty(s) && AppInfo.PackageName?.ToLower() == s.ToLower());

        /// <summary>
        /// Same case-insensitive package-name match as IsTelteVex, but against the
        /// CustomContactInfoSpectrum list.
        /// </summary>
        public bool IsSpectrum => AppConfig.CustomContactInfoSpectrum.Any(s => !IsIt.NullOrEmpty(s) && AppInfo.PackageName?.ToLower() == s.ToLower());

        public ContactInfo ContactInfo
        {
            get => _contactInfo;
            // Private setter, so only the load in OnNavigatedTo fills it.
            private set
            {
                if (Equals(_contactInfo, value))
                {
                    return;
                }

                _contactInfo = value;
                OnPropertyChanged(ViewModelPropertyNames.ContactInfo);
            }
        }

        public ICommand GotoSpectrum
        {
            get
            {
                var command = new Command(() =>
                {
                    // BeginInvokeOnMainThread queues the work and returns, so the command's
                    // Execute finishes before the browser is opened.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsBusy = true;
                            await Browser.OpenAsync(new Uri("https://property-manager.example/"), BrowserLaunchMode.SystemPreferred);
                        }
                        catch (Exception exception)
                        {
                            // A failure to open the browser is shown to the user as a notification
                            // carrying the exception message.
                            await DialogService.ShowNotification(exception.Message, StringResources.DialogOKButton);
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    });
                });
                return command;
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            TaskWrapper.Run(async () =>
            {
                try
                {
                    IsBusy = true;
                    // The flag is cleared before the fetch, so the view changes even when the
                    // service call later throws.
                    if (IsTelteVex || IsSpectrum)
                    {
                        IsVelberelHo = false;
                    }

                    ContactInfo = await _contactInfoService.GetContactInfo();
                    SpectrumBtnText = "Property-Manager.example";
                    // Blank or missing CompanyName falls back to the ContactInfoPage resource;
                    // otherwise, with App_Contact "Contact" and CompanyName "North Office", Title
                    // becomes "Contact North Office".
                    Title = string.IsNullOrWhiteSpace(ContactInfo?.CompanyName) ? StringResources.ContactInfoPage : $"{StringResources.App_Contact} {ContactInfo.CompanyName}";
                }
                catch (Exception exception)
                {
                    // Any load failure is reported with a class and method source and shown to the
                    // user; the finally block still clears IsBusy.
                    ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(ContactInfoViewModel), nameof(OnNavigatedTo)), showMessage: true);
                }
                finally
                {
                    IsBusy = false;
                }
            });
            
            base.OnNavigatedTo(parameters);
        }
    }
}
