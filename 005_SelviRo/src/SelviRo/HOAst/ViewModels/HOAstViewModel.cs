/*
 * Holds the state a HOAst page binds to. On navigation it copies the HoastVoting config's target
 * URL, title, button text, upper and bottom descriptions, help text and help-text flag into
 * bindable properties. Its button command opens the stored URL in the system-preferred browser.
 * Each setter raises change notification only when the value differs, comparing strings ordinally.
 */
using System;
using System.Windows.Input;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.ViewModels;
using PropertyChanged;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.HOAst.ViewModels
{
    public class HOAstViewModel : ViewModelBase, IHOAstViewModel
    {
        private string url;
        private string headerText;
        private bool showHeaderText;
        private string topText;
        private string buttonText;
        private string bottomText;

        public HOAstViewModel(IConfigService configService) : base(configService)
        {
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.HOAst;

        /// <summary>
        /// A new Command is built on every read, and its lambda reads Url when executed, so a tap
        /// opens whatever URL is current at that moment.
        /// </summary>
        public ICommand OnButtonTapped => new Command(() =>
        {
            Browser.OpenAsync(Url, BrowserLaunchMode.SystemPreferred);
        });

        /// <summary>
        /// Loaded by file name from the app's bundled resources, and built again on each read.
        /// </summary>
        public ImageSource HOAstImageSource => ImageSource.FromFile("HOAstOnlineVoting.png");

        public string Url
        {
            get => url;
            set
            {
                // Ordinal comparison treats a change in letter case as a new value; equal values,
                // including null replaced by null, return early with no notification.
                if (string.Equals(url, value, StringComparison.Ordinal))
                {
                    return;
                }

                url = value;

                // Also notifying OnButtonTapped makes bindings read the command again, which
                // returns a fresh Command instance.
                OnPropertyChanged(nameof(OnButtonTapped));
                OnPropertyChanged(nameof(Url));
            }
        }

        public string HeaderText
        {
            get => headerText;
            set
            {
                if (string.Equals(headerText, value, StringComparison.Ordinal))
                {
                    return;
                }

                headerText = value;
                OnPropertyChanged(nameof(HeaderText));
            }
        }

        public bool ShowHeaderText
        {
            get => showHeaderText;
            set
            {
                if (showHeaderText == value)
                {
                    return;
                }

                showHeaderText = value;
                OnPropertyChanged(nameof(ShowHeaderText));
            }
        }

        public string TopText
        {
            get => topText;
            set
            {
                if (string.Equals(topText, value, StringComparison.Ordinal))
                {
                    return;
                }

                topText = value;
                OnPropertyChanged(nameof(TopText));
            }
        }

        public string ButtonText
        {
            get => buttonText;
            set
            {
                if (string.Equals(buttonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                buttonText = value;
                OnPropertyChanged(nameof(ButtonText));
            }
        }

        public string BottomText
        {
            get => bottomText;
            set
            {
                if (string.Equals(bottomText, value, StringComparison.Ordinal))
                {
                    return;
                }

                bottomText = value;
                OnPropertyChanged(nameof(BottomText));
            }
        }

        public override void OnNavigatedTo(Prism.Navigation.INavigationParameters parameters)
        {
            // If there are no config details or no HoastVoting section, nothing is assigned and
            // every property keeps its previous value.
            var configDetails = ConfigService.ConfigDetails;

            var hoastConfig = configDetails?.HoastVoting;
            if (hoastConfig != null)
            {
                Url = hoastConfig.TargetUrl;
                // Title is not declared in this class; it is inherited, so whether it notifies on
                // change is decided by the base view model.
                Title = hoastConfig.Title;
                ButtonText = hoastConfig.ButtonText;
                TopText = hoastConfig.DescriptionUpper;
                BottomText = hoastConfig.DescriptionBottom;
                HeaderText = hoastConfig.HelpText;
                ShowHeaderText = hoastConfig.ShowHelpText;
            }
        }
    }
}
