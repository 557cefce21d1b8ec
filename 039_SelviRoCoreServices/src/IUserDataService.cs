/*
 * Declares getting and setting the current user and building that user's verification DTO.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.Core.Services
{
    public interface IUserDataService
    {
        Models.User GetUser();
        void SetUser(Models.User user);
        UserVerificationDTO GetUserVerificationDTO();
    }
}
