using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// List of the app's pages; pull to refresh works only where RefreshAllowed is left on.
    /// </summary>
    public class VelberelListView : ListView
    {
        public static readonly BindableProperty RefreshAllowedProperty = BindableProperty.Create(
            nameof(RefreshAllowed), typeof(bool), typeof(VelberelListView), true,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                if (!(bool)newValue)
                {
                    ((VelberelListView)bindable).IsPullToRefreshEnabled = false;
                }
            });

        public bool RefreshAllowed
        {
            get => (bool)GetValue(RefreshAllowedProperty);
            set => SetValue(RefreshAllowedProperty, value);
        }
    }
}
