/*
 * Defines a logger contract and a logger that filters entries by severity, notifies subscribers,
 * then appends each kept entry as a comma-separated line to a per-day text file. AddLog(string) is
 * the core path, and the exception overload builds a "Type.Method:message" string and routes it
 * through that path. The cached path and date are the only state kept between calls. Errors inside
 * either AddLog are written to the console instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;


namespace DorvoLor.Logger.Logging
{
    public interface ILogger
    {
        IList<LogEvent> LogEvents { get; }
        LogEntryType LogLevel { get; set; }

        void AddLog(LogEntryType logEntryType, string message);

        event Action<LogEventArgs> NewLogEvent;
        void AddLog(LogEntryType logEntryType, MethodBase method, Exception exception);
    }

    public class SimpleLogger : ILogger
    {
        /// <summary>
        /// Caches the file path and the day it was built for, so the directory is resolved once per
        /// day rather than once per entry.
        /// </summary>
        private string _logPath;
        private DateTime _logDate;
        public SimpleLogger()
        {
            LogLevel = LogEntryType.Debug;
        }

        public IList<LogEvent> LogEvents { get { throw new NotImplementedException(); } }
        public LogEntryType LogLevel { get; set; }

        public event Action<LogEventArgs> NewLogEvent;

        public void AddLog(LogEntryType logEntryType, MethodBase method, Exception exception)
        {
            try
            {
                // Both branches build the same declaring-type-and-method prefix, and the entry is
                // dropped when the method has no declaring type.
                if (typeof(Exception) == exception.GetType())
                {
                    if (method.DeclaringType != null)
                    {
                        var fullName = method.DeclaringType.FullName + "." + method.Name;
                        if (exception != null) AddLog(logEntryType, fullName + ":" + exception.Message);
                    }
                }
                else
                {
                    if (method.DeclaringType == null) return;
                    var fullName = method.DeclaringType.FullName + "." + method.Name;
                    AddLog(logEntryType, fullName + ":" + exception.Message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public void AddLog(LogEntryType logEntryType, string message)
        {
            try
            {
                // Lower enum values are more severe. With LogLevel Warning (4), Info (6) is
                // skipped and Error (3) is kept. With the default Debug, only File is skipped.
                if (logEntryType>LogLevel) return;
                
                var logEvent = new LogEvent {LogEntryType = logEntryType, LogMessage = message};
                // Listeners are notified before the file write, so they still receive the entry if
                // writing fails.
                OnNewLogEvent(logEvent.ToLogEventArgs());

                // A new day yields a new dated directory, so entries roll over to a fresh file.
                if (string.IsNullOrEmpty(_logPath) || _logDate != DateTime.Today)
                {
                    _logDate = DateTime.Today;
                    _logPath = Path.Combine(GetLogPath(), "Log.txt");
                }
                // The file is opened in append mode and closed again for every entry.
                using (var sw = new StreamWriter(_logPath, true) { AutoFlush = true })
                    sw.WriteLine("{0},{1},{2}", DateTime.Now, logEntryType.ToString(), message);
               
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public string GetLogPath()
        {
            try
            {
                // The dated folder name swaps slashes for dashes, since the short date format may
                // contain path separators.
                var dir = Path.Combine((Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                                        + "\\PriceSquawk\\Log"), DateTime.Today.ToShortDateString().Replace('/', '-'));
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                return dir;
            }
            catch
            {
                // The dialog is shown and the exception is rethrown, and AddLog's catch then
                // reports it to the console.
                MessageBox.Show("Could not create directory @ My Documents\\PriceSquawk.", "Initialization Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
        }

        protected virtual void OnNewLogEvent(LogEventArgs e)
        {
            // Copying the delegate keeps a subscriber that unsubscribes between the null check and
            // the call from causing a null invocation.
            var handler = NewLogEvent;
            if (handler != null) handler(e);
        }
    }

    /// <summary>
    /// Declaration order sets severity, and AddLog compares entries against LogLevel by this order.
    /// </summary>
    public enum LogEntryType
    {
        Error_Critical,
        Terminating,
        Exception,
        Error,
        Warning,
        Notify,
        Info,
        Information,
        Informational,
        Normal,
        Event,
        Message,
        Status,
        Production,
        RunTime,
        TradeInfo,
        ReportInfo,
        Debug,
        File,
    }
}
