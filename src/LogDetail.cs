using System;
using System.Collections.Generic;

namespace Tormevo.PowerCampus.Logger
{
    /// <summary>
    /// Class having Log Detailed information.
    /// </summary>
    public class LogDetail
    {

        /// <summary>
        /// Initializes LogDetails instance
        /// </summary>
        public LogDetail()
        {
            // Local time, not UTC, taken when the instance is built. A record created early and
            // logged later keeps that earlier time unless the caller sets TimeStamp again. Only
            // the Error and Fatal paths fill StackTrace from Exception, and LogWebError sets both
            // itself.
            TimeStamp = DateTime.Now;
        }
        /// <summary>
        /// This will give us the client information
        /// </summary>
        public Dictionary <string, object > ClientInfo { get; set; }
        /// <summary>
        /// This will identify which Resource component is recoreded to log
        /// </summary>
        public string Component { get; set; }
        /// <summary>
        /// This will carry information about the log exceptions.
        /// </summary>
        public Exception Exception { get; set; }
        /// <summary>
        /// This will identify which layer it is related to 
        /// </summary>
        public string Layer { get; set; }
        /// <summary>
        /// This will indicate whether the log message is error, debug or info
        /// </summary>
        public string Level { get; set; }
        /// <summary>
        /// The Actual log message we give for debugging purpose
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// This will give us the execution step as a string which will help us in debugging
        /// </summary>
        public string StackTrace { get; set; }
        /// <summary>
        /// This will provide us time related information of message datetime. 
        /// </summary>
        public DateTime TimeStamp { get; set; }
    }
}
