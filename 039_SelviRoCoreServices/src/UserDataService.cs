/*
 * Holds the current user in AppCache.CurrentUser and derives UserVerificationDTO objects from it.
 * SetUser also caches a DTO built by ConvertUserToUserDTO, so that cached DTO reflects the user
 * only as of that call; a null user caches an empty DTO. GetUserVerificationDTO instead builds a
 * fresh, narrower DTO from the cached user on every call. It copies AssociationID unconverted and
 * asks the IP service for the address whenever a user exists.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;

namespace SelviRo.Core.Services
{
    public class UserDataService : IUserDataService
    {
        private readonly IIPService _ipService;

        public UserDataService(IIPService ipService)
        {
            _ipService = ipService;
        }

        public Models.User GetUser()
        {
            return AppCache.CurrentUser;
        }

        public void SetUser(Models.User user)
        {
            AppCache.CurrentUser = user;
            AppCache.CurrentUserVerificationDTO = ConvertUserToUserDTO(user);
        }

        /// <summary>
        /// For a null user it returns a DTO with every field at its default. A user whose UserDto
        /// is null still gets an IP address.
        /// </summary>
        public UserVerificationDTO GetUserVerificationDTO()
        {
            var userDto = new UserVerificationDTO();

            var user = GetUser();

            if (user != null)
            {

                userDto.AssociationID = user.UserDto?.AssociationID;
                userDto.VELBERELName = user.UserDto?.VELBERELName;
                userDto.VELBERELServerName = user.UserDto?.VELBERELServerName;
                userDto.EmailAddress = user.UserDto?.WebEmailAddress;
                userDto.Password = user.UserDto?.Password;
                userDto.PropertyID = user.UserDto?.PropertyID;
                userDto.WebLoginID = user.UserDto?.WebLoginID;
                userDto.IPAddress = _ipService.GetIP();
            }

            return userDto;
        }

        private UserVerificationDTO ConvertUserToUserDTO(Models.User user)
        {
            var userDto = new UserVerificationDTO();

            if (user != null && user.UserDto != null)
            {

                // A non-blank value that int.TryParse accepts is normalised, so "007" becomes "7".
                // Anything else, blank values included, goes through
                // EncryptionService.DecryptData.
                userDto.AssociationID = !string.IsNullOrWhiteSpace(user.UserDto.AssociationID) && int.TryParse(user.UserDto.AssociationID, out int associationId) ? associationId.ToString() : EncryptionService.DecryptData(user.UserDto.AssociationID);
                userDto.VELBERELName = user.UserDto.VELBERELName;
                userDto.VELBERELServerName = user.UserDto.VELBERELServerName;
                userDto.EmailAddress = user.UserDto.WebEmailAddress;
                userDto.Password = user.UserDto.Password;
                userDto.PropertyID = user.UserDto.PropertyID;
                userDto.WebLoginID = user.UserDto.WebLoginID;
                userDto.IPAddress = _ipService.GetIP();
                // Prefers the IP already stored on UserDto and asks the IP service only when that
                // one is empty.
                userDto.IPAddress = IsIt.NullOrEmpty(user.UserDto.IPAddress) ? _ipService.GetIP() : user.UserDto?.IPAddress;
                userDto.AccountNumber = user.UserDto.AccountNumber;
                userDto.AssociationName = user.UserDto.AssociationName;
                userDto.PropertyAddress = user.UserDto.PropertyAddress1;
                // Takes the street number and address line from User itself, not UserDto, so when
                // both are null the result is a single space.
                userDto.DisplayPropertyAddress = $"{user.PropertyStreetNumber} {user.PropertyAddress1}";
                userDto.FirstName = user.UserDto.FirstName;
                userDto.LastName = user.UserDto.LastName;

            }

            return userDto;
        }
    }
}
