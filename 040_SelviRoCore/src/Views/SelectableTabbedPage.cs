/*
 * Lets a view model choose the visible tab by index. Each change of SelectedTabIndex moves
 * CurrentPage to the child at that index.
 */
using Xamarin.Forms;

namespace SelviRo.Core.Views
{
    /// <summary>
    /// TabbedPage whose selected tab can be bound by index.
    /// </summary>
    public class SelectableTabbedPage : TabbedPage
    {
        public static readonly BindableProperty SelectedTabIndexProperty = BindableProperty.Create(
            nameof(SelectedTabIndex), typeof(int), typeof(SelectableTabbedPage), 0, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SelectableTabbedPage)bindable).SelectTab((int)newValue));

        public int SelectedTabIndex
        {
            get => (int)GetValue(SelectedTabIndexProperty);
            set => SetValue(SelectedTabIndexProperty, value);
        }

        /// <summary>
        /// An index outside 0 to Children.Count - 1 is ignored. For example, 3 with three tabs
        /// keeps the current tab, and a value set before the children exist is dropped rather than
        /// applied later. If the tab is already current, no switch is made.
        /// </summary>
        private void SelectTab(int index)
        {
            if (index >= 0 && index < Children.Count && CurrentPage != Children[index])
            {
                CurrentPage = Children[index];
            }
        }
    }
}
