/*
 * Async contract that loads an EmailModel without any argument and updates one.
 */
using SelviRo.Profile.Models;
using System.Threading.Tasks;

namespace SelviRo.Profile.Services
{
    public interface IManageEmailService
    {
        Task<EmailModel> FindById();
        Task<EmailModel> Update(EmailModel emailModel);
    }
}
