/*
 * Draws a fixed-size badge: a one-cell Grid holding a rounded, colored Frame with a centered Label
 * on top. The visuals are built only in OnBindingContextChanged from the property values at that
 * moment, so later changes to Text, BadgeColor or the plain properties show only after the binding
 * context changes again.
 */
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    public class Badge : Grid
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Badge));
        public static readonly BindableProperty BadgeColorProperty = BindableProperty.Create(nameof(BadgeColor), typeof(Color), typeof(Badge));

        /// <summary>
        /// Lets XAML give named sizes as well as numbers.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TextFontSize { get; set; }
        public FontAttributes TextFontAttributes { get; set; }
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public Color BadgeColor
        {
            get => (Color)GetValue(BadgeColorProperty);
            set => SetValue(BadgeColorProperty, value);
        }

        public Color TextColor { get; set; } = Color.White;
        public double BadgeWidth { get; set; } = 23;
        public double BadgeHeight { get; set; } = 23;
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Clearing first keeps repeated binding context changes from stacking duplicate
            // children and cells.
            Children.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(BadgeWidth) });
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(BadgeHeight) });

            var viewBadge = new Frame
            {
                BackgroundColor = BadgeColor,
                CornerRadius = 12
            };

            var labelView = new Label
            {
                Text = Text,
                TextColor = TextColor,
                FontSize = TextFontSize > 0 ? TextFontSize : 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            // Both share cell 0,0; adding the label last draws it above the frame.
            Children.Add(viewBadge);
            Children.Add(labelView);
        }
    }
}
