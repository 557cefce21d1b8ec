/*
 * Async contract for loading communication preferences and saving them; saving returns a
 * CommunicationPreferencesModel rather than a flag.
 */
using SelviRo.Profile.ViewModels;
using System.Threading.Tasks;

namespace SelviRo.Profile.Services
{
    public interface ICommunicationPreferencesService
    {
        Task<CommunicationPreferencesModel> GetCommunicationPreferences();
        Task<CommunicationPreferencesModel> SaveCommunicationPreferences(CommunicationPreferencesModel model);
    }
}
