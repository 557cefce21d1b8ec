/*
 * Async contract that reads a BillingInformationModel and writes one back, getting a model in
 * return.
 */
using SelviRo.Profile.Models;
using System.Threading.Tasks;

namespace SelviRo.Profile.Services
{
    public interface IBillingInformationService
    {
        Task<BillingInformationModel> Get();
        Task<BillingInformationModel> Update(BillingInformationModel model);
    }
}
