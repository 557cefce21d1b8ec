/*
 * Builds an attachment URL from a domain segment, a parent id and an attachment id, and either id
 * may arrive encrypted. Each overload decrypts one id and forwards to the next, ending in the
 * all-integer form that adds the token. On Android the result is wrapped in a Google Drive viewer
 * link.
 */
using SelviRo.Core.Services;
using Xamarin.Essentials;

namespace SelviRo.Core
{
    public static class PdfHelper
    {
        public static string GetPdfUrl(string domainName, string encryptedParentId, string encryptedAttachmentId)
        {
            // If the decrypted text is not an integer, TryParse leaves parentId at 0 and the URL
            // is still built with 0.
            int.TryParse(EncryptionService.DecryptData(encryptedParentId), out var parentId);

            return GetPdfUrl(domainName, parentId, encryptedAttachmentId);
        }

        public static string GetPdfUrl(string domainName, int parentId, string encryptedAttachmentId)
        {
            int.TryParse(EncryptionService.DecryptData(encryptedAttachmentId), out var attachmentId);

            return GetPdfUrl(domainName, parentId, attachmentId);
        }

        public static string GetPdfUrl(string domainName, int parentId, int attachmentId)
        {
            var encryptedPdfUrl =
                AttachmentHelper.GetUrlWithToken(
                    $"{AppConfig.BaseApiUrl}api/{domainName}/{parentId}/Attachments/{attachmentId}");
            if (DeviceInfo.Platform == DevicePlatform.Android)
                encryptedPdfUrl = $"https://drive.google.com/viewerng/viewer?url={encryptedPdfUrl}";
            return encryptedPdfUrl;
        }
    }
}
