/*
 * Declares a single exception handler whose message and persistence flags both default to true.
 */
using System;

namespace SelviRo.Core.Services
{
    public interface IExceptionHandlingService
    {
        void HandleException(Exception exception, string source, bool showMessage = true, string messageTitle = null, string message = null,bool persistError=true);
    }
}
