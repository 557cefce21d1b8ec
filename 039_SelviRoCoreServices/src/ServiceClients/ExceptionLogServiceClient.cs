using System;
using System.Threading.Tasks;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Core.ServiceClients
{
    /// <summary>
    /// Sends the app's errors to the server's log. Logging never throws: a failure to log is only
    /// written to the console.
    /// </summary>
    public class ExceptionLogServiceClient : ServiceClientBase, IExceptionLogServiceClient
    {
        public static readonly string LogExceptionUrl = "/ExceptionLogService/LogException";

        public async Task PostException(Exception exception, string source = null)
        {
            try
            {
                var request = new ExceptionRequestDTO
                {
                    Message = exception?.ToString(),
                    Source = source,
                    CustomerName = AppCache.CurrentUserVerificationDTO?.AssociationName
                };
                await Post<ExceptionResponseDTO>(LogExceptionUrl, request, AppCache.CurrentUserVerificationDTO != null);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Exception log failed: {ex.Message}");
            }
        }
    }
}
