/*
 * Login credentials plus the caller's IP address; UserDto implements it.
 */
namespace SelviRo.Core.DTOs
{
    public interface ILogin
    {
        string EmailAddress { get; set; }
        string Password { get; set; }
        string IPAddress { get; set; }        
    }
}
