/*
 * A password input with a show/hide toggle, laid out as a one-row grid: a masked Entry fills the
 * star-width first column and an image button sits in the auto-width second column. The control's
 * bindable Text is the single shared value, and the inner Entry binds to it with the control
 * itself as source, so typing and outside assignments stay in sync. The button's click handler
 * flips masking and swaps its icon.
 */
using SelviRo.Core.Icons.Sources;
using System;
using Xamarin.Forms;

namespace SelviRo.Auth.Controls
{
    public class PasswordEntry : Grid
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(PasswordEntry), null, BindingMode.TwoWay);

        public PasswordEntry()
        {
            Initialize();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                // Assigning an ordinally equal string skips SetValue and the extra change
                // notification. Bindings call SetValue directly, so only code assignments pass
                // through this check.
                if (string.Equals(Text, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetValue(TextProperty, value);

                OnPropertyChanged(nameof(Text));
            }
        }

        void Initialize()
        {
            FontImageSource hidePasswordImageSource = new HidePasswordImageSource { Color = Color.Black, Size = 16 };
            FontImageSource showPasswordImageSource = new ShowPasswordImageSource { Color = Color.Black, Size = 16 };
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var passwordEntry = new Entry()
            {
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing,
                IsPassword = true,
                Keyboard = Keyboard.Default,
                Text = Text,
                TextTransform = TextTransform.None,
                VerticalOptions = LayoutOptions.Center
            };
            passwordEntry.SetBinding(Entry.TextProperty, new Binding(source: this, path: nameof(Text)));

            var showHideButton = new ImageButton
            {
                BackgroundColor = Color.Transparent,
                Source = showPasswordImageSource,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            showHideButton.Clicked += (sender, args) =>
            {
                passwordEntry.IsPassword = !passwordEntry.IsPassword;
                // A masked entry shows the "show" icon; revealed text shows the "hide" icon.
                showHideButton.Source = passwordEntry.IsPassword ? showPasswordImageSource : hidePasswordImageSource;
            };

            Children.Add(passwordEntry);
            Children.Add(showHideButton);

            SetRow(passwordEntry, 0);
            SetColumn(passwordEntry, 0);

            SetRow(showHideButton, 0);
            SetColumn(showHideButton, 1);
        }
    }
}
