/*
 * Describes one entry in the More menu: title, icon, navigation target or callback, sort order and
 * owning tab. The first two constructors chain into the full one, which stores everything and
 * recolors font icons using the shared static IconColor, or a fixed hex fallback when that is
 * unset. Items sort, compare and hash by Order alone, so two items with the same Order are equal
 * whatever their titles.
 */
using System;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.Core.Models
{
	public class MoreMenuItem : IComparable<MoreMenuItem>
	{
		public static String IconColor { get; set; }

		/// <summary>
		/// Loads the icon from a file path. A file source is not a FontImageSource, so it is stored
		/// without recoloring.
		/// </summary>
		public MoreMenuItem(string title, string iconPath, string navPath, int order, bool isParentTab = false,  TabIdentifiers tab = TabIdentifiers.Menu , bool isModal = false)
			: this(title, ImageSource.FromFile(iconPath), navPath, order, isParentTab, tab, isModal) { }

		public MoreMenuItem(string title, ImageSource iconSource, string navPath, int order = 0, bool isParentTab = false, TabIdentifiers tab = TabIdentifiers.Menu , bool isModal = false)
			: this(title, iconSource, navPath, order, null, null, isParentTab,tab ,isModal)
		{}

		public MoreMenuItem(string title, ImageSource iconSource, string navPath, int order, INavigationParameters navigationParameters, Action<MoreMenuItem> navigate = null, bool isParentTab = false, TabIdentifiers tab = TabIdentifiers.Menu, bool isModal = false)
		{
			Title = title;
			if (iconSource is FontImageSource fontIconSource)
			{
				// This changes the passed FontImageSource object itself. IconColor is read only at
				// construction, so changing it later does not recolor existing items.
				fontIconSource.Color = Color.FromHex(IconColor ?? "#D3D3D3");
				IconSource = fontIconSource;
			}
			else
			{
				IconSource = iconSource;
			}
			NavigationPath = navPath;
			Order = order;
			NavigationParameters = navigationParameters;
			Navigate = navigate;
			IsParentTab = isParentTab;
			ParentTab = tab;
			IsModal = isModal;
		}

		/// <summary>
		/// Builds a callback-only item: navPath and the navigation parameters are null, and
		/// Navigate holds the callback. The chained constructor has already set Title, so the body
		/// assigns the same value again.
		/// </summary>
		public MoreMenuItem(string title, FontImageSource contentHub, Action<MoreMenuItem> navigate, int order = 0) : this(title, (ImageSource) contentHub, (string)null, order, null, navigate)
		{
			this.Title = title;
		}

		public object Data { get; set; }

		public int Order { get; }

		public INavigationParameters NavigationParameters { get; }

		public TabIdentifiers ParentTab { get; }

		public string Title { get; }

		public string NavigationPath { get; }

		public bool IsParentTab { get; }

		public bool IsModal { get; }

		public ImageSource IconSource { get; set; }

		public Action<MoreMenuItem> Navigate { get; }

		

		#region IComparable<MoreMenuItem> implementation

		/// <summary>
		/// Sorts ascending by Order. An item with Order 2 compared with one of Order 5 returns a
		/// negative value, so 2 comes first.
		/// </summary>
		public int CompareTo(MoreMenuItem compareItem)
		{
			// A null value means that this object is greater.
			return compareItem == null ? 1 : Order.CompareTo(compareItem.Order);
		}
		#endregion

		#region Overrides

		public override string ToString()
		{
			return $"Title: {Title}, Order: {Order}";
		}

		public override bool Equals(object obj)
		{
			var moreMenuItem = obj as MoreMenuItem;
			return moreMenuItem != null && this.Equals(moreMenuItem);
		}

		public override int GetHashCode()
		{
			// Returning Order keeps the hash consistent with Equals, which compares only Order.
			return Order;
		}

		#endregion

		#region Equality

		public bool Equals(MoreMenuItem other)
		{
			if (other == null)
				return false;

			return Order.Equals(other.Order);
		}
		#endregion
	}
}
