using System.Threading.Tasks;

namespace SelviRo.Common.Services
{
    /// <summary>
    /// Checks whether the store has a newer version of the app than the one running.
    /// </summary>
    public interface IVersionService
    {
        Task CheckVersion();
    }
}
