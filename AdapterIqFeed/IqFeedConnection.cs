/*
 * Connects to a locally running market data client over two loopback TCP sockets, splits what it
 * sends into newline-terminated comma-separated lines, and turns quote lines into MessageItem
 * objects on a shared static queue. The constructor starts the client process if none is running,
 * then blocks, retrying every five seconds, until the second socket connects and its first read is
 * armed. On that socket, the first "S,STATS" line triggers a one-time field selection and watch
 * request. A STATS line containing ",Connected," while not connected marks the connection up and,
 * while the first socket is still null, opens it, creates the queue and starts IqFeedPriceFeed on
 * a task. Quote lines can only be parsed after a FIELDNAMES line has filled the column map, and
 * both sockets share one receive callback that tells them apart by the string passed as async
 * state.
 */
using MidiSynth;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorvoLor.Core;
using DorvoLor.Core.Interfaces;
using DorvoLor.Logger.Logging;
using Microsoft.Win32;
using MessageItem = DorvoLor.Core.MessageItem;
using Registry = Microsoft.Win32.Registry;
using StructureMap;

namespace AdapterIqFeed
{
    public class IqFeedConnection : IConnection, IDisposable
    {
        /// <summary>
        /// Static, so every instance enqueues into the same handler; it stays null until
        /// EnableClient runs, and until then FeedLevel1Queue fails and logs.
        /// </summary>
        public static MessageQueueHandler QueueHandler;
        /// <summary>
        /// Contracts used to match quote symbols; replaced with the instrument manager's full list
        /// when a symbol is not found.
        /// </summary>
        private IEnumerable<IContract> contracts;
        /// <summary>
        /// One receive buffer per socket, so the two pending reads never write into the same array.
        /// </summary>
        private readonly byte[] data = new byte[8096];
        private readonly byte[] dataLevel2 = new byte[8096];
        /// <summary>
        /// Maps a column position in a quote line to its field name; rebuilt from each FIELDNAMES
        /// line and null until the first one arrives.
        /// </summary>
        private Dictionary<int, string> fieldNames;
        private ILogger logger;
        /// <summary>
        /// Single callback shared by both sockets, created on the first WaitForData call.
        /// </summary>
        private AsyncCallback pfnCallBack;
        /// <summary>
        /// Text after the last newline of a read, kept and prefixed to the next read from the same
        /// socket so lines split across reads are rebuilt.
        /// </summary>
        private string pszBuffer = string.Empty;
        private string pszBuffer_Level2 = string.Empty;
        private Socket socket;
        private Socket socketLevel2;
        /// <summary>
        /// True when no read is pending on that socket; WaitForData clears it before BeginReceive
        /// and the handler sets it after EndReceive, so each socket has at most one outstanding
        /// read.
        /// </summary>
        private bool watchReadLevel1 = true;
        private bool watchReadLevel2 = true;
        private bool isConnected;
        /// <summary>
        /// Set after the field selection and watch requests go out, so later STATS lines do not
        /// resend them.
        /// </summary>
        private bool sent;
        /// <summary>
        /// Last bid and ask seen in quote lines; written only by ProcessL1Quote.
        /// </summary>
        private string strBid = "0";
        private string strAsk = "0";

        /// <summary>
        /// Does not return until the second socket connects, because SetUp loops on the connection
        /// attempt.
        /// </summary>
        public IqFeedConnection(IEnumerable<IContract> symbols)
        {
            contracts = symbols;
            SetUp(symbols);
        }

        public bool IsConnected => isConnected;

        private void SetConnectionState(bool connected)
        {
            isConnected = connected;
        }

        /// <summary>
        /// Disconnects the first socket with reuse allowed, then releases both; either may be null
        /// if SetUp returned early or no Connected status ever arrived.
        /// </summary>
        public void Dispose()
        {
            socket?.Disconnect(true);
            socket?.Dispose();
            socketLevel2?.Dispose();
        }

        /// <summary>
        /// Returns without creating any socket when no connection setting is stored; any exception
        /// is logged and swallowed, so the object can exist without live sockets.
        /// </summary>
        private void SetUp(IEnumerable<IContract> symbols)
        {
            try
            {
                logger = ObjectFactory.GetInstance<ILogger>();

                var connections = ObjectFactory.GetInstance<SettingsBag>().GetObject(SettingsKeys.IqFeedSetting) as ConnectionSetting;
                if (connections == null) return;

                // Registers this instance as the container's singleton IConnection before the
                // connect loop starts.
                ObjectFactory.Configure(ConfigureContainer);
                socketLevel2 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // RegistryRead maps "IqFeedLevel2" to SocketPrefsPort4, giving 9100 when no value
                // is stored.
                var port = RegistryRead("IqFeedLevel2");
                var ipEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), port);

                // The client is started only if no process with that name is running; a start
                // failure plays an alert and shows a message box but still falls through to the
                // connect loop.
                if (Process.GetProcessesByName("iqconnect").Length == 0)
                {
                    var process = new Process
                    {
                        StartInfo =
                        {
                            FileName = @"C:\Program Files (x86)\DTN\IQFeed\iqconnect.exe",
                            Arguments = "-product YOUR_IQFEED_PRODUCT_ID -version 1.0.0.0"
                        }
                    };
                    try
                    {
                        logger.AddLog(LogEntryType.Debug, "Starting IQ Feed client");
                        process.Start();
                    }
                    catch (Exception)
                    {
                        ObjectFactory.GetInstance<MidiSynthPlayer>().PlayAlert("MarketDataConnectionLost");
                        MessageBox.Show("Start IQ-Feed Client Application!", "IQ-Feed Client not running");
                    }
                }
                else
                {
                    logger.AddLog(LogEntryType.Normal, "IQFeed already started");
                }

                // Retries every five seconds without limit; the first read is armed inside the
                // try, so a failure there also leads to another attempt.
                while (true)
                {
                    try
                    {
                        socketLevel2.Connect(ipEndPoint);
                        WaitForData("IqFeedLevel2");
                        break;
                    }
                    catch (Exception)
                    {
                        logger.AddLog(LogEntryType.Debug, "Connection to IQ-Feed failed");
                        Thread.Sleep(5000);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// A missing registry key or value falls back to the default shown, so "IqFeedLevel1" with
        /// nothing stored gives 5300. A key outside the five cases leaves the value empty,
        /// Convert.ToInt32 throws, the error is logged and 0 is returned; the same happens for a
        /// non-numeric stored value.
        /// </summary>
        private int RegistryRead(string readKey)
        {
            RegistryKey regK1 = null;
            var value = string.Empty;
            int intPortK = 0;
            try
            {
                regK1 = Registry.CurrentUser.OpenSubKey(@"Software\SelreRel\SocketPrefs_eQuotePro_Exe");

                switch (readKey)
                {
                    case "IqFeedLevel1":
                        value = (regK1?.GetValue("SocketPrefsPort1") ?? "5300").ToString();
                        break;
                    case "SocketPrefsPort2":
                        value = (regK1?.GetValue("SocketPrefsPort2") ?? "9200").ToString();
                        break;
                    case "SocketPrefsPort3":
                        value = (regK1?.GetValue("SocketPrefsPort3") ?? "9300").ToString();
                        break;
                    case "IqFeedLevel2":
                        value = (regK1?.GetValue("SocketPrefsPort4") ?? "9100").ToString();
                        break;
                    case "SocketPrefsPort5":
                        value = (regK1?.GetValue("SocketPrefsPort5") ?? "9400").ToString();
                        break;
                }
                intPortK = Convert.ToInt32(value);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
            return intPortK;
        }

        /// <summary>
        /// The parameter shadows the socket field, hence this.socket below; any name other than
        /// "IqFeedLevel2" goes to the first socket, and a null target throws and is logged.
        /// </summary>
        public void SendRequestToIQFeed(string socket, string sCommand)
        {
          
                Socket toSocket;
                var sendbuf = Encoding.ASCII.GetBytes(sCommand);
                var bytesent = sendbuf.Length;

                try
                {
                   switch (socket)
                   {
                       case "IqFeedLevel1":
                           toSocket = this.socket;
                           break;

                       case "IqFeedLevel2":
                           toSocket = socketLevel2;
                           break;

                       default:
                           toSocket = this.socket;
                           break;
                   }
                   // A short send is only logged, not retried; the trailing CR/LF is trimmed from
                   // the logged command.
                   if (toSocket.Send(sendbuf, bytesent, SocketFlags.None) != bytesent)
                   {
                       logger.AddLog(LogEntryType.Error, string.Format("SendRequestToIQFeed Error Sending: {0}", sCommand.TrimEnd("\r\n".ToCharArray())));
                   }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
                }
            
        }

        /// <summary>
        /// Arms one asynchronous read on the named socket unless one is already pending, passing
        /// the name as async state so OnDataReceived can route the completion; any other name does
        /// nothing.
        /// </summary>
        private void WaitForData(string socketfeed)
        {
            try
            {
                if (socketfeed.Equals("IqFeedLevel1"))
                {
                    if (pfnCallBack == null)
                    {
                        pfnCallBack = OnDataReceived;
                    }
                    if (watchReadLevel1)
                    {
                        watchReadLevel1 = false;
                        socket.BeginReceive(data, 0, data.Length, SocketFlags.None, pfnCallBack, socketfeed);
                    }
                }
                else if (socketfeed.Equals("IqFeedLevel2"))
                {
                    if (pfnCallBack == null)
                    {
                        pfnCallBack = OnDataReceived;
                    }
                    if (watchReadLevel2)
                    {
                        watchReadLevel2 = false;
                        socketLevel2.BeginReceive(dataLevel2, 0, dataLevel2.Length, SocketFlags.None,
                            pfnCallBack, socketfeed);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Runs on an I/O completion thread; routing depends entirely on the state string given to
        /// BeginReceive.
        /// </summary>
        private void OnDataReceived(IAsyncResult asyn)
        {
            try
            {
                if (asyn.AsyncState.ToString().Equals("IqFeedLevel1"))
                {
                    IQfeedLevel1Handler(asyn);
                }
                if (asyn.AsyncState.ToString().Equals("IqFeedLevel2"))
                {
                    IQfeedLevel2Handler(asyn);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Completes the read, allows a new one, then cuts the text into lines. For example,
        /// carried "Q,A" plus received "BC,1\nS,ST" gives "Q,ABC,1\nS,ST": "Q,ABC,1" goes to
        /// HandleLevel1 and "S,ST" is carried over. A zero-byte read means the peer closed, so no
        /// new read is armed.
        /// </summary>
        private void IQfeedLevel1Handler(IAsyncResult asyn)
        {
            int nBytesRec = 0;
            try
            {
                nBytesRec = socket.EndReceive(asyn);
                watchReadLevel1 = true;
                var sTmp = Encoding.ASCII.GetString(data, 0, nBytesRec);
                sTmp = pszBuffer + sTmp;
                pszBuffer = string.Empty;

                while (sTmp.Length > 0)
                {
                    var messageIndex = sTmp.IndexOf("\n", StringComparison.Ordinal);
                    // Only the "\n" is removed from a line. Text with no newline, or text starting
                    // with one, is carried whole to the next read.
                    if (messageIndex > 0)
                    {
                        var l = sTmp.Substring(0, messageIndex);
                        HandleLevel1(l);
                        sTmp = sTmp.Substring(l.Length + 1);
                    }
                    else
                    {
                        pszBuffer = sTmp;
                        sTmp = string.Empty;
                    }
                }
                if (nBytesRec > 0)
                {
                    WaitForData("IqFeedLevel1");
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Same framing as the level 1 handler but with its own buffer and carry string; its lines
        /// also go to HandleLevel1, so lines from either socket are dispatched alike.
        /// </summary>
        private void IQfeedLevel2Handler(IAsyncResult asyn)
        {
            int nBytesRec = 0;
            try
            {
                nBytesRec = socketLevel2.EndReceive(asyn);
                watchReadLevel2 = true;
                var sTmp = Encoding.ASCII.GetString(dataLevel2, 0, nBytesRec);
                sTmp = pszBuffer_Level2 + sTmp;
                pszBuffer_Level2 = string.Empty;

                while (sTmp.Length > 0)
                {
                    var messageIndex = sTmp.IndexOf("\n", StringComparison.Ordinal);
                    if (messageIndex > 0)
                    {
                        var l = sTmp.Substring(0, messageIndex);
                        HandleLevel1(l);
                        sTmp = sTmp.Substring(l.Length + 1);
                    }
                    else
                    {
                        pszBuffer_Level2 = sTmp;
                        sTmp = string.Empty;
                    }
                }
                if (nBytesRec > 0)
                {
                    WaitForData("IqFeedLevel2");
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// The framing guarantees a non-empty line. 'Q' lines are quotes, 'S' lines are system
        /// messages, and lines starting with any other character are ignored.
        /// </summary>
        private void HandleLevel1(string l)
        {
            try
            {
                var requestId = l[0];

                switch (requestId)
                {
                    case 'Q':

                        ProcessL1Quote(l);
                        break;

                    case 'S':

                        SystemMessagesProcess(l);
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Handles status, field-name and disconnect lines, then logs every line it receives,
        /// whatever its type.
        /// </summary>
        private void SystemMessagesProcess(string l)
        {
            try
            {
                if (l.StartsWith("S,STATS"))
                {
                    // The first STATS line sends the field selection and a watch for one symbol,
                    // both on the second socket; the selection fixes which columns later quote
                    // lines carry.
                    if (!sent)
                    {
                        logger.AddLog(LogEntryType.Normal, "Send IQFeed SELECTUPDATEFIELDNAMES");
                        SendRequestToIQFeed("IqFeedLevel2", "S,SELECT UPDATE FIELDS," + "Symbol" + "," + "Bid" + "," + "Ask" + "," + "Change" + "," + "Percent Change" + "," + "Most Recent Trade" + "," + "Most Recent Trade Size" + "," + "Most Recent Trade Time" + "," + "Most Recent Trade Date" + "," + "Open" + "," + "Bid Size" + "," + "Ask Size" + "," + "Open interest" + "\r\n");
                        SendRequestToIQFeed("IqFeedLevel2", "S,WATCH," + "BP.FX12" + "," + "\r\n");
                        sent = true;
                    }

                    // Acts only on the change from not connected to connected, so repeated
                    // Connected lines do nothing, and the first socket is opened only while it is
                    // still null.
                    if (!IsConnected && l.Contains(",Connected,"))
                    {
                        SetConnectionState(true);

                        ObjectFactory.GetInstance<MidiSynthPlayer>().PlayAlert("MarketDataConnectionLost");
                        logger.AddLog(LogEntryType.Debug, "IQ Feed connection established");

                        if (socket == null)
                        {
                            EnableClient();
                        }
                    }

                    // The test above needs a comma right before "Connected", so a "Not Connected"
                    // status does not match it and is handled here instead.
                    if (IsConnected && l.Contains("Not Connected"))
                    {
                        ObjectFactory.GetInstance<MidiSynthPlayer>().PlayAlert("MarketDataConnectionLost");
                        logger.AddLog(LogEntryType.Error, "IQ Feed connection lost");
                        SetConnectionState(false);
                    }
                }

                // Columns from index 2 on are stored under index minus one. For example,
                // "S,FIELDNAMES,Symbol,Bid" gives {1:Symbol, 2:Bid}, which matches a quote line
                // "Q,ABC,1.5" where index 1 is the symbol and index 2 is the bid.
                if (l.Contains("FIELDNAMES,"))
                {
                    var colTest = l.Split(',').ToList();

                    fieldNames = new Dictionary<int, string>();
                    for (int i = 2; i < colTest.Count; i++)
                    {
                        fieldNames.Add(i - 1, colTest[i]);
                    }
                }

                if (l.StartsWith("S,SERVER DISCONNECTED"))
                {
                     logger.AddLog(LogEntryType.Debug, "Server disconnected");
                }
                logger.AddLog(LogEntryType.Normal, l);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
        
        /// <summary>
        /// Connects the first socket on its registry port, arms its read before sending the request
        /// so no reply is missed, and creates the shared queue before the price feed task starts.
        /// Any error is logged with its message only.
        /// </summary>
        private void EnableClient()
        {
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                var ip = IPAddress.Parse("127.0.0.1");
                var level1Port = RegistryRead("IqFeedLevel1");
                var ipEndPoint = new IPEndPoint(ip, level1Port);
                socket.Connect(ipEndPoint);
                WaitForData("IqFeedLevel1");
                SendRequestToIQFeed("IqFeedLevel1", StringLookup.GetString(-653284159));

                if (QueueHandler == null)
                {
                    QueueHandler = new MessageQueueHandler();
                }

                Task.Factory.StartNew(StartClient);

                logger.AddLog(LogEntryType.Normal, "IQFeed established ");
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, string.Format("[IQFeedEnableClient]: {0} ", ex.Message));
            }
        }

        /// <summary>
        /// Turns one quote line into one message for each 'C', 'b' or 'a' character in the Change
        /// column. Fails and logs while fieldNames is null or lacks a requested name, because First
        /// throws in that case.
        /// </summary>
        private void ProcessL1Quote(string l)
        {
            try
            {
                var sTmp = l.Split(',');

                for (int i = 0; i < sTmp.Length; i++)
                {
                    // Empty columns become "0" so the numeric conversions below do not fail on
                    // them; an empty trade size, for example, reads as 0.
                    if (string.IsNullOrEmpty(sTmp[i]))
                    {
                        sTmp[i] = "0";
                    }
                }

                var name = sTmp[fieldNames.First(a => a.Value == "Symbol").Key];
                var price = double.Parse(sTmp[fieldNames.First(a => a.Value == StringLookup.GetString(-653285279)).Key], CultureInfo.InvariantCulture);
                var open = sTmp[fieldNames.First(a => a.Value == "Open").Key];
                var volume = sTmp[fieldNames.First(a => a.Value == "Most Recent Trade Size").Key].ToInt();
                var bid = sTmp[fieldNames.First(a => a.Value == StringLookup.GetString(-653285355)).Key];
                var ask = sTmp[fieldNames.First(a => a.Value == StringLookup.GetString(-653285345)).Key];
                var operations = sTmp[fieldNames.First(a => a.Value == "Change").Key];
                var tradeTime = sTmp[fieldNames.First(a => a.Value == "Most Recent Trade Time").Key].ToInt();
                var bidSize = sTmp[fieldNames.First(a => a.Value == "Bid Size").Key].ToInt();
                var askSize = sTmp[fieldNames.First(a => a.Value == "Ask Size").Key].ToInt();

                IContract contract;
                try
                {
                    // A name ending in a digit is read as a root plus a three-character expiry
                    // code, so "XYZ123" matches Symbol "XYZ" with code "123"; any other name must
                    // equal Symbol exactly.
                    if (char.IsDigit(name.ToCharArray()[name.Length - 1]))
                    {
                        contract = contracts.First(c => c.Symbol == name.Substring(0, name.Length - 3) && Utils.GetShortExpiryCodeFromDate(c.ExpiryDate) == name.Substring(name.Length - 3));
                    }
                    else
                    {
                        contract = contracts.First(c => c.Symbol == name);
                    }
                }
                catch (InvalidOperationException)
                {
                    contracts = ObjectFactory.GetInstance<InstrumentManager>().GetInstruments();
                    if (char.IsDigit(name.ToCharArray()[name.Length - 1]))
                    {
                        contract = contracts.First(c => c.Symbol == name.Substring(0, name.Length - 3) && Utils.GetShortExpiryCodeFromDate(c.ExpiryDate) == name.Substring(name.Length - 3));
                    }
                    else
                    {
                        contract = contracts.First(c => c.Symbol == name);
                    }
                }
                var eventSymbol = contract.GenericSymbol + contract.ExpiryDate;

                // Shared prefix of key=value pairs. AppendHeader("", "X", "2") gives "2=X ", and
                // every pair ends in a space.
                var header = string.Empty;

                header = AppendHeader(header, eventSymbol, "2");
                header = AppendHeader(header, name, "MarketSymbol");
                header = AppendHeader(header, open, "MarketOpen");
                header = AppendHeader(header, tradeTime.ToString(), "5");
                header = AppendHeader(header, "{0}", "7");
                header = AppendHeader(header, "-1", "86");
                header = AppendHeader(header, "0", "10");

                // 'C' sets key 4 to 2 and key 6 to the trade price, with the trade size as volume.
                // 'b' and 'a' set key 4 to 0 or 1 and key 6 to the bid or ask, with that side's
                // size as volume. All three pass the trade price to the queue, carry bid as 87 and
                // ask as 88, and "Cb" yields two messages.
                foreach (var c in operations.ToCharArray())
                {
                    if (c == 'C')
                    {
                        var message = AppendHeader(header, "2", "4");
                        message = AppendHeader(message, price.ToString(CultureInfo.InvariantCulture), "6");
                        message = AppendHeader(message, bid, "87");
                        message = AppendHeader(message, ask, "88");
                        FeedLevel1Queue(price, volume, eventSymbol, message);
                    }
                    if (c == 'b')
                    {
                        var message = AppendHeader(header, "0", "4");
                        message = AppendHeader(message, bid, "6");
                        message = AppendHeader(message, bid, "87");
                        message = AppendHeader(message, ask, "88");
                        strBid = bid;
                        FeedLevel1Queue(price, bidSize, eventSymbol, message);
                    }
                    if (c == 'a')
                    {
                        var message = AppendHeader(header, "1", "4");
                        message = AppendHeader(message, ask, "6");
                        message = AppendHeader(message, bid, "87");
                        message = AppendHeader(message, ask, "88");
                        strAsk = ask;
                        FeedLevel1Queue(price, askSize, eventSymbol, message);
                    }
                }
            }
            catch ( Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Trims the trailing space and turns each remaining space into '|', so "2=X 6=1.5 "
        /// becomes "2=X|6=1.5"; spaces inside values are replaced too. Fails and logs while
        /// QueueHandler is null.
        /// </summary>
        private void FeedLevel1Queue(double price, int volume, string eventSymbol, string message)
        {
            try
            {
                var op = message.Trim().Replace(' ', '|');
                var messageItem = new MessageItem('2', eventSymbol, '0', op, price)
                {
                   Volume = volume
                };
                QueueHandler.Enqueue(messageItem);
            }
            catch ( Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        private string AppendHeader(string header, string value, string key)
        {
            header += string.Format("{2}={1}{0}", " ", value, key);
            return header;
        }

        /// <summary>
        /// Makes the container hand out this same instance whenever IConnection is resolved.
        /// </summary>
        private void ConfigureContainer(ConfigurationExpression x)
        {
            x.For<IConnection>().Singleton().Use(this);
        }

        /// <summary>
        /// Runs on the task started by EnableClient and passes the contracts as they stand at that
        /// moment.
        /// </summary>
        private void StartClient()
        {
            new IqFeedPriceFeed(contracts);
        }
    }
}
