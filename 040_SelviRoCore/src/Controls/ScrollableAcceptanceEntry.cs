using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// A text to read (a disclosure) in its own scroll area, with a box to accept it. IsScrolledToBottom
    /// turns true once the text has been scrolled to its end, or at once when there is no text or it
    /// fits without scrolling. IsAccepted follows the box.
    /// </summary>
    public class ScrollableAcceptanceEntry : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(ScrollableAcceptanceEntry),
            propertyChanged: (bindable, oldValue, newValue) => ((ScrollableAcceptanceEntry)bindable).ShowText((string)newValue));

        public static readonly BindableProperty AcceptTextProperty = BindableProperty.Create(
            nameof(AcceptText), typeof(string), typeof(ScrollableAcceptanceEntry), "I have read and accept the above",
            propertyChanged: (bindable, oldValue, newValue) => ((ScrollableAcceptanceEntry)bindable)._acceptLabel.Text = (string)newValue);

        public static readonly BindableProperty IsScrolledToBottomProperty = BindableProperty.Create(
            nameof(IsScrolledToBottom), typeof(bool), typeof(ScrollableAcceptanceEntry), false, BindingMode.TwoWay);

        public static readonly BindableProperty IsAcceptedProperty = BindableProperty.Create(
            nameof(IsAccepted), typeof(bool), typeof(ScrollableAcceptanceEntry), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((ScrollableAcceptanceEntry)bindable)._acceptBox.IsChecked = (bool)newValue);

        private readonly Label _text = new Label { FontSize = 14 };
        private readonly ScrollView _scrollView;
        private readonly CheckBox _acceptBox = new CheckBox { VerticalOptions = LayoutOptions.Center };
        private readonly Label _acceptLabel = new Label { VerticalOptions = LayoutOptions.Center };

        public ScrollableAcceptanceEntry()
        {
            _acceptLabel.Text = AcceptText;
            _scrollView = new ScrollView { HeightRequest = 200, Content = _text };
            _scrollView.Scrolled += (sender, e) => CheckScrolledToBottom(e.ScrollY, true);
            _scrollView.SizeChanged += (sender, e) => CheckScrolledToBottom(_scrollView.ScrollY, false);
            _text.SizeChanged += (sender, e) => CheckScrolledToBottom(_scrollView.ScrollY, false);
            // The box writes through to IsAccepted; whoever binds it may refuse and set it back.
            _acceptBox.CheckedChanged += (sender, e) => IsAccepted = e.Value;
            Content = new StackLayout
            {
                Children =
                {
                    new Frame { Padding = 5, BorderColor = Color.Silver, HasShadow = false, Content = _scrollView },
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _acceptBox, _acceptLabel } }
                }
            };
            _scrollView.IsVisible = false;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string AcceptText
        {
            get => (string)GetValue(AcceptTextProperty);
            set => SetValue(AcceptTextProperty, value);
        }

        public bool IsScrolledToBottom
        {
            get => (bool)GetValue(IsScrolledToBottomProperty);
            set => SetValue(IsScrolledToBottomProperty, value);
        }

        public bool IsAccepted
        {
            get => (bool)GetValue(IsAcceptedProperty);
            set => SetValue(IsAcceptedProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Bound to no text at all: there is nothing to read.
            if (string.IsNullOrWhiteSpace(Text))
            {
                IsScrolledToBottom = true;
            }
        }

        private void ShowText(string text)
        {
            // A new text has to be read again.
            _text.Text = text;
            _scrollView.IsVisible = !string.IsNullOrWhiteSpace(text);
            IsScrolledToBottom = string.IsNullOrWhiteSpace(text);
            CheckScrolledToBottom(_scrollView.ScrollY, false);
        }

        private void CheckScrolledToBottom(double scrollY, bool scrolled)
        {
            // The end is reached when the visible part reaches the content's last line: after a
            // scroll, or once laid out when the text fits.
            if ((scrolled || _scrollView.Height > 0) && scrollY + _scrollView.Height >= _scrollView.ContentSize.Height - 1)
            {
                IsScrolledToBottom = true;
            }
        }
    }
}
