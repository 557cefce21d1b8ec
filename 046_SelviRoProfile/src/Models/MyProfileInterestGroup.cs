using SelviRo.Core.Models;

namespace SelviRo.Profile.Models
{
    /// <summary>
    /// An interest group of the association; IsChecked tells whether the user belongs to it and is
    /// bound to the group's switch.
    /// </summary>
    public class MyProfileInterestGroup : BaseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }
    }
}
