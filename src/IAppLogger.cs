namespace Tormevo.PowerCampus.Logger
{
    /// <summary>
    /// Interface with logging implemantations.
    /// </summary>
    public interface IAppLogger <T>
    {
        /// <summary>
        /// Initialize must run before any Log* call. In LoggerAdapter it builds the shared Serilog
        /// logger, and logging before then goes nowhere. The parameter is a file name without the
        /// ".json" extension, which the implementation appends.
        /// </summary>
        void Initialize(string logFileName);
        /// <summary>
        /// Debug logging text 
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        void LogDebug(LogDetail logDetail);

        /// <summary>
        /// Error logging text 
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        void LogError(LogDetail logDetail);

        /// <summary>
        /// Fatal logging text 
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        void LogFatal(LogDetail logDetail);

        /// <summary>
        /// Information logging text 
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        void LogInformation(LogDetail logDetail);

        /// <summary>
        /// Log simple string text 
        /// </summary>
        /// <param name="message">Log message</param>
        void LogMessage(string message);

        /// <summary>
        /// Verbose logging text 
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        void LogVerbose(LogDetail logDetail);

        /// <summary>
        /// Warning logging text 
        /// </summary>
        /// <param name="logDetail">Instance of LogDetail having information to be logged </param>
        void LogWarning(LogDetail logDetail);
    }
}
