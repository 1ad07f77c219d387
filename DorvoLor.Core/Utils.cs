/*
 * Static helpers that build log and instrument file paths from a SettingsBag, convert between
 * yyyyMM dates and letter or month-name expiry codes, find the local IPv4 address, prepend lines
 * to a list box from any thread, format subscription lines and serialize objects to XML. Settings
 * and the logger are both resolved from the StructureMap ObjectFactory container, so it must be
 * configured before these methods run. Every method wraps its work in a try block. On an exception
 * it logs the error with the current method through ILogger and returns null or nothing, so
 * callers must check for null instead of catching.
 */
#region

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using DorvoLor.Logger.Logging;
using StructureMap;

#endregion

namespace DorvoLor.Core
{
    public static class Utils
    {
        #region File System

        /// <summary>
        /// Resolves the shared SettingsBag from the container and delegates to the overload. An
        /// empty bag, a missing bag or a resolution error gives null.
        /// </summary>
        public static string GetLogPath()
        {
            try
            {
                SettingsBag bag = ObjectFactory.GetInstance<SettingsBag>();
                if (bag != null && bag.Count != 0)
                {
                    return GetLogPath(bag);
                }
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        public static string GetLogPath(SettingsBag bag)
        {
            try
            {
                // Today's short date becomes the folder name, with '/' turned into '-', so a
                // culture whose short date uses slashes yields one folder such as M-D-YYYY under
                // the LogPath setting instead of nested folders. Other separators are kept as they
                // are.
                string path = Path.Combine(bag.GetString(SettingsKeys.LogPath), DateTime.Today.ToShortDateString().Replace('/', '-'));
                // CheckPath logs failures rather than throwing, so the path is returned even when
                // the folder could not be created.
                CheckPath(path);
                return path;
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        public static string GetInstrumentFilePath(SettingsBag bag)
        {
            try
            {
                // A missing file is seeded with an empty instruments list and a single setup
                // element, so later readers find the expected root structure. An existing file is
                // left untouched.
                var path = Path.Combine(bag.GetString(SettingsKeys.PsFolderPath), "Instruments.xml");
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, "<settings><instruments></instruments><setups><setup name=\"IQFEED\"> </setup></setups></settings>");
                }

                return path;
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        /// <summary>
        /// Creates the directory, including any missing parents, when it does not exist. Errors are
        /// logged and swallowed, so the caller gets no signal of failure.
        /// </summary>
        public static void CheckPath(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        public static void KillProcesses(string name)
        {
            try
            {
                // Matches any process whose name contains the given text, case-sensitively, so a
                // short name can match several processes. Because the loop sits inside the try,
                // the first Kill that throws stops the remaining kills.
                foreach (Process p in Process.GetProcesses().Where(p => p.ProcessName.Contains(name)).ToList())
                {
                    if (p != null) p.Kill();
                }
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        #endregion

        #region Date

        /// <summary>
        /// Expects characters 2-3 to be the two-digit year and characters 4-5 the month. For
        /// example, "ab2707" gives year "27", month "07" and the result "N27". A month outside
        /// 01-12 returns an empty string, and input shorter than six characters throws inside the
        /// try and returns null.
        /// </summary>
        public static string GetShortExpiryCodeFromDate(string expDate)
        {
            try
            {
                string year = expDate.Substring(2, 2);
                string month = expDate.Substring(4, 2);
                string expMonth = "";

                switch (month)
                {
                    case "01":
                        expMonth = "F" + year;
                        break;
                    case "02":
                        expMonth = "G" + year;
                        break;
                    case "03":
                        expMonth = "H" + year;
                        break;
                    case "04":
                        expMonth = "J" + year;
                        break;
                    case "05":
                        expMonth = "K" + year;
                        break;
                    case "06":
                        expMonth = "M" + year;
                        break;
                    case "07":
                        expMonth = "N" + year;
                        break;
                    case "08":
                        expMonth = "Q" + year;
                        break;
                    case "09":
                        expMonth = "U" + year;
                        break;
                    case "10":
                        expMonth = "V" + year;
                        break;
                    case "11":
                        expMonth = "X" + year;
                        break;
                    case "12":
                        expMonth = "Z" + year;
                        break;
                }
                return expMonth;
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        /// <summary>
        /// Parses the same way as the short form but yields a three-letter month name plus the
        /// year, so month "11" with year "27" gives "Nov27".
        /// </summary>
        public static string GetLongExpiryCodeFromDate(string expDate)
        {
            try
            {
                string year = expDate.Substring(2, 2);
                string month = expDate.Substring(4, 2);
                string expMonth = "";

                switch (month)
                {
                    case "01":
                        expMonth = "Jan" + year;
                        break;
                    case "02":
                        expMonth = "Feb" + year;
                        break;
                    case "03":
                        expMonth = "Mar" + year;
                        break;
                    case "04":
                        expMonth = "APr" + year;
                        break;
                    case "05":
                        expMonth = "May" + year;
                        break;
                    case "06":
                        expMonth = "Jun" + year;
                        break;
                    case "07":
                        expMonth = "Jul" + year;
                        break;
                    case "08":
                        expMonth = "Aug" + year;
                        break;
                    case "09":
                        expMonth = "Sep" + year;
                        break;
                    case "10":
                        expMonth = "Oct" + year;
                        break;
                    case "11":
                        expMonth = "Nov" + year;
                        break;
                    case "12":
                        expMonth = "Dec" + year;
                        break;
                }
                return expMonth;
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        /// <summary>
        /// Turns both code forms back into a yyyyMM string. Only the last space-separated token is
        /// used. Its month part is everything before the first digit, and its year part is
        /// everything from that digit on.
        /// </summary>
        public static string GetDateFromExpiryCode(string expCode)
        {
            try
            {
                var expCodes = expCode.Split(' ');
                var date = "";
                if (expCodes.Length > 1)
                {
                    expCode = expCodes[expCodes.Length - 1];
                }

                // Without a digit there is no year, so the result is null rather than an empty
                // string.
                var indexOfAny = expCode.IndexOfAny(new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' });
                if (indexOfAny == -1)
                {
                    return null;
                }
                var year = expCode.Substring(indexOfAny, expCode.Length - indexOfAny);
                var month = expCode.Substring(0, indexOfAny);

                // Short years are padded on the left with leading digits of the current year to
                // reach four digits. With a current year beginning 20, "27" becomes "2027", and
                // with one beginning 202, "7" becomes "2027". Years of four or more digits pass
                // through unchanged.
                switch (year.Length)
                {
                    case 1:
                        year = DateTime.Now.Year.ToString().Substring(0, 3) + year;
                        break;
                    case 2:
                        year = DateTime.Now.Year.ToString().Substring(0, 2) + year;
                        break;
                    case 3:
                        year = DateTime.Now.Year.ToString().Substring(0, 1) + year;
                        break;
                }

                // Month names and single-letter codes are matched case-insensitively. Any other
                // month part leaves date empty, such as "ABCZ7", where the symbol is not separated
                // by a space. For example, "ABC Mar27" uses "Mar27" and, with a current year
                // beginning 20, returns "202703".
                switch (month.ToUpper())
                {
                    case "JAN":
                    case "F":
                        date = year + "01";
                        break;
                    case "FEB":
                    case "G":
                        date = year + "02";
                        break;
                    case "MAR":
                    case "H":
                        date = year + "03";
                        break;
                    case "APR":
                    case "J":
                        date = year + "04";
                        break;
                    case "MAY":
                    case "K":
                        date = year + "05";
                        break;
                    case "JUN":
                    case "M":
                        date = year + "06";
                        break;
                    case "JUL":
                    case "N":
                        date = year + "07";
                        break;
                    case "AUG":
                    case "Q":
                        date = year + "08";
                        break;
                    case "SEP":
                    case "U":
                        date = year + "09";
                        break;
                    case "OCT":
                    case "V":
                        date = year + "10";
                        break;
                    case "NOV":
                    case "X":
                        date = year + "11";
                        break;
                    case "DEC":
                    case "Z":
                        date = year + "12";
                        break;
                }
                return date;
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return null;
        }

        #endregion

        #region System

        /// <summary>
        /// Returns the first IPv4 address listed for the local host name. It returns null when
        /// there is none or when resolution fails.
        /// </summary>
        public static string GetIp()
        {
            try
            {
                var host = Dns.GetHostEntry(Dns.GetHostName());
                return (from ip in host.AddressList where ip.AddressFamily == AddressFamily.InterNetwork select ip.ToString()).FirstOrDefault();
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
            return null;
        }

        #endregion

        #region Control Updater

        /// <summary>
        /// Prepends the value so the newest line is at the top, and trims the list to at most 40
        /// entries. Off the UI thread, the update is queued with BeginInvoke and runs later on the
        /// UI thread, so an exception it raises is not caught by this try block.
        /// </summary>
        public static void InvokeSetter(ListBox control, string value)
        {
            try
            {
                if (control == null) return;
                if (control.InvokeRequired)
                {
                    control.BeginInvoke((MethodInvoker)(() =>
                    {
                        control.Items.Insert(0, value);
                        // The trim runs after every insert, so the count settles back at 40 once
                        // the list is full.
                        while (control.Items.Count > 40)
                        {
                            control.Items.RemoveAt(39);
                        }
                    }));
                }
                else
                {
                    control.Items.Insert(0, value);
                    while (control.Items.Count > 40)
                    {
                        control.Items.RemoveAt(39);
                    }
                }
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        #endregion

        #region message builder


        /// <summary>
        /// Builds a line from the fixed key "1", an equals sign and the symbol, so "ABC" gives
        /// "1=ABC". The symbol is not escaped.
        /// </summary>
        public static string SetSubscription(string symbol)
        {
            return string.Format("{0}={1}", "1", symbol);
        }

        #endregion

        #region Xml Utils

        /// <summary>
        /// Uses the argument's runtime type rather than T, so a derived instance is serialized with
        /// its own members. A null argument, or a type XmlSerializer cannot handle, throws inside
        /// the try and null is returned.
        /// </summary>
        public static string SerializeXml<T>(T objects)
        {
            try
            {
                var x = new XmlSerializer(objects.GetType());
                // StringWriter reports UTF-16 as its encoding, so the XML declaration in the
                // returned text names utf-16.
                var writer = new StringWriter();
                x.Serialize(writer, objects);
                return writer.ToString();
            }
            catch (Exception e)
            {
                ObjectFactory.GetInstance<ILogger>().AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
            return null;
        }

        #endregion
    }
}
