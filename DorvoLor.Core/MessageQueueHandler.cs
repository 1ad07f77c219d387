/*
 * Trade and quote messages are published from here to in-process subscribers. Enqueue adds items
 * to a static blocking collection that every instance shares, and a background task started by the
 * constructor takes items from it in order and sends each one as a UTF-8 frame on a PUB socket
 * bound to an inproc endpoint. Trade items (EntryType '2') get their "{0}" placeholder filled with
 * the volume. While the backlog is at or above the configured maximum, consecutive trades with the
 * same key and price are merged into one message with summed volume until the queue runs empty.
 * All other items are sent unchanged.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Text;
using DorvoLor.Logger.Logging;
using StructureMap;
using System.Threading.Tasks;
using ZeroMQ;

#endregion

namespace DorvoLor.Core
{
    public class MessageQueueHandler : IDisposable
    {
        private const double EPSILON = 0.0000001d;
        /// <summary>
        /// Static, so it is reassigned by every constructor call and shared by all instances.
        /// </summary>
        private static ILogger _logger;
        /// <summary>
        /// Static and unbounded, so Enqueue on any instance feeds every running SendQuotes task,
        /// and Add never blocks.
        /// </summary>
        private static readonly BlockingCollection<MessageItem> Queue = new BlockingCollection<MessageItem>();
        private readonly ConcurrentDictionary<long, MessageItem> _itemsToSend;
        private readonly HashSet<PriceTradeInfo> _lastTradedPrice;
        private readonly object _lock;
        private readonly int _maxSize;

        public MessageQueueHandler()
        {
            _itemsToSend = new ConcurrentDictionary<long, MessageItem>();
            _lastTradedPrice = new HashSet<PriceTradeInfo>();
            _lock = new object();
            _logger = ObjectFactory.GetInstance<ILogger>();

            try
            {
                ZContext zmqContext = ObjectFactory.GetInstance<ZContext>();
                // Read from the QueueMaximumSize app setting. It is both the backlog that switches
                // on bunching and one tenth of the socket's send high watermark.
                _maxSize = ConfigurationManager.AppSettings["QueueMaximumSize"].ToInt();
                ZSocket backend = new ZSocket(zmqContext, ZSocketType.PUB) { SendHighWatermark = _maxSize*10, Linger = new TimeSpan(0, 0, 0, 0, 5) };
                // Inproc endpoints only reach sockets created on the same ZContext, so subscribers
                // must get their context from the same ObjectFactory instance.
                backend.Bind("inproc://psInternalRawMessageQueue");
                // The task takes ownership of the socket. ZeroMQ sockets are not thread-safe, so
                // only that task sends on it.
                Task.Factory.StartNew(() => SendQuotes(backend));
            }
            catch (Exception e)
            {
                // If configuration or binding fails, no consumer task starts. Enqueue still
                // succeeds, and items stay in the static queue.
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        public void Enqueue(MessageItem item)
        {
            try
            {
                Queue.Add(item);
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }


        private void SendQuotes(ZSocket backend)
        {
            try
            {
                using (backend)
                {
                    while (true)
                    {
                        var isBunching = false;
                        var concatenatedItem = new MessageItem('2', "", '1', "", 0);
                        double totalVolume = 0;
                        var concatenatedItems = 0;
                        var currentQueueSize = 0;

                        // GetConsumingEnumerable blocks while the queue is empty. The locals above
                        // are reset only if this enumeration ever finishes.
                        foreach (MessageItem item in Queue.GetConsumingEnumerable())
                        {
                            if (item.EntryType == '2') // only bunch up trades
                            {
                                // Count is read after this item was removed, so it counts only the
                                // items still waiting behind it.
                                var size = Queue.Count;

                                // Bunching begins with this item as the group head. totalVolume
                                // starts at zero because the equality test below immediately adds
                                // this item's own volume.
                                if (size >= _maxSize && !isBunching)
                                {
                                    isBunching = true;
                                    concatenatedItems = 0;
                                    totalVolume = 0;
                                    concatenatedItem = item;
                                    currentQueueSize = size;
                                }

                                string message = "";
                                if (isBunching)
                                {
                                    // Example while bunching: A@10 vol 2, then A@10 vol 3 gives
                                    // totalVolume 5. When B@11 vol 1 arrives, "A" is sent with 5
                                    // and totalVolume restarts at 1.
                                    if (item.MessageKey.Equals(concatenatedItem.MessageKey) && item.Price.Equals(concatenatedItem.Price))
                                    {
                                        totalVolume += item.Volume;
                                    }
                                    else
                                    {
                                        // concatenated Items message
                                        message = concatenatedItem.Message.Replace("{0}", totalVolume.ToString());
                                        backend.Send(new ZFrame(message, Encoding.UTF8));
                                        concatenatedItems++;

                                        totalVolume = item.Volume;
                                    }

                                    // The latest item becomes the head, so the next comparison and
                                    // any final flush use its message text.
                                    concatenatedItem = item;

                                    // The queue has drained, so the pending group is flushed and
                                    // normal one-to-one sending resumes. In the example, B is sent
                                    // with 1, and the log reports 2 messages for the backlog.
                                    if (size == 0)
                                    {
                                        isBunching = false;
                                        message = concatenatedItem.Message.Replace("{0}", totalVolume.ToString());
                                        backend.Send(new ZFrame(message, Encoding.UTF8));
                                        concatenatedItems++;
                                        _logger.AddLog(LogEntryType.Debug, string.Format("Max queue reached! Size: {0}  Reduced to {1} msgs Time: {2}", currentQueueSize, concatenatedItems, DateTime.Now.ToString("HH:mm:ss.fff")));
                                    }
                                }
                                else // not in bunch mode
                                {
                                    // normal Item message
                                    message = item.Message.Replace("{0}", item.Volume.ToString());
                                    backend.Send(new ZFrame(message, Encoding.UTF8));
                                }
                            }
                            else
                            {
                                // Non-trade items go out verbatim, even while bunching. An open
                                // group stays pending across them.
                                backend.Send(new ZFrame(item.Message, Encoding.UTF8));
                            }
                        }
                    }
                }
            }
            catch (ZException e)
            {
                // ETERM means the shared context is being terminated. The socket is closed, and
                // the task ends.
                if (e.ErrName == "ETERM")
                {
                    if (backend != null)
                    {
                        backend.Close();
                    }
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
        /// Releases nothing. The publishing task and its socket keep running.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
