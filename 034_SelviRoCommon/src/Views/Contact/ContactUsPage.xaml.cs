/*
 * Sets up a contact form page that shows a running character count for a details editor against a
 * 500-character limit, and labels the details field with a red required-field asterisk. The
 * constructor builds the UI and subscribes to the editor's TextChanged event, so each edit
 * recomputes the count.
 */
using System;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Common.Views.Contact
{
    public partial class ContactUsPage : PageBase
    {
        private int currentLength;
        /// <summary>
        /// The limit is only displayed; the handler does not trim longer text, it just turns the
        /// counter red.
        /// </summary>
        private readonly int maxLength = 500;
        public ContactUsPage()
        {
            InitializeComponent();
            // The counter starts at 0/500 because TextChanged has not fired yet.
            CharacterCountLabel.Text = string.Format("0/{0}", maxLength);
            AddDetailsEditor.TextChanged += OnEditorTextChanged;
            Details.Text = StringResources.ContactUsPageDetails + " *";
            FormattedString formattedString = new FormattedString();

            formattedString.Spans.Add(new Span
            {
                Text = StringResources.ContactUsPageDetails,
                ForegroundColor = Color.Black
            });

            formattedString.Spans.Add(new Span
            {
                Text = " *",
                ForegroundColor = Color.Red
            });

            // Two spans let the asterisk show in red while the label text stays black.
            Details.FormattedText = formattedString;
        }
        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            try
            {
                currentLength = ((TextChangedEventArgs)e).NewTextValue.Length;
                // For example, 501 characters shows "501/500" in red, while exactly 500 keeps the
                // default colour.
                if (currentLength > maxLength)
                {
                    CharacterCountLabel.Text = string.Format("{0}/{1}", currentLength, maxLength);
                    CharacterCountLabel.TextColor = Color.Red;
                }
                else
                {
                    CharacterCountLabel.Text = string.Format("{0}/{1}", currentLength, maxLength);
                    CharacterCountLabel.TextColor = Color.Default;
                }
            }
            catch (Exception ex)
            {
                // Any failure is only written to the console, and the counter keeps its previous
                // text and colour.
                Console.WriteLine("Exception Contact Us Page: " +ex.Message);
            }
        }
        void Calendar_Clicked(object sender, EventArgs e)
        {

        }
        void Documents_Clicked(object sender, EventArgs e)
        {

        }
    }
}
