/*
 * Returns the IP that UserDataService writes into verification DTOs.
 */
namespace SelviRo.Core.Services
{
    public interface IIPService
    {
        string GetIP();
    }
}
