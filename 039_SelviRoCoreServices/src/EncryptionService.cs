/*
 * Encrypts and decrypts strings with Triple DES in ECB mode with PKCS7 padding under one fixed
 * built-in key, exchanging ciphertext as Base64 text. AppCache uses the static methods directly,
 * and the instance methods wrap them for the service interface. Decryption never throws: input
 * that is empty, not Base64 or not decryptable comes back unchanged.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SelviRo.Core.Services
{
    public class EncryptionService : IEncryptionService
    {
        private static readonly byte[] HexKey = new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

        public string Decrypt(string data)
        {
            return DecryptData(data);
        }

        public string Encrypt(string data)
        {
            // Decrypting first means ciphertext is decrypted and then re-encrypted rather than
            // encrypted twice. Plain text that does not decode and decrypt comes back unchanged
            // and is then encrypted.
            return EncryptData(DecryptData(data));
        }

        public static string DecryptData(string data)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    // Input that is not Base64 throws FormatException here, which the handlers
                    // below catch.
                    byte[] byteArray = Convert.FromBase64String(data);
                    byte[] outputBuffer;
                    using (TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider())
                    {
                        provider.Mode = CipherMode.ECB;
                        provider.Padding = PaddingMode.PKCS7;
                        provider.Key = HexKey;
                        outputBuffer = provider.CreateDecryptor().TransformFinalBlock(byteArray, 0, byteArray.Length);
                    }
                    return Encoding.UTF8.GetString(outputBuffer);
                }
            }
            catch (CryptographicException ex)
            {
                Console.Error.WriteLine("INFO ONLY - CryptographicException occurred while decrypting value: " + data);
            }
            catch (FormatException formatException)
            {
                Console.Error.WriteLine("INFO ONLY - FormatException occurred while decrypting value: " + data);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("INFO ONLY - Exception occurred while decrypting value: " + data);
            }
            // Reached for null or empty input and for any failure. The input comes back as given.
            return data;
        }

        public static string EncryptData(string data)
        {
            // Null and empty both give null, whereas DecryptData returns such input unchanged.
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            byte[] outputBuffer;
            using (TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider())
            {
                provider.Mode = CipherMode.ECB;
                provider.Padding = PaddingMode.PKCS7;
                provider.Key = HexKey;
                outputBuffer = provider.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
            }
            return Convert.ToBase64String(outputBuffer);
        }
    }
}
