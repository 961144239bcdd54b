/*
 * Drives the logger library end to end from a console program. It logs one event at each level
 * through the static LoggerHelper methods, logs a thrown exception with LogError and LogWebError,
 * then flushes and prints the full path of the log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tormevo.PowerCampus.Logger;

namespace Tormevo.PowerCampus.Logger.Example
{
    /// <summary>
    /// A caller of the logger library: every LoggerHelper call, configured from LoggerSettings.json.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            LoggerHelper.LogVerbose(new LogDetail { Component = "Example", Layer = "Console", Message = "Starting" });
            LoggerHelper.LogDebug(new LogDetail { Component = "Example", Layer = "Console", Message = "Reading input" });
            LoggerHelper.LogInformation(new LogDetail { Component = "Example", Layer = "Console", Message = "Input read" });
            LoggerHelper.LogWarning(new LogDetail { Component = "Example", Layer = "Console", Message = "Input is empty" });
            LoggerHelper.LogMessage("A plain message");
            try
            {
                // Throwing the exception, rather than only creating it, gives it a stack trace for
                // the error calls to record.
                throw new InvalidOperationException("Something failed");
            }
            catch (Exception exception)
            {
                LoggerHelper.LogError(new LogDetail { Component = "Example", Layer = "Console", Exception = exception });
                LoggerHelper.LogWebError("Example", "LoginComponent", "The page failed", exception,
                    new Dictionary<string, object> { { "Browser", "Chromium" } });
            }
            LoggerHelper.LogFatal(new LogDetail { Component = "Example", Layer = "Console", Message = "Stopping" });
            // Flushing before Main returns lets events still buffered in sinks reach the file.
            Serilog.Log.CloseAndFlush();
            Console.WriteLine("Log written to " + Path.GetFullPath(Path.Combine("Logs", "log.json")));
        }
    }
}
