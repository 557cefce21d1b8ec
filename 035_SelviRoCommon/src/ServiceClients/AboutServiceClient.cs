/*
 * Fetches the terms and conditions and the privacy policy, each through a ServiceClientBase Post
 * given only a ServiceUrls address, returning the reply typed as the requested DTO.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.About;
using SelviRo.Core.ServiceClients;

namespace SelviRo.Common.ServiceClients
{
    public class AboutServiceClient : ServiceClientBase, IAboutServiceClient
    {
        public async Task<TermsAndConditionResponseDTO> GetTermsAndConditions()
        {
            return await Post<TermsAndConditionResponseDTO>(ServiceUrls.GetTermsAndConditiondURL);
        }

        public async Task<PrivacyPolicyAgreementResponseDTO> GetPrivacyPolicy()
        {
            return await Post<PrivacyPolicyAgreementResponseDTO>(ServiceUrls.GetAboutUsPrivacyPolicyURL);
        }
    }
}
