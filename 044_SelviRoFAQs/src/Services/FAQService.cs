/*
 * Fetches FAQ categories, each with its questions, from the API through the injected IApiService.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.Services;
using SelviRo.FAQs.Models;

namespace SelviRo.FAQs.Services
{
    public class FAQService : IFAQService
    {
        private readonly IApiService _apiService;

        public FAQService(IApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// Only categoryId shapes the request: 3 gives api/Categories/3, and the default 0 gives
        /// api/Categories/0.
        /// </summary>
        public Task<List<QuestionCategory>> GetAllQuestions(int categoryId = 0, string searchExpression = "")
        {
            return _apiService.GetAllAsync<QuestionCategory>($"api/Categories/{categoryId}");
        }
    }
}
