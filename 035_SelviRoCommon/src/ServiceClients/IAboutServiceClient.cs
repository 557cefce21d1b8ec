/*
 * Declares fetching of terms and conditions and the privacy policy; AboutServiceClient implements
 * it.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.About;

namespace SelviRo.Common.ServiceClients
{
    public interface IAboutServiceClient
    {
        Task<TermsAndConditionResponseDTO> GetTermsAndConditions();
        Task<PrivacyPolicyAgreementResponseDTO> GetPrivacyPolicy();
    }
}
