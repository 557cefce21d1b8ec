/*
 * Builds one attachment row in code. The binding context is expected to expose the IAttachment
 * properties, which are bound by name to a bold file-name label and, on the line below, to the
 * date and size labels placed side by side.
 */
using SelviRo.Core.Models;
using Xamarin.Forms;

namespace SelviRo.Core.Templates
{
    /// <summary>
    /// A row of an attachments list: the file name, its date and size.
    /// </summary>
    public class AttachmentListItemTemplate : ContentView
    {
        public AttachmentListItemTemplate()
        {
            var name = new Label { FontAttributes = FontAttributes.Bold };
            name.SetBinding(Label.TextProperty, nameof(IAttachment.FileName));
            var date = new Label();
            date.SetBinding(Label.TextProperty, nameof(IAttachment.CreatedDateText));
            var size = new Label();
            size.SetBinding(Label.TextProperty, nameof(IAttachment.FileSizeText));
            // Thickness(10, 5) gives 10 on the left and right and 5 above and below each row.
            Content = new StackLayout
            {
                Padding = new Thickness(10, 5),
                Children = { name, new StackLayout { Orientation = StackOrientation.Horizontal, Children = { date, size } } }
            };
        }
    }
}
