/*
 * Trade records for one instrument code are published onto the message bus. The constructor
 * connects a PUB socket to the configured trade-info producer endpoint. AddTradeInfo formats each
 * trade as pipe-separated pairs with mostly numeric keys and sends it, and Close shuts the socket
 * with a five-millisecond linger.
 */
#region

using System;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Text;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;

#endregion

namespace DorvoLor.Core
{
    public class TradeContainer
    {
        /// <summary>
        /// Static, so sends from all instances are serialized through one lock, keeping each socket
        /// used by one thread at a time.
        /// </summary>
        static readonly object _object = new object();
        private readonly string _local;
        private readonly ILogger _logger;
        private readonly ZSocket _socketTradeInfoPublisher;

        public TradeContainer(string local)
        {
            try
            {
                _local = local;
                _logger = ObjectFactory.GetInstance<ILogger>();
                string bdpEndPoint = ObjectFactory.GetInstance<SettingsBag>().GetString(SettingsKeys.BusTradeInfoProducerEndPoint);

                // connect to server to publish trade info messages into the bus
                var context = ObjectFactory.GetInstance<ZContext>();
                int quoteQueueSize = ConfigurationManager.AppSettings["QueueMaximumSize"].ToInt();

                _socketTradeInfoPublisher = new ZSocket(context, ZSocketType.PUB)
                {
                    SendHighWatermark = quoteQueueSize*10
                };
                _socketTradeInfoPublisher.Connect(bdpEndPoint);
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Example: local "X", price 1.5, volume 2, bid 1.4, ask 1.6, type 0 and the default
        /// direction give "1=X|6=1.5|7=2|87=1.4|88=1.6|MoveOffset=0|86=-1". The decimals use
        /// invariant culture, but volume uses the current culture.
        /// </summary>
        public void AddTradeInfo(decimal price, double volume, decimal bid, decimal ask, int type, int direction = -1)
        {
            try
            {
                string msg = string.Empty;
                msg = AddValuePair(msg, _local, "1");
                msg = AddValuePair(msg, price.ToString(CultureInfo.InvariantCulture), "6");
                msg = AddValuePair(msg, volume.ToString(), "7");
                msg = AddValuePair(msg, bid.ToString(CultureInfo.InvariantCulture), "87");
                msg = AddValuePair(msg, ask.ToString(CultureInfo.InvariantCulture), "88");
                msg = AddValuePair(msg, type.ToString(), "MoveOffset");
                msg = AddValuePair(msg, direction.ToString(), "86");
                // Trimming drops the final separator. A space inside _local would also be turned
                // into '|'.
                msg = msg.Trim().Replace(" ", "|");

                lock (_object)
                {
                    _socketTradeInfoPublisher.Send(new ZFrame(msg, Encoding.UTF8));
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        public void Close()
        {
            try
            {
                // A short linger keeps Close from waiting long on unsent messages.
                _socketTradeInfoPublisher.Linger = new TimeSpan(0, 0, 0, 0, 5);
                _socketTradeInfoPublisher.Close();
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
                msg += string.Format("{2}={1}{0}", " ", value, target);
                return msg;
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
            // Unlike the SubscriptionsHost version, a failure here returns an empty string and
            // drops the pairs already built.
            return "";
        }
    }
}
