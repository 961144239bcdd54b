using Serilog.Core;
using Serilog.Events;
using System.Threading;

namespace Tormevo.PowerCampus.Logger
{
    /// <summary>
    /// Log Event Enricher for PowerCampus for adding desctination properties.
    /// </summary>
    internal class CustomEnricher : ILogEventEnricher
    {
       
        /// <summary>
        /// This method should add/modify the Log Events properties
        /// </summary>
        /// <param name="logEvent">instance which contains log event.</param>
        /// <param name="propertyFactory">instance which contains property factory for adding property.</param>
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            //Adding Thread ID in sink
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadID", Thread.CurrentThread.ManagedThreadId.ToString("D4")));
            //Adding CurrentUICulture in sink
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty(nameof(Thread.CurrentThread.CurrentUICulture), Thread.CurrentThread.CurrentUICulture));            
        }
    }
}
