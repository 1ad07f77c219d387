/*
 * Hosts a MainForm window that turns market data from a charting platform into sound. The data
 * arrives as text messages over a local named pipe. The constructor parses an XML settings string
 * and stores the tick size, symbol name and settings name. It then picks saved settings by name or
 * deserializes them from the same XML, creates and initializes the form, and starts a background
 * pipe reader. The reader routes each message by its prefix: save settings (persist and reply with
 * the saved name), update settings (rebuild and reinitialize), or trade data for this symbol.
 * Trade data is rounded to the tick size and handed to the form on its UI thread under _padLock.
 * The nested serializable classes mirror the SettingsHandler types and are copied into them when
 * settings are loaded.
 */
using MidiSynth;
using DorvoLor.Lib;
using StructureMap;
using StructureMap.Configuration.DSL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Linq;
using ZeroMQ;
using DorvoLor.Core;
using CC = DorvoLor.Core;
using DorvoLor.Logger.Logging;
using System.Xml;
using System.Xml.Serialization;

namespace DorvoLor.UI
{
    public class Host
    {
        private static string _baseIp;
        /// <summary>
        /// Serializes InitializePriceSquawk, trade dispatch and the restart cleanup, so calls
        /// queued to the form from the pipe thread and the message thread cannot interleave their
        /// queuing.
        /// </summary>
        private readonly object _padLock = new object();
        /// <summary>
        /// Static so the nested PriceSquawkSettingsClass can log through Host._logger; it is
        /// assigned in the constructor.
        /// </summary>
        private static ILogger _logger;
        /// <summary>
        /// Publisher socket created in RegisterZmqSubscriptionsCallbacks; NewGlobalHotkey and
        /// OnAppMessageReceiveReady send their frames on it.
        /// </summary>
        private ZSocket _socketAppMsgOut;
        private CC.IContract _contract;

        private List<string> _soundList = new List<string>();
        /// <summary>
        /// Last size and location seen while the window was in the Normal state.
        /// GetSettingsCollection reports these in place of the live values while the form is
        /// minimized.
        /// </summary>
        private Size _formSize = new Size(280, 740);
        private Point _formLocation = new Point(0, 0);

        private MainForm.Platform _platform = MainForm.Platform.SierraChart;

        /// <summary>
        /// Holds the symbol returned by ApplySettings and is passed to MainForm.Initialize. In
        /// RegisterZmqSubscriptionsCallbacks, a non-empty value is what enables the trade
        /// subscription.
        /// </summary>
        string _requestId;
        /// <summary>
        /// Set to true by OnAppMessageReceiveReady just before it closes the form, so that
        /// PsFormClosed builds a new form instead of killing the process.
        /// </summary>
        private bool _restart;
        private MainForm _ps;
        private SettingsHandler.SettingsCollection _settings;
        /// <summary>
        /// Previous inside bid and ask stored by GetBidAskEvent. Both start at 0, so the first bid
        /// above zero counts as a rise and the first positive ask as a rise in the ask.
        /// _lastBidPrice also serves as the starting price whenever the form is reinitialized.
        /// </summary>
        private double _lastBidPrice;
        private double _lastAskPrice;
        private static int _basePort;
        private string _name;
        private bool _startTest;
        private readonly int _midiPortNumber;
        private MidiSynthPlayer _midiDriver;
        private NamedPipeClientStream _pipeStream;
        /// <summary>
        /// Name of the saved settings entry in use. The value "Workspace", or a name not found in
        /// the saved list, makes a save create a new entry.
        /// </summary>
        private string _settingsName;
        /// <summary>
        /// Price increment that every price is snapped to; _tickMultiplier holds its reciprocal so
        /// rounding can multiply instead of divide.
        /// </summary>
        private double _tickSize;
        private double _tickMultiplier;

        /// <summary>
        /// This class provides a Sierra Chart specific host class for the PriceSquawk application. 
        /// It enables the communication between SC and PS using messages sent over a named pipe. 
        /// </summary>
        public Host(string settings)
        {
            try
            {
                // Both lookups come from the StructureMap container, so it must be configured
                // before a Host is built.
                var cfg = ObjectFactory.GetInstance<CC.SettingsBag>();

                _logger = ObjectFactory.GetInstance<ILogger>();
              

                // Every single quote becomes a double quote, which lets XML written with
                // single-quoted attributes parse. Any apostrophe inside a value is converted as
                // well.
                var content = XElement.Parse(settings.Replace('\'', '\"'));
                // Sets the tick size and multiplier, _name, _settingsName and the log path, and
                // returns the symbol that becomes the request id.
                _requestId = ApplySettings(content);

                var settingsName = content.GetElementValue("SettingsName").Trim();
                if (!string.IsNullOrEmpty(settingsName))
                {
                    // The saved entry is matched on the exact trimmed name. If no entry matches,
                    // the settings are deserialized from the incoming XML instead.
                    var savedSettings = SettingsHandler.GetPriceSquawkSavedXmlSettings().SettingsList.FirstOrDefault(x => x.SettingsName == settingsName);
                    _settings = (savedSettings != null) ? savedSettings : GetPriceSquawkSettingsCollection(content);
                }
                else
                {
                    _settings = GetPriceSquawkSettingsCollection(content);
                }
                _platform = MainForm.Platform.SierraChart;

                // The form is created before InitializePriceSquawk runs, because that method
                // dereferences _ps right away.
                _ps = new MainForm();

                _ps.Text = _name;

                // PsFormClosed decides between restarting the form and ending the process,
                // depending on _restart.
                _ps.FormClosed += PsFormClosed;
                _ps.SettingsChanged += SaveSettingsEvent;

                // Initializes with a starting price of 0, which rounds to 0. While
                // _ps.IsInitialized is false, the first trade message initializes the form again
                // using its own price.
                this.InitializePriceSquawk(0.0);
                
                // The pipe name is read from an element of the settings XML. The reader starts
                // last so that incoming messages find a form and settings already in place.
                RegisterPipeMessageCallbacks(content.Element(CC.Utils.SIERRA_CHART_PIPE_ID).Value);

            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Connects to the named pipe on the local machine and reads messages until the server
        /// closes it. Settings requests are answered on the same pipe, and trade messages are
        /// forwarded to OnTradesReceiveReady.
        /// </summary>
        private void RegisterPipeMessageCallbacks(string pipeName)
        {
            _logger.AddLog(LogEntryType.Information,"Initializing PriceSquawk pipes from Sierra Chart. Pipename: " + pipeName);

            // Because the lambda is async, the task returned by StartNew completes at the first
            // await. The constructor does not wait for it, so it returns while Connect may still
            // be blocking.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    // The Asynchronous option lets ReadAsync and WriteAsync use overlapped I/O
                    // rather than blocking a pool thread. The using block closes the pipe whether
                    // the loop breaks, returns or throws.
                    using (var pipeStream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.WriteThrough | PipeOptions.Asynchronous))
                    {
                        // Blocks until a server with this pipe name exists on the local machine.
                        pipeStream.Connect();
                        // Message mode makes each read return no more than one pipe message. A
                        // message longer than the 1024-byte buffer arrives over several reads,
                        // which is why the update-settings branch keeps reading.
                        pipeStream.ReadMode = PipeTransmissionMode.Message;

                        var buffer = new byte[1024];
                        while (true)
                        {
                            var byteCount = await pipeStream.ReadAsync(buffer, 0, buffer.Length);
                            // A zero-byte read means the server closed the pipe. The loop ends,
                            // the pipe is disposed and the task finishes, with no reconnect
                            // attempt.
                            if (byteCount == 0)
                            {
                                break;
                            }
                            var message = Encoding.UTF8.GetString(buffer, 0, byteCount);
                            // Messages start with "<MESSAGE_TYPE>=<kind>". Only the three prefixes
                            // tested here are acted on, and all other messages are dropped.
                            if (message.StartsWith($"{CC.Utils.MESSAGE_TYPE}={CC.Utils.SAVE_SETTINGS}"))
                            {
                                // Takes a snapshot of the form's current settings and loads the
                                // whole saved list, so that only the matching entry gets added or
                                // replaced.
                                var currentSettings = SettingsHandler.GetSettingsCollection(this._ps);
                                var settingsName = this._settingsName;
                                var settings = SettingsHandler.GetPriceSquawkSavedXmlSettings();
                                var index = settings.SettingsList.FindIndex(x => x.SettingsName.Equals(currentSettings.SettingsName));
                                // A new entry is named after the pipe followed by an underscore
                                // and the local date in eight-digit year-month-day form.
                                // _settingsName is updated so the next save replaces this entry
                                // instead of adding another.
                                if (settingsName == "Workspace" || index == -1)
                                {
                                    currentSettings.SettingsName = $"{pipeName}_{DateTime.Now:yyyyMMdd}";
                                    settings.SettingsList.Add(currentSettings);
                                    this._settingsName = currentSettings.SettingsName;
                                }
                                else
                                {
                                    settings.SettingsList[index] = currentSettings;
                                }
                                
                                // Writes the full settings list back, not only the entry that
                                // changed.
                                SettingsHandler.SaveSettingsToXml(settings);
                                
                                // Replies with the saved name followed by CRLF, so the pipe server
                                // learns the name to send back later as SettingsName.
                                var settingsBytes = Encoding.UTF8.GetBytes(currentSettings.SettingsName + "\r\n");
                                await pipeStream.WriteAsync(settingsBytes, 0, settingsBytes.Length);
                            }
                            else if (message.StartsWith($"{CC.Utils.MESSAGE_TYPE}={CC.Utils.UPDATE_SETTINGS}"))
                            {
                                // The XML can span several pipe messages, so the reads are
                                // appended until the closing root tag appears. If the pipe closes
                                // midway, the method returns, which also disposes the pipe and
                                // ends the reader.
                                var settingsMessage = message;

                                do
                                {
                                    byteCount = await pipeStream.ReadAsync(buffer, 0, buffer.Length);
                                    if (byteCount == 0)
                                    {
                                        return;
                                    }
                                    message = Encoding.UTF8.GetString(buffer, 0, byteCount);
                                    settingsMessage += message;
                                }
                                while (!settingsMessage.Contains("</ApplicationSettingCollection>"));

                                // The accumulated text is split into key/value pairs, and the XML
                                // key holds the serialized settings that CreateSettingsMessage
                                // produces.
                                var messageDictionary = settingsMessage.ToMessageDictionary();
                                var xml = messageDictionary[CC.Utils.XML];
                                var settingsContent = XElement.Parse(xml);

                                // Replaces the live settings and reinitializes the form, using the
                                // last bid as its starting price.
                                this._settings = this.GetPriceSquawkSettingsCollection(settingsContent);
                                this.InitializePriceSquawk(_lastBidPrice);
                            }
                            else if (message.StartsWith($"{CC.Utils.MESSAGE_TYPE}={this._name}"))
                            {
                                this.OnTradesReceiveReady(message);
                            }
                        }
                    }

                }
                catch (Exception innerEx)
                {
                    // Any exception ends the reader task for good after logging, because the read
                    // loop lies inside this try block.
                    _logger.AddLog(LogEntryType.Error,$"{innerEx.Message}{Environment.NewLine}{innerEx.InnerException}");

                }
            });
        }

        /// <summary>
        /// Alternative ZeroMQ wiring. It starts a trade listener only when a request id exists and
        /// always starts an application-message listener. It also registers a PUB socket as the
        /// container singleton, so later ZSocket lookups return this same socket.
        /// </summary>
        private void RegisterZmqSubscriptionsCallbacks(XElement content, CC.SettingsBag bag)
        {
            _logger.AddLog(LogEntryType.Information,"Initializing Sierra desktop version.");
            
            var ctx = ObjectFactory.GetInstance<ZContext>();

            if (!string.IsNullOrEmpty(_requestId))
            {
                var symbol = content.GetElementValue("Symbol");
                var expiryDate = content.GetElementValue("ExpiryDate");

                // Here the title is the symbol joined directly to the expiry date, with no
                // separator.
                _name = symbol + expiryDate;

                Task.Factory.StartNew(() =>
                {
                    var tradeListener = new CC.SubscriptionListener(CC.Utils.SetSubscription(_requestId));
                    tradeListener.ListnerUpdate += OnTradesReceiveReady;

                    tradeListener.Run(bag.GetString(CC.SettingsKeys.L1_Pub));
                });
            }
            else
            {
                _name = "Instrument unknown";
            }

            Task.Factory.StartNew(() =>
            {
                var appMsgListener = new CC.SubscriptionListener();
                appMsgListener.ListnerUpdate += OnAppMessageReceiveReady;

                appMsgListener.Run(bag.GetString(CC.SettingsKeys.AppMessage_Pub));
            });

            _socketAppMsgOut = new ZSocket(ctx, ZSocketType.PUB);
            // The socket is registered before it is resolved and connected, so any other component
            // that asks the container for a ZSocket gets this connected publisher.
            ObjectFactory.Configure(x => x.For<ZSocket>().Singleton().Use(_socketAppMsgOut));
           
            ObjectFactory.GetInstance<ZSocket>().Connect(bag.GetString(CC.SettingsKeys.AppMessage_Push));
        }

        /// <summary>
        /// Handles the form's SettingsChanged event and reacts only to the "Form" setting. Geometry
        /// is cached only in the Normal state, so maximizing or minimizing does not overwrite the
        /// restore size and position.
        /// </summary>
        private void SaveSettingsEvent(object sender, MainForm.SettingsChangedEventArgs e)
        {
            try
            {
                if (e.SettingName.Equals("Form"))
                {
                    if (_ps.WindowState == FormWindowState.Normal)
                    {
                        _formSize = _ps.Size;
                        _formLocation = _ps.Location;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Sends a global hotkey change over the publisher socket. A value containing "Remove" is
        /// split at colons, and only the text before the first colon is sent as the key to remove.
        /// </summary>
        private void NewGlobalHotkey(object sender, HotkeyForm.HotkeyChangedEventArgs e)
        {
            try
            {
                var msg = string.Empty;

                if (!e.Hotkey.Contains("Remove"))
                {
                    msg = msg.AddValuePair(e.Hotkey, CC.Utils.GLOBAL_HOTKEY);
                }
                else
                {
                    var keys = e.Hotkey.Split(':');

                    msg = msg.AddValuePair(keys[0], CC.Utils.REMOVE_HOTKEY);
                }

                // After trimming, every remaining space becomes "|", which joins the pairs the way
                // CreateSettingsMessage does.
                msg = msg.Trim().Replace(" ", "|");

                _socketAppMsgOut.SendFrame(new ZFrame(msg, Encoding.UTF8));
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Public property exposing the running instance of the PriceSquawk core.
        /// </summary>
        public MainForm Instance { get => _ps; }

        /// <summary>
        /// When a restart is pending, a fresh form is built with the current name and settings,
        /// initialized at the last bid price, and _restart is cleared. Otherwise, closing the form
        /// ends the whole process.
        /// </summary>
        private void PsFormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (this._restart)
                {
                    _logger.AddLog(LogEntryType.Information, "PriceSquawk restarted.");

                    // The closed form cannot be reused, so a new instance is created and only its
                    // FormClosed handler is attached again.
                    _ps = new MainForm();

                    _ps.Text = _name;
                    _ps.FormClosed += PsFormClosed;

                    this.InitializePriceSquawk(_lastBidPrice);

                    this._restart = false;
                }
                else
                {
                    var msg = "";
                    msg = AddValuePair(msg, _midiPortNumber.ToString(), CC.Utils.MIDI_PORT);

                    // Kill ends the process immediately; no further code in this handler runs.
                    Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        public int Re { get; set; }

        /// <summary>
        /// Only logs the depth event and its price; nothing is forwarded to the form.
        /// </summary>
        public void UpdateDepthData(int insideEvent, double eventPrice)
        {
            try
            {
                _logger.AddLog(LogEntryType.Error, "New L2 data: " + insideEvent + "\t" + eventPrice);
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Retrieve the host parameters used when starting up the current instance of PriceSquawk core.
        /// </summary>
        /// <returns>The SettingsCollection instance containing the current runtime values specific to this host application.</returns>
        public SettingsCollection GetSettingsCollection()
        {
            // Builds a host-side snapshot of the form's settings, to be serialized by
            // CreateSettingsMessage. Returns null if reading the form throws.
            try
            {
                var s = new SettingsCollection();

                s.Symbol = this._settings.Symbol;

                s.Dimensions = new Dimensions();
                //------check for minimizesd condition---
                s.Dimensions.Top = _ps.WindowState == FormWindowState.Minimized ? this._formLocation.Y : _ps.Top;
                s.Dimensions.Left = _ps.WindowState == FormWindowState.Minimized ? this._formLocation.X : _ps.Left;
                s.Dimensions.Height = _ps.WindowState == FormWindowState.Minimized ? this._formSize.Height : _ps.Height;
                s.Dimensions.Width = _ps.WindowState == FormWindowState.Minimized ? this._formSize.Width : _ps.Width;

                // Before the form is initialized, only Symbol and Dimensions are filled, and every
                // other field keeps the SettingsCollection constructor defaults.
                if (_ps.IsInitialized)
                {
                    s.Options = _ps.Options;
                    s.SettingsName = _ps.SettingsName;
                    s.Name = _ps.Text;
                    // Connection and logging fields are written as empty strings, so a snapshot
                    // never carries the host's address, port or log path.
                    s.BaseIp = "";
                    s.BasePort = "";
                    s.LogPath = "";
                    s.HeartBeat = "";
                    s.MinVol = _ps.MinVol;
                    s.MidVol = _ps.MidVol;
                    s.MaxVol = _ps.MaxVol;
                    s.MinSoundVol = _ps.MinSoundVol;
                    s.MidSoundVol = _ps.MidSoundVol;
                    s.MaxSoundVol = _ps.MaxSoundVol;
                    s.NoteDuration = _ps.NoteDuration;
                    s.AlertDuration = _ps.AlertDuration;
                    s.TimeWindow = _ps.TimeWindow;
                    s.AutoCenter = _ps.AutoCenter;
                    s.AggregateVolume = _ps.AggregateVolume;
                    s.LeftSpeaker = _ps.LeftSpeaker;
                    s.RightSpeaker = _ps.RightSpeaker;
                    s.TradeBidSound = _ps.TradeBidSound;
                    s.TradeAskSound = _ps.TradeAskSound;
                    s.AlertSound = _ps.AlertSound;
                    s.SoundInterval = _ps.SoundInterval;
                    s.TradeSoundsEnabled = _ps.TradeSoundsEnabled;
                    s.AlertSoundsEnabled = _ps.AlertSoundsEnabled;
                    s.VolumeControlEnabled = _ps.VolumeControlEnabled;
                    s.NewBidAskEnabled = _ps.NewBidAskEnabled;
                    s.NewPriceOnlyEnabled = _ps.NewPriceOnlyEnabled;
                    s.StereoSelected = _ps.StereoSelected;
                    s.MonoSelected = _ps.MonoSelected;
                    s.LeftSpeakerSelected = _ps.LeftSpeakerSelected;
                    s.VolumeAtPriceEnabled = _ps.VolumeAtPriceEnabled;
                    s.VolumeInTimeEnabled = _ps.VolumeInTimeEnabled;
                    s.SmartVolumeEnabled = _ps.SmartVolumeEnabled;
                    s.AggregateVolumeEnabled = _ps.AggregateVolumeEnabled;
                    s.BidAskPitchEnabled = _ps.BidAskPitchEnabled;
                    s.AutoCenterEnabled = _ps.AutoCenterEnabled;
                    s.AlwaysOnTop = _ps.AlwaysOnTop;
                    s.AlertsList = _ps.AlertsList;
                    s.LocalHotkeys = _ps.LocalHotkeys;
                    var grid = _ps.DataGridLayout;
                    
                    // Each grid column is copied into the host's ColumnOrderItem type so that
                    // XmlSerializer can write it under GridLayout.
                    s.DataGridLayout = new List<ColumnOrderItem>();
                    foreach(var column in grid)
                    {
                        s.DataGridLayout.Add(new ColumnOrderItem()
                        {
                            ColumnIndex = column.ColumnIndex,
                            DisplayIndex = column.DisplayIndex,
                            Visible = column.Visible,
                            Width = column.Width
                        });
                    }
                }

                return s;
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return null;
        }

        /// <summary>
        /// Apply a series of values to use for host platform specific parameters.
        /// </summary>
        /// <param name="content">The XElement collection containing the user selected values.</param>
        /// <returns>The symbol used to subscribe to trade data from.</returns>
        public string ApplySettings(XElement content)
        {
            // Reads the tick size, symbol, settings name and log path from the XML. Returns the
            // symbol, or null when any step throws.
            try
            {
                var cfg = ObjectFactory.GetInstance<CC.SettingsBag>();
                
                var symbol = content.GetElementValue("Symbol");
                _tickSize = content.GetElementValue("TickSize").ToDouble();
                // Example: a TickSize of 0.25 gives a multiplier of 4. A TickSize of 0 does not
                // throw here, because double division yields an infinite multiplier.
                _tickMultiplier = 1 / _tickSize;
                // _name serves both as the form title and as the message type that identifies
                // trade messages on the pipe.
                _name = symbol;

                this._settingsName = content.GetElementValue("SettingsName");

                // An empty LogPath element falls back to a PriceSquawk\Log folder inside the
                // user's Personal folder.
                cfg.SetValue(CC.SettingsKeys.Log_Path, content.GetElementValue("LogPath") != string.Empty ? content.GetElementValue("LogPath") : Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriceSquawk\\Log");

                return symbol;
                
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return null;
        }

        /// <summary>
        /// Used to convert a serialized trade message into its equivalent data values.
        /// </summary>
        /// <param name="message">The encoded message.</param>
        private void OnTradesReceiveReady(string message)
        {
            // Parses one trade or quote message and forwards it to the form. Throws are logged, so
            // a malformed message is dropped without stopping the pipe reader.
            try
            {
                var eventDictionary = message.ToMessageDictionary();

                // Invariant culture means a dot is always the decimal separator, whatever the
                // machine's locale. Price, volume and type must be present, or the dictionary
                // lookup throws.
                var px = double.Parse(eventDictionary[CC.Utils.PRICE], CultureInfo.InvariantCulture);
                var vol = double.Parse(eventDictionary[CC.Utils.VOLUME], CultureInfo.InvariantCulture);
                var type = eventDictionary[CC.Utils.TYPE].ToInt();

                if (_ps != null)
                {
                    // While the form is not initialized, the message only supplies the starting
                    // price and is not played. IsInitialized is set here, so later messages take
                    // the else branch.
                    if (!_ps.IsInitialized)
                    {
                        InitializePriceSquawk(px);
                        _ps.IsInitialized = true;
                    }
                    else
                    {
                        // BeginInvoke only queues the delegate and returns, so the lock covers the
                        // queuing and the order of bid and ask bookkeeping, not the form's
                        // drawing.
                        lock (_padLock)
                        {
                            // A biddata message is a trade that also carries the current bid, ask
                            // and direction. All three prices are snapped to the tick size before
                            // reaching the form.
                            if (type == (int)CC.Utils.L1EventTypes.biddata)
                            {
                                var ask = double.Parse(eventDictionary[CC.Utils.ASK_PRICE], CultureInfo.InvariantCulture);
                                var bid = double.Parse(eventDictionary[CC.Utils.BID_PRICE], CultureInfo.InvariantCulture);

                                var direction = eventDictionary[CC.Utils.DIRECTION].ToInt();

                                // The pipe reader runs on a pool thread, so the form update is
                                // marshalled to its UI thread.
                                if (_ps.InvokeRequired)
                                {
                                    _ps.BeginInvoke(
                                        (MethodInvoker)(() =>
                                        {
                                            _ps.UpdateTickData(RoundToTickSize(px), vol, RoundToTickSize(bid), RoundToTickSize(ask), direction);
                                        }));
                                }
                                else
                                {
                                    _ps.UpdateTickData(RoundToTickSize(px), vol, RoundToTickSize(bid), RoundToTickSize(ask), direction);
                                }
                            }
                            else
                            {
                                // Any other type is a bid or ask quote. GetBidAskEvent updates the
                                // last bid or ask right away on this thread, before the queued UI
                                // call runs.
                                var bidAskEvent = GetBidAskEvent(px, type);

                                if (_ps.InvokeRequired)
                                {
                                    _ps.BeginInvoke((MethodInvoker)delegate ()
                                    {
                                        // Volume is truncated to an int, so 12.7 becomes 12.
                                        _ps.UpdateDepthData(bidAskEvent, RoundToTickSize(px), (int)vol);
                                    });
                                }
                                else
                                {
                                    _ps.UpdateDepthData(bidAskEvent, RoundToTickSize(px), (int)vol);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Initialize the PriceSquawk core using the user selected parameter values.
        /// </summary>
        /// <param name="px">Initial starting price for the session.</param>
        private void InitializePriceSquawk(double px)
        {
            // Sets the title and calls MainForm.Initialize with the tick size, the rounded
            // starting price, the request id, the current settings and the platform code. The
            // queued lambda reads the fields when it runs on the UI thread, not when it is queued.
            try
            {
                lock (_padLock)
                {
                    if (_ps.InvokeRequired)
                    {
                        _ps.BeginInvoke(
                                        (MethodInvoker)(() =>
                                        {
                                            _ps.Text = _name;
                                            _ps.Initialize(_tickSize, RoundToTickSize(px), true, _requestId, _settings, (int)_platform);
                                        }));
                    }
                    else
                    {
                        _ps.Text = _name;
                        _ps.Initialize(_tickSize, RoundToTickSize(px), true, _requestId, _settings, (int)_platform);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        ///<summary>This binds the direction value to our event type enum.</summary>
        private int GetBidAskEvent(double px, int type)
        {
            // Type 0 is a bid and type 1 an ask. Example with the last bid at 100.00: a bid of
            // 100.25 gives InsideBidGreen, then 100.00 gives InsideBidRed, and a repeat of 100.00
            // gives InsideBidWhite. For asks the colours are reversed, so a lower ask is green.
            // Any other type returns 0 and leaves both last prices unchanged.
            try
            {
                var evt = 0;
                if (type == 0) //bid
                {
                    if (px > _lastBidPrice)
                    {
                        evt = (int)CC.Inside.InsideBidGreen;
                    }
                    else if (px < _lastBidPrice)
                    {
                        evt = (int)CC.Inside.InsideBidRed;
                    }
                    else
                    {
                        evt = (int)CC.Inside.InsideBidWhite;
                    }

                    // The new price is stored only after the comparison, so the next quote is
                    // compared with this one.
                    _lastBidPrice = px;
                }
                else if (type == 1) //ask
                {
                    if (px < _lastAskPrice)
                    {
                        evt = (int)CC.Inside.InsideAskGreen;
                    }
                    else if (px > _lastAskPrice)
                    {
                        evt = (int)CC.Inside.InsideAskRed;
                    }
                    else
                    {
                        evt = (int)CC.Inside.InsideAskWhite;
                    }

                    _lastAskPrice = px;
                }

                return evt;
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            // -1 is returned only when the method throws.
            return -1;
        }

        /// <summary>
        /// Handler for when PriceSquawk core sends a new message intended for the host client.
        /// </summary>
        /// <param name="message">The message in serialized format.</param>
        private void OnAppMessageReceiveReady(string message)
        {
            // Handles messages published on the application-message channel. A save request is
            // answered with the current settings, "91" messages trigger hotkey actions, and "93"
            // messages restart the form.
            try
            {

                if (message.StartsWith($"{CC.Utils.MESSAGE_TYPE}={CC.Utils.SAVE_SETTINGS}"))
                {
                    // The reply carries UPDATE_SETTINGS and the full settings XML, in the same
                    // format the pipe reader accepts.
                    var settings = this.CreateSettingsMessage();

                    _socketAppMsgOut.SendFrame(new ZFrame(settings, Encoding.UTF8));
                }
                else if (message.StartsWith("91"))
                {
                    HandleHotkey(message);
                }
                else if (message.StartsWith("93"))
                {
                    var port = message.ToMessageDictionary();
                    var portNumber = port["93"];

                    // The "93" value is a comma-separated list, and Split returns at least one
                    // element even when the value is empty.
                    this._soundList = portNumber.Split(',').ToList();
                    if (this._soundList.Count > 0)
                    {
                        // _restart must be set before Close, because the FormClosed handler reads
                        // it to decide between rebuilding the form and killing the process.
                        this._restart = true;

                        lock (this._padLock)
                        {
                            if (this._ps.InvokeRequired)
                            {
                                _ps.BeginInvoke(
                                                (MethodInvoker)(() =>
                                                {
                                                    // Cleanup is queued to the UI thread ahead of the
                                                    // Close below, so it runs before the form is
                                                    // replaced.
                                                    _ps.Cleanup();
                                                }));
                            }
                            else
                            {
                                _ps.Cleanup();
                            }
                        }

                        this._ps.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Maps the four global hotkey names to form actions and ignores any other name. The call
        /// is queued to the UI thread when needed.
        /// </summary>
        private void HandleHotkey(string message)
        {
            try
            {
                var msgDictionary = message.ToMessageDictionary();
                var eventType = msgDictionary["91"];

                if (this._ps.InvokeRequired)
                {
                    switch (eventType)
                    {
                        case "HotkeyGlobalCenter":
                            this._ps.BeginInvoke((MethodInvoker)(() => this._ps.CenterButtonClick()));
                            break;
                        case "HotkeyGlobalMute":
                            this._ps.BeginInvoke((MethodInvoker)(() => this._ps.GlobalMute()));
                            break;
                        case "HotkeyGlobalAckAlerts":
                            this._ps.BeginInvoke((MethodInvoker)(() => this._ps.AcknowledgeAlerts()));
                            break;
                        case "HotkeyGlobalResetVP":
                            this._ps.BeginInvoke((MethodInvoker)(() => this._ps.ResetVp()));
                            break;
                    }
                }
                else
                {
                    switch (eventType)
                    {
                        case "HotkeyGlobalCenter":
                            this._ps.CenterButtonClick();
                            break;
                        case "HotkeyGlobalMute":
                            this._ps.GlobalMute();
                            break;
                        case "HotkeyGlobalAckAlerts":
                            this._ps.AcknowledgeAlerts();
                            break;
                        case "HotkeyGlobalResetVP":
                            this._ps.ResetVp();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Builds "MESSAGE_TYPE=UPDATE_SETTINGS|PROCESS_ID=&lt;pid&gt;", then the PIPE constant,
        /// then "XML=&lt;settings xml&gt; ". Returns null if building fails.
        /// </summary>
        private string CreateSettingsMessage()
        {
            try
            {
                var settings = this.GetSettingsCollection();

                var msg = "";

                msg = this.AddValuePair(msg, CC.Utils.UPDATE_SETTINGS, CC.Utils.MESSAGE_TYPE);
                msg = this.AddValuePair(msg, Process.GetCurrentProcess().Id.ToString(), CC.Utils.PROCESS_ID);

                // The settings are serialized, and only the inner XML of the root is kept.
                // Attributes on the root, including SettingsName and any namespace declarations,
                // are therefore left out of the message.
                var reader = XElement.Parse(CC.Utils.SerializeXml<SettingsCollection>(settings)).CreateReader();
                reader.MoveToContent();
                // The root is rewritten as a bare ApplicationSettingCollection tag, which is the
                // closing tag the pipe reader waits for.
                var xml = "<ApplicationSettingCollection>" + reader.ReadInnerXml() + "</ApplicationSettingCollection>";

                // Spaces are replaced before the XML is appended, so spaces inside the XML
                // survive.
                msg = msg.Trim().Replace(" ", "|");
                msg += CC.Utils.PIPE;
                msg = this.AddValuePair(msg, xml, CC.Utils.XML);

                return msg;
            }
            catch(Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return null;
        }

        /// <summary>
        /// Appends "target=value" plus a trailing space. For example, "" with value "7" and target
        /// "K" gives "K=7 ", and callers later trim the text and turn the spaces into "|".
        /// </summary>
        private string AddValuePair(string msg,string value, string target)
        {
            msg += $"{target}={value}{" "}";
            return msg;
        }

        /// <summary>
        /// PriceSquawk host wrapper for SettingsCollection serializable in project.
        /// </summary>
        [Serializable()]
        [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
        [XmlRoot(ElementName = "ApplicationSettingCollection")]
        public class SettingsCollection
        {
            /// <summary>
            /// Mirrors SettingsHandler.SettingsCollection so XmlSerializer can read the host's XML.
            /// GetPriceSquawkSettingsCollection copies each deserialized value across.
            /// </summary>
            [XmlElement]
            public string BaseIp { get; set; }
            [XmlElement]
            public string BasePort { get; set; }
            [XmlElement]
            public string HeartBeat { get; set; }
            [XmlElement]
            public string LogPath { get; set; }
            [XmlElement]
            public UserOptions Options { get; set; }
            /// <summary>
            /// Written as an attribute of the root element rather than as a child element.
            /// </summary>
            [XmlAttribute]
            public string SettingsName { get; set; }
            [XmlElement]
            public string ExpiryDate { get; set; }
            [XmlElement]
            public string LeftSpeaker { get; set; }
            [XmlElement]
            public string RightSpeaker { get; set; }
            [XmlElement]
            //names of sounds played on a bid trade
            public string TradeBidSound { get; set; }
            [XmlElement]
            //names of sounds played on an ask trade
            public string TradeAskSound { get; set; }
            [XmlElement]
            //names of sounds played on an alert event
            public string AlertSound { get; set; }
            [XmlElement]
            public string SoundInterval { get; set; }
            [XmlElement]
            public int MaxSoundVol { get; set; }
            [XmlElement]
            public long MaxVol { get; set; }
            [XmlElement]
            public int MidSoundVol { get; set; }
            [XmlElement]
            public long MidVol { get; set; }
            [XmlElement]
            public int MinSoundVol { get; set; }
            [XmlElement]
            public long MinVol { get; set; }
            [XmlElement]
            public int NoteDuration { get; set; }
            [XmlElement]
            public int AlertDuration { get; set; }
            [XmlElement]
            public int TimeWindow { get; set; }
            [XmlElement]
            public int AutoCenter { get; set; }
            [XmlElement]
            public int AggregateVolume { get; set; }
            [XmlElement]
            public bool TradeSoundsEnabled { get; set; }
            [XmlElement]
            public bool AlertSoundsEnabled { get; set; }
            [XmlElement]
            public bool VolumeControlEnabled { get; set; }
            [XmlElement]
            public bool NewBidAskEnabled { get; set; }
            [XmlElement]
            public bool NewPriceOnlyEnabled { get; set; }
            [XmlElement]
            public bool StereoSelected { get; set; }
            [XmlElement]
            public bool MonoSelected { get; set; }
            [XmlElement]
            public bool LeftSpeakerSelected { get; set; }
            [XmlElement]
            public bool VolumeAtPriceEnabled { get; set; }
            [XmlElement]
            public bool VolumeInTimeEnabled { get; set; }
            [XmlElement]
            public bool SmartVolumeEnabled { get; set; }
            [XmlElement]
            public bool AggregateVolumeEnabled { get; set; }
            [XmlElement]
            public bool BidAskPitchEnabled { get; set; }
            [XmlElement]
            public bool AutoCenterEnabled { get; set; }
            [XmlElement]
            public bool AlwaysOnTop { get; set; }
            [XmlElement]
            public string Name { get; set; }
            [XmlElement]
            public string Symbol { get; set; }
            [XmlElement]
            public Dimensions Dimensions { get; set; }
            /// <summary>
            /// Serialized as a UserAlerts element holding one AlertPrice element per price.
            /// </summary>
            [XmlArray("UserAlerts")]
            [XmlArrayItem(typeof(double), ElementName = "AlertPrice")]
            public List<double> AlertsList { get; set; }
            [XmlArray("GridLayout")]
            [XmlArrayItem(typeof(ColumnOrderItem), ElementName = "Column")]
            public List<ColumnOrderItem> DataGridLayout { get; set; }
            [XmlArray("LocalHotkeys")]
            [XmlArrayItem(typeof(HotkeySerializable), ElementName = "Hotkey")]
            public List<HotkeySerializable> LocalHotkeys { get; set; }

            /// <summary>
            /// XmlSerializer calls this constructor and then sets only the elements present in the
            /// XML, so missing elements keep these defaults. The default size here is 320 by 740,
            /// which differs from the host's cached 280 by 740.
            /// </summary>
            public SettingsCollection()
            {
                this.Options = new UserOptions();
                this.BaseIp = string.Empty;
                this.BasePort = string.Empty;
                this.HeartBeat = string.Empty;
                this.LogPath = string.Empty;
                this.SettingsName = string.Empty;
                this.ExpiryDate = string.Empty;
                this.LeftSpeaker = "Bid";
                this.RightSpeaker = "Ask";
                this.TradeBidSound = "Sell Female";
                this.TradeAskSound = "Buy Female";
                this.AlertSound = "PriceAlert";
                this.SoundInterval = "Semitone";
                this.Name = string.Empty;
                this.Symbol = string.Empty;
                this.MaxSoundVol = 127;
                this.MaxVol = 20;
                this.MidSoundVol = 70;
                this.MidVol = 5;
                this.MinSoundVol = 40;
                this.MinVol = 0;
                this.NoteDuration = 50;
                this.AlertDuration = 50;
                this.TimeWindow = 30;
                this.AutoCenter = 50;
                this.AggregateVolume = 50;
                this.TradeSoundsEnabled = true;
                this.AlertSoundsEnabled = true;
                this.VolumeControlEnabled = true;
                this.NewBidAskEnabled = false;
                this.NewPriceOnlyEnabled = false;
                this.StereoSelected = true;
                this.MonoSelected = false;
                this.LeftSpeakerSelected = false;
                this.VolumeAtPriceEnabled = false;
                this.VolumeInTimeEnabled = false;
                this.SmartVolumeEnabled = false;
                this.AggregateVolumeEnabled = false;
                this.BidAskPitchEnabled = false;
                this.AutoCenterEnabled = false;
                this.AlwaysOnTop = false;
                this.Dimensions = new Dimensions { Left = 0, Top = 0, Width = 320, Height = 740 };
                this.DataGridLayout = new List<ColumnOrderItem>();
                this.AlertsList = new List<double>();
                this.LocalHotkeys = new List<HotkeySerializable>();
            }
        }

        [Serializable()]
        [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
        [XmlRoot("ApplicationSettings")]
        public class PriceSquawkSettingsClass
        {
            /// <summary>
            /// Saved file layout: an ApplicationSettings root with a UserSettings list of Settings
            /// entries.
            /// </summary>
            [XmlArray("UserSettings")]
            [XmlArrayItem(typeof(SettingsCollection), ElementName = "Settings")]
            public List<SettingsCollection> SettingsList { get; set; }

            public PriceSquawkSettingsClass()
            {
                try
                {
                    // The list is always null at this point, so a fresh empty list is created for
                    // XmlSerializer or callers to fill.
                    if (this.SettingsList == null)
                    {
                        this.SettingsList = new List<SettingsCollection>();
                    }
                }
                catch (Exception ex)
                {
                    Host._logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }
            }
        }

        /// <summary>
        /// Host GUI window positioning coordinates and element wrapper. 
        /// </summary>
        [Serializable()]
        [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
        public class Dimensions
        {
            #region Properties

            public int Top { get; set; }
            public int Left { get; set; }
            public int Height { get; set; }
            public int Width { get; set; }

            #endregion Properties
        }

        [Serializable()]
        [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
        public class ColumnOrderItem
        {
            #region Properties

            /// <summary>
            /// Copied one to one into MainForm.ColumnOrderItem by GetDataGridLayout.
            /// </summary>
            public int DisplayIndex { get; set;}
            public int Width { get; set; }
            public bool Visible { get; set; }
            public int ColumnIndex { get; set; }

            #endregion Properties
        }
        /// <summary>
        /// Get the updated host coordinate positions and element values.
        /// </summary>
        /// <returns>SettingsCollection host specific data value container.</returns>
        private SettingsHandler.SettingsCollection GetPriceSquawkSettingsCollection(XElement content)
        {
            // Deserializes the XML into the host's SettingsCollection and copies the values into a
            // SettingsHandler.SettingsCollection. Returns null if the copy throws.
            try
            {
                var settings = new SettingsCollection();

                try
                {
                    var stringReader = new StringReader(content.ToString());
                    var serializer = new XmlSerializer(typeof(SettingsCollection));
                    // XmlSerializer wraps its failures, including a root element other than
                    // ApplicationSettingCollection, in InvalidOperationException. In that case the
                    // defaults created above are kept.
                    settings = (SettingsCollection)serializer.Deserialize(stringReader);
                }
                catch (InvalidOperationException)
                {
                    //this code just handles the default xml file. It is required
                    _logger.AddLog(LogEntryType.Warning, "Initializing new PriceSquawk with default settings.");
                }

                return new SettingsHandler.SettingsCollection // build settings collection
                {
                    Options = settings.Options,
                    BaseIp = settings.BaseIp,
                    BasePort = settings.BasePort,
                    HeartBeat = settings.HeartBeat,
                    LogPath = settings.LogPath,
                    SettingsName = settings.SettingsName,
                    ExpiryDate = settings.ExpiryDate,
                    LeftSpeaker = settings.LeftSpeaker,
                    RightSpeaker = settings.RightSpeaker,
                    TradeBidSound = settings.TradeBidSound,
                    TradeAskSound = settings.TradeAskSound,
                    AlertSound = settings.AlertSound,
                    SoundInterval = settings.SoundInterval,
                    MaxSoundVol = settings.MaxSoundVol,
                    MaxVol = settings.MaxVol,
                    MidSoundVol = settings.MidSoundVol,
                    MidVol = settings.MidVol,
                    MinSoundVol = settings.MinSoundVol,
                    MinVol = settings.MinVol,
                    NoteDuration = settings.NoteDuration,
                    AlertDuration = settings.AlertDuration,
                    TimeWindow = settings.TimeWindow,
                    AutoCenter = settings.AutoCenter,
                    AggregateVolume = settings.AggregateVolume,
                    TradeSoundsEnabled = settings.TradeSoundsEnabled,
                    AlertSoundsEnabled = settings.AlertSoundsEnabled,
                    VolumeControlEnabled = settings.VolumeControlEnabled,
                    NewBidAskEnabled = settings.NewBidAskEnabled,
                    NewPriceOnlyEnabled = settings.NewPriceOnlyEnabled,
                    StereoSelected = settings.StereoSelected,
                    MonoSelected = settings.MonoSelected,
                    LeftSpeakerSelected = settings.LeftSpeakerSelected,
                    VolumeAtPriceEnabled = settings.VolumeAtPriceEnabled,
                    VolumeInTimeEnabled = settings.VolumeInTimeEnabled,
                    SmartVolumeEnabled = settings.SmartVolumeEnabled,
                    AggregateVolumeEnabled = settings.AggregateVolumeEnabled,
                    BidAskPitchEnabled = settings.BidAskPitchEnabled,
                    AutoCenterEnabled = settings.AutoCenterEnabled,
                    AlwaysOnTop = settings.AlwaysOnTop,
                    Name = settings.Name,
                    Symbol = settings.Symbol,
                    Dimensions = new SettingsHandler.Dimensions
                    {
                        Left = settings.Dimensions.Left,
                        Top = settings.Dimensions.Top,
                        Height = settings.Dimensions.Height,
                        Width = settings.Dimensions.Width
                    },
                    DataGridLayout = this.GetDataGridLayout(settings),
                    AlertsList = settings.AlertsList,
                    LocalHotkeys = settings.LocalHotkeys
                };
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return null;
        }

        private List<MainForm.ColumnOrderItem> GetDataGridLayout(SettingsCollection settings)
        {
            // Converts each host column into the form's column type, keeping the order of the
            // list.
            return settings.DataGridLayout.Select(column => new MainForm.ColumnOrderItem()
            {
                ColumnIndex = column.ColumnIndex,
                DisplayIndex = column.DisplayIndex,
                Visible = column.Visible,
                Width = column.Width
            }).ToList();
        }

        /// <summary>
        /// Snaps a price to the nearest tick by scaling to a tick count, rounding, and scaling
        /// back. With a tick of 0.25, 4500.37 gives 18001.48, rounds to 18001, and returns 4500.25.
        /// </summary>
        private double RoundToTickSize(double price)
        {
            try
            {
                // Math.Round uses banker's rounding by default, so halfway cases go to the even
                // tick count. With a tick of 0.25, 4500.125 gives 18000.5, rounds to 18000, and
                // returns 4500.00.
                return (Math.Round(price * _tickMultiplier) * _tickSize);
            }
            catch(Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return 0.0;
        }
    }
}
