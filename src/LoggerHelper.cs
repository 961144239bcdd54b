using System;
using System.Collections.Generic;

namespace Tormevo.PowerCampus.Logger
{
    /// <summary>
    /// Static class wrapper for quick log calls.
    /// </summary>
    public static class LoggerHelper
    {
        /// <summary>
        /// Static constructor initializing the logger.
        /// </summary>
        static LoggerHelper()
        {
            // The static constructor runs once, before the first use of LoggerHelper. If
            // Initialize throws here, every later call to this class throws
            // TypeInitializationException.
            _logger = new LoggerAdapter<LogDetail>();
            // The settings file is "LoggerSettings.json". Because the adapter appends ".json", the
            // name passed here has no extension.
            _logger.Initialize("LoggerSettings");
        }
        /// <summary>
        /// This is the only instance behind every static call. Initialize already ran in the static
        /// constructor, so callers never call it themselves.
        /// </summary>
        private static IAppLogger<LogDetail> _logger { get; }
        
        /// <summary>
        /// Logs debugging message with serilog.
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        public static void LogDebug(LogDetail logDetail)
        {
            _logger.LogDebug(logDetail);
        }

        /// <summary>
        /// Logs error messages with serilog.
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        public static void LogError(LogDetail logDetail)
        {
            _logger.LogError(logDetail);
        }
                
        /// <summary>
        /// Logs fatal messages with serilog.
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        public static void LogFatal(LogDetail logDetail)
        {
            _logger.LogFatal(logDetail);
        }
        
        
        /// <summary>
        /// Logs information messages with serilog.
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        public static void LogInformation(LogDetail logDetail)
        {
            _logger.LogInformation(logDetail);
        }
        
        /// <summary>
        /// Logs log messages with serilog.
        /// </summary>
        /// <param name="message">string message need to logged </param>
        public static void LogMessage(string message)
        {
            _logger.LogMessage(message);
        }
        
        /// <summary>
        /// Logs verbose messages with serilog.
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        public static void LogVerbose(LogDetail logDetail)
        {
            _logger.LogVerbose(logDetail);
        } 
        
        /// <summary>
        /// Logs warning messages with serilog.
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        public static void LogWarning(LogDetail logDetail)
        {
            _logger.LogWarning(logDetail);
        }

        /// <summary>
        /// Logs web error messages with serilog.
        /// </summary>
        /// <param name="product">The identifier which specifies the product</param>
        /// <param name="layer">The identifier which specifies the angular component</param>
        /// <param name="message">string message need to logged</param>
        /// <param name="exception">Exception if any</param>
        /// <param name="clientInfo">The client information received from layer</param>
        public static void LogWebError(string product, 
                                       string layer,
                                       string message,
                                       Exception exception = null,
                                       Dictionary<string, object> clientInfo = null)
        {
            // The product argument is stored in Component, not in a field of its own.
            LogDetail log = new LogDetail
            {
                ClientInfo = clientInfo,
                Component = product,
                Exception = exception,
                Layer = layer,
                Message = message,
                StackTrace = exception !=null? exception.StackTrace : null,
                TimeStamp = DateTime.Now
            };
            // Error level always applies here, whatever the failure. LogError also copies the
            // exception's StackTrace again and, if message is empty, fills Message from the
            // exception.
            _logger.LogError(log);
        }
    }
}
