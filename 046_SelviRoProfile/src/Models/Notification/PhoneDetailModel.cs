/*
 * Extends PhoneNumberModel with one more flag, ShowTenantSection, that follows the same pattern:
 * an equal value is ignored, and a new one is stored and then reported through OnPropertyChanged.
 */
using Xamarin.Forms;

namespace SelviRo.Profile.Models.Notification
{
    public class PhoneDetailModel : PhoneNumberModel
    {
        bool showTenantSection;
        public bool ShowTenantSection
        {
            get { return showTenantSection; }
            set
            {
                if (showTenantSection == value)
                {
                    return;
                }
                showTenantSection = value;
                OnPropertyChanged(nameof(ShowTenantSection));
            }
        }
    }
}
