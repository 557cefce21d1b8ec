/*
 * Declares fetching app customization settings, with onboarding included or not, and populating
 * app resources.
 */
using SelviRo.Core.AppCustomization.DTOs;
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public interface IAppCustomizationService
    {
        Task<AppCustomizationSettingsDTO> GetAppCustomizationSettings(bool includeOnBoarding);
        
        Task<AppCustomizationSettingsDTO> PopulateAppResources();
    }
}
