/*
 * Turns raw gateway messages for one contract into scaled trade and top-of-book updates for a
 * TradeContainer, and publishes a periodic heartbeat that carries the last timestamp seen. The
 * constructor wires the outbound PUB socket, the container and the timer, then calls Run, which
 * subscribes to the in-process raw message queue and loops forever, so construction does not
 * return while that loop runs. Timer threads read _lastReceivedTimeStamp while the receive loop
 * writes it in ProcessTradeInfo. Terminating the shared ZContext ends both sides, and each side
 * catches ETERM and closes its own socket.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Timers;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;

namespace DorvoLor.Core
{
    public class InstrumentDataHandler : IDisposable
    {
        private readonly Timer _heartBeatTimer;
        private readonly IContract _instrument;
        private readonly ILogger _logger;
        private readonly ZSocket _socketAppMsgOut;
        private readonly TradeContainer _tradeContainer;
        private readonly ZContext _zmqContext;

        private string _lastReceivedTimeStamp;
        private ZSocket _socketRawGatewayData;
        private int _reveiveHwm;

        // top of book levels
        decimal _bestBid;
        /// <summary>
        /// Last known best bid and ask; both start at zero and keep their previous value when a
        /// message lacks the matching key.
        /// </summary>
        decimal _bestAsk;

        public InstrumentDataHandler(IContract instrument)
        {
            try
            {
                _instrument = instrument;

                _logger = ObjectFactory.GetInstance<ILogger>();
                _zmqContext = ObjectFactory.GetInstance<ZContext>();

                _socketAppMsgOut = new ZSocket(_zmqContext, ZSocketType.PUB);
                _socketAppMsgOut.Connect(ObjectFactory.GetInstance<SettingsBag>().GetString(SettingsKeys.ApplicationMessagesProducer));

                _tradeContainer = new TradeContainer(_instrument.Local);

                // A missing QueueMaximumSize setting converts to 0 here.
                _reveiveHwm = Convert.ToInt32(ConfigurationManager.AppSettings["QueueMaximumSize"]);

                // The timer is started before Run because Run does not return while listening;
                // heartbeats are sent from timer threads in the meantime.
                _heartBeatTimer = new Timer(ObjectFactory.GetInstance<SettingsBag>().GetInt(SettingsKeys.HeartBeat));
                _heartBeatTimer.Elapsed += OnHeartBeatTimer;
                _heartBeatTimer.Start();

                Run();
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        public void Dispose()
        {
            if (_heartBeatTimer != null)
            {
                _heartBeatTimer.Stop();
                _heartBeatTimer.Dispose();
            }
        }

        public void Run()
        {
            try
            {
                _socketRawGatewayData = new ZSocket(_zmqContext, ZSocketType.SUB);
                // Subscription is a byte-prefix match on "2=" plus symbol and expiry, so for
                // generic symbol "ABC" and expiry "X1" any message starting with "2=ABCX1" is
                // received, including one whose topic only begins with it.
                string topic = _instrument.GenericSymbol + _instrument.ExpiryDate;

                // The receive limit is ten times the configured queue size, so 500 gives 5000
                // messages; a setting of 0 gives 0, which ZeroMQ treats as no limit.
                _socketRawGatewayData.ReceiveHighWatermark = (_reveiveHwm * 10);
                _socketRawGatewayData.Connect("inproc://psInternalRawMessageQueue");
                _socketRawGatewayData.Subscribe(Encoding.UTF8.GetBytes(String.Format("2={0}", topic)));

                while (true)
                {
                    using (ZFrame recv = _socketRawGatewayData.ReceiveFrame())
                    {
                        IDictionary<string, string> content = recv.ReadString().ToMessageDictionary();
                        // A message without key "4" throws KeyNotFoundException, which the catch
                        // below logs, and that ends the loop.
                        var messageType = content["4"].ToInt();

                        if (messageType <= 2) //Trade, Bid, or Ask
                        {
                            ProcessTradeInfo(content);
                        }
                        else
                        {
                            _logger.AddLog(LogEntryType.Warning, string.Format("Unexpected trade information for {0}", _instrument.Symbol));
                        }
                    }
                }
            }
            catch (ZException e)
            {
                // terminating context will cause method to exit
                if (e.ErrName == "ETERM")
                {
                    // A 5 ms linger drops pending data almost at once, so closing does not hold up
                    // the terminating context.
                    _socketRawGatewayData.Linger = new TimeSpan(0, 0, 0, 0, 5);
                    _socketRawGatewayData.Close();
                    if (_tradeContainer != null)
                    {
                        _tradeContainer.Close();
                    }
                }
                else
                {
                    _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), e);
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        void OnHeartBeatTimer(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stopping the timer while sending keeps elapsed events from overlapping; it is
                // started again only after the send returns.
                _heartBeatTimer.Stop();

                if (_socketAppMsgOut != null)
                {
                    var request = "";
                    request = AddValuePair(request, "99", "2");
                    request = AddValuePair(request, _lastReceivedTimeStamp, "5");
                    // With a timestamp of "T1" the message is "2=99 5=T1 " before trimming and
                    // "2=99|5=T1" after; before any trade arrives the timestamp is null and the
                    // pair becomes "5=".
                    request = request.Trim().Replace(" ", "|");
                    _socketAppMsgOut.Send(new ZFrame(request, Encoding.UTF8));
                }

                _heartBeatTimer.Start();
            } 
            catch (ZException ze)
            {
                // terminating context will cause a method to throw zmqexception
                if (ze.ErrName == "ETERM")
                {
                    if (_socketAppMsgOut != null)
                    {
                        _socketAppMsgOut.Linger = new TimeSpan(0, 0, 0, 0, 5);
                        _socketAppMsgOut.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        private void ProcessTradeInfo(IDictionary<string, string> content)
        {
            try
            {

                _lastReceivedTimeStamp = content["5"];

                int priceCorrection = _instrument.PriceCorrection;

                decimal price = content["6"].ToDecimal();
                
                // if contract specs contain a price multiplier 
                // we need to adjust prices accordingly especially if dealing with package spreads 
                bool adjustedPrice = false;
                // Worked example: a raw price of 101.5 with Multiplier 2 and PriceCorrection 100
                // becomes 203 and then 2.03; a PriceCorrection of 0 throws DivideByZeroException,
                // which the catch below logs.
                if (decimal.Compare(_instrument.Multiplier, decimal.One) != 0)
                {
                    adjustedPrice = true;
                    price *= _instrument.Multiplier;
                }

                if (priceCorrection != 1)
                {
                    price /= priceCorrection;
                }

                // Messages whose key "10" is "2" only update the timestamp and are not passed on,
                // and top-of-book values stay as they were.
                if (content["10"] != "2")
                {
                    var size = content["7"].ToDouble();

                    int direction = -1; //if there is no source/abbtime, use the time from instrument datacenter
                    if (content.ContainsKey("87"))
                    {
                        // Bid and ask are scaled by the multiplier only when it differs from 1,
                        // which is what the adjustedPrice flag set above records.
                        _bestBid = content["87"].ToDecimal(); 
                        if(adjustedPrice)
                            _bestBid *= _instrument.Multiplier;
                    }
                    if (content.ContainsKey("88"))
                    {
                        _bestAsk = content["88"].ToDecimal();
                        if (adjustedPrice)
                            _bestAsk *= _instrument.Multiplier;
                    }

                    var msgType = content["4"].ToInt();
                    if (content.ContainsKey("86"))
                        direction = content["86"].ToInt();

                    _tradeContainer.AddTradeInfo(price, size, _bestBid, _bestAsk, msgType, direction);
                }
            }
            catch (Exception)
            {
                // Any missing key or failed conversion drops the message and logs all its
                // key=value pairs joined with ';'.
                _logger.AddLog(LogEntryType.Error,  string.Join(";", content.Select(x => x.Key + "=" + x.Value).ToArray()));
            }
        }

        private string AddValuePair(string msg, string value, string target)
        {
            // Appends "target=value " with a trailing space, so AddValuePair("", "99", "2") gives
            // "2=99 "; the caller trims the result and turns the spaces into '|'.
            msg += string.Format("{2}={1}{0}", " ", value, target);
            return msg;
        }
    }
}
