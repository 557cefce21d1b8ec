// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): a badge is its content
// with a label holding the badge text laid over the corner that BadgePosition names.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum BadgePosition
    {
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    }

    [ContentProperty(nameof(Content))]
    public class BadgeView : Grid
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(
            nameof(Content), typeof(View), typeof(BadgeView),
            propertyChanged: (b, o, n) => ((BadgeView)b).SetContent((View)o, (View)n));

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(BadgeView),
            propertyChanged: (b, o, n) => ((BadgeView)b)._badge.Text = (string)n);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            nameof(TextColor), typeof(Color), typeof(BadgeView), Color.Default,
            propertyChanged: (b, o, n) => ((BadgeView)b)._badge.TextColor = (Color)n);

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            nameof(FontSize), typeof(double), typeof(BadgeView), -1d,
            propertyChanged: (b, o, n) => ((BadgeView)b)._badge.FontSize = (double)n);

        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(
            nameof(FontFamily), typeof(string), typeof(BadgeView),
            propertyChanged: (b, o, n) => ((BadgeView)b)._badge.FontFamily = (string)n);

        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(
            nameof(FontAttributes), typeof(FontAttributes), typeof(BadgeView), FontAttributes.None,
            propertyChanged: (b, o, n) => ((BadgeView)b)._badge.FontAttributes = (FontAttributes)n);

        public static readonly BindableProperty BadgePositionProperty = BindableProperty.Create(
            nameof(BadgePosition), typeof(BadgePosition), typeof(BadgeView), BadgePosition.TopRight,
            propertyChanged: (b, o, n) => ((BadgeView)b).PlaceBadge());

        /// <summary>
        /// The toolkit's BadgeView draws the text inside a coloured frame and by default hides the
        /// badge when the text is empty or zero. Here the badge is a bare label that stays visible
        /// whatever its text.
        /// </summary>
        readonly Label _badge = new Label();

        public BadgeView()
        {
            PlaceBadge();
            Children.Add(_badge);
        }

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        public FontAttributes FontAttributes
        {
            get => (FontAttributes)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }

        public BadgePosition BadgePosition
        {
            get => (BadgePosition)GetValue(BadgePositionProperty);
            set => SetValue(BadgePositionProperty, value);
        }

        void SetContent(View oldContent, View newContent)
        {
            if (oldContent != null)
                Children.Remove(oldContent);
            // The content goes under the badge label.
            if (newContent != null)
                Children.Insert(0, newContent);
        }

        void PlaceBadge()
        {
            var position = BadgePosition;
            _badge.HorizontalOptions = position == BadgePosition.TopLeft || position == BadgePosition.BottomLeft
                ? LayoutOptions.Start : LayoutOptions.End;
            _badge.VerticalOptions = position == BadgePosition.TopLeft || position == BadgePosition.TopRight
                ? LayoutOptions.Start : LayoutOptions.End;
        }
    }
}
