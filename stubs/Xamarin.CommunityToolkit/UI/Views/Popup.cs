// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): a popup is a content
// view that ShowPopup records as open (there is no native overlay on this machine; a host reads
// Popup.OpenPopups and shows the top one) and that Dismiss closes, handing its result to Dismissed.
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class Popup : ContentView
    {
        static readonly List<Popup> Open = new List<Popup>();

        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(Size), typeof(Popup), default(Size));

        /// <summary>The popups shown and not yet dismissed, the last one on top.</summary>
        public static IReadOnlyList<Popup> OpenPopups => Open;

        /// <summary>Raised by Dismiss with the popup's result.</summary>
        public event EventHandler<PopupDismissedEventArgs> Dismissed;

        /// <summary>Width and height; XAML writes it as "w,h".</summary>
        [TypeConverter(typeof(PopupSizeTypeConverter))]
        public Size Size
        {
            get => (Size)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        internal void Show()
        {
            if (Open.Contains(this))
                return;
            // Parented to the application so app resources and relative bindings resolve as on a page.
            if (Parent == null)
                Parent = Application.Current;
            Open.Add(this);
        }

        /// <summary>Closes the popup if it is open and raises Dismissed with the result.</summary>
        public void Dismiss(object result)
        {
            if (!Open.Remove(this))
                return;
            if (Parent == Application.Current)
                Parent = null;
            Dismissed?.Invoke(this, new PopupDismissedEventArgs(result));
        }
    }

    public class PopupDismissedEventArgs : EventArgs
    {
        public PopupDismissedEventArgs(object result)
        {
            Result = result;
        }

        public object Result { get; }
    }

    /// <summary>Reads a popup size written as "width,height".</summary>
    public class PopupSizeTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var parts = value?.Split(',');
            if (parts?.Length == 2
                && double.TryParse(parts[0].Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var width)
                && double.TryParse(parts[1].Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var height))
                return new Size(width, height);
            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(Size)}");
        }
    }
}
