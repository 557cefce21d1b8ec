/*
 * Builds the amenity calendar page in code, binding its timer, cost, pickers, day navigation and
 * time-slot list to the binding context.
 */
using System;
using SelviRo.Core.Controls;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Models;
using SelviRo.Core.Views;
using SelviRo.Reservation.Models;
using SelviRo.Reservation.ViewModels.Amenities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Reservation.Views.Amenities
{
    public partial class AmenityCalendarPage : PageBase
    {
        /// <summary>
        /// The no-data view binds to this list's ItemsSource and shows only when it is null or
        /// empty.
        /// </summary>
        private VelberelListView TimeSlotListView;

        private void InitializeComponent()
        {
            SetBinding(TitleProperty, new Binding("Title"));
            ControlTemplate = (ControlTemplate)Application.Current.Resources["ActivityIndicatorTemplate"];

            var mainLayout = new StackLayout
            {
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Booking timer
            var timerLayout = new StackLayout();
            timerLayout.SetBinding(IsVisibleProperty, new Binding("Model.TimerMinutes", converter: new Xamarin.CommunityToolkit.Converters.IntToBoolConverter()) { FallbackValue = false });
            var bookingTimer = new SelviRo.Reservation.Templates.Amenities.BookingTimer { IsEnabled = false };
            bookingTimer.SetBinding(SelviRo.Reservation.Templates.Amenities.BookingTimer.MinutesProperty, new Binding("Model.TimerMinutes"));
            timerLayout.Children.Add(bookingTimer);
            mainLayout.Children.Add(timerLayout);

            // Maximum reserve time and cost
            var headerLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 10),
                Orientation = StackOrientation.Horizontal
            };

            var maxReserveLayout = new StackLayout { HorizontalOptions = LayoutOptions.StartAndExpand };
            var maxReserveLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Start
            };
            maxReserveLabel.SetDynamicResource(Label.FontFamilyProperty, "AppFontFamily-Bold");
            maxReserveLabel.SetBinding(Label.TextProperty, new Binding("MaxReserveTime"));
            maxReserveLayout.Children.Add(maxReserveLabel);
            headerLayout.Children.Add(maxReserveLayout);

            var costLayout = new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand };
            costLayout.SetBinding(IsVisibleProperty, new Binding("Model.PayAmount", converter: new SelviRo.Core.Converters.DoubleToBoolConverter()));
            var costLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.End
            };
            costLabel.SetDynamicResource(Label.FontFamilyProperty, "AppFontFamily-Bold");
            costLabel.SetBinding(Label.TextProperty, new Binding("Model.PayAmount", stringFormat: "Cost: {0:C}"));
            costLayout.Children.Add(costLabel);
            headerLayout.Children.Add(costLayout);

            mainLayout.Children.Add(headerLayout);

            var frame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(10),
                BorderColor = Color.FromHex("#CCCCCC")
            };

            var contentLayout = new StackLayout();

            StackLayout CreateLegendItem(FontImageSource icon, Color color, string text)
            {
                icon.Size = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                icon.Color = color;

                var itemLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                itemLayout.Children.Add(new Image { Source = icon });
                itemLayout.Children.Add(new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.Start,
                    Text = text
                });

                var outerLayout = new StackLayout { HorizontalOptions = LayoutOptions.Start };
                outerLayout.Children.Add(itemLayout);
                return outerLayout;
            }

            // Legend: availability
            var availabilityLegend = new StackLayout { Orientation = StackOrientation.Horizontal };
            availabilityLegend.Children.Add(CreateLegendItem(new CircleImageSource(), Color.Silver, "Available"));
            availabilityLegend.Children.Add(CreateLegendItem(new CircleSolidImageSource(), Color.Silver, "Unavailable"));
            availabilityLegend.Children.Add(CreateLegendItem(new CircleSolidImageSource(), Color.Green, "Space Available"));
            contentLayout.Children.Add(availabilityLegend);

            // Legend: visibility
            var visibilityLegend = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 10),
                Orientation = StackOrientation.Horizontal
            };
            visibilityLegend.Children.Add(CreateLegendItem(new CircleSolidImageSource(), Color.Blue, "Public"));
            visibilityLegend.Children.Add(CreateLegendItem(new CircleSolidImageSource(), Color.DarkOrange, "Private"));
            contentLayout.Children.Add(visibilityLegend);

            // Space and guest pickers
            var pickersLayout = new StackLayout { Orientation = StackOrientation.Horizontal };

            var spaceLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            spaceLayout.SetBinding(IsVisibleProperty, new Binding("Spaces", converter: new Xamarin.CommunityToolkit.Converters.ListIsNotNullOrEmptyConverter()));
            spaceLayout.Children.Add(new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                Text = "Space:",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            });
            var spacePicker = new VelberelPicker
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
                HorizontalTextAlignment = TextAlignment.Start,
                ItemDisplayBinding = new Binding("Name"),
                VerticalOptions = LayoutOptions.Center
            };
            spacePicker.SetBinding(Picker.ItemsSourceProperty, new Binding("Spaces"));
            spacePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedSpace"));
            spaceLayout.Children.Add(spacePicker);
            pickersLayout.Children.Add(spaceLayout);

            var guestLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            guestLayout.SetBinding(IsVisibleProperty, new Binding("Guests", converter: new Xamarin.CommunityToolkit.Converters.ListIsNotNullOrEmptyConverter()));
            guestLayout.Children.Add(new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                Text = "Guests:",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            });
            var guestPicker = new VelberelPicker
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
                HorizontalTextAlignment = TextAlignment.End,
                ItemDisplayBinding = new Binding("Name"),
                VerticalOptions = LayoutOptions.Center
            };
            guestPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("Guests"));
            guestPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedGuest"));
            guestLayout.Children.Add(guestPicker);
            pickersLayout.Children.Add(guestLayout);

            contentLayout.Children.Add(pickersLayout);

            // Day navigation
            var dayLayout = new StackLayout
            {
                Margin = new Thickness(5, 5, 5, 10),
                HeightRequest = 40
            };
            var dayGrid = new Grid
            {
                Padding = new Thickness(10, 5, 10, 5),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 30 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 30 }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var previousDayButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                ImageSource = new ChevronLeftImageSource
                {
                    Size = Device.GetNamedSize(NamedSize.Large, typeof(Button)),
                    Color = Color.Black
                }
            };
            previousDayButton.SetBinding(Button.CommandProperty, new Binding("PreviousDayCommand"));
            Grid.SetRow(previousDayButton, 0);
            Grid.SetColumn(previousDayButton, 0);
            dayGrid.Children.Add(previousDayButton);

            var dateLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(dateLayout, 0);
            Grid.SetColumn(dateLayout, 1);
            var datePicker = new VelberelDatePicker
            {
                BackgroundColor = Color.Transparent,
                FontAttributes = FontAttributes.None,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(DatePicker)),
                Format = "ddd, MMM d \\'yy",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                MinimumDate = new DateTime(2023, 1, 1),
                VerticalOptions = LayoutOptions.Center
            };
            datePicker.SetBinding(DatePicker.DateProperty, new Binding("SelectedDate"));
            dateLayout.Children.Add(datePicker);
            dayGrid.Children.Add(dateLayout);

            var nextDayButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                ImageSource = new ChevronRightImageSource
                {
                    Size = Device.GetNamedSize(NamedSize.Large, typeof(Button)),
                    Color = Color.Black
                }
            };
            nextDayButton.SetBinding(Button.CommandProperty, new Binding("NextDayCommand"));
            Grid.SetRow(nextDayButton, 0);
            Grid.SetColumn(nextDayButton, 2);
            dayGrid.Children.Add(nextDayButton);

            dayLayout.Children.Add(dayGrid);
            contentLayout.Children.Add(dayLayout);

            // Column headers
            var headerGrid = new Grid
            {
                Margin = new Thickness(5, 5, 5, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = 40 }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) }
                }
            };

            var timeHeaderButton = new Button
            {
                BackgroundColor = Color.FromHex("#CCCCCC"),
                TextColor = Color.Black
            };
            Grid.SetRow(timeHeaderButton, 0);
            Grid.SetColumn(timeHeaderButton, 0);
            timeHeaderButton.SetDynamicResource(Button.FontFamilyProperty, "AppFontFamily-Bold");
            timeHeaderButton.SetBinding(Button.TextProperty, new Binding("Model.DisplayTimeZone", stringFormat: "Time ({0})") { FallbackValue = "Time ()" });
            headerGrid.Children.Add(timeHeaderButton);

            var availabilityHeaderButton = new Button
            {
                BackgroundColor = Color.FromHex("#CCCCCC"),
                Text = "Availability",
                TextColor = Color.FromHex("#000000")
            };
            Grid.SetRow(availabilityHeaderButton, 0);
            Grid.SetColumn(availabilityHeaderButton, 1);
            availabilityHeaderButton.SetDynamicResource(Button.FontFamilyProperty, "AppFontFamily-Bold");
            headerGrid.Children.Add(availabilityHeaderButton);

            contentLayout.Children.Add(headerGrid);

            // Time slots
            TimeSlotListView = new VelberelListView
            {
                StyleId = "TimeSlotListView"
            };

            var noDataFound = new SelviRo.Core.Templates.NoDataFound();
            noDataFound.SetBinding(IsVisibleProperty, new Binding("ItemsSource", converter: new Xamarin.CommunityToolkit.Converters.ListIsNullOrEmptyConverter(), source: TimeSlotListView));
            contentLayout.Children.Add(noDataFound);

            TimeSlotListView.SetBinding(ListView.ItemsSourceProperty, new Binding("Items"));
            TimeSlotListView.PropertyChanged += TimeSlotListView_OnPropertyChanged;
            TimeSlotListView.SetBinding(ListView.SelectedItemProperty, new Binding("SelectedItem"));
            TimeSlotListView.SelectionMode = ListViewSelectionMode.None;

            var timeSlotTemplate = new DataTemplate();
            var templateLoader = new TimeSlotTemplateLoader
            {
                parentValues = new object[] { timeSlotTemplate, TimeSlotListView, contentLayout, frame, mainLayout, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)timeSlotTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
            TimeSlotListView.ItemTemplate = timeSlotTemplate;
            contentLayout.Children.Add(TimeSlotListView);

            frame.Content = contentLayout;
            mainLayout.Children.Add(frame);

            Content = mainLayout;
        }
    }
}
