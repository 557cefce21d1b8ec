/*
 * Builds one attachment card in code. LoadDataTemplate creates a framed row with an icon, the
 * created date and file name on the left, and the file size and a Remove button on the right. Each
 * label binds to a property of the card's binding context. The Remove button takes its command
 * from the binding context of the element named "Page". FindByReference finds that element by
 * walking parentValues for a name scope that holds the name.
 */
using SelviRo.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SelviRo.AccRequests.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccCustomTemplate : StackLayout
    {
        private sealed partial class af
        {
            internal object LoadDataTemplate()
            {
                var root = new StackLayout();
                // Every call gives the new root its own name scope, so separate cards never share
                // one.
                NameScope.SetNameScope(root, new NameScope());

                var frame = new Frame();
                // Padding is 10 on the left and right, 0 on top and 15 on the bottom.
                frame.SetValue(Layout.PaddingProperty, new Thickness(10d, 0d, 10d, 15d));
                frame.SetValue(Frame.BorderColorProperty, Color.Silver);

                var content = new StackLayout();

                var row = new StackLayout();
                row.SetValue(View.MarginProperty, new Thickness(5d, 5d, 5d, 0d));
                row.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);

                var icon = new ImageButton();
                // Scale 2.0 enlarges the icon when drawn but leaves the space laid out for it
                // unchanged. The negative margins move it 5 left and 10 up to line it up with the
                // labels.
                icon.SetValue(View.MarginProperty, new Thickness(-5d, -10d, 5d, 0d));
                icon.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
                icon.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                icon.SetValue(VisualElement.ScaleProperty, 2.0);
                icon.SetValue(ImageButton.SourceProperty, new ImageSourceConverter().ConvertFromInvariantString("attachment1.png"));
                row.Children.Add(icon);

                var details = new StackLayout();
                // Details takes StartAndExpand and actions takes EndAndExpand, so they split the
                // spare width and the size label and Remove button sit at the right edge.
                details.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
                details.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);

                var createdDateLabel = new Label();
                createdDateLabel.SetValue(Label.FontSizeProperty, Device.GetNamedSize(NamedSize.Small, typeof(Label)));
                createdDateLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                // This path, FileName and FileSizeText resolve against the card's binding context,
                // which is the attachment item.
                createdDateLabel.SetBinding(Label.TextProperty, new Binding("CreatedDateText"));
                createdDateLabel.SetValue(Label.TextColorProperty, new Color(0.6313725709915161, 0.6313725709915161, 0.6313725709915161, 1.0));
                details.Children.Add(createdDateLabel);

                var fileNameLabel = new Label();
                fileNameLabel.SetValue(Label.FontSizeProperty, Device.GetNamedSize(NamedSize.Small, typeof(Label)));
                fileNameLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
                fileNameLabel.SetValue(Label.TextColorProperty, Color.Black);
                details.Children.Add(fileNameLabel);
                row.Children.Add(details);

                var actions = new StackLayout();
                actions.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
                actions.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);

                var fileSizeLabel = new Label();
                fileSizeLabel.SetValue(Label.FontSizeProperty, Device.GetNamedSize(NamedSize.Small, typeof(Label)));
                fileSizeLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
                fileSizeLabel.SetBinding(Label.TextProperty, new Binding("FileSizeText"));
                fileSizeLabel.SetValue(Label.TextColorProperty, new Color(0.6313725709915161, 0.6313725709915161, 0.6313725709915161, 1.0));
                actions.Children.Add(fileSizeLabel);

                var removeButton = new TextButton();
                // The command comes from the page's binding context, not from the item. The page
                // is looked up only once, here, so it must already be reachable through
                // parentValues when the card is built.
                removeButton.SetBinding(TextButton.CommandProperty, new Binding("BindingContext.OnRemoveAttachmentTapped", source: FindByReference("Page")));
                // The path "." passes the whole item as the parameter, which tells the command
                // which attachment to remove.
                removeButton.SetBinding(TextButton.CommandParameterProperty, new Binding("."));
                removeButton.SetValue(TextButton.TextProperty, "Remove");
                removeButton.TextColor = Color.Red;
                actions.Children.Add(removeButton);
                row.Children.Add(actions);

                content.Children.Add(row);
                frame.SetValue(ContentView.ContentProperty, content);
                root.Children.Add(frame);
                return root;
            }

            private object FindByReference(string name)
            {
                // Checks parentValues in order and returns the first element found under the name.
                // It returns null when no scope has it.
                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable)
                    {
                        // The null-conditional operator skips bindable objects that have no name
                        // scope.
                        var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                        {
                            return found;
                        }
                    }
                }

                return null;
            }
        }
    }
}
