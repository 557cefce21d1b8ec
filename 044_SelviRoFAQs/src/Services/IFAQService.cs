/*
 * Contract for loading FAQ categories, with their questions, by category id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.FAQs.Models;

namespace SelviRo.FAQs.Services
{
    public interface IFAQService
    {
        Task<List<QuestionCategory>> GetAllQuestions(int categoryId, string searchExpression = "");
    }
}
