using SelviRo.Core.Validation;
using SelviRo.Core.Utility;

namespace SelviRo.Core.Models
{
    /// <summary>
    /// Bindable calendar category. Each setter raises a change only when the value differs.
    /// </summary>
    public class CalendarCategoryModel : BaseModel
    {
		#region Variables
		private int _id;
		private string _name;
		/// <summary>
		/// Number of days used as the default notification lead for this category.
		/// </summary>
		private int _noOfDaysDefaultNotification;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		public int Id
        {
            get { return _id; }
            // RaisePropertyChanged() with no argument takes the property name from
            // CallerMemberName.
            set { if (_id != value) { _id = value; RaisePropertyChanged(); } }
		}

		/// <summary>
		/// Gets or sets the Name.
		/// </summary>
		public string Name
        {
            get { return _name; }
            set { if (!Equals(_name, value)) { _name = value; RaisePropertyChanged(); } }
        }

		/// <summary>
		/// Gets or sets the No.of days default notification.
		/// </summary>
		public int NoOfDaysDefaultNotification
        {
            get { return _noOfDaysDefaultNotification; }
            set { if (_noOfDaysDefaultNotification != value) { _noOfDaysDefaultNotification = value; RaisePropertyChanged(); } }
		}
		#endregion
	}
}
