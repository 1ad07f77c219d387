/*
 * Event data carrying a log message and entry type, stamped with local creation time.
 */
using System;

namespace DorvoLor.Logger.Logging
{
    public class LogEventArgs : EventArgs
    {
        public LogEventArgs()
        {
            Time = DateTime.UtcNow.ToLocalTime();
        }

        /// <summary>
        /// Set only in the constructor, so it records creation, not when LogMessage is assigned.
        /// </summary>
        public DateTime Time { get; private set; }

        public string LogMessage { get; set; }
        public LogEntryType LogEntryType { get; set; }
    }
}
