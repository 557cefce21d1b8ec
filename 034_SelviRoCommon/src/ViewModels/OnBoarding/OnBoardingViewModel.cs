/*
 * View model for a five-page onboarding carousel that first-time users page through before
 * reaching sign-in. The constructor starts building the page list from text and SVG image
 * overrides held in AppCache.Resources, falling back to localized strings and bundled SVG files,
 * and then wires the Next and Previous commands. Position is the shared state: its setter keeps it
 * within the page range and refreshes both button labels. Next either advances or, on the last
 * page, exits. Skip also exits, which marks onboarding as shown and navigates to the auth or login
 * page. Leaving the page nulls every override entry in AppCache.Resources.
 */
using FFImageLoading.Svg.Forms;
using SelviRo.Common.Models.OnBoarding;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.AppCustomization.DTOs;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace SelviRo.Common.ViewModels.OnBoarding
{
    public class OnBoardingViewModel : ViewModelBase
    {
        /// <summary>
        /// Upper bound for Position, checked in its setter; it matches the five models built in
        /// OnBoarding, while LastPositionReached uses the collection's count instead.
        /// </summary>
        private const int NumberOfOnBoardingScreens = 5;

        private bool _isPreviousButtonVisible;
        private string _nextButtonText;
        private ObservableCollection<OnboardingModel> _onBoardingModels;
        private int _position;
        private string _previousButtonText;
        private string _appTitle;

        private readonly IAppCustomizationService _appCustomizationService;
        private ICommand _nextCommand;
        private ICommand _previousCommand;

        /// <summary>
        /// Clears the cached overrides before handing off to the base class, so the carousel's
        /// texts and images are cleared once the page is left.
        /// </summary>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            try
            {
                ClearOnBoardingSettingsInAppResource();
                base.OnNavigatedFrom(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(OnNavigatedFrom)));
            }
        }
        
        public OnBoardingViewModel(IConfigService configService, IAppCustomizationService appCustomizationService) : base(configService)
        {
            _appCustomizationService = appCustomizationService;
            SetNextButtonText(StringResources.Next);
            // OnBoarding is async and not awaited here, so OnboardingModels may be assigned only
            // after the constructor returns, once the customization settings call completes.
            OnBoarding();
            InitializeNextCommand();
            InitializePreviousCommand();
        }

        public ICommand NextCommand
        {
            get => _nextCommand;
            private set
            {
                if (_nextCommand == value) return;
                _nextCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand PreviousCommand
        {
            get => _previousCommand;
            private set
            {
                if (_previousCommand == value) return;
                _previousCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new Command is built each time this getter is read; it exits straight away whatever
        /// the current Position is.
        /// </summary>
        public ICommand SkipCommand => new Command(async () => await ExitOnBoarding());

        public ObservableCollection<OnboardingModel> OnboardingModels
        {
            get => _onBoardingModels;
            set
            {
                if (_onBoardingModels == value) return;
                SetProperty(ref _onBoardingModels, value);
            }
        }

        public string NextButtonText
        {
            get => _nextButtonText;
            set
            {
                if (string.Equals(_nextButtonText, value)) return;
                SetProperty(ref _nextButtonText, value);
            }
        }

        public string PreviousButtonText
        {
            get => _previousButtonText;
            set
            {
                if (string.Equals(_previousButtonText, value)) return;
                SetProperty(ref _previousButtonText, value);
            }
        }

        /// <summary>
        /// Bound to the carousel's current page index.
        /// </summary>
        public int Position
        {
            get => _position;
            set
            {
                if (_position == value) return;
                // Values outside 0..NumberOfOnBoardingScreens-1 are silently dropped, so a caller
                // setting 5 or -1 leaves Position unchanged and the labels untouched.
                if (value < 0 || value >= NumberOfOnBoardingScreens) return;
                // SetProperty returns false when nothing changed, so labels refresh only on a real
                // move; for example setting 4 turns Next into Exit, and setting 0 clears the
                // Previous label.
                if (!SetProperty(ref _position, value)) return;
                UpdateButtonText();
            }
        }

        public bool IsPreviousButtonVisible
        {
            get => _isPreviousButtonVisible;
            set
            {
                if (_isPreviousButtonVisible == value) return;
                SetProperty(ref _isPreviousButtonVisible, value);
            }
        }

        private void SetNextButtonText(string nextButtonText)
        {
            NextButtonText = nextButtonText;
        }

        private void SetPreviousButtonText(string previousButtonText)
        {
            PreviousButtonText = previousButtonText;
        }

        /// <summary>
        /// Builds one OnboardingModel per screen, each preferring a cached text under its own key
        /// and an image from GetImageSource. Any exception, including from the settings call, is
        /// passed to the exception service, and OnboardingModels is then left unset.
        /// </summary>
        private async Task OnBoarding()
        {
            try
            {
                var appCustomizationSettings = await _appCustomizationService.GetAppCustomizationSettings(true);

                // A key that is absent yields an empty string, which the model initializers below
                // treat as no override and replace with the localized default.
                var checkOnBoardingWelcomeText = AppCache.Resources.ContainsKey("WelcomeText") ? AppCache.Resources[("WelcomeText")].ToString() : string.Empty;
                var checkOnBoardingDashBoardText = AppCache.Resources.ContainsKey("DashboardText") ? AppCache.Resources[("DashboardText")].ToString() : string.Empty;
                var checkOnBoardingAccountText = AppCache.Resources.ContainsKey("AccountText") ? AppCache.Resources[("AccountText")].ToString() : string.Empty;
                var checkOnBoardingPaymentText = AppCache.Resources.ContainsKey("PaymentsText") ? AppCache.Resources[("PaymentsText")].ToString() : string.Empty;
                var checkOnBoardingAccRequestText = AppCache.Resources.ContainsKey("AccRequestText") ? AppCache.Resources[("AccRequestText")].ToString() : string.Empty;

                OnboardingModels = new ObservableCollection<OnboardingModel>
            
                {
                    new OnboardingModel()
                    {
                        // The welcome title shows the customized app title in upper case, or the
                        // platform app name when the settings are null or the title is blank or
                        // whitespace.
                        Title = string.Format(StringResources.OnBoardingWelcomeTitle,(string.IsNullOrWhiteSpace(appCustomizationSettings?.AppTitle))? AppInfo.Name : appCustomizationSettings.AppTitle.ToUpperInvariant()),
                        Content = !string.IsNullOrEmpty(checkOnBoardingWelcomeText) ? checkOnBoardingWelcomeText : StringResources.OnBoardingWelcomeText,
                        ImageUrl = "onboardingimage1.svg",
                        ImageSource = GetImageSource("WelcomeImage", "onboardingimage1.svg")
                    },
                    new OnboardingModel()
                    {
                        Title = StringResources.Dashboard.ToUpperInvariant(),
                        Content = !string.IsNullOrEmpty(checkOnBoardingDashBoardText) ? checkOnBoardingDashBoardText : StringResources.OnBoardingDashboardText,
                        ImageUrl = "onboardingimage2.svg",
                        ImageSource = GetImageSource("DashboardImage", "onboardingimage2.svg")
                    },
                    new OnboardingModel()
                    {
                        Title = "",
                        Content = !string.IsNullOrEmpty(checkOnBoardingAccountText) ? checkOnBoardingAccountText : StringResources.OnBoardingAccountText,
                        ImageUrl = "onboardingimage3.svg",
                        ImageSource = GetImageSource("AccountImage", "onboardingimage3.svg")
                    },
                    new OnboardingModel()
                    {
                        Title = "",
                        Content = !string.IsNullOrEmpty(checkOnBoardingPaymentText) ? checkOnBoardingPaymentText : StringResources.OnBoardingPaymentText,
                        ImageUrl = "onboardingimage4.svg",
                        ImageSource = GetImageSource("PaymentsImage", "onboardingimage4.svg")
                    },
                    new OnboardingModel()
                    {
                        Title = "",
                        Content = !string.IsNullOrEmpty(checkOnBoardingAccRequestText) ? checkOnBoardingAccRequestText : StringResources.OnBoardingAccText,
                        ImageUrl = "onboardingimage5.svg",
                        ImageSource = GetImageSource("AccRequestImage", "onboardingimage5.svg")
                    }
                };

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(OnBoarding)));
            }
        }
       
        /// <summary>
        /// The async lambda runs as a fire-and-forget handler, so its own try/catch is the only
        /// place its exceptions are handled.
        /// </summary>
        private void InitializeNextCommand()
        {
            NextCommand = new Command(
                async () =>
                {
                    try
                    {
                        // On the last page Next acts as Exit, which agrees with UpdateButtonText
                        // showing the Exit label there.
                        if (LastPositionReached())
                        {
                            await ExitOnBoarding();
                        }
                        else
                        {
                            MoveToNextPosition();
                        }
                    }
                    catch (Exception ex)
                    {
                    ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(InitializeNextCommand)));
                    }
                });
        }

        private void InitializePreviousCommand()
        {
            PreviousCommand = new Command(MoveToPreviousPosition);
        }

        private async Task ExitOnBoarding()
        {
            try
            {
                // The flag is set before navigating, so it stays set even if navigation throws.
                AppCache.IsOnBoardingShown = true;
                if (AppConfig.IsFranchise)
                {
                    // The leading slash makes Prism navigate absolutely, replacing the navigation
                    // stack so Back does not return to onboarding.
                    await NavigationService.NavigateAsync($"/{PageNameConstants.NAMEOF_AUTH_PAGE}");
                }
                else
                {
                    await NavigationService.NavigateAsync($"/{PageNameConstants.NAMEOF_LOGIN_PAGE}");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(ExitOnBoarding)));
            }
            
        }

        /// <summary>
        /// Advances one page and resets the Previous label. The Next command only calls it when not
        /// on the last page.
        /// </summary>
        private void MoveToNextPosition()
        {
            try
            {
                var position = Position + 1;
                // This assignment does the move; the setter rejects an index of 5 or more.
                Position = position;

                var lastCheckedPosition = position;
                // Re-applies either the same index or the current Position; because the setter
                // ignores equal and out-of-range values, this line never changes Position after
                // the assignment above.
                Position = lastCheckedPosition >= NumberOfOnBoardingScreens ? Position : lastCheckedPosition;

                // Repeats what UpdateButtonText already did on a real move, and also sets the
                // label when Position did not change.
                PreviousButtonText = FirstPositionReached() ? string.Empty : StringResources.Previous;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(MoveToNextPosition)));
            }

        }

        /// <summary>
        /// Steps back one page. From page 0 the target is -1, which the setter rejects; the clamp
        /// below then assigns 0, equal to the current value, so nothing moves and the Previous
        /// label is set to empty.
        /// </summary>
        private void MoveToPreviousPosition()
        {
            try
            {
                var position = Position - 1;
                Position = position;

                var lastCheckedPosition = position;
                Position = lastCheckedPosition < 0 ? 0 : lastCheckedPosition;

                PreviousButtonText = FirstPositionReached() ? string.Empty : StringResources.Previous;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(MoveToPreviousPosition)));
            }
        }

        /// <summary>
        /// Compares against the model count rather than the constant, so it throws if
        /// OnboardingModels has not been assigned yet; callers catch this in their handlers.
        /// </summary>
        private bool LastPositionReached()
        {
            return Position == OnboardingModels.Count - 1;
        }

        private bool FirstPositionReached()
        {
            return Position == 0;
        }

        /// <summary>
        /// Called only from the Position setter after an actual change. The Next label reads Exit
        /// on the last page, and the Previous label is empty on the first page.
        /// </summary>
        private void UpdateButtonText()
        {
            try
            {
                SetNextButtonText(LastPositionReached() ? StringResources.Exit : StringResources.Next);
                PreviousButtonText = FirstPositionReached() ? string.Empty : StringResources.Previous;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(UpdateButtonText)));
            }
        }

        /// <summary>
        /// Returns a source built from cached SVG bytes when present under key, otherwise from the
        /// bundled fileName. It returns null when fileName is empty or when an exception is
        /// handled, for example if the cached value is not a byte array.
        /// </summary>
        private SvgImageSource GetImageSource(string key, string fileName)
        {
            try
            {
                if (AppCache.Resources.ContainsKey(key) && AppCache.Resources[key] != null)
                {
                    var imageBytes = (byte[])AppCache.Resources[key];
                    // The factory opens a fresh MemoryStream over the same bytes on every call, so
                    // the image can be loaded more than once without reusing a consumed stream.
                    return SvgImageSource.FromStream(() => new MemoryStream(imageBytes));
                }

                // The bundled file is the fallback both when the key is missing and when
                // ClearOnBoardingSettingsInAppResource has nulled it.
                return !IsIt.NullOrEmpty(fileName) ? SvgImageSource.FromFile(fileName) : null;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, source: GetExceptionSource(nameof(OnBoardingViewModel), nameof(GetImageSource)));
                return null;
            }
        }

        /// <summary>
        /// Nulls the ten text and image override values rather than removing their keys. An empty
        /// or null dictionary is skipped entirely, and keys that are absent are not added.
        /// </summary>
        private static void ClearOnBoardingSettingsInAppResource()
        {
            var resourceDictionary = AppCache.Resources;

            if (IsIt.NullOrEmpty(resourceDictionary)) return;

            if (resourceDictionary.ContainsKey("WelcomeText"))
                resourceDictionary["WelcomeText"] = null;

            if (resourceDictionary.ContainsKey("WelcomeImage"))
                resourceDictionary["WelcomeImage"] = null;

            if (resourceDictionary.ContainsKey("DashboardText"))
                resourceDictionary["DashboardText"] = null;

            if (resourceDictionary.ContainsKey("DashboardImage"))
                resourceDictionary["DashboardImage"] = null;

            if (resourceDictionary.ContainsKey("AccountText"))
                resourceDictionary["AccountText"] = null;

            if (resourceDictionary.ContainsKey("AccountImage"))
                resourceDictionary["AccountImage"] = null;

            if (resourceDictionary.ContainsKey("PaymentsText"))
                resourceDictionary["PaymentsText"] = null;

            if (resourceDictionary.ContainsKey("PaymentsImage"))
                resourceDictionary["PaymentsImage"] = null;

            if (resourceDictionary.ContainsKey("AccRequestText"))
                resourceDictionary["AccRequestText"] = null;

            if (resourceDictionary.ContainsKey("AccRequestImage"))
                resourceDictionary["AccRequestImage"] = null;

            // Assigns the same dictionary instance back to AppCache.Resources after the in-place
            // edits.
            AppCache.Resources = resourceDictionary;
        }
    }
}
