// Stand-in for Prism's Prism.Logging: where Prism's own parts (here navigation failures) are written.
using System;

namespace Prism.Logging
{
    public interface ILoggerFacade
    {
        void Log(string message);
    }

    internal sealed class ConsoleLoggerFacade : ILoggerFacade
    {
        public void Log(string message) => Console.Error.WriteLine($"[Prism] {message}");
    }
}
