/*
 * Wraps the customization settings DTO in a bindable model that raises a change notification when
 * the DTO is replaced.
 */
using SelviRo.Core.AppCustomization.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using System;

namespace SelviRo.Core.AppCustomization.Models
{
    public class AppCustomizationSettingsModel : BaseModel
    {
        public AppCustomizationSettingsModel()
        {
            // The Guid comes from the type name through CommonUtility.ToGuid.
            Guid = CommonUtility.ToGuid(nameof(AppCustomizationSettingsModel));
        }

        private AppCustomizationSettingsDTO appCustomizationSettingsDTO;

        public AppCustomizationSettingsDTO AppCustomizationSettingsDTO
        {
            get => appCustomizationSettingsDTO;
            set
            {
                // The DTO overrides no Equals, so this is reference equality: only re-assigning
                // the same instance, or null over null, skips the notification.
                if (Equals(appCustomizationSettingsDTO, value))
                {
                    return;
                }

                appCustomizationSettingsDTO = value;
                OnPropertyChanged();
            }
        }
    }
}
