/*
 * Holds one user category setting: category ID, association ID, a number of days, a notify ID and
 * the category name. These are bindable properties that call OnPropertyChanged only when a value
 * changes.
 */
namespace SelviRo.Core.Models
{
    public class UserCategoryModel: BaseModel
    {
        int _categoryId;
        public int CategoryID
        {
            get => _categoryId;
            set
            {
                // Integer fields start at 0, so assigning 0 to a fresh instance counts as
                // unchanged and raises nothing.
                if (_categoryId == value) return;
                _categoryId = value;
                OnPropertyChanged(nameof(CategoryID));
            }
        }

        int _assocId;
        public int AssocID
        {
            get => _assocId;
            set
            {
                if (_assocId == value) return;
                _assocId = value;
                OnPropertyChanged(nameof(AssocID));
            }
        }

        int _days;
        public int Days
        {
            get => _days;
            set
            {
                if (_days == value) return;
                _days = value;
                OnPropertyChanged(nameof(Days));
            }
        }

        int _notifyId;
        public int NotifyId
        {
            get => _notifyId;
            set
            {
                if (_notifyId == value) return;
                _notifyId = value;
                OnPropertyChanged(nameof(NotifyId));
            }
        }

        string _category;
        public string Category
        {
            get => _category;
            set
            {
                // The comparison is ordinal, so only an exact character match counts as unchanged.
                if (string.Equals(_category, value, System.StringComparison.Ordinal)) return;
                _category = value;
                OnPropertyChanged(nameof(Category));
            }
        }
    }
}
