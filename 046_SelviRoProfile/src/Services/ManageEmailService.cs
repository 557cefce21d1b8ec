using System.Threading.Tasks;
using SelviRo.Core.Services;
using SelviRo.Profile.Models;

namespace SelviRo.Profile.Services
{
    /// <summary>
    /// The signed-in contact's e-mail addresses through the REST API.
    /// </summary>
    public class ManageEmailService : IManageEmailService
    {
        private readonly IApiService _apiService;

        public ManageEmailService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<EmailModel> FindById()
        {
            return _apiService.GetAsync<EmailModel>("api/Emails");
        }

        /// <summary>
        /// Returns the record as the server stored it; a refused change throws a ResponseException
        /// with the server's message.
        /// </summary>
        public Task<EmailModel> Update(EmailModel emailModel)
        {
            return _apiService.PutAsync("api/Emails", emailModel);
        }
    }
}
