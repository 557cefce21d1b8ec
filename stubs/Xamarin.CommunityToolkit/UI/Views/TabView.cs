// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): a tab view built from
// plain Forms views. The tab strip is a row of buttons (one per item, tapping one selects it) and only the
// selected item is visible, so a host that prints buttons and visible views shows and switches the tabs.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        Top,
        Bottom
    }

    /// <summary>
    /// The toolkit's TabView also raises SelectionChanged and lets the user swipe between items.
    /// This stub has neither, so only a header tap or a change to SelectedIndex switches the
    /// visible item.
    /// </summary>
    [ContentProperty(nameof(TabItems))]
    public class TabView : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(TabView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((TabView)b).ShowSelected());

        public static readonly BindableProperty TabStripBackgroundColorProperty = BindableProperty.Create(
            nameof(TabStripBackgroundColor), typeof(Color), typeof(TabView), Color.Default,
            propertyChanged: (b, o, n) => ((TabView)b)._strip.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabStripHeightProperty = BindableProperty.Create(
            nameof(TabStripHeight), typeof(double), typeof(TabView), -1d,
            propertyChanged: (b, o, n) => ((TabView)b)._strip.HeightRequest = (double)n);

        public static readonly BindableProperty TabContentBackgroundColorProperty = BindableProperty.Create(
            nameof(TabContentBackgroundColor), typeof(Color), typeof(TabView), Color.Default,
            propertyChanged: (b, o, n) => ((TabView)b)._items.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabIndicatorColorProperty = BindableProperty.Create(
            nameof(TabIndicatorColor), typeof(Color), typeof(TabView), Color.Default,
            propertyChanged: (b, o, n) => ((TabView)b).ShowSelected());

        public static readonly BindableProperty TabStripPlacementProperty = BindableProperty.Create(
            nameof(TabStripPlacement), typeof(TabStripPlacement), typeof(TabView), TabStripPlacement.Top,
            propertyChanged: (b, o, n) => ((TabView)b).Arrange());

        readonly StackLayout _strip = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        readonly Grid _items = new Grid();
        readonly StackLayout _root = new StackLayout { Spacing = 0 };

        public TabView()
        {
            TabItems.CollectionChanged += (s, e) => Rebuild();
            Arrange();
            Content = _root;
        }

        public ObservableCollection<TabViewItem> TabItems { get; } = new ObservableCollection<TabViewItem>();

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public Color TabStripBackgroundColor
        {
            get => (Color)GetValue(TabStripBackgroundColorProperty);
            set => SetValue(TabStripBackgroundColorProperty, value);
        }

        public double TabStripHeight
        {
            get => (double)GetValue(TabStripHeightProperty);
            set => SetValue(TabStripHeightProperty, value);
        }

        public Color TabContentBackgroundColor
        {
            get => (Color)GetValue(TabContentBackgroundColorProperty);
            set => SetValue(TabContentBackgroundColorProperty, value);
        }

        public Color TabIndicatorColor
        {
            get => (Color)GetValue(TabIndicatorColorProperty);
            set => SetValue(TabIndicatorColorProperty, value);
        }

        public TabStripPlacement TabStripPlacement
        {
            get => (TabStripPlacement)GetValue(TabStripPlacementProperty);
            set => SetValue(TabStripPlacementProperty, value);
        }

        void Arrange()
        {
            _root.Children.Clear();
            if (TabStripPlacement == TabStripPlacement.Bottom)
            {
                _root.Children.Add(_items);
                _root.Children.Add(_strip);
            }
            else
            {
                _root.Children.Add(_strip);
                _root.Children.Add(_items);
            }
        }

        void Rebuild()
        {
            _strip.Children.Clear();
            _items.Children.Clear();
            for (var i = 0; i < TabItems.Count; i++)
            {
                var index = i;
                var item = TabItems[i];
                var header = new Button
                {
                    BackgroundColor = Color.Transparent,
                    Command = new Command(() => SelectedIndex = index)
                };
                header.SetBinding(Button.TextProperty, new Binding(nameof(TabViewItem.Text), source: item));
                _strip.Children.Add(header);
                _items.Children.Add(item);
            }
            ShowSelected();
        }

        void ShowSelected()
        {
            for (var i = 0; i < TabItems.Count && i < _strip.Children.Count; i++)
            {
                var selected = i == SelectedIndex;
                TabItems[i].IsVisible = selected;
                var header = (Button)_strip.Children[i];
                header.FontAttributes = selected ? FontAttributes.Bold : FontAttributes.None;
                // The toolkit marks the selected tab with an indicator bar in TabIndicatorColor.
                // Here that colour only tints the selected header's text, which is also made bold.
                header.TextColor = selected ? TabIndicatorColor : Color.Default;
            }
        }
    }

    /// <summary>
    /// The toolkit's TabViewItem also carries header icon, text colour and badge properties. Here
    /// only Text reaches the header button, through the binding made in Rebuild.
    /// </summary>
    public class TabViewItem : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(TabViewItem));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
