/*
 * Declares posting an exception asynchronously, with an optional source label.
 */
using System;
using System.Threading.Tasks;

namespace SelviRo.Core.Services
{
    public interface IExceptionLogService
    {
        Task PostException(Exception ex, string source = null);
    }
}
