/*
 * Shows a popup where the user picks email and/or mail correspondence, with an optional disclaimer
 * they must scroll to the end of before the accept button can be enabled. The constructor seeds
 * both switches and remembers their starting values; the toggle, scroll and size-change handlers
 * update _scrolledToBottom and the switches, then ValidateAcceptButton decides whether accepting
 * would be a real, allowed change. Save asks for confirmation and dismisses with a new model,
 * while Cancel dismisses with null.
 */
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Profile.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationPreferencesPopUp : Popup
    {
        readonly IDialogService _dialogService;
        readonly bool _isCAndCEnabled;
        /// <summary>
        /// Starts true when there is no disclaimer, so nothing needs scrolling; once true it is
        /// never reset.
        /// </summary>
        bool _scrolledToBottom;
        /// <summary>
        /// Starting values, compared in ValidateAcceptButton so that an unchanged choice cannot be
        /// accepted.
        /// </summary>
        readonly bool _emailOriginalValue;
        readonly bool _mailOriginalValue;

        public CommunicationPreferencesPopUp(IDialogService dialogService, CommunicationPreferencesModel model, bool isCAndCEnabled = false)
        {
            InitializeComponent();
            _dialogService = dialogService;
            _isCAndCEnabled = isCAndCEnabled;
            DisclaimerLabel.Text = model?.Disclaimer;
            DisclaimerLabelNew.Text = model?.Disclaimer;
            DisclaimerStackLayout.IsVisible = !string.IsNullOrWhiteSpace(model?.Disclaimer);
            _scrolledToBottom = string.IsNullOrWhiteSpace(model?.Disclaimer);
            _emailOriginalValue = model?.ByEmail ?? false;
            _mailOriginalValue = model?.ByMail ?? false;

            EmailSwitch.IsToggled = model?.ByEmail == true;
            MailSwitch.IsToggled = model?.ByMail == true;

            // If the disclaimer fits without scrolling, it counts as read straight away, and the
            // plain label is shown in place of the framed one.
            DisclaimerScrollView.Content.SizeChanged += (sender, args) =>
            {
                if (!this._scrolledToBottom)
                {
                    this._scrolledToBottom = DisclaimerLabel.Height <= DisclaimerScrollView.Height;
                    DisclaimerLabelNew.IsVisible = _scrolledToBottom;
                    DisclaimerFrame.IsVisible = !_scrolledToBottom;
                }
            };
        }

        async void SaveButton_OnClicked(object sender, System.EventArgs e)
        {
            var answer = await _dialogService.ShowMessage($"Are you sure you want to update {(_isCAndCEnabled ? "Communication Preferences" : "Receive Correspondence")}?",
                                                          StringResources.DialogYes,
                                                          StringResources.DialogNo);

            // Answering no leaves the popup open with the switches as they are.
            if(answer)
            {
                Dismiss(new CommunicationPreferencesModel
                {
                    ByEmail = EmailSwitch.IsToggled,
                    ByMail = MailSwitch.IsToggled
                });
            }
        }

        void EmailSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            // Without the flag, turning one switch on turns the other off and the reverse, so
            // exactly one channel ends up selected.
            if(!_isCAndCEnabled)
            {
                if(sender is Switch s)
                {
                    MailSwitch.IsToggled = !s.IsToggled;
                }
            }

            ValidateAcceptButton();
        }

        void MailSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if(!_isCAndCEnabled)
            {
                if(sender is Switch s)
                {
                    EmailSwitch.IsToggled = !s.IsToggled;
                }
            }

            ValidateAcceptButton();
        }

        void CancelButton_OnClicked(object sender, System.EventArgs e)
        {
            Dismiss(null);
        }

        void EmailButton_OnClicked(object sender, System.EventArgs e)
        {
            EmailSwitch.IsToggled = !EmailSwitch.IsToggled;
        }

        void MailButton_OnClicked(object sender, System.EventArgs e)
        {
            MailSwitch.IsToggled = !MailSwitch.IsToggled;
        }

        void ScrollView_OnScrolled(object sender, ScrolledEventArgs e)
        {
            if (!_scrolledToBottom)
            {
                if(sender is ScrollView v)
                {
                    // The left side is the largest possible scroll offset, and one point of slack
                    // is allowed. With content 500 and view 300 the limit is 200: ScrollY 198.5
                    // returns early, while ScrollY 199 counts as the bottom.
                    if (v.ContentSize.Height - v.Height > e.ScrollY + 1)
                        return;

                    this._scrolledToBottom = true;
                }
            }
            ValidateAcceptButton();
        }

        void ValidateAcceptButton()
        {
            // Until the disclaimer has been read, the button keeps whatever state it already had.
            if(_scrolledToBottom)
            {
                // Disabled when, with the flag, both channels are off, or when nothing differs
                // from the starting values. For example, starting email on and mail off, switching
                // to mail only enables the button.
                if ((_isCAndCEnabled && !EmailSwitch.IsToggled && !MailSwitch.IsToggled) ||
                    (MailSwitch.IsToggled == _mailOriginalValue && EmailSwitch.IsToggled == _emailOriginalValue))
                {
                    BtnAccept.IsEnabled = false;
                } 
                else if ((!_isCAndCEnabled && EmailSwitch.IsToggled == MailSwitch.IsToggled) || 
                         (MailSwitch.IsToggled == _mailOriginalValue && EmailSwitch.IsToggled == _emailOriginalValue))
                {
                    BtnAccept.IsEnabled = false;
                }
                else
                {
                    BtnAccept.IsEnabled = true;
                }
            }
        }
    }
}
