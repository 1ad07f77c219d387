/*
 * Runs one market-data window for a single instrument and connects it to ZeroMQ endpoints derived
 * from an XML settings string. The constructor parses the settings, builds every endpoint from a
 * base address and port offsets, and requests instrument metadata over a blocking request socket.
 * It then starts two background subscription listeners and opens a publish socket. Market updates
 * flow through UpdateMarketData, which initialises the form on its first usable update and then
 * passes tick and depth data to the form's UI thread. Status messages flow through
 * ReceiveSubscriptionInformation, which answers detail requests with the serialized window
 * settings, forwards commands to the form, or closes the window so ChildFormClosed can rebuild it.
 * The nested serializable classes define the XML shape of those settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using DorvoLor.Core;
using DorvoLor.Logger.Logging;
using System.Text;
using ZeroMQ;
using DorvoLor.Lib;
using System.Threading.Tasks;
using MidiSynth;
using StructureMap;

namespace DorvoLor.UI
{
    /// <summary>
    /// Owns the form in _child and replaces it when a REMOVEID status message asks for a rebuild;
    /// listener callbacks reach the form from other threads, so form calls go through
    /// InvokeRequired checks and _uiLock.
    /// </summary>
    public sealed class Host
    {
        /// <summary>
        /// Static because the static SetPortSettings reads it; LoadSettings sets it by joining a
        /// resource prefix and the configured address.
        /// </summary>
        private static string _ip;
        /// <summary>
        /// Every endpoint port is this value plus an offset from the application config, for
        /// example 6000 plus an offset of 2 gives port 6002.
        /// </summary>
        private static int _basePort;
        /// <summary>
        /// Static so the nested settings root class can log without a Host instance; it is assigned
        /// in the constructor after the two container lookups.
        /// </summary>
        private static ILogger _log;
        /// <summary>
        /// Publish socket connected to the SubscriptionPair endpoint; hotkey messages, settings
        /// replies and the removal notice are all sent through it.
        /// </summary>
        private readonly ZSocket _messageSocket;
        /// <summary>
        /// Assigned only when GetInstrumentMarketDataSource adds a new instrument to the instrument
        /// manager; InitialiseForm and CaptureSettings read Increment, Symbol and ExpiryDate from
        /// it.
        /// </summary>
        private IContract _instrument;
        /// <summary>
        /// Request id returned by the metadata reply and used as the market-data subscription
        /// topic; null or empty means no market listener is started.
        /// </summary>
        private string _instrumentSearchCriteria;
        /// <summary>
        /// Set by a REMOVEID message so that the next FormClosed builds a new form instead of
        /// ending the process; ChildFormClosed clears it after the rebuild.
        /// </summary>
        private bool _rebuildOnClose;
        private MainForm _child;
        /// <summary>
        /// UI preferences from LoadUiSettings, handed unchanged to every MainForm.Initialize call.
        /// </summary>
        private readonly SettingsHandler.SettingsCollection _prefs;
        /// <summary>
        /// Last price seen with move offset 0; GetMoveOffset compares against it, and a rebuilt
        /// form is initialised from it.
        /// </summary>
        private double _currentPrice;
        /// <summary>
        /// Last price seen with move offset 1, compared separately from _currentPrice.
        /// </summary>
        private double _priorPrice;
        /// <summary>
        /// Window title, built in the constructor and applied again whenever the form is
        /// initialised or rebuilt.
        /// </summary>
        private string _friendlyName;
        private bool _frameClosed;
        /// <summary>
        /// Captured once at construction and sent as the REMOVEID value when the window closes for
        /// good.
        /// </summary>
        private readonly int _processId = Process.GetCurrentProcess().Id;
        private MidiSynth.MidiSynthPlayer _midiSynthPlayer;
        /// <summary>
        /// Not read or written by this class except through GetDepthLevel and SetDepthLevel.
        /// </summary>
        private int _depthLevel;
        /// <summary>
        /// Set to zero by move offset 10 and written to the log by move offset 11.
        /// </summary>
        private int _volumeCounter;
        /// <summary>
        /// Tick size taken from the instrument in InitialiseForm; MidPricetoMinTick rounds prices
        /// to multiples of it.
        /// </summary>
        private double _increment;
        /// <summary>
        /// Reciprocal of _increment, so a tick size of 0.25 gives 4 ticks per price unit.
        /// </summary>
        private double _itemIncrement;
        /// <summary>
        /// Taken by listener-thread code that initialises, updates or closes the form, so those
        /// calls are made one at a time.
        /// </summary>
        private readonly object _uiLock = new object();
        /// <summary>
        /// Replaced, not merged, by the comma-separated id list of each REMOVEID message.
        /// </summary>
        private List<string> _removedProcessIds = new List<string>();
        /// <summary>
        /// Last size seen while the window was in the normal state; CaptureSettings uses it when
        /// the window is minimized, and LoadUiSettings uses it when the XML has no dimensions.
        /// </summary>
        private Size _priorSize = new Size(280, 740);
        /// <summary>
        /// Last location seen while the window was in the normal state, used in the same cases as
        /// _priorSize.
        /// </summary>
        private Point _priorPosition = new Point(0, 0);
        /// <summary>
        /// Cast to int and passed to MainForm.Initialize.
        /// </summary>
        private MainForm.Platform _platform = MainForm.Platform.Shrew;
        /// <summary>
        /// Measures the time between a move-offset 10 message and a move-offset 11 message.
        /// </summary>
        private Stopwatch _vpStopwatch = new Stopwatch();


        /// <summary>
        /// Initializes a new instance of <see cref="Host"/>
        /// </summary>
        /// <param name="settings">Application settings returned from xml message</param>
        public Host(string settings)
        {
            // Any exception is logged and construction still completes, so later fields such as
            // _messageSocket or _child may be left unset.
            try
            {
                // Resolved from the StructureMap container; GetInstrumentMarketDataSource resolves
                // a ZContext in the same way for its request socket.
                var context = ObjectFactory.GetInstance<ZContext>();
                var settingsBag = ObjectFactory.GetInstance<SettingsBag>();
                _log = ObjectFactory.GetInstance<ILogger>();
                
                // Every apostrophe becomes a double quote before parsing, including any apostrophe
                // inside a text value.
                var xmlSetting = XElement.Parse(settings.Replace('\'', '"'));
                // Must run before anything reads the settings bag, because it writes every
                // endpoint address into the bag and blocks on the metadata request that yields the
                // search criteria.
                _instrumentSearchCriteria = LoadSettings(xmlSetting);
                // Reads the same XML a second time as UI settings; a document that does not
                // deserialize falls back to defaults inside LoadUiSettings.
                _prefs = LoadUiSettings(xmlSetting);
                // A null or empty result means no request id came back, so no market listener is
                // started and the title shows a placeholder.
                if (!string.IsNullOrEmpty(_instrumentSearchCriteria))
                {
                    // Reads the same two elements that LoadSettings treats as symbol and expiry
                    // date; the title joins them with no separator, so values "ABC" and "12" give
                    // "ABC12".
                    var instrumentData = xmlSetting.GetElementValue(ResourceStringLoader.GetString(956720436));
                    var instrumentMonth = xmlSetting.GetElementValue(ResourceStringLoader.GetString(956720391));
                    _friendlyName = instrumentData + instrumentMonth;
                    // The listener is created and run inside a task, so UpdateMarketData can be
                    // called on a thread other than the form's, which is why that method checks
                    // InvokeRequired.
                    Task.Factory.StartNew(() =>
                    {
                        // The subscription filter is built from the request id, so this listener
                        // receives only messages for this instrument.
                        var instSubListener = new SubscriptionListener(Utils.SetSubscription(_instrumentSearchCriteria));
                        // Register with SubcriptionListner to receive market data updates
                        instSubListener.ListnerUpdate += UpdateMarketData;
                        // Start Listening for Subscription
                        instSubListener.Run(settingsBag.GetString(SettingsKeys.InstrumentUpdate));
                    });
                }
                else
                {
                    _friendlyName = "No Settings Available";
                }
                
                // Created without a topic, so every message on the status endpoint reaches
                // ReceiveSubscriptionInformation, which then dispatches on the message prefix.
                Task.Factory.StartNew(() =>
                    {
                        var subListener = new SubscriptionListener();
                        // Register with SubcriptionListner to receive updates to subscription
                        subListener.ListnerUpdate += ReceiveSubscriptionInformation;
                        // Start Listening for Subscription
                        subListener.Run(settingsBag.GetString(SettingsKeys.StatusSubscription));
                    });

                // PUB sockets only send and never wait for a reply; the socket connects to the
                // endpoint rather than binding it.
                _messageSocket = new ZSocket(context, ZSocketType.PUB);
                _messageSocket.Connect(settingsBag.GetString(SettingsKeys.SubscriptionPair));

                // The form is created after both listeners have started; market updates that
                // arrive while _child is still null are dropped in UpdateMarketData.
                _child = new MainForm();
                _child.Text = _friendlyName;
                _child.FormClosed += ChildFormClosed;
                // Records geometry only for "Win_Size" changes while the window is in the normal
                // state, so minimizing or maximizing never overwrites the cached size and position
                // that CaptureSettings falls back on.
                _child.SettingsChanged += (sender, args) =>
                {
                    try
                    {
                        if (args.SettingName.Equals("Win_Size") && _child.WindowState == FormWindowState.Normal)
                        {
                            _priorSize = _child.Size;
                            _priorPosition = _child.Location;
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.AddLog(LogEntryType.Error,MethodBase.GetCurrentMethod(), ex);
                    }
                };

                // HotkeyChanged is a static event, so hotkey changes from any HotkeyForm are
                // published by this Host.
                HotkeyForm.HotkeyChanged += HotkeyFormHotkeyChanged;
            }        
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }
       
        /// <summary>
        /// Returns form instance
        /// </summary>
        /// <returns></returns>
        public MainForm GetMainForm()
        {
            // Returns whichever form is current; after a rebuild this is a new instance, and a
            // reference taken earlier points to the closed form.
            return _child;
        }

        /// <summary>
        /// Respond to HotkeyChanged events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HotkeyFormHotkeyChanged(object sender, HotkeyForm.HotkeyChangedEventArgs e)
        {
            // Each change becomes one value pair, tagged Command or Hotkey, and is published as a
            // single frame.
            try
            {
                var reqMessage = string.Empty;

                //Is it a hotkey command?
                if (e.Hotkey.Contains(ResourceStringLoader.GetString(956720626)))
                {
                    //[Name]:[Command]
                    var keys = e.Hotkey.Split(':');
                    reqMessage = reqMessage.AddValuePair(keys[0], "Command");
                }
                else //it's a hotkey
                {
                    // Any other hotkey is sent whole as the value of the Hotkey key.
                    reqMessage = reqMessage.AddValuePair(e.Hotkey, "Hotkey");
                }

                // Every space, including one inside a value, becomes a pipe; the trim runs first
                // so no leading or trailing pipe is produced.
                reqMessage = reqMessage.Trim().Replace(' ', '|');
             
                _messageSocket.SendFrame(new ZFrame(reqMessage, Encoding.UTF8));
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Respond to ChildFormClosed events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ChildFormClosed(object sender, FormClosedEventArgs e)
        {
            // The close leads to one of two outcomes, chosen by _rebuildOnClose: a new form in
            // this process, or a removal notice followed by the end of the process.
            try
            {
                // A REMOVEID message sets the flag before it closes the form, so this branch
                // builds a fresh form, hooks FormClosed again, initialises it at _currentPrice and
                // clears the flag so that the next close ends the process.
                if (_rebuildOnClose)
                {
                    _log.AddLog(LogEntryType.Status, "Disposing of previous instance of user interface prior to creation of new instance.");
                    _child = new MainForm();
                    _child.Text = _friendlyName;
                    _child.FormClosed += ChildFormClosed;
                    // _currentPrice holds the last move-offset 0 price, or 0 if none has arrived
                    // yet.
                    InitialiseForm(_currentPrice);
                    _rebuildOnClose = false;
                }
                else
                {
                    // Sends this process's id under the REMOVEID key so listening processes learn
                    // that this window has gone.
                    var closeMessage = string.Empty;
                    closeMessage = AppendValuePair(closeMessage, _processId.ToString(), "REMOVEID");
                    _messageSocket.SendFrame(new ZFrame(closeMessage, Encoding.UTF8));
                    // the message is sent in the background: give it time to leave before the process ends
                    System.Threading.Thread.Sleep(3000);
                    // Ends the process at once; code after this point does not run.
                    Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Allows external code to read the depth level
        /// </summary>
        public int GetDepthLevel()
        {
            return _depthLevel;
        }

        /// <summary>
        /// Allows external code to set the depth level
        /// </summary>
        public void SetDepthLevel(int value)
        {
            // Stores any value with no range check.
            _depthLevel = value;
        }

        /// <summary>
        /// Receive Subscription changes
        /// </summary>
        /// <param name="message"></param>
        private void ReceiveSubscriptionInformation(string message)
        {
            // The prefix checks run in order and the first match wins; a message matching none of
            // them is ignored.
            try
            {
                  // Respond to requests for Details
                  if (message.StartsWith(string.Format("{0}={1}", ResourceStringLoader.GetString(956720543), "GETDETAILS")))
                  {
                      // Replies on the publish socket with the request key, process id and
                      // serialized window settings.
                      var settingsOutput = BuildSettingsMessage();

                    _messageSocket.SendFrame(new ZFrame(settingsOutput, Encoding.UTF8));
                  }
                  else if (message.StartsWith("PROCESSID"))
                  {
                    ReceiveMessage(message);
                  }
                  else if (message.StartsWith("REMOVEID"))
                  {
                      // Throws KeyNotFoundException if the message has no REMOVEID pair; the catch
                      // below logs it.
                      var processId = message.ToMessageDictionary()["REMOVEID"];
                      
                      _removedProcessIds = processId.Split(',').ToList();
                      
                      // String.Split always returns at least one element, so this holds for every
                      // REMOVEID message, whatever ids it lists.
                      if (_removedProcessIds.Count > 0)
                      {
                          // Set before Close so that ChildFormClosed, which runs during Close,
                          // takes the rebuild branch.
                          _rebuildOnClose = true;

                          // On another thread the lock covers only the queuing of Cleanup and
                          // Close, which then run later on the UI thread.
                          if (_child.InvokeRequired)
                          {
                              lock (_uiLock)
                                  _child.BeginInvoke((MethodInvoker)(() => { _child.Cleanup(); _child.Close(); }));
                          }
                          else
                          {
                              // On the UI thread the lock covers Cleanup, and Close runs after the
                              // lock is released.
                              lock (_uiLock)
                                  _child.Cleanup();
                              _child.Close();
                          }
                      }
                  
                  }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Manage Instrument Detail requests
        /// </summary>
        /// <param name="message"></param>
        private void ReceiveMessage(string message)
        {
            // Maps the RESPONSEID values Centre, Mute, Ack and Reset to form methods; other values
            // do nothing, and a message without RESPONSEID throws and is logged.
            try
            {
                // Unpack each field
                var responseIdProperties = message.ToMessageDictionary();

                var responseId =  responseIdProperties["RESPONSEID"];

                // From another thread each command is queued with BeginInvoke and runs later on
                // the UI thread; on the UI thread it runs at once.
                if (_child.InvokeRequired)
                {
                    if (responseId.Equals("Centre"))
                    {
                        _child.BeginInvoke((MethodInvoker)_child.CenterButtonClick);
                    }
                    else if (responseId.Equals("Mute")) //Global Mute
                    {
                        _child.BeginInvoke((MethodInvoker)_child.GlobalMute);
                    }
                    else if (responseId.Equals("Ack")) //Acknowledge alerts
                    {
                        _child.BeginInvoke((MethodInvoker)_child.AcknowledgeAlerts);
                    }
                    else if (responseId.Equals("Reset"))
                    {
                        _child.BeginInvoke((MethodInvoker)_child.ResetVp);
                    }
                }
                else
                {
                    if (responseId.Equals("Centre"))
                    {
                        _child.CenterButtonClick();
                    }
                    else if (responseId.Equals("Mute"))  //Global Mute
                    {
                        _child.GlobalMute();
                    }
                    else if (responseId.Equals("Ack")) //Acknowledge alerts
                    {
                        _child.AcknowledgeAlerts();
                    }
                    else if (responseId.Equals("Reset"))
                    {
                        _child.ResetVp();
                    }
                }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Builds the reply to a request for the instrument details and settings
        /// </summary>
        /// <returns></returns>
        private string BuildSettingsMessage()
        {
            // Builds the reply as pipe-delimited value pairs, then a separator, then the settings
            // XML as the value of one further pair.
            try
            {
                // The snapshot includes the window geometry, and every form option once the form
                // is initialised.
                var settings = CaptureSettings();
                var settingsOutput = string.Empty;
                // Both the value and the key of this first pair come from resource strings.
                settingsOutput = AppendValuePair(settingsOutput, ResourceStringLoader.GetString(956720150), ResourceStringLoader.GetString(956720543));
                var processId = Process.GetCurrentProcess().Id;
                // Lets the receiver tell which process answered.
                settingsOutput = AppendValuePair(settingsOutput, processId.ToString(), "ProcessKey");

                // the root is lost when we read the inner xml so we place it back in
                var reader = XElement.Parse(Utils.SerializeXml<SettingsCollection>(settings)).CreateReader();
                // MoveToContent places the reader on the root element, so ReadInnerXml returns
                // only its children; attributes on the serialized root, including SettingsName,
                // are not carried into the rebuilt element.
                reader.MoveToContent();
                var settingsXml = "<ApplicationSettingCollection>" + reader.ReadInnerXml() + "</ApplicationSettingCollection>";

                // Pipes replace spaces before the XML is appended, so spaces inside the XML stay
                // as they are.
                settingsOutput = settingsOutput.Trim().Replace(' ', '|');
                settingsOutput += ResourceStringLoader.GetString(956720313);
                settingsOutput = AppendValuePair(settingsOutput, settingsXml, "InstrumentSettings");
                return settingsOutput;
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            // Null is returned after a logged failure.
            return null;
        }

        /// <summary>
        /// Appends a key and value pair to the message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="value"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string AppendValuePair(string message, string value, string key)
        {
            // The format string and its first argument both come from resources; the value fills
            // slot 1 and the key fills slot 2, and the result is appended to the message as it
            // stands.
            message += string.Format(ResourceStringLoader.GetString(956720263), ResourceStringLoader.GetString(956720278), value, key);
            return message;
        }

        /// <summary>
        /// Get Configuration Settings
        /// </summary>
        /// <param name="settingsValue"></param>
        /// <returns></returns>
        public string LoadSettings(XElement settingsValue)
        {
            // Fills the static _ip and _basePort and the shared settings bag, derives every
            // endpoint, then asks the registry for instrument metadata and returns the request id.
            try
            {
                var bag = ObjectFactory.GetInstance<SettingsBag>();

                // Read in required subset of settings from xml settings
                var symbol = settingsValue.GetElementValue(ResourceStringLoader.GetString(956720436));
                var expiryDate = settingsValue.GetElementValue(ResourceStringLoader.GetString(956720391));

                // The address is the resource prefix joined directly to the configured element
                // value.
                _ip = ResourceStringLoader.GetString(956721006) + settingsValue.GetElementValue(ResourceStringLoader.GetString(956720993));

                // Set port number
                _basePort = settingsValue.GetElementValue(ResourceStringLoader.GetString(956721012)).ToInt();

                // The logging level is copied into the bag as the XML gives it.
                bag.SetValue(SettingsKeys.LoggingLevel, settingsValue.GetElementValue(ResourceStringLoader.GetString(956720965)));

                // Logging data
                bag.SetValue(SettingsKeys.LogPath,
                             settingsValue.GetElementValue("PricingLogPath") != string.Empty
                                 ? settingsValue.GetElementValue("PricingLogPath")
                                 : Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriceSquawk Logs\\");

                // Must follow the assignments to _ip and _basePort, which it reads, and must come
                // before the metadata request, which reads the RequestSubscription endpoint it
                // writes.
                SetPortSettings(bag);

                // Also stores the id in the field; the constructor assigns the same value again
                // from the return.
                _instrumentSearchCriteria = GetInstrumentMarketDataSource(symbol, expiryDate);
                return _instrumentSearchCriteria;
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            // A null return leads the constructor to start no market listener.
            return null;
        }

        /// <summary>
        /// Adds the connection addresses built from the configured ports to the settings bag
        /// </summary>
        /// <param name="bag"></param>
        private static void SetPortSettings(SettingsBag bag)
        {
            // Each endpoint is "_ip:port", where port is _basePort plus an offset read from the
            // application config; a base of 6000 and an offset of 3 give port 6003.
            try
            {
                // Stores the raw basePort config value, not the _basePort read from the XML.
                bag.SetValue(SettingsKeys.BasePort, ConfigurationManager.AppSettings["basePort"]);
                bag.SetValue(SettingsKeys.SubscriptionPair, string.Format("{0}:{1}", _ip, _basePort + ConfigurationManager.AppSettings["subscriptionPort"].ToInt()));
                bag.SetValue(SettingsKeys.StatusSubscription, string.Format("{0}:{1}", _ip, _basePort + ConfigurationManager.AppSettings["instSubPort"].ToInt()));
                bag.SetValue(SettingsKeys.InstrumentUpdate, string.Format("{0}:{1}", _ip, _basePort + (ConfigurationManager.AppSettings["instUpdatePort"].ToInt())));
                bag.SetValue(SettingsKeys.StatusPersistencePull, string.Format("{0}:{1}", _ip, _basePort + (ConfigurationManager.AppSettings["statusMetaPort"].ToInt())));
                bag.SetValue(SettingsKeys.MarketInstrumentSource, string.Format("{0}:{1}", _ip, _basePort + (ConfigurationManager.AppSettings["instMetaPort"].ToInt())));
                bag.SetValue(SettingsKeys.RequestSubscription, string.Format("{0}:{1}", _ip, _basePort + (ConfigurationManager.AppSettings["subMetaPort"].ToInt())));
                bag.SetValue(SettingsKeys.IndexSource, string.Format("{0}:{1}", _ip, _basePort + (ConfigurationManager.AppSettings["indexMetaPort"].ToInt())));
                bag.SetValue(SettingsKeys.SettingsPersistence, string.Format("{0}:{1}", _ip, _basePort + (ConfigurationManager.AppSettings[ResourceStringLoader.GetString(956719436)].ToInt())));
                // Every assignment sits in one try block, so a failure part way leaves the earlier
                // endpoints set and the later ones unset.
                bag.SetValue(SettingsKeys.AlertSubscription, string.Format("{0}:{1}", _ip, _basePort + (ConfigurationManager.AppSettings[ResourceStringLoader.GetString(956719398)].ToInt())));
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Requests the instrument metadata and registers the instrument with the instrument manager
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="expiryDate"></param>
        private string GetInstrumentMarketDataSource(string symbol, string expiryDate)
        {
            // Makes one request and reply round trip on a REQ socket, which is disposed in the
            // finally block whether or not parsing succeeds.
            try
            {
                var contractSocket = new ZSocket(ObjectFactory.GetInstance<ZContext>(), ZSocketType.REQ);
                try
                {
                    IContract instrument;
                    var searchContract =
                        new Future();
                    searchContract.Symbol = symbol;
                    searchContract.ExpiryDate = expiryDate;

                    // The request text is built from a resource format string with the symbol and
                    // expiry date.
                    var searchString = string.Format(ResourceStringLoader.GetString(956720944), symbol, expiryDate);
                    // Connect to instrument registry port and send along the request to load instrument metadata
                    contractSocket.Connect(ObjectFactory.GetInstance<SettingsBag>().GetString(SettingsKeys.RequestSubscription));
                    contractSocket.SendFrame(new ZFrame(searchString, Encoding.UTF8));
                    
                    // ReceiveFrame blocks until the registry answers, so the constructor cannot
                    // finish before the reply arrives.
                    var contractSettings = contractSocket.ReceiveFrame().ReadString();
                    // Parse response and populate instrument object and add to instrument manager collection
                    _log.AddLog(LogEntryType.Status, contractSettings);
                    // Every key read below must be present except Exchange; a missing key throws,
                    // and the method logs it and returns null.
                    IDictionary<string, string> metadataProperties = contractSettings.ToMessageDictionary();

                    string requestId = metadataProperties[ResourceStringLoader.GetString(956720543)];

                    instrument = searchContract;
                    // Exchange is the only field with a fallback value when the reply leaves it
                    // out.
                    instrument.Exchange = (metadataProperties.ContainsKey("Exchange")) ? metadataProperties["Exchange"] : "MelsaFen";
                    instrument.GenericSymbol = metadataProperties["GenericSymbol"];
                    instrument.Local = metadataProperties["Local"];
                    instrument.ExpiryCode = metadataProperties["ExpiryCode"];
                    // Replaces the requested expiry date with the value from the reply.
                    instrument.ExpiryDate = metadataProperties["ExpiryDate"];
                    // Convert.ToDecimal parses with the current culture, unlike the
                    // invariant-culture price parsing in UpdateMarketData.
                    instrument.Increment = Convert.ToDecimal(metadataProperties["Increment"]);
                    instrument.Multiplier = Convert.ToDecimal(metadataProperties["Multiplier"]);
                    instrument.PriceCorrection = Convert.ToInt32(metadataProperties["PriceCorrection"]);
                    instrument.RequestId = metadataProperties[ResourceStringLoader.GetString(956720543)];
                    instrument.Digits = metadataProperties["Digits"].ToInt();
                    instrument.RthOpen = metadataProperties["RthOpen"];
                    instrument.RthClose = metadataProperties["RthClose"];

                    InstrumentManager instrumentManager = ObjectFactory.GetInstance<InstrumentManager>();
                    // The instrument is registered, and _instrument assigned, only when the
                    // manager resolves, has no instrument under the same Local value, and Local is
                    // not empty.
                    if (instrumentManager != null && instrumentManager.GetInstrument(instrument.Local) == null)
                    {
                        if (!(string.IsNullOrEmpty(instrument.Local)))
                        {
                            _log.AddLog(LogEntryType.Debug, "Updating instrument manager with instrument: " + requestId);
                            instrumentManager.Add(instrument);
                            _instrument = instrument;
                        }
                    }

                    // The request id is returned even when the instrument was not added.
                    return requestId;
                }
                finally 
                {
                    contractSocket.Dispose();
                }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return null;
        }

        /// <summary>
        /// Respond to incoming market messages
        /// </summary>
        /// <param name="message"></param>
        private void UpdateMarketData(string message)
        {
            // Parses all prices with the invariant culture, so "101.25" reads the same under any
            // locale.
            try
            {
                IDictionary<string, string> marketMessage = message.ToMessageDictionary();
                var price = Double.Parse(marketMessage[ResourceStringLoader.GetString(956719360)], System.Globalization.CultureInfo.InvariantCulture);
                var volume = Double.Parse(marketMessage[ResourceStringLoader.GetString(956719384)], System.Globalization.CultureInfo.InvariantCulture);
                var askPrice = Double.Parse(marketMessage[ResourceStringLoader.GetString(956719376)], System.Globalization.CultureInfo.InvariantCulture);
                var bidPrice = Double.Parse(marketMessage[ResourceStringLoader.GetString(956719591)], System.Globalization.CultureInfo.InvariantCulture);
                // MoveOffset chooses the handling: 10 restarts the stopwatch and counter, 11 stops
                // it and logs the result, 2 is a tick, and any other value is a depth update.
                int moveOffset = marketMessage["MoveOffset"].ToInt();
                // Side is passed only with tick updates.
                var side = marketMessage[ResourceStringLoader.GetString(956719606)].ToInt();

                switch (moveOffset)
                {
                    case 10:  //Reset
                        _vpStopwatch.Reset();
                        _vpStopwatch.Start();   
                        _volumeCounter=0;
                        break;
                    case 11: //Stop
                        _vpStopwatch.Stop();
                        _log.AddLog(LogEntryType.Status, string.Format("Ticks: {0} Time: {1}ms", _volumeCounter, _vpStopwatch.ElapsedMilliseconds));
                        break;
                    default:
                        // Updates that arrive before the constructor has created the form are
                        // dropped.
                        if (_child == null)
                            break;

                        // The first update after creation initialises the form at its price and
                        // goes no further; the flag is set straight away, even when Initialize is
                        // only queued for the UI thread.
                        if (!_child.IsInitialized)
                        {
                            InitialiseForm(price);
                            _child.IsInitialized = true;
                            break;
                        }

                        // BeginInvoke only queues work, so the lock orders the queuing of updates
                        // against the InitialiseForm and close code that take the same lock.
                        lock (_uiLock)
                        {
                            if (moveOffset == 2) //Tick
                            {
                                if (_child.InvokeRequired)
                                    _child.BeginInvoke((MethodInvoker)(() => _child.UpdateTickData(price, volume, bidPrice, askPrice, side)));
                                else
                                    _child.UpdateTickData(price, volume, bidPrice, askPrice, side);
                            }
                            else //Depth
                            {
                                // Computed before the delegate is queued, so _currentPrice and
                                // _priorPrice update on the listener thread in arrival order.
                                int depthIndex = GetMoveOffset(price, moveOffset);

                                if (_child.InvokeRequired)
                                    _child.BeginInvoke((MethodInvoker)(() => _child.UpdateDepthData(depthIndex, price, (int)volume)));
                                else
                                    _child.UpdateDepthData(depthIndex, price, (int)volume);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }



        /// <summary>
        /// Intialise main form
        /// </summary>
        /// <param name="price"></param>
        private void InitialiseForm(double price)
        {
            // Sets the tick fields before calling Initialize, because MidPricetoMinTick reads them
            // to round the starting price.
            try
            {
                _increment = _instrument.Increment.ToDouble(); 
                // A tick size of 0.25 gives 4; a tick size of 0 gives positive infinity, since
                // double division does not throw.
                _itemIncrement = (1d/_increment);
                lock (_uiLock)
                {
                    if (_child.InvokeRequired)
                    {
                        _child.BeginInvoke((MethodInvoker)(() =>
                        {
                            _child.Text = _friendlyName;
                            // Initialize receives the tick size, the start price rounded to a
                            // tick, a true flag, the search criteria, the UI preferences and the
                            // platform as an int.
                            _child.Initialize(_instrument.Increment.ToDouble(), MidPricetoMinTick(price), true, _instrumentSearchCriteria, _prefs, (int)_platform);
                        }
                        ));
                    }
                    else
                    {
                        _child.Text = _friendlyName;
                        _child.Initialize(_instrument.Increment.ToDouble(), MidPricetoMinTick(price), true,
                                          _instrumentSearchCriteria, _prefs, (int)_platform);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Returns movement in last price.
        /// </summary>
        /// <param name="price"></param>
        /// <param name="moveOffset"></param>
        /// <returns></returns>
        private int GetMoveOffset(double price, int moveOffset)
        {
            // Offset 0 compares with _currentPrice and gives 1 for up, 2 for down and 30 for no
            // change; offset 1 compares with _priorPrice and gives 3 for down, 4 for up and 31 for
            // no change; any other offset gives 0.
            try
            {
                var depthIndex = 0;

                if (moveOffset == 0)
                {
                    // For example, with _currentPrice at 100.5 and a price of 100.75, the result
                    // is 1 and _currentPrice becomes 100.75; both stored prices start at 0, so the
                    // first positive price gives 1 for offset 0 and 4 for offset 1.
                    if (price > _currentPrice)
                    {
                        depthIndex = 1;
                    }
                    else if (price < _currentPrice)
                    {
                        depthIndex = 2;
                    }
                    else
                    {
                        depthIndex = 30;
                    }

                    _currentPrice = price;
                }
                else if (moveOffset == 1)
                {
                    if (price < _priorPrice)
                    {
                        depthIndex = 3;
                    }
                    else if (price > _priorPrice)
                    {
                        depthIndex = 4;
                    }
                    else
                    {
                        depthIndex = 31;
                    }

                    _priorPrice = price;
                }

                return depthIndex;
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            // -1 is returned after a logged failure.
            return -1;
        }

        public void LogTick(int channelId, double price)
        {
            try
            {
                // Recorded with the Error entry type.
                _log.AddLog(LogEntryType.Error, "Channel_Id =" + channelId + ", Channel mid price =" + price);
            }
            catch(Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            
        }

        /// <summary>
        /// Returns a SettingsCollection of form and settings dimensions
        /// </summary>
        /// <returns></returns>
        public SettingsCollection CaptureSettings()
        {
            // Geometry comes from the live window unless it is minimized, in which case the cached
            // normal-state geometry is used; all other options are read only once the form is
            // initialised.
            try
            {
                //Use the cached form location and size while the window is minimized
                var settings = new SettingsCollection
                {
                    Symbol =
                            _instrument.Symbol,
                    ExpiryDate =
                            _instrument.ExpiryDate,
                    Dimensions = (new Dimensions
                        {
                            Top =
                                _child.WindowState == FormWindowState.Minimized
                                    ? _priorPosition.Y
                                    : _child.Top,
                            Left =
                                _child.WindowState == FormWindowState.Minimized
                                    ? _priorPosition.X
                                    : _child.Left,
                            Height =
                                _child.WindowState == FormWindowState.Minimized
                                    ? _priorSize.Height
                                    : _child.Height,
                            Width =
                                _child.WindowState == FormWindowState.Minimized
                                    ? _priorSize.Width
                                    : _child.Width
                        })
                };

                // Before initialisation the snapshot holds only symbol, expiry date and
                // dimensions; if _instrument is not set, reading Symbol throws and null is
                // returned.
                if (_child.IsInitialized)
                {
                    settings.Options = _child.Options;
                    settings.SettingsName = _child.SettingsName;
                    settings.Name = _child.Text;
                    // Connection, log and heartbeat fields are blanked, so a saved snapshot never
                    // carries them.
                    settings.BaseIp = string.Empty;
                    settings.BasePort = string.Empty;
                    settings.LogPath = string.Empty;
                    settings.HeartBeat = string.Empty;
                    settings.MinVol = _child.MinVol;
                    settings.MidVol = _child.MidVol;
                    settings.MaxVol = _child.MaxVol;
                    settings.MinSoundVol = _child.MinSoundVol;
                    settings.MidSoundVol = _child.MidSoundVol;
                    settings.MaxSoundVol = _child.MaxSoundVol;
                    settings.NoteDuration = _child.NoteDuration;
                    settings.AlertDuration = _child.AlertDuration;
                    settings.TimeWindow = _child.TimeWindow;
                    settings.AutoCenter = _child.AutoCenter;
                    settings.AggregateVolume = _child.AggregateVolume;
                    settings.LeftSpeaker = _child.LeftSpeaker;
                    settings.RightSpeaker = _child.RightSpeaker;
                    settings.TradeBidSound = _child.TradeBidSound;
                    settings.TradeAskSound = _child.TradeAskSound;
                    settings.AlertSound = _child.AlertSound;
                    settings.SoundInterval = _child.SoundInterval;
                    settings.TradeSoundsEnabled = _child.TradeSoundsEnabled;
                    settings.AlertSoundsEnabled = _child.AlertSoundsEnabled;
                    settings.VolumeControlEnabled = _child.VolumeControlEnabled;
                    settings.NewBidAskEnabled = _child.NewBidAskEnabled;
                    settings.NewPriceOnlyEnabled = _child.NewPriceOnlyEnabled;
                    settings.StereoSelected = _child.StereoSelected;
                    settings.MonoSelected = _child.MonoSelected;
                    settings.LeftSpeakerSelected = _child.LeftSpeakerSelected;
                    settings.VolumeAtPriceEnabled = _child.VolumeAtPriceEnabled;
                    settings.VolumeInTimeEnabled = _child.VolumeInTimeEnabled;
                    settings.SmartVolumeEnabled = _child.SmartVolumeEnabled;
                    settings.AggregateVolumeEnabled = _child.AggregateVolumeEnabled;
                    settings.BidAskPitchEnabled = _child.BidAskPitchEnabled;
                    settings.AutoCenterEnabled = _child.AutoCenterEnabled;
                    settings.AlwaysOnTop = _child.AlwaysOnTop;
                    settings.AlertsList = _child.AlertsList;
                    settings.LocalHotkeys = _child.LocalHotkeys;

                    // Each MainForm.ColumnOrderItem is copied into the nested ColumnOrderItem
                    // field by field; GetDataGridLayout performs the reverse mapping.
                    List<MainForm.ColumnOrderItem> columns = _child.DataGridLayout;
                    settings.DataGridLayout = new List<ColumnOrderItem>();
                    foreach (MainForm.ColumnOrderItem typedColumn in columns)
                    {
                        settings.DataGridLayout.Add(new ColumnOrderItem
                            {
                                ColumnIndex = typedColumn.ColumnIndex,
                                DisplayIndex = typedColumn.DisplayIndex,
                                Visible = typedColumn.Visible,
                                Width = typedColumn.Width
                            });
                    }
                }

                return settings;
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            return null;
        }

        /// <summary>
        /// Returns application settings
        /// </summary>
        /// <param name="settingsData"></param>
        /// <returns></returns>
        private DorvoLor.Lib.SettingsHandler.SettingsCollection LoadUiSettings(XElement settingsData)
        {
            // Deserializes the whole settings element as SettingsCollection, then copies it into
            // the SettingsHandler type that the form expects.
            try
            {
                SettingsCollection settings = new SettingsCollection();
                try
                {
                    var readSettings = new StringReader(settingsData.ToString());
                    var xmlSerializer = new XmlSerializer(typeof (SettingsCollection));
                    // The root element must be ApplicationSettingCollection; any other root makes
                    // XmlSerializer throw InvalidOperationException, which is logged, and a
                    // default collection is used.
                    settings = (SettingsCollection)xmlSerializer.Deserialize(readSettings);
                }
                catch (InvalidOperationException)
                {
                    _log.AddLog(LogEntryType.Debug, ResourceStringLoader.GetString(956719515));
                }
                // Defaults come from the cached geometry, which at startup is 280 by 740 at
                // position 0,0.
                if (settings.Dimensions == null)
                    settings.Dimensions = new Dimensions { Top = _priorPosition.Y, Left = _priorPosition.X, Height = _priorSize.Height, Width = _priorSize.Width };
                // An empty list keeps GetDataGridLayout from calling Select on null.
                if (settings.DataGridLayout == null)
                    settings.DataGridLayout = new List<ColumnOrderItem>();

                    // Dimensions and the grid layout are copied into new objects, while AlertsList
                    // and LocalHotkeys are assigned by reference, so both collections share those
                    // lists.
                    DorvoLor.Lib.SettingsHandler.SettingsCollection coll =
                        new SettingsHandler.SettingsCollection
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
                            DataGridLayout = GetDataGridLayout(settings),
                            AlertsList = settings.AlertsList,
                            LocalHotkeys = settings.LocalHotkeys
                        };
                    return coll;

            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            return null;

        }

        /// <summary>
        /// Read in widget settings
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        private List<MainForm.ColumnOrderItem> GetDataGridLayout(SettingsCollection settings)
        {
           // Maps each stored column to a MainForm.ColumnOrderItem, keeping the order; an empty
           // layout gives an empty list.
           return
                settings.DataGridLayout.Select(
                    column => new MainForm.ColumnOrderItem
                    {
                        ColumnIndex = column.ColumnIndex,
                                DisplayIndex = column.DisplayIndex,
                                Visible = column.Visible,
                                Width = column.Width
                            }).ToList();
                        
        }
     
        /// <summary>
        /// Convert gateway mid price to min tick value
        /// </summary>
        /// <param name="midPrice"></param>
        /// <returns></returns>
        double MidPricetoMinTick(double midPrice)
        {
            try
            {
                // Rounds to the nearest multiple of the tick: 100.37 with a tick of 0.25 gives
                // round(401.48) = 401, so 100.25; Math.Round rounds halves to even, so 100.375
                // gives 401.5, which becomes 402, so 100.5.
                return Math.Round(midPrice * _itemIncrement) * _increment;
            }
            catch (Exception e)
            {
                _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return 0.0;
        }

        /// <summary>
        /// Serializable copy of MainForm.ColumnOrderItem, written under GridLayout as Column
        /// elements.
        /// </summary>
        [Serializable]
        public class ColumnOrderItem
        {

            /// <summary>
            /// Sets or gets the index of the column in the DataGridView
            /// </summary>
            public int DisplayIndex { get; set; }

            /// <summary>
            /// Sets or gets the width of the column of the DataGridView
            /// </summary>
            public int Width { get; set; }

            /// <summary>
            /// Sets or gets the visibility of the column e.g. not visible
            /// </summary>
            public bool Visible { get; set; }

            /// <summary>
            /// Sets or gets the index of the column 
            /// This is used for restoring this column when it's marked as invisible 
            /// because the DisplayIndex of an invisible column is always -1
            /// </summary>
            public int ColumnIndex { get; set; }
        }
    

        /// <summary>
        /// Window geometry as stored in the settings XML and restored as the form's Top, Left,
        /// Height and Width.
        /// </summary>
        [Serializable]
        public class Dimensions
        {
            public int Top { get; set; }
            public int Left { get; set; }
            public int Height { get; set; }
            public int Width { get; set; }
        }

        /// <summary>
        /// Root of a settings document whose UserSettings element holds one Settings entry per
        /// SettingsCollection.
        /// </summary>
        [Serializable]
        [XmlRoot("ApplicationSettings")]
        public class PriceSquawkSettingsClass
        {
            public PriceSquawkSettingsClass()
            {
                try
                {
                    // SettingsList starts null, so a newly constructed instance gets an empty list
                    // instead of null.
                    if (SettingsList == null)
                    {
                        SettingsList = new List<SettingsCollection>();
                    }
                }
                catch (Exception ex)
                {
                     // Uses the static _log, which exists only after a Host constructor has
                     // assigned it.
                     _log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }
            }

            [XmlArray("UserSettings")]
            [XmlArrayItem(typeof(SettingsCollection), ElementName = "Settings")]
            public List<SettingsCollection> SettingsList { get; set; }
        }

        /// <summary>
        /// Custom collection object for a child view - optimised for serialization sizing
        /// </summary>
        [Serializable]
        [XmlRoot(ElementName = "ApplicationSettingCollection")]
        public class SettingsCollection
        {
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
            /// The only member stored as an attribute on the root element; all the others are child
            /// elements.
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
            public string TradeBidSound { get; set; }
            [XmlElement]
            public string TradeAskSound { get; set; }
            [XmlElement]
            public string AlertSound { get; set; }
            [XmlElement]
            public string SoundInterval { get; set; }
            /// <summary>
            /// The sound volumes are ints, while the MinVol, MidVol and MaxVol thresholds are
            /// longs.
            /// </summary>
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
            /// Alert prices are written as AlertPrice elements inside UserAlerts.
            /// </summary>
            [XmlArray("UserAlerts")]
            [XmlArrayItem(typeof(double), ElementName = "AlertPrice")]
            public List<double> AlertsList { get; set; }
            [XmlArray("GridLayout")]
            [XmlArrayItem(typeof(ColumnOrderItem), ElementName = "Column")]
            public List<ColumnOrderItem> DataGridLayout { get; set; }
            /// <summary>
            /// Hotkeys are written as Hotkey elements inside LocalHotkeys.
            /// </summary>
            [XmlArray("LocalHotkeys")]
            [XmlArrayItem(typeof(HotkeySerializable), ElementName = "Hotkey")]
            public List<HotkeySerializable> LocalHotkeys { get; set; }
        }
    }
}
