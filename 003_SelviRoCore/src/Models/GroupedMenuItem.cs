/*
 * Observable collection of MoreMenuItem entries that also serves as a menu section, carrying a
 * section id, a title and a sort order. Because it inherits ObservableCollection, adding or
 * removing items raises collection-changed events. Its own three properties raise PropertyChanged
 * through the base class's protected OnPropertyChanged.
 */
using System.ComponentModel;

namespace SelviRo.Core.Models
{
    public class GroupedMenuItem : System.Collections.ObjectModel.ObservableCollection<MoreMenuItem>
    {
        #region Variables
        private MenuSection _sectionId;
        private string _sectionTitle;
        private int _order;
        #endregion

        /// <summary>
        /// Gets or sets the SectionId.
        /// </summary>
        public MenuSection SectionId
        {
            get { return _sectionId; }
            // ObservableCollection offers no CallerMemberName overload, so each setter builds
            // PropertyChangedEventArgs with an explicit name and skips the event when the value is
            // unchanged.
            set { if (_sectionId != value) { _sectionId = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(SectionId))); } }
        }

        /// <summary>
        /// Gets or sets the SectionTitle.
        /// </summary>
        public string SectionTitle
        {
            get { return _sectionTitle; }
            set { if (!Equals(_sectionTitle, value)) { _sectionTitle = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(SectionTitle))); } }
        }

        /// <summary>
        /// Gets or sets the Order.
        /// </summary>
        public int Order
        {
            get { return _order; }
            set { if (_order != value) { _order = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(Order))); } }
        }
    }
}
