/*
 * Builds a screen of completed action items entirely in code. It is a TabView with two tabs: the
 * open tab holds only an accent bar, and the completed tab holds a From/To date filter and two
 * action item cards. The constructor calls InitializeComponent, which sets the title and
 * background and then asks each tab factory for its TabViewItem. The cards start from
 * CreateActionItemGrid's fixed two-column layout. AddCell and AddMessageBadge then fill it with
 * fixed text and badges. The date pickers and refresh button are stored in fields, which are set
 * only while the completed tab builds its filter grid.
 */
using System;
using System.Net.Http;
using SelviRo.Core.Services;
using SelviRo.Config;
using SelviRo.Core.Logging;
using SelviRo.Core.ViewModels;
using SelviRo.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XCT=Xamarin.CommunityToolkit.UI.Views;

namespace SelviRo.BoardOverview.Views.ActionItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardOverviewPortfolioBoardActionItemsCompletedActionitemsPage : PageBase
    {
        /// <summary>
        /// Shared blue used for the tab indicator, every accent bar and the "Total Msg" badges, and
        /// for the second card's unread badge too.
        /// </summary>
        private static readonly Color AccentColor = Color.FromRgb(1, 98, 153);
        /// <summary>
        /// Light grey background that AddCell gives to column 0, so field names stand out from the
        /// white value cells.
        /// </summary>
        private static readonly Color LabelCellColor = Color.FromRgb(238, 238, 238);
        /// <summary>
        /// Red text colour that both cards pass to AddCell for their due-date values.
        /// </summary>
        private static readonly Color DueDateColor = Color.FromRgb(203, 36, 0);

        /// <summary>
        /// These three fields stay null until CreateDateFilterGrid runs, which happens when
        /// CreateCompletedActionItemsTab is called from InitializeComponent.
        /// </summary>
        private DatePicker startDatePicker;
        private DatePicker endDatePicker;
        private ImageButton Refresh;

        public BoardOverviewPortfolioBoardActionItemsCompletedActionitemsPage()
        {
            // Everything is built here, so the page has no content until this call returns.
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds the page by hand and adds the tabs in order, so "OPEN ACTION ITEMS" is the first
        /// tab and "COMPLETED ACTION ITEMS" the second.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Portfolio Board Ac..";
            BackgroundColor = Color.FromRgb(249, 249, 249);

            var tabView = new XCT.TabView
            {
                TabContentBackgroundColor = Color.Default,
                TabIndicatorColor = AccentColor,
                TabStripBackgroundColor = Color.White,
                TabStripHeight = 60,
                TabStripPlacement = XCT.TabStripPlacement.Top
            };
            tabView.TabItems.Add(CreateOpenActionItemsTab());
            tabView.TabItems.Add(CreateCompletedActionItemsTab());

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children = { tabView }
                }
            };
        }

        /// <summary>
        /// Static because it touches no instance state; the tab shows only the accent bar beneath
        /// the strip.
        /// </summary>
        private static XCT.TabViewItem CreateOpenActionItemsTab()
        {
            return new XCT.TabViewItem
            {
                Text = "OPEN ACTION ITEMS",
                Content = new StackLayout
                {
                    Children = { new StackLayout { Children = { CreateAccentBar() } } }
                }
            };
        }

        /// <summary>
        /// The order of the body's children sets the order on screen: the date filter first, then
        /// the first card, then the second card.
        /// </summary>
        private XCT.TabViewItem CreateCompletedActionItemsTab()
        {
            var body = new StackLayout
            {
                Margin = new Thickness(20, 0, 20, 0),
                Children =
                {
                    new StackLayout
                    {
                        // The filter grid is wrapped in two StackLayouts, and only the inner one
                        // carries the margin.
                        Children =
                        {
                            new StackLayout
                            {
                                // The two-value Thickness means 0 left and right and 15 top and
                                // bottom.
                                Margin = new Thickness(0, 15),
                                Children = { CreateDateFilterGrid() }
                            }
                        }
                    },
                    new Frame
                    {
                        Margin = new Thickness(0, 10, 0, 10),
                        Padding = new Thickness(0),
                        Content = new StackLayout { Children = { CreateFirstActionItemGrid() } }
                    },
                    new Frame
                    {
                        Margin = new Thickness(0, 10, 0, 15),
                        Padding = new Thickness(0),
                        Content = new StackLayout { Children = { CreateSecondActionItemGrid() } }
                    }
                }
            };

            // The accent bar sits outside the inner ScrollView, so only the filter and cards
            // scroll inside this tab. All of it also lies within the page-level ScrollView from
            // InitializeComponent.
            return new XCT.TabViewItem
            {
                Text = "COMPLETED ACTION ITEMS",
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children = { CreateAccentBar(), new ScrollView { Content = body } }
                }
            };
        }

        /// <summary>
        /// A new BoxView is made on each call, because one view can't be a child of two layouts;
        /// both tabs call this.
        /// </summary>
        private static BoxView CreateAccentBar()
        {
            return new BoxView
            {
                Margin = new Thickness(0),
                BackgroundColor = AccentColor,
                HeightRequest = 13
            };
        }

        /// <summary>
        /// Three star columns weighted 45, 45 and 10 share the width as 45%, 45% and 10%. Row 0
        /// holds the labels, and row 1 holds the pickers and the refresh button.
        /// </summary>
        private Grid CreateDateFilterGrid()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions = { CreateRow(45), CreateRow(45) },
                ColumnDefinitions = { CreateStarColumn(45), CreateStarColumn(45), CreateStarColumn(10) }
            };

            // Grid.Children.Add takes the column first and the row second, so "To" goes to column
            // 1, row 0.
            grid.Children.Add(CreateFilterLabel("From"), 0, 0);
            grid.Children.Add(CreateFilterLabel("To"), 1, 0);

            // This format shows dates like 12/31/2020, the same layout the cards use for their due
            // dates.
            startDatePicker = new DatePicker { Format = "MM/dd/yyyy" };
            grid.Children.Add(startDatePicker, 0, 1);

            endDatePicker = new DatePicker { Format = "MM/dd/yyyy" };
            grid.Children.Add(endDatePicker, 1, 1);

            Refresh = new ImageButton
            {
                BackgroundColor = Color.Transparent,
                HeightRequest = 16,
                HorizontalOptions = LayoutOptions.End,
                Source = "refresh.png",
                WidthRequest = 16
            };
            // The refresh button goes in the narrow 10% column, aligned to its end.
            grid.Children.Add(Refresh, 2, 1);

            return grid;
        }

        private static Label CreateFilterLabel(string text)
        {
            return new Label
            {
                Padding = new Thickness(5),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Start,
                Text = text,
                TextColor = Color.Black
            };
        }

        /// <summary>
        /// The first card has a 50-unit first row. The rows total 50 + 45 + 4×40 = 255 units.
        /// </summary>
        private static Grid CreateFirstActionItemGrid()
        {
            var grid = CreateActionItemGrid(50);

            // The topPadding argument is 10 for the two tall top rows and 5 for the 40-unit rows
            // below them.
            AddCell(grid, 0, 0, 10, "Action Item");
            AddCell(grid, 0, 1, 10, "Clubhouse Roof Replacement Purchase Orders");
            AddCell(grid, 1, 0, 10, "Category");
            AddCell(grid, 1, 1, 5, "Purchase Orders");
            AddCell(grid, 2, 0, 5, "Status");
            AddCell(grid, 2, 1, 5, "Complated");
            AddCell(grid, 3, 0, 5, "Due Date");
            AddCell(grid, 3, 1, 5, "12/31/2020", NamedSize.Small, DueDateColor);
            AddCell(grid, 4, 0, 5, "Total Msg");
            // The badges take the value column of rows 4 and 5; only the labels are added to
            // column 0.
            AddMessageBadge(grid, 4, AccentColor, 12, "2", "Email_W.png");
            AddCell(grid, 5, 0, 5, "Unread Msg");
            AddMessageBadge(grid, 5, Color.Red, 12, "2", "messageclose.png");

            return grid;
        }

        private static Grid CreateSecondActionItemGrid()
        {
            // The 45-unit first row gives 45 + 45 + 160 = 250 units over the six defined rows.
            var grid = CreateActionItemGrid(45);

            AddCell(grid, 0, 0, 10, "Action Item", NamedSize.Medium);
            AddCell(grid, 0, 1, 10, "Park Bench Review");
            AddCell(grid, 1, 0, 10, "Category");
            AddCell(grid, 1, 1, 5, "Common Area");
            AddCell(grid, 2, 0, 5, "Status");
            AddCell(grid, 2, 1, 5, "Completed");
            AddCell(grid, 3, 0, 5, "Due Date");
            AddCell(grid, 3, 1, 5, "02/28/2021", NamedSize.Small, DueDateColor);
            AddCell(grid, 4, 0, 5, "Total Msg");
            AddMessageBadge(grid, 4, AccentColor, 12, "1", "Email_W.png");
            AddCell(grid, 5, 0, 5, "Unread Msg");
            AddMessageBadge(grid, 5, AccentColor, 13, "1", "messageclose.png");
            // Row 6 lies past the six rows that CreateActionItemGrid defines, so the grid adds it
            // on its own. An empty grey label fills column 0 of that row.
            AddCell(grid, 6, 0, 5, "");

            var homeownerInfoButton = new Button
            {
                Margin = new Thickness(0, 20, 0, 0),
                Padding = new Thickness(25, 5),
                BackgroundColor = Color.Transparent,
                BorderColor = Color.FromRgb(226, 226, 226),
                BorderWidth = 1,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 25),
                CornerRadius = 26,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                ImageSource = "downarrow.png",
                Text = "Homeowner info",
                TextColor = Color.FromRgb(23, 118, 210),
                TextTransform = TextTransform.None,
                VerticalOptions = LayoutOptions.Start
            };
            // The wrapper's right and bottom padding keeps the end-aligned button clear of the
            // card's edges.
            grid.Children.Add(new StackLayout
            {
                Padding = new Thickness(0, 0, 10, 10),
                Children = { homeownerInfoButton }
            }, 1, 6);

            return grid;
        }

        /// <summary>
        /// The column weights 30 and 60 give the label column one third of the width and the value
        /// column two thirds. Only the first row's height varies from card to card.
        /// </summary>
        private static Grid CreateActionItemGrid(double firstRowHeight)
        {
            return new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    CreateRow(firstRowHeight),
                    CreateRow(45),
                    CreateRow(40),
                    CreateRow(40),
                    CreateRow(40),
                    CreateRow(40)
                },
                ColumnDefinitions = { CreateStarColumn(30), CreateStarColumn(60) }
            };
        }

        private static RowDefinition CreateRow(double height)
        {
            // Absolute units, so the rows keep their height whatever the content.
            return new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) };
        }

        private static ColumnDefinition CreateStarColumn(double weight)
        {
            // Star weights only matter relative to their siblings; 30:60 acts the same as 1:2.
            return new ColumnDefinition { Width = new GridLength(weight, GridUnitType.Star) };
        }

        /// <summary>
        /// Column 0 gets the grey background and column 1 white. A null textColor falls back to
        /// black, and the fontSize default is Small.
        /// </summary>
        private static void AddCell(Grid grid, int row, int column, double topPadding, string text, NamedSize fontSize = NamedSize.Small, Color? textColor = null)
        {
            // The view is added as column then row, which is the reverse of this method's
            // parameter order.
            grid.Children.Add(new Label
            {
                Padding = new Thickness(5, topPadding, 0, 0),
                BackgroundColor = column == 0 ? LabelCellColor : Color.White,
                FontSize = Device.GetNamedSize(fontSize, typeof(Label)),
                Text = text,
                TextColor = textColor ?? Color.Black
            }, column, row);
        }

        /// <summary>
        /// A count of text overlaid on an icon. The badge is always placed in column 1 of the given
        /// row.
        /// </summary>
        private static void AddMessageBadge(Grid grid, int row, Color badgeColor, double fontSize, string count, string icon)
        {
            var badge = new XCT.BadgeView
            {
                Margin = new Thickness(10, 10, 0, 0),
                Padding = new Thickness(15, 5, 15, 5),
                BackgroundColor = badgeColor,
                BadgePosition = XCT.BadgePosition.TopLeft,
                FontAttributes = FontAttributes.Bold,
                FontFamily = (string)Application.Current.Resources["AppFontFamily-Bold"],
                FontSize = fontSize,
                Text = count,
                TextColor = Color.White,
                Content = new Image
                {
                    Margin = new Thickness(-10, 0, 0, 0),
                    HeightRequest = 30,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Source = icon,
                    WidthRequest = 30
                }
            };

            // The negative margin moves the badge 20 left and 35 up from its cell, so it can reach
            // outside its row's 40-unit height.
            grid.Children.Add(new StackLayout
            {
                Margin = new Thickness(-20, -35, 0, 0),
                Padding = new Thickness(10, 10, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { badge }
            }, 1, row);
        }
    }
}
