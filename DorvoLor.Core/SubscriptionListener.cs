/*
 * This is a SUB-socket listener that turns each received frame into an event. Text frames go to
 * ListnerUpdate, and in binary mode, chosen by the byte-array constructor, the first four bytes of
 * each frame go to MidiUpdate. The constructor only creates the socket. Run then connects,
 * subscribes and loops on the calling thread until _listen is cleared or the context terminates,
 * so Dispose has to be called from another thread.
 */
#region

using System;
using System.Configuration;
using System.Reflection;
using System.Threading;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;

#endregion

namespace DorvoLor.Core
{
    public class SubscriptionListener : IDisposable
    {
        static readonly object _object = new object();
        private readonly string _filter;
        /// <summary>
        /// Only its presence matters: the byte-array constructor sets IsMidi, and that mode
        /// subscribes to all messages.
        /// </summary>
        private readonly byte[] _midiFilter;
        private bool _listen;
        private ILogger _logger;
        private ZSocket _socket;

        public event Action<string> ListnerUpdate;
        public event Action<byte[]> MidiUpdate;

        public bool IsMidi { get; set; }

        public SubscriptionListener()
        {
            IsMidi = false;
            Initialize();
        }

        public SubscriptionListener(string filter)
        {
            _filter = filter;
            IsMidi = false;
            Initialize();
        }

        public SubscriptionListener(byte[] filter)
        {
            _midiFilter = filter;
            IsMidi = true;
            Initialize();
        }

        private void Initialize()
        {
            try
            {
                int quoteQueueSize = ConfigurationManager.AppSettings["QueueMaximumSize"].ToInt();
                var context = ObjectFactory.GetInstance<ZContext>();

                // The receive high watermark is ten times the QueueMaximumSize setting, matching
                // the publishers' send watermark.
                _socket = new ZSocket(context, ZSocketType.SUB)
                {
                    ReceiveHighWatermark = (quoteQueueSize*10)
                };
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// ReceiveFrame blocks, so the loop sees _listen = false only after another frame arrives
        /// or the receive fails. The sleep gives that a short window before returning.
        /// </summary>
        public void Dispose()
        {
            _socket.UnsubscribeAll();
            _listen = false;
            Thread.Sleep(250);
        }

        public void Run(string endPoint)
        {
            try
            {
                _logger = ObjectFactory.GetInstance<ILogger>();
                _listen = true;

                // With a null endpoint, nothing connects, and Run returns at once.
                if (endPoint != null)
                {
                    _socket.Connect(endPoint);
                    // A non-empty text filter is a prefix subscription. Every other case
                    // subscribes to all messages.
                    if (!string.IsNullOrEmpty(_filter))
                    {
                        _socket.Subscribe(_filter);
                    }
                    else if (IsMidi)
                    {
                        _socket.SubscribeAll();
                    }
                    else
                    {
                        _socket.SubscribeAll();
                    }
                    while (_listen)
                    {
                        ZError error;
                        ZFrame frame;
                        if (null != (frame = _socket.ReceiveFrame(out error)))
                        {
                            using (frame)
                            {
                                if (IsMidi)
                                {
                                    // Exactly four bytes are read. Longer frames are cut off, and
                                    // any bytes a shorter frame lacks stay zero.
                                    byte[] data = new byte[4];
                                    frame.Read(data, 0, 4);
                                    OnUpdate(data);
                                }
                                else
                                {
                                    string data = frame.ReadString();
                                    OnUpdate(data);
                                }
                            }
                        }
                        else
                        {
                            // Context termination ends Run quietly. Any other receive error is
                            // rethrown as a ZException.
                            if (error == ZError.ETERM)
                                return; // Interrupted
                            throw new ZException(error);
                        }
                    }
                }
            }
            catch (ZException e)
            {
                if (e.ErrName == "ETERM")
                {
                    _socket.Linger = new TimeSpan(0, 0, 0, 0, 5);
                    _socket.Close();
                }
                else
                {
                    // ZeroMQ errors other than ETERM propagate to the caller of Run instead of
                    // being logged.
                    throw;
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        public void OnUpdate(string data)
        {
            // The handler is copied first so that an unsubscription between the null check and the
            // call cannot cause a null invocation.
            Action<string> handler = ListnerUpdate;
            if (handler != null)
            {
                handler(data);
            }
        }

        public void OnUpdate(byte[] data)
        {
            Action<byte[]> handler = MidiUpdate;
            if (handler != null)
            {
                handler(data);
            }
        }
    }
}
