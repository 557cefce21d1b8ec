/*
 * Holds the calendar categories and the user's categories together in one bindable model built on
 * BaseModel.
 */
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
	public class CalendarDetailModel : BaseModel
	{
		#region Variables
		private List<CalendarCategoryModel> _calendarCategories;
		private List<UserCategoryModel> _userCategories;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the calendar Categories.
		/// </summary>
		public List<CalendarCategoryModel> CalendarCategories
        {
            get { return _calendarCategories; }
            // Equals compares list references, so only assigning a different list instance
            // notifies; adding or removing items raises nothing. Both lists stay null until they
            // are set.
            set { if (!Equals(_calendarCategories, value)) { _calendarCategories = value; RaisePropertyChanged(); } }
        }

		/// <summary>
		/// Gets or sets the User Categories.
		/// </summary>
		public List<UserCategoryModel> UserCategories
        {
            get { return _userCategories; }
            set { if (!Equals(_userCategories, value)) { _userCategories = value; RaisePropertyChanged(); } }
		}

		#endregion
	}
}
