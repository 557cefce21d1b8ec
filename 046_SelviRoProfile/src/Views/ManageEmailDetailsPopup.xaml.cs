/*
 * Edits one address on an EmailModel (the primary, the secondary, or a new secondary) and sends
 * the whole model through ManageEmailService. The constructor fills the entry and title from the
 * flags and disables Save until the user types. Save checks the text against a pattern before
 * writing it to the chosen field. Delete clears the secondary address. Both dismiss with true on
 * success and false if anything throws; Cancel dismisses with null.
 */
using System;
using System.Text.RegularExpressions;
using SelviRo.Core.Localization;
using SelviRo.Core.Services;
using SelviRo.Profile.Models;
using SelviRo.Profile.Services;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Profile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageEmailDetailsPopup : Popup
    {
        private readonly IDialogService _dialogService;
        private readonly EmailModel _emailModel;
        private readonly bool _isAdd;
        private readonly bool _isPrimary;
        private readonly IManageEmailService _manageEmailService;

        public ManageEmailDetailsPopup(EmailModel email, bool isPrimary, bool isAdd, bool isUsedForComm,
            IApiService apiService, IDialogService dialogService)
        {
            InitializeComponent();
            
            _manageEmailService = new ManageEmailService(apiService);
            _dialogService = dialogService;

            if (isAdd)
            {
                EmailAddress.Text = string.Empty;
                ScreenTitle.Text = "Add Email Address";
            }
            else
            {
                EmailAddress.Text = isPrimary ? email.PrimaryEmail : email.SecondaryEmail;
                ScreenTitle.Text = isPrimary ? "Manage Primary Email" : "Manage Secondary Email";
            }

            // Only an existing secondary address can be deleted, so Delete stays hidden when
            // adding or when editing the primary.
            if (isPrimary || isAdd)
            {
                DeleteButton.IsVisible = false;
            }

            // Save and Delete change this stored model directly, and the communication flag set
            // here goes out with every update.
            _emailModel = email;
            _emailModel.UseForCommunication = isUsedForComm;
            _isPrimary = isPrimary;
            _isAdd = isAdd;
            SaveButton.IsEnabled = false;
        }

        private void DismissButton_OnClicked(object sender, EventArgs e)
        {
            Dismiss(null);
        }

        private async void Button_SaveClicked(object sender, EventArgs args)
        {
            try
            {
                var regexString = "^(?!.*\\+.*\\+)[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,}$";
                var regex = new Regex(regexString, RegexOptions.IgnoreCase);
                
                if(!regex.IsMatch(EmailAddress.Text))
                {
                    // Invalid input keeps the popup open and leaves the model unchanged.
                    await _dialogService.ShowNotification(StringResources.Alert, StringResources.InvalidEmailMessage,
                        StringResources.DialogOKButton);
                    return;
                }

                // A new address always goes to SecondaryEmail, whatever isPrimary is.
                if (_isAdd)
                {
                    _emailModel.SecondaryEmail = EmailAddress.Text;
                }
                else if (_isPrimary)
                {
                    _emailModel.PrimaryEmail = EmailAddress.Text;
                }
                else
                {
                    _emailModel.SecondaryEmail = EmailAddress.Text;
                }

                await _manageEmailService.Update(_emailModel);
                Dismiss(true);
            }
            catch (Exception)
            {
                // The model field may already hold the new text when this runs.
                Dismiss(false);
            }
        }

        private async void DeleteButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                _emailModel.SecondaryEmail = null;
                // Removing the secondary address also turns communication off.
                _emailModel.UseForCommunication = false;

                await _manageEmailService.Update(_emailModel);
                Dismiss(true);
            }
            catch (Exception)
            {
                Dismiss(false);
            }
        }

        private void EmailAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only text still enables Save; the pattern check then rejects it.
            if(e.NewTextValue == e.OldTextValue || string.IsNullOrEmpty(e.NewTextValue))
            {
                SaveButton.IsEnabled = false;
                return;
            }
            SaveButton.IsEnabled = true;
        }
    }
}
