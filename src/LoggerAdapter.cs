using Microsoft.Extensions.Configuration;
using Serilog;
using Serilog.Events;
using System;

namespace Tormevo.PowerCampus.Logger
{
    /// <summary>
    /// This class loads configurations and configures them with Serilog.
    /// Adapter Pattern is used to wrap the implementation we use (serilog) and help us to replace with any of the other logging providers easily.
    /// </summary>
    public class LoggerAdapter<T> : IAppLogger<T> 
    {
        /// <summary>
        /// Nothing is configured here. Serilog's static Log stays a silent logger until Initialize
        /// runs, so Log* calls made before then are dropped.
        /// </summary>
        public LoggerAdapter()
        {
            
        }

        /// <summary>
        /// Loads configurations from the json file and environment variables, configures them with Serilog.
        /// </summary>
        /// <param name="logFileName">configuration json file name without extention(LoggerSetting2.1.0).</param>
        public void Initialize(string logFileName)
        {
            // Environment variables are added after the JSON file, so a variable whose key matches
            // a JSON setting wins. The file is optional: if it is missing, only the variables
            // decide the sinks and the minimum level.
            IConfigurationRoot configuration = new ConfigurationBuilder()
                .AddJsonFile(logFileName+ ".json", optional: true, reloadOnChange: true)
                .AddEnvironmentVariables()
                .Build();

            // This replaces the process-wide Serilog.Log.Logger. Every LoggerAdapter instance and
            // every other user of the static Log shares it, and calling Initialize again swaps it
            // for all of them.
            Serilog.Log.Logger = new LoggerConfiguration()
                .ReadFrom.Configuration(configuration)
                .Enrich.With(new CustomEnricher())
                .CreateLogger();
        }

        /// <summary>
        /// Logs debug with Serilog sink
        /// </summary>
        /// <param name="logDetail">Model for detailed log content</param>
        public void LogDebug(LogDetail logDetail)
        {
            // This overwrites the caller's Level on the same object before logging. Each Log*
            // method does the same, so reusing one LogDetail across levels changes it each time.
            logDetail.Level = LogEventLevel.Debug.ToString();
            // The @ makes Serilog destructure LogDetail into its properties instead of calling
            // ToString.
            Log.Debug("Debug details {@logDetail}", logDetail);
        }

        /// <summary>
        /// Logs error with Serilog sink
        /// </summary>
        /// <param name="logDetail">Model for detailed log content</param>
        public void LogError(LogDetail logDetail)
        {
            logDetail.Level = LogEventLevel.Error.ToString();
            // The instance is enriched in place before it is captured, so the caller sees the
            // updated StackTrace and Message afterward.
            Log.Error("Error details {@logDetail}", GetExceptionProperties(logDetail));
        }

        /// <summary>
        /// Logs fatal with Serilog sink
        /// </summary>
        /// <param name="logDetail">Model for detailed log content</param>
        public void LogFatal(LogDetail logDetail)
        {
            logDetail.Level = LogEventLevel.Fatal.ToString();
            Log.Fatal("Fatal details {@logDetail}", GetExceptionProperties(logDetail));
        }

        /// <summary>
        /// Logs information with Serilog sink
        /// </summary>
        /// <param name="logDetail">Model for detailed log content</param>
        public void LogInformation(LogDetail logDetail)
        {
            logDetail.Level = LogEventLevel.Information.ToString();
            Log.Information("Information details {@logDetail}", logDetail);
        }

        /// <summary>
        /// Logs message with Serilog sink
        /// </summary>
        /// <param name="message">string message</param>
        public void LogMessage(string message)
        {
            // The string is parsed as a message template, so any braces in it are read as property
            // holes.
            Log.Information(message);
        }

        /// <summary>
        /// Logs verbose with Serilog sink
        /// </summary>
        /// <param name="logDetail">Model for detailed log content</param>
        public void LogVerbose(LogDetail logDetail)
        {
            logDetail.Level = LogEventLevel.Verbose.ToString();
            Log.Verbose("Verbose details {@logDetail}", logDetail);
        }

        /// <summary>
        /// Logs warning with Serilog sink
        /// </summary>
        /// <param name="logDetail">Model for detailed log content</param>
        public void LogWarning(LogDetail logDetail)
        {
            logDetail.Level = LogEventLevel.Warning.ToString();
            Log.Warning("Warning details {@logDetail}", logDetail);            
        }

        /// <summary>
        /// This method gets exception from log detail and adds to the logDetail
        /// </summary>
        /// <param name="logDetail"></param>
        /// <returns></returns>
        private LogDetail GetExceptionProperties(LogDetail logDetail)
        {
            // A null Exception leaves StackTrace and Message exactly as the caller set them.
            if (logDetail.Exception != null)
            {
                // This always replaces any StackTrace the caller supplied, while Message is filled
                // only when empty.
                logDetail.StackTrace = logDetail.Exception.StackTrace;
                if(string.IsNullOrEmpty(logDetail.Message))
                    logDetail.Message = logDetail.Exception.Message;
            }
            
            return logDetail;
        }
    }
}
