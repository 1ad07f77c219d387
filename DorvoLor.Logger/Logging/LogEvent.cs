/*
 * Holds one log record (its local creation time, message and entry type) and converts it to the
 * event-args form passed to listeners, which carries no time.
 */
using System;

namespace DorvoLor.Logger.Logging
{
    public class LogEvent
    {
        public LogEvent()
        {
            Time = DateTime.UtcNow.ToLocalTime();
        }

        public DateTime Time { get; private set; }
        public string LogMessage { get; set; }
        public LogEntryType LogEntryType { get; set; }



        /// <summary>
        /// Convert LogEvent to LogEventArgs 
        /// </summary>
        public LogEventArgs ToLogEventArgs()
        {
            return new LogEventArgs {LogEntryType = LogEntryType, LogMessage = LogMessage};
        }
    }
}
