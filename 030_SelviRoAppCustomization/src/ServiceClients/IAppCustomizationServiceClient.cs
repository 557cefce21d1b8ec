/*
 * Contract for loading app customization settings, with or without onboarding content.
 */
using System.Threading.Tasks;
using SelviRo.Core.AppCustomization.DTOs;

namespace SelviRo.AppCustomization.ServiceClients
{
    public interface IAppCustomizationServiceClient
    {
        Task<AppCustomizationSettingsDTO> GetAppCustomizationSettings(bool includeOnBoarding);
    }
}
