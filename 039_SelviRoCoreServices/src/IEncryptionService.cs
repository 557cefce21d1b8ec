/*
 * Declares a pair of string-to-string Encrypt and Decrypt operations.
 */
namespace SelviRo.Core.Services
{
    public interface IEncryptionService
    {
        string Encrypt(string data);

        string Decrypt(string data);
    }
}
