/*
 * Writes log entries to standard output as labelled lines, with any properties serialized as JSON;
 * an exception is first handed to the injected exception handling service and then written as an
 * Error entry carrying only its message.
 */
using System;
using System.Collections.Generic;
using SelviRo.Core.Services;
using Newtonsoft.Json;

namespace SelviRo.Core.Logging
{
  public class DefaultLogger : ILogger
  {
    private readonly IExceptionHandlingService _exceptionHandlingService;

    public DefaultLogger(IExceptionHandlingService exceptionHandlingService)
    {
      _exceptionHandlingService = exceptionHandlingService;
    }

    public void Log(Exception exception, IDictionary<string, string> property = null)
    {
      _exceptionHandlingService.HandleException(exception, "DefaultLogger", false, null, null, true);

      Log(LogLevel.Error, exception.Message, property);
    }

    public void Log(LogLevel logLevel, string eventName, IDictionary<string, string> properties = null)
    {
      Console.Out.WriteLine($"LogLevel: {logLevel}");
      Console.Out.WriteLine($"EventName: {eventName}");
      if (properties != null)
        Console.Out.WriteLine($"Properties: {JsonConvert.SerializeObject(properties)}");
    }

    /// <summary>
    /// Every level counts as enabled, so no log call is ever filtered out here.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel)
    {
      return true;
    }
  }
}
