/*
 * Builds two view templates in code and returns each as a plain object: a busy overlay that shows
 * a spinner over the templated content while the templated parent's binding context reports
 * IsBusy, and a framed row that puts the templated content beside a right-pointing chevron.
 * Neither method keeps state, so each call returns a new, unshared element tree.
 */
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : PrismExtender
    {
        internal static object LoadBusyContentTemplate()
        {
            var presenter = new ContentPresenter();

            // Scale doubles the spinner on iOS and leaves it at normal size on Android.
            var indicator = new ActivityIndicator
            {
                BackgroundColor = Color.Transparent,
                Color = Color.Silver,
                Scale = new OnPlatform<double>
                {
                    Platforms =
                    {
                        new On { Platform = new[] { "iOS" }, Value = 2d },
                        new On { Platform = new[] { "Android" }, Value = 1d }
                    }
                }
            };
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("BindingContext.IsBusy"));
            indicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsBusy"));

            var busyLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The layout is hidden along with the spinner, so it takes no space while not busy.
            busyLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsBusy"));
            busyLayout.Children.Add(indicator);

            var grid = new Grid();
            // Binding the grid's context to the templated parent itself makes each
            // "BindingContext.IsBusy" path below resolve to the parent's BindingContext.IsBusy.
            grid.SetBinding(BindableObject.BindingContextProperty,
                new Binding(Binding.SelfPath, source: RelativeBindingSource.TemplatedParent));
            grid.Children.Add(presenter);
            // Added after the presenter in the same grid cell, so the spinner is drawn over the
            // content.
            grid.Children.Add(busyLayout);

            return grid;
        }

        internal static object LoadChevronItemTemplate()
        {
            var presenter = new ContentPresenter();
            Grid.SetColumn(presenter, 0);

            var chevron = new Image
            {
                Scale = 0.6,
                Source = new ChevronRightImageSource()
            };

            var chevronGrid = new Grid
            {
                BackgroundColor = Color.FromHex("#EFEFEF"),
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(chevronGrid, 1);
            chevronGrid.Children.Add(chevron);

            // Column 0 takes all remaining width for the content; column 1 is fixed at 20 units
            // for the chevron.
            var contentGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 20 }
                }
            };
            contentGrid.Children.Add(presenter);
            contentGrid.Children.Add(chevronGrid);

            var frame = new Frame
            {
                Margin = new Thickness(10, 5),
                Padding = new Thickness(0),
                BorderColor = Color.Silver,
                Content = contentGrid
            };

            var layout = new StackLayout();
            // A dynamic resource means the style follows later changes to the CollectionViewStyle
            // resource.
            layout.SetDynamicResource(VisualElement.StyleProperty, "CollectionViewStyle");
            layout.Children.Add(frame);

            return layout;
        }
    }
}
