/*
 * Instrument subscription requests are brokered inside the constructor, which never returns while
 * requests keep arriving. A REP socket receives client requests, and a REQ socket relays new ones
 * to the data-feed gateway. Each request is lower-cased and parsed for genericsymbol and
 * expirydate. If the instrument is already subscribed, its client count rises and its description
 * is sent back. Otherwise the request is forwarded with "subscribe" renamed, the gateway's reply
 * is awaited, and the instrument is looked up. Known instruments are recorded and described;
 * unknown ones get a "subscribeFail" reply.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;

#endregion

namespace DorvoLor.Core
{
    public class SubscriptionsHost : IDisposable
    {
        /// <summary>
        /// Only the constructor's loop thread touches this list, so it has no locking.
        /// </summary>
        private readonly IList<Subscription> _subscriptions = new List<Subscription>();
        private readonly ILogger _logger;
        private readonly ZSocket _socketIn;
        private readonly ZSocket _socketOut;
        /// <summary>
        /// Numbers each new subscription, starting at 1.
        /// </summary>
        private int _requestId = 1;

        public SubscriptionsHost()
        {
            _logger = ObjectFactory.GetInstance<ILogger>();
            try
            {
                SettingsBag settingsBag = ObjectFactory.GetInstance<SettingsBag>();
                InstrumentManager instManager = ObjectFactory.GetInstance<InstrumentManager>();

                using (ZContext context = ObjectFactory.GetInstance<ZContext>())
                {
                    // server to receive subscribe requests from client services
                    _socketIn = new ZSocket(context, ZSocketType.REP);
                    _socketIn.Connect(settingsBag.GetString(SettingsKeys.InstResponseEndPoint));

                    // socket to relay subscribe requests onto data feed queue
                    _socketOut = new ZSocket(context, ZSocketType.REQ);
                    _socketOut.Connect(settingsBag.GetString(SettingsKeys.InstRequestGWEndPoint));

                    while (true)
                    {
                        // A REP socket must send exactly one reply before its next receive. Every
                        // branch below sends one, through either SendInstrument or the
                        // subscribeFail frame.
                        using (ZFrame request = _socketIn.ReceiveFrame())
                        {
                            string message = request.ReadString();

                            IDictionary<string, string> sendinfo = message.ToLower().ToMessageDictionary();
                            string symbol = sendinfo.GetValue("genericsymbol");
                            string expiryDate = sendinfo.GetValue("expirydate");

                            // The parsed values are lower-case, so the symbol is upper-cased to
                            // match stored contracts. The expiry date is compared as lower-cased
                            // text.
                            var existingSub = _subscriptions.FirstOrDefault(s => s.Contract.Symbol == symbol.ToUpper() && s.Contract.ExpiryDate == expiryDate);

                            if (existingSub != null)
                            {
                                // already have feed for instrument
                                existingSub.Clients++;
                                SendInstrument(existingSub);
                            }
                            else
                            {
                                // The rename works on the original, un-lowered message and
                                // replaces every occurrence of "subscribe".
                                string msg = message.Replace("subscribe", "feedSubscribeInsrument");
                                _socketOut.Send(new ZFrame(msg, Encoding.UTF8));
                                // A REQ socket must receive a reply before it can send again. The
                                // reply's content is discarded.
                                _socketOut.ReceiveFrame();
                                IContract inst = instManager.GetInstrument(symbol, expiryDate);
                                if (inst != null)
                                {
                                    var sub = new Subscription {RequestId = _requestId++, Clients = 1, Contract = inst};
                                    _subscriptions.Add(sub);
                                    SendInstrument(sub);
                                }
                                else
                                {
                                    _logger.AddLog(LogEntryType.Error, String.Format("Instrument mapping unknown: {0} {1}", symbol, expiryDate));

                                    var sub = new Subscription {RequestId = _requestId++, Clients = 1, Contract = new Future()};
                                    // No subscription is recorded for an unknown instrument, so a
                                    // later request for it is relayed to the gateway again.
                                    _socketIn.Send(new ZFrame(message.Replace("subscribe", "subscribeFail"), Encoding.UTF8));
                                }
                            }
                        }
                    }
                }
            }
            catch (ZException e)
            {
                if (e.ErrName == "ETERM")
                {
                    _socketIn.Linger = new TimeSpan(0, 0, 0, 0, 5);
                    _socketIn.Close();
                    _socketOut.Linger = new TimeSpan(0, 0, 0, 0, 5);
                    _socketOut.Close();
                }
                else
                {
                    _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Builds space-separated key=value pairs and turns the spaces into '|'. For example,
        /// Local=X, then 1=X, then Exchange=Y becomes "Local=X|1=X|Exchange=Y". Spaces are stripped
        /// from Exchange first because any space inside a value would become a separator.
        /// </summary>
        private void SendInstrument(Subscription item)
        {
            try
            {
                string msg = string.Empty;
                msg = AddValuePair(msg, item.Contract.Local, "Local");
                // The Local value is sent a second time under key "1", the key TradeContainer also
                // uses for it.
                msg = AddValuePair(msg, item.Contract.Local, "1");
                msg = AddValuePair(msg, item.Contract.Exchange.Replace(" ", ""), "Exchange");
                msg = AddValuePair(msg, item.Contract.ExpiryCode, "ExpiryCode");
                msg = AddValuePair(msg, item.Contract.ExpiryDate, "ExpiryDate");
                msg = AddValuePair(msg, item.Contract.Increment.ToString(), "Increment");
                msg = AddValuePair(msg, item.Contract.Multiplier.ToString(), "Multiplier");
                msg = AddValuePair(msg, item.Contract.PriceCorrection.ToString(), "PriceCorrection");
                msg = AddValuePair(msg, item.Contract.Digits.ToString(), "Digits");
                msg = AddValuePair(msg, item.Contract.GenericSymbol, "GenericSymbol");
                msg = AddValuePair(msg, item.Contract.RthOpen, "RthOpen");
                msg = AddValuePair(msg, item.Contract.RthClose, "RthClose");

                // Trim removes the trailing space left by the last pair, so the result does not
                // end in '|'.
                msg = msg.Trim().Replace(" ", "|");

                _socketIn.Send(new ZFrame(string.Format("{0}", msg), Encoding.UTF8));
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        private string AddValuePair(string msg, string value, string target)
        {
            try
            {
                // The argument order produces "target=value " with a trailing space separator. If
                // formatting fails, the unchanged msg is returned.
                msg += string.Format("{2}={1}{0}", " ", value, target);
                return msg;
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
            return msg;
        }

        public void Dispose()
        {
            _socketIn.Dispose();
        }
    }

    /// <summary>
    /// One entry per instrument that has a feed. Clients counts the requests that have been
    /// answered for it.
    /// </summary>
    public class Subscription
    {
        public int RequestId { get; set; }
        public int Clients { get; set; }
        public IContract Contract { get; set; }
    }
}
