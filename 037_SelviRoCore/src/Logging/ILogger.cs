/*
 * Declares a logging contract with one Log overload for exceptions, one for named events at a
 * given level, and a level check.
 */
using System;
using System.Collections.Generic;

namespace SelviRo.Core.Logging
{
    public interface ILogger
    {
        void Log(Exception exception, IDictionary<string, string> property = null);

        void Log(LogLevel logLevel, string eventName, IDictionary<string, string> properties = null);

        bool IsEnabled(LogLevel logLevel);
    }

    public enum LogLevel
    {
        Crash,
        Error,
        Warning,
        Trace,
        Info,
        Debug,
        None
    }
}
