/*
 * Forwards an exception and an optional source label unchanged to the log service client, awaiting
 * the post so its failures reach the caller.
 */
using System;
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public class ExceptionLogService : IExceptionLogService
    {
        private readonly IExceptionLogServiceClient _logServiceClient;

        public ExceptionLogService(IExceptionLogServiceClient logServiceClient)
        {
            _logServiceClient = logServiceClient;
        }

        public async Task PostException(Exception exception, string source = null)
        {
            await _logServiceClient.PostException(exception, source);
        }
    }
}
