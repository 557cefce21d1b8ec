/*
 * Declares an exception-posting call with the same shape as IExceptionLogService.PostException.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;

namespace SelviRo.Core.Services
{
    public interface IExceptionLogServiceClient
    {
        Task PostException(Exception exception, string source = null);
    }
}
