/*
 * Drives the sign-in screen: email/password login, optional biometric login with a stored
 * credential, remember-me restore, password-reset requests and an app-info popup. Bound commands
 * route through LoginWithUi or LoginWithBiometrics into ProcessLoginRequest, which calls the login
 * service, updates remember-me and biometric state, loads configuration and then navigates to the
 * tabbed dashboard. Biometric state is shared through AppCache.BiometricToken together with the
 * private _showBiometricSwitch flag, so the switch, Face ID visibility and automatic login all
 * depend on both. OnNavigatedTo restores saved settings and may start biometric login
 * automatically, while SubscribeToMessages and UnsubscribeToMessages keep one subscription per
 * notification type.
 */
using SelviRo.Common.Models.Login;
using SelviRo.Common.Services;
using SelviRo.Common.Services.Login;
using SelviRo.Core;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Accounts;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.Login
{
    public class LoginViewModel : ViewModelBase, ILoginViewModel, IAppInfoViewModel
    {
        private readonly IBiometricLoginService _biometricLoginService;
        private readonly IResetPasswordService _forgotPasswordService;
        private readonly ILoginService _loginService;
        private readonly IVersionService _versionService;
        private bool _bioMetricLoginEnabled;
        /// <summary>
        /// Starts from the shared viewfinder icon and changes only through the
        /// FaceViewfinderImageSource setter.
        /// </summary>
        private ImageSource _faceViewfinderImageSource = ImageSources.FaceViewfinder;
        /// <summary>
        /// Token returned by EventService.Subscribe; null means not subscribed, so
        /// SubscribeToMessages adds a handler only when this is null.
        /// </summary>
        private object _invalidCredentialToken;
        private ValidatableObject<string> _password = new ValidatableObject<string>();
        /// <summary>
        /// Initial label text; the OnPropertyChanged override swaps it whenever EnableBiometrics
        /// changes.
        /// </summary>
        private string _enableBiometricsLabel = StringResources.App_LoginPreferencesAllowBiometrics;
        private object _tenantSignInsDisabledToken;
        /// <summary>
        /// Backing store for the Email property; the field and property names differ but refer to
        /// the same value.
        /// </summary>
        private ValidatableObject<string> _username = new ValidatableObject<string>();

        private bool _rememberMe;
        private bool _enableBiometrics;
        private bool _loggedOutFromApp;
        /// <summary>
        /// Starts true and is set false once biometric authentication fails, is cancelled or is
        /// unavailable, which hides the enable-biometrics switch for the rest of this view model's
        /// life.
        /// </summary>
        private bool _showBiometricSwitch = true;

        public LoginViewModel(IBiometricLoginService biometricLoginService,
            IResetPasswordService forgotPasswordService,
            ILoginService loginService,
            Config.Services.IConfigService configService,
            IVersionService versionService)
            : base(configService)
        {
            _biometricLoginService = biometricLoginService;
            _loginService = loginService;
            _versionService = versionService;
            _forgotPasswordService = forgotPasswordService;

            // Both fields get a required-string rule, and LoginWithUi only accepts them when
            // IsValid is true.
            Email.Validations.Add(new RequiredStringValidationRule());
            // OnValidated is attached to both fields here and detached in Destroy, so the two must
            // stay paired.
            Email.OnValidated += OnValidated;

            Password.Validations.Add(new RequiredStringValidationRule());
            Password.OnValidated += OnValidated;

            Title = StringResources.LoginPageSIGNIN;
        }

        /// <summary>
        /// The switch shows only while no biometric credential is stored; once
        /// AppCache.BiometricToken is set the Face ID button (ShowFaceId) is shown instead.
        /// </summary>
        public bool ShowBiometricsSwitch => AppCache.BiometricToken == null && _showBiometricSwitch;

        public ImageSource InfoImageSource
        {
            get
            {
                // Sets the colour on the icon returned by ImageSources.CircleInfo on every get,
                // and then returns that icon.
                var fontImageSource = ImageSources.CircleInfo;
                fontImageSource.Color = Color.FromHex("#016297");
                return fontImageSource;
            }
        }

        public ImageSource FaceViewfinderImageSource
        {
            get => _faceViewfinderImageSource;
            set
            {
                if (Equals(_faceViewfinderImageSource, value))
                {
                    return;
                }

                _faceViewfinderImageSource = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> Email
        {
            get => _username;
            set
            {
                if (Equals(_username, value))
                {
                    return;
                }

                _username = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public ValidatableObject<string> Password
        {
            get => _password;
            set
            {
                if (Equals(_password, value))
                {
                    return;
                }

                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public string EnableBiometricsLabel
        {
            get => _enableBiometricsLabel;
            set
            {
                if (string.Equals(_enableBiometricsLabel, value, StringComparison.Ordinal))
                {
                    return;
                }

                _enableBiometricsLabel = value;
                OnPropertyChanged(nameof(EnableBiometricsLabel));
            }
        }

        public bool RememberMe
        {
            get => _rememberMe;
            set
            {
                if (_rememberMe == value)
                {
                    return;
                }

                _rememberMe = value;
                // RememberMeToggled is notified too, because each get of that property builds a
                // new Command and bindings must pick it up again.
                OnPropertyChanged(nameof(RememberMeToggled));
                OnPropertyChanged(nameof(RememberMe));
            }
        }

        /// <summary>
        /// Face ID is offered whenever a biometric credential is cached, whatever the value of
        /// _showBiometricSwitch.
        /// </summary>
        public bool ShowFaceId => AppCache.BiometricToken != null;

        /// <summary>
        /// The following strings carry inline bold markup for the app-info popup, which uses this
        /// view model as its BindingContext.
        /// </summary>
        public string BaseUrl => "<b>Base URL</b>: " + AppConfig.BaseApiUrl;

        public string NoAuthUrl => "<b>NoAuth Url</b>: " + AppConfig.NoAuthUrl;

        public string PackageName => "<b>Package Name</b>: " + AppInfo.PackageName;

        public string Version => AppInfo.VersionString;

        public string Build => AppInfo.BuildString;

        /// <summary>
        /// Joins version and build with a dot; for example version 2.1 and build 45 give "2.1.45".
        /// </summary>
        public string VersionAndBuild => "<b>App Version</b>: " + Version + "." + Build;

        public string ApiVersion => "<b>API Version</b>: " + AppCache.ApiVersion;

        public string PasswordLabelText => StringResources.LoginPagePassword;

        public string UsernameLabelText => StringResources.LoginPageEmailAddress;

        public string LoginButtonText => StringResources.LoginPageSIGNINLower;

        public string RegistrationButtonText => StringResources.LoginPageRegister;

        public string ForgotPasswordButtonText => StringResources.LoginPageForgotPassword;

        public bool EnableBiometrics
        {
            get => _enableBiometrics;
            set
            {
                if (_enableBiometrics == value)
                {
                    return;
                }

                _enableBiometrics = value;
                OnPropertyChanged(nameof(EnableBiometricsToggled));
                OnPropertyChanged(nameof(EnableBiometrics));
            }
        }

        public bool BioMetricLoginEnabled
        {
            // True only when the backing flag is set and a biometric credential is cached, so
            // clearing AppCache.BiometricToken turns this off without changing the field.
            get => _bioMetricLoginEnabled && AppCache.BiometricToken != null;
            private set
            {
                if (_bioMetricLoginEnabled == value)
                {
                    return;
                }

                _bioMetricLoginEnabled = value;
                OnPropertyChanged(nameof(BioMetricLoginEnabled));
            }
        }

        /// <summary>
        /// Each command property returns a new Command on every read, so raising a change
        /// notification for one of them hands the UI a fresh instance.
        /// </summary>
        public Command LoginRequested => new Command(async () => await LoginWithUi());

        public Command RegistrationRequested => new Command(async () => await ProcessRegistrationRequest());

        public Command ResetPasswordRequest => new Command(async () => await ResetPassword());

        /// <summary>
        /// The tap does nothing unless a biometric credential is cached.
        /// </summary>
        public Command BiometricLoginTapped => new Command(async () =>
        {
            if (ShowFaceId)
            {
                await LoginWithBiometrics();
            }
        });

        public Command RememberMeToggled => new Command(() => RememberMe = !RememberMe);

        public Command OnInfoTapped => new Command(() =>
        {
            // The popup binds to this view model to show BaseUrl, NoAuthUrl, PackageName,
            // VersionAndBuild and ApiVersion.
            var appInfoPopup = new Templates.AppInfoPopup { BindingContext = this };
            var popupNavigation = Application.Current.MainPage.Navigation;
            popupNavigation.ShowPopup(appInfoPopup);
        });

        public Command EnableBiometricsToggled => new Command(() => EnableBiometrics = !EnableBiometrics);

        /// <summary>
        ///     Event to say that when the properties have changed
        /// </summary>
        /// <param name="args">args</param>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Base notification runs first; when a change notification for EnableBiometrics
            // reaches this override, the label is switched to match the new toggle state.
            base.OnPropertyChanged(args);
            if (args.PropertyName == nameof(EnableBiometrics))
            {
                EnableBiometricsLabel = EnableBiometrics ? StringResources.Biometric_Initial_Login : StringResources.App_LoginPreferencesAllowBiometrics;
            }
        }

        /// <summary>
        ///     Code that is called before popping a ViewModel. Use this method instead of a destructor.
        ///     Destroy is a great place to put your Garbage Collection code because you get to choose
        ///     when this code is called. The PopAsync method calls Destroy. However, if you would like to
        ///     verify that Destroy is being called properly just place a Debug.WriteLine at the top of
        ///     the method.
        /// </summary>
        public override void Destroy()
        {
            // Detaches the validation handlers added in the constructor before base teardown, so
            // the validatable objects no longer hold this view model.
            Email.OnValidated -= OnValidated;
            Password.OnValidated -= OnValidated;
            base.Destroy();
        }

        public bool LoggedOutFromApp
        {
            get => _loggedOutFromApp;
            private set
            {
                if (_loggedOutFromApp == value)
                {
                    return;
                }

                _loggedOutFromApp = value;
                OnPropertyChanged(nameof(LoggedOutFromApp));
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // Back navigation skips the whole restore step, so returning to this page keeps
                // the typed email, the remember-me state and the base navigation handling as they
                // were.
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    var rememberMe = _loginService.GetRememberMeSetting();
                    // A missing setting counts as remember-me off.
                    RememberMe = rememberMe != null && rememberMe.IsOn;
                    // The saved email is restored only when remember-me is on and an address
                    // exists; otherwise the field is cleared to null.
                    Email.Value = rememberMe != null && RememberMe && !string.IsNullOrEmpty(rememberMe.EmailAddress)
                        ? rememberMe.EmailAddress
                        : null;
                    // Needs the key to be present and to hold a bool true; a missing key or a
                    // non-bool value gives false.
                    LoggedOutFromApp = parameters.ContainsKey("LoggedOutFromApp")
                        && parameters.TryGetValue("LoggedOutFromApp", out bool loggedOut)
                        && loggedOut;

                    // After an explicit logout the version check and automatic biometric login are
                    // skipped, so the user is not signed straight back in.
                    if (!LoggedOutFromApp)
                    {
                        // Queued on the main thread so the version check, and any biometric prompt
                        // after it, run without blocking navigation; exceptions thrown inside this
                        // callback are not caught by the surrounding try.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _versionService.CheckVersion();
                            if (ShowFaceId)
                            {
                                await LoginWithBiometrics();
                            }
                        });
                    }

                    base.OnNavigatedTo(parameters);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(LoginViewModel), nameof(OnNavigatedTo)), persistError: true);
            }

            // Runs after the try/catch, so it is set on every navigation, including back
            // navigation and when an error was handled.
            AppCache.IsOnBoardingShown = true;
        }

        /// <summary>
        ///     This method allows for event subscription. You can call "EventService.Subscribe" here.
        ///     By convention, in most cases the corresponding "UnsubscribeFromMessages" call should be in
        ///     Destroy.
        /// </summary>
        protected override void SubscribeToMessages()
        {
            try
            {
                // Guards against adding a second handler when this method runs more than once
                // before UnsubscribeToMessages.
                if (_invalidCredentialToken == null)
                {
                    _invalidCredentialToken = EventService.Subscribe<InvalidCredentialsMessage>(async msg =>
                    {
                        await DialogService.ShowNotification(
                            StringResources.LoginInvalidCredentialsTitle,
                            StringResources.LoginInvalidCredentialsMessage,
                            StringResources.DialogOKButton, null);
                    });
                }

                if (_tenantSignInsDisabledToken == null)
                {
                    _tenantSignInsDisabledToken = EventService.Subscribe<TenantSignInsDisabledMessage>(async msg =>
                    {
                        // Uses the message text from the event as the notification body, unlike
                        // the fixed invalid-credentials text above.
                        await DialogService.ShowNotification(StringResources.TenantSignInDisabledTitle, msg.Message, StringResources.DialogOKButton, null);
                    });
                }

                base.SubscribeToMessages();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(LoginViewModel), nameof(SubscribeToMessages)), persistError: true);
            }
        }

        /// <summary>
        ///     This method allows for event Unsubscription. You can call "EventService.Unsubscribe" here.
        /// </summary>
        protected override void UnsubscribeToMessages()
        {
            try
            {
                if (_invalidCredentialToken != null)
                {
                    EventService.Unsubscribe<InvalidCredentialsMessage>(_invalidCredentialToken);
                    // The token is reset to null so a later SubscribeToMessages subscribes again.
                    _invalidCredentialToken = null;
                }

                if (_tenantSignInsDisabledToken != null)
                {
                    EventService.Unsubscribe<TenantSignInsDisabledMessage>(_tenantSignInsDisabledToken);
                    _tenantSignInsDisabledToken = null;
                }

                base.UnsubscribeToMessages();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(LoginViewModel), nameof(UnsubscribeToMessages)), persistError: true);
            }
        }

        /// <summary>
        ///     Simple identification of what validatableObject was validated and how
        /// </summary>
        /// <param name="args"></param>
        private void OnValidated(EventArgs args)
        {
            // Validation changes push fresh notifications for the login command and the biometric
            // toggle so bound controls re-read them.
            RaisePropertyChanged(nameof(LoginRequested));
            RaisePropertyChanged(nameof(EnableBiometrics));
        }

        private async Task ProcessRegistrationRequest()
        {
            await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_REGISTRATION_PAGE);
        }

        /// <summary>
        ///     Resets the users password
        /// </summary>
        private async Task ResetPassword()
        {
            try
            {
                var prompt = await DialogService.ShowPrompt(StringResources.LoginPageForgotPassword,
                    StringResources.LoginPageForgotPasswordMessage,
                    StringResources.RequestPasswordReset, StringResources.Cancel);

                // A cancelled or empty prompt ends the flow without any dialog.
                if (IsIt.NullOrEmpty(prompt))
                {
                    return;
                }

                // A non-empty answer that trims to nothing, for example "   ", takes the
                // invalid-email branch; otherwise the untrimmed prompt text is sent as the reset
                // criteria.
                if (!string.IsNullOrEmpty(prompt.Trim().ToLower()))
                {
                    var resetPasswordRequest = new ResetPasswordCriteria(prompt);
                    var result = await _forgotPasswordService.ResetPassword(resetPasswordRequest);

                    // The service result picks the dialog: IsPasswordReset true shows the reset
                    // notification, false shows the unregistered-email notification.
                    if (result.IsPasswordReset)
                    {
                        await DialogService.ShowNotification(StringResources.PasswordInvalidCredentialsTitle,
                            StringResources.PasswordInvalidCredentialsMessage, StringResources.DialogOKButton, null);
                    }
                    else
                    {
                        await DialogService.ShowNotification(StringResources.UnregisteredEmailTitle,
                            StringResources.UnregisteredEmailMessage,
                            StringResources.DialogOKButton, null);
                    }
                }
                else
                {
                    await DialogService.ShowNotification(StringResources.EmailInvalidTitle,
                        StringResources.InvalidEmailMessage, StringResources.DialogOKButton, null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(LoginViewModel), nameof(ResetPassword)), persistError: true);
            }
        }

        private async Task ProcessLoginRequest(string username, string password)
        {
            try
            {
                // IsBusy is set through the main thread because this method can also be reached
                // from the main-thread callback in OnNavigatedTo and from biometric callbacks.
                await MainThread.InvokeOnMainThreadAsync(() => IsBusy = true);
                // The password arrives in plain text; the biometric caller decrypts its stored
                // value before calling.
                var loginResult = await _loginService.Login(new LoginCriteria(username, password, false));

                // A false result means rejected credentials and shows the invalid-credentials
                // dialog; exceptions go to the catch block instead.
                if (loginResult)
                {
                    AppCache.IsOnBoardingShown = true;

                    // If the cached biometric credential belongs to the user who just signed in
                    // (case-insensitive email match), it is cleared here; EnableBiometricsOnLogin
                    // may store the current user's credential again.
                    if (AppCache.BiometricToken != null
                        && !string.IsNullOrWhiteSpace(AppCache.BiometricToken.EmailAddress)
                        && AppCache.BiometricToken.EmailAddress.Equals(username, StringComparison.OrdinalIgnoreCase))
                    {
                        AppCache.BiometricToken = null;
                    }

                    // With remember-me on, the username is saved with the flag; with it off, an
                    // empty RememberMe replaces any saved email.
                    _loginService.UpdateRememberMeSettings(RememberMe
                        ? new RememberMe(username, RememberMe)
                        : new RememberMe());

                    // Configuration is loaded before the biometric prompt and before navigation,
                    // so the dashboard opens with settings in place.
                    await ConfigService.InitializeConfigDetails();

                    // The biometric opt-in prompt appears only when the user switched it on before
                    // signing in.
                    if (EnableBiometrics)
                    {
                        await EnableBiometricsOnLogin();
                    }

                    // Navigates to the tabbed page with the dashboard passed as the selectedTab
                    // query value.
                    await NavigationService.NavigateAsync($"/../{PageNameConstants.NAMEOF_TABBED_ITEMS_PAGE}?selectedTab={PageNameConstants.NAMEOF_DASHBOARD_PAGE}", null, null, true);
                }
                else
                {
                    await DialogService.ShowNotification(StringResources.LoginInvalidCredentialsTitle,
                        StringResources.LoginInvalidCredentialsMessage, StringResources.DialogOKButton, null);
                }
            }
            catch (Exception ex)
            {
                if (ex is EmailPasswordException)
                {
                    // Email/password failures are rewrapped in the login-specific exception type,
                    // keeping the message and inner exception, before the shared handler sees
                    // them.
                    ex = new LoginEmailPasswordException(ex.Message, ex.InnerException);
                }
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(LoginViewModel), nameof(ProcessLoginRequest)), persistError: true);
            }
            finally
            {
                // The busy flag is cleared in finally so the indicator stops on success, on
                // rejection and after an exception.
                await MainThread.InvokeOnMainThreadAsync(() => IsBusy = false).ConfigureAwait(false);
            }
        }

        /// <summary>
        ///     Checks if the device supports Biometrics and enables it
        /// </summary>
        /// <returns></returns>
        private async Task EnableBiometricsOnLogin()
        {
            try
            {
                var result = await DialogService.ShowMessage(StringResources.App_UseBiometricsDialogTitle,
                    StringResources.App_UseBiometricsDialogMessage,
                    StringResources.DialogYes,
                    StringResources.DialogNo, null);

                // Answering No leaves the cached biometric credential as it is and only refreshes
                // BioMetricLoginEnabled.
                if (result)
                {
                    try
                    {
                        if (await _biometricLoginService.IsAvailable())
                        {
                            var biometricResult = await _biometricLoginService.Authenticate(false);
                            // Any result other than Success hides the enable switch from now on.
                            _showBiometricSwitch = biometricResult == BiometricResult.Success;
                            // ShowBiometricsSwitch also needs AppCache.BiometricToken to be null,
                            // so the current user's credential is stored only when no token is
                            // cached (for example after the matching token was cleared in
                            // ProcessLoginRequest); if a token for another email is still cached,
                            // this sets it to null.
                            AppCache.BiometricToken = ShowBiometricsSwitch ? AppCache.CurrentUserVerificationDTO : null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from the biometric service are shown to the user with the
                        // exception message, while errors from the Yes/No dialog fall through to
                        // the outer catch and are only written to the console.
                        await DialogService.ShowNotification(StringResources.App_BioMetrics_Error, ex.Message,
                            StringResources.DialogOKButton, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
            finally
            {
                // Raised in finally so bindings re-read BioMetricLoginEnabled whatever path the
                // prompt took.
                RaisePropertyChanged(nameof(BioMetricLoginEnabled));
            }
        }

        /// <summary>
        ///     Validates the user inputs after clicking the sign in button
        /// </summary>
        private async Task LoginWithUi()
        {
            // Both fields must have been edited and must pass their rules; an untouched field
            // fails here even if it was filled from remember-me, and the user sees the same
            // invalid-credentials dialog as a server rejection.
            if (Email.IsModified && Email.IsValid && Password.IsModified && Password.IsValid)
            {
                await ProcessLoginRequest(Email.Value, Password.Value);
            }
            else
            {
                await DialogService.ShowNotification(StringResources.LoginInvalidCredentialsTitle,
                    StringResources.LoginInvalidCredentialsMessage,
                    StringResources.DialogOKButton, null);
            }
        }

        private async Task LoginWithBiometrics()
        {
            try
            {
                // Callers check ShowFaceId first, so AppCache.BiometricToken is expected to be set
                // when authentication succeeds.
                if (await _biometricLoginService.IsAvailable())
                {
                    var result = await _biometricLoginService.Authenticate(false);

                    if (result == BiometricResult.Success)
                    {
                        // The stored password is decrypted here and passed in plain text, which
                        // ProcessLoginRequest expects.
                        await ProcessLoginRequest(AppCache.BiometricToken.EmailAddress, EncryptionService.Decrypt(AppCache.BiometricToken.Password));
                    }
                    else if (result == BiometricResult.Cancelled)
                    {
                        _showBiometricSwitch = false;
                        AppCache.BiometricToken = null;
                    }
                }
                else
                {
                    // Without biometric hardware the switch is hidden, but the cached credential
                    // is kept.
                    _showBiometricSwitch = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are only written to the console, so a failed biometric login
                // shows no dialog of its own.
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
