/*
 * Runs a ZeroMQ forwarding proxy between an XSUB socket, which publishers connect to, and an XPUB
 * socket, which subscribers connect to. The constructor calls Run, and ZContext.Proxy blocks, so
 * constructing a broker does not return until the proxy stops. When the shared context is
 * terminated the proxy ends with ETERM and both sockets are closed, while other errors are logged.
 */
using System;
using System.Reflection;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;

namespace DorvoLor.Core
{
    public class MessageBroker
    {
        readonly string _endpointSubscriber;
        readonly string _name;
        readonly string _endpointPublisher;
        readonly ILogger _logger;

        ZSocket _subscriber;
        ZSocket _publisher;

        ZContext _context;

        public MessageBroker(string name, string endpointSubscriber, string endpointPublisher)
        {
            _name = name;
            _endpointPublisher = endpointPublisher;
            _endpointSubscriber = endpointSubscriber;
            _logger = ObjectFactory.GetInstance<ILogger>();

            Run();
        }

        public void Run()
        {
            try
            {
                _context = ObjectFactory.GetInstance<ZContext>();

                using (_subscriber = new ZSocket(_context, ZSocketType.XSUB))
                using (_publisher = new ZSocket(_context, ZSocketType.XPUB))
                {
                    // Lets up to 1,000,000 messages queue per socket before ZeroMQ applies its
                    // high-water-mark behaviour.
                    _publisher.SendHighWatermark = 1000000;
                    _subscriber.ReceiveHighWatermark = 1000000;
                    // A 5 ms linger keeps pending messages from delaying socket close at shutdown.
                    _subscriber.Linger = new TimeSpan(0, 0, 0, 0, 5);
                    _publisher.Linger = new TimeSpan(0, 0, 0, 0, 5);

                    _publisher.Bind(_endpointPublisher);
                    _subscriber.Bind(_endpointSubscriber);

                    _logger.AddLog(LogEntryType.Debug, string.Format("Broker '" + _name + "' starting. XSUB:{0} XPUB:{1}", _subscriber.LastEndpoint, _publisher.LastEndpoint));

                    ZContext.Proxy(_publisher, _subscriber);
                }
            }
            catch (ZException zex)
            {
                if (zex.ErrName == "ETERM")
                {
                    _subscriber.Close();

                    _publisher.Close();
                }
                else
                {
                    _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), zex);
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

        }
    }
}
