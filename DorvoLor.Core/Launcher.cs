/*
 * Starts PriceSquawk_SA.exe from the application folder with an XML settings block as its
 * command-line arguments. Both public methods fill the block's connection, log-path and heartbeat
 * elements from application settings and the SettingsBag. They then turn its newlines into spaces
 * and hand the block to LaunchPriceSquawkProcess, which starts the process on a background task
 * and returns at once.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using DorvoLor.Logger.Logging;
using StructureMap;

namespace DorvoLor.Core
{
    public class Launcher
    {
        readonly ILogger _logger;

        public Launcher()
        {
            _logger = ObjectFactory.GetInstance<ILogger>();
        }

        public void LaunchNewPriceSquawk(string symbol, string expDate)
        {
            try
            {
                // Every element of the template exists, so each null check below passes and the
                // values are set in place before the XML is turned back into a string.
                var xmlString =
                    @"<ApplicationSettingCollection><BaseIp></BaseIp><BasePort></BasePort><HeartBeat></HeartBeat><LogPath></LogPath><Symbol></Symbol><ExpiryDate></ExpiryDate><Description></Description></ApplicationSettingCollection>";
                var xml = XElement.Parse(xmlString);

                var symbolElem = xml.Element("Symbol");
                if (symbolElem != null) symbolElem.Value = symbol;

                var expDateElem = xml.Element("ExpiryDate");
                if (expDateElem != null) expDateElem.Value = expDate;

                var baseIp = xml.Element("BaseIp");
                // Setting XElement.Value to null throws ArgumentNullException, so a missing
                // DataStore, BasePort or LogPath setting stops the launch and is logged.
                if (baseIp != null) baseIp.Value = ConfigurationManager.AppSettings["DataStore"];

                var basePort = xml.Element("BasePort");
                if (basePort != null) basePort.Value = ConfigurationManager.AppSettings["BasePort"];

                var logPath = xml.Element("LogPath");
                if (logPath != null) logPath.Value = ConfigurationManager.AppSettings["LogPath"];

                var heartBeat = xml.Element("HeartBeat");
                if (heartBeat != null) heartBeat.Value = ObjectFactory.GetInstance<SettingsBag>().GetString(SettingsKeys.HeartBeat);

                var args = xml.ToString().Replace('\n', ' ');

                // An empty or null symbol skips the launch, although the XML has already been
                // built.
                if (!string.IsNullOrEmpty(symbol))
                {
                    LaunchPriceSquawkProcess(args);
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        public void LaunchPriceSquawk(XElement item)
        {
            try
            {
                // Only the four settings elements are overwritten; Symbol, ExpiryDate and any
                // other child of the caller's element pass through as given, and the caller's
                // XElement is changed in place.
                var baseIp = item.Element("BaseIp");
                if (baseIp != null) baseIp.Value = ConfigurationManager.AppSettings["DataStore"];

                var basePort = item.Element("BasePort");
                if (basePort != null) basePort.Value = ConfigurationManager.AppSettings["BasePort"];

                var logPath = item.Element("LogPath");
                if (logPath != null) logPath.Value = ConfigurationManager.AppSettings["LogPath"];

                var heartBeat = item.Element("HeartBeat");
                if (heartBeat != null) heartBeat.Value = ObjectFactory.GetInstance<SettingsBag>().GetString(SettingsKeys.HeartBeat);

                // Double quotes, such as those around attribute values, become single quotes,
                // since double quotes group words in a process argument string.
                var args =
                    item.ToString().Replace('\n', ' ').Replace('"', '\'');

                LaunchPriceSquawkProcess(args);
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }

        }

        private void LaunchPriceSquawkProcess(string args)
        {
            try
            {
                Task.Factory.StartNew( () =>
                {
                    var psToolPath =  Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PriceSquawk_SA.exe");

                    var startInfo = new ProcessStartInfo
                    {
                        UseShellExecute = false,
                        Arguments = args.EncodeMessageValue(),
                        FileName = psToolPath
                    };

                    var process = new Process { StartInfo = startInfo };
                    process.Start();
                    // The task waits for the new process to become idle for input; the launching
                    // method has already returned by then.
                    process.WaitForInputIdle();
                });

            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
    }
}
