/*
 * Adds the request-detail section to this layout in code: an attachment list, an acknowledgement
 * header with three checkbox rows, a fee label and checkbox, and Submit and Cancel buttons. Each
 * control binds to a property path on the inherited BindingContext, which supplies all visibility,
 * text, checked state and commands. CreateAcknowledgementRow builds the three rows, and children
 * stack in the order they are added.
 */
using SelviRo.Core.Templates;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SelviRo.AccRequests.Templates
{
    public partial class NewAccCustomTemplate : StackLayout
    {
        private void BuildRequestDetails()
        {
            var attachments = new StackLayout();
            // BindableLayout creates one AttachmentListItemTemplate per item in the bound
            // Attachments collection, with that item as its BindingContext.
            BindableLayout.SetItemTemplate(attachments, new DataTemplate(() => new AttachmentListItemTemplate()));
            attachments.SetBinding(BindableLayout.ItemsSourceProperty, "Attachments");
            Children.Add(attachments);

            var acknowledgementHeader = new Label();
            // The header follows only the first acknowledgement's display flag, so it stays hidden
            // when only the second or third row is shown.
            acknowledgementHeader.SetBinding(IsVisibleProperty, "Template.Acknowledgement1Display");
            acknowledgementHeader.SetBinding(Label.TextProperty, "Template.AcknowledgementText");
            Children.Add(acknowledgementHeader);

            Children.Add(CreateAcknowledgementRow("Template.Acknowledgement1Display", "Acknowledge1isChecked", "Template.Acknowledgement1Text"));
            Children.Add(CreateAcknowledgementRow("Template.Acknowledgement2Display", "Acknowledge2isChecked", "Template.Acknowledgement2Text"));
            Children.Add(CreateAcknowledgementRow("Template.Acknowledgement3Display", "Acknowledge3isChecked", "Template.Acknowledgement3Text"));

            var feeLabel = new Label();
            feeLabel.SetBinding(IsVisibleProperty, "IsPaidACC");
            feeLabel.SetBinding(Label.TextProperty, "Template.FeeAmount");
            Children.Add(feeLabel);

            var feeCheckBox = new CheckBox();
            feeCheckBox.SetBinding(IsVisibleProperty, "IsPaidACC");
            // TwoWay sends the user's tick back to IsPaidACCChecked on the bound object.
            feeCheckBox.SetBinding(CheckBox.IsCheckedProperty, "IsPaidACCChecked", BindingMode.TwoWay);
            Children.Add(feeCheckBox);

            var submitButton = new Button { Text = "Submit" };
            submitButton.SetBinding(Button.CommandProperty, "OnSubmitTapped");
            Children.Add(submitButton);

            var cancelButton = new Button { Text = "Cancel" };
            cancelButton.SetBinding(Button.CommandProperty, "OnCancelTapped");
            Children.Add(cancelButton);
        }

        /// <summary>
        /// The whole row binds to displayPath, so the checkbox and its label hide together;
        /// checkedPath is TwoWay so ticks reach the bound object.
        /// </summary>
        private static View CreateAcknowledgementRow(string displayPath, string checkedPath, string textPath)
        {
            var checkBox = new CheckBox();
            checkBox.SetBinding(CheckBox.IsCheckedProperty, checkedPath, BindingMode.TwoWay);

            // Center aligns the label with the checkbox in the horizontal row.
            var text = new Label { VerticalOptions = LayoutOptions.Center };
            text.SetBinding(Label.TextProperty, textPath);

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { checkBox, text }
            };
            row.SetBinding(IsVisibleProperty, displayPath);
            return row;
        }
    }
}
