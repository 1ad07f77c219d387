/*
 * A ROUTER socket bound to the request endpoint and a DEALER socket bound to the response endpoint
 * are joined by a ZeroMQ proxy, which forwards messages between them in both directions. The
 * constructor calls Run directly, and ZContext.Proxy blocks until the context ends or fails. As a
 * result, creating an instance occupies the calling thread for the proxy's lifetime.
 */
#region

using System;
using System.Reflection;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;

#endregion

namespace DorvoLor.Core
{
    public class RouterDealer
    {
        private readonly string _endpointRequest;
        private readonly string _endpointResponse;

        private readonly ILogger _logger;
        private readonly string _name;
        private ZSocket _backend;
        private ZContext _context;
        private ZSocket _frontend;

        public RouterDealer(string name, string endpointRequest, string endpointResponse)
        {
            _name = name;
            _endpointRequest = endpointRequest;
            _endpointResponse = endpointResponse;

            _logger = ObjectFactory.GetInstance<ILogger>();
            Run();
        }

        public void Run()
        {
            try
            {
                _context = ObjectFactory.GetInstance<ZContext>();

                using (_frontend = new ZSocket(_context, ZSocketType.ROUTER))
                using (_backend = new ZSocket(_context, ZSocketType.DEALER))
                {
                    // TimeSpan(0, 0, 0, 5) is five seconds, not the five milliseconds used by the
                    // other sockets in this namespace.
                    _frontend.Linger = new TimeSpan(0, 0, 0, 5);
                    _backend.Linger = new TimeSpan(0, 0, 0, 5);
                    _frontend.Bind(_endpointRequest);
                    _backend.Bind(_endpointResponse);
                    _logger.AddLog(LogEntryType.Debug, string.Format("Router '" + _name + "' starting. REQ:{0} REP:{1}", _frontend.LastEndpoint, _backend.LastEndpoint));
                    // Blocks here, forwarding until an error such as context termination throws
                    // out of the using blocks.
                    ZContext.Proxy(_frontend, _backend);
                }
            }
            catch (ZException e)
            {
                // On context termination, both sockets are closed, and Run returns quietly.
                if (e.ErrName == "ETERM")
                {
                    _frontend.Close();

                    _backend.Close();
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
    }
}
