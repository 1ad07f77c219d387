/*
 * Routes requests between external clients and in-process workers through two ROUTER sockets, and
 * matches each request to a worker by the identity named in its key "1". The constructor binds
 * both sockets and then runs the polling loop itself, so it blocks until that loop throws, and
 * only then does the using block dispose the sockets. A worker registers by sending any message on
 * the backend, and the list of identities only grows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Timers;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;
using Timer = System.Timers.Timer;

namespace DorvoLor.Core
{
    public class InstrumentDataRequestBroker
    {

        private readonly ILogger _logger;
        ZSocket _frontend;
        ZSocket _backend;
        /// <summary>
        /// Worker identities seen on the backend, each stored once.
        /// </summary>
        List<string> _workers = new List<string>();

        public InstrumentDataRequestBroker()
        {
            try
            {
                _logger = ObjectFactory.GetInstance<ILogger>();
                var settings = ObjectFactory.GetInstance<SettingsBag>();
                var context = ObjectFactory.GetInstance<ZContext>();
                using (_frontend = new ZSocket(context, ZSocketType.ROUTER))
                using (_backend = new ZSocket(context, ZSocketType.ROUTER))
                {
                    _frontend.Bind(settings.GetString(SettingsKeys.InstDataRequestEndPoint));
                    _backend.Bind("inproc://internalInstrDataRequests");

                    _logger.AddLog(LogEntryType.Debug,
                                   string.Format("Broker 'DtaReq' starting. XSUB:{0} XPUB:{1}",
                                                 _frontend.LastEndpoint, _backend.LastEndpoint));

                    Run();
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }

        }

        private void Run()
        {
            try
            {
                ZPollItem pollItem = ZPollItem.CreateReceiver();

                while (true)
                {

                    ZMessage zMessage;
                    ZError zError;

                    if (_backend.PollIn(pollItem, out zMessage, out zError))
                    {

                        // Backend frames are worker identity, empty, client identity or "READY",
                        // empty, content; a "READY" message only registers the worker.
                        string workerId = zMessage[0].ReadString();

                        if (_workers.Contains(workerId) == false)
                            _workers.Add(workerId);

                        string clientId = zMessage[2].ReadString();

                        if (clientId.Equals("READY") == false)
                        {
                            string content = zMessage[4].ReadString();

                            using (ZMessage message = new ZMessage())
                            {
                                // The reply goes back to the client as client identity, empty
                                // delimiter, content, which is the envelope a ROUTER uses to pick
                                // the destination.
                                message.Add(zMessage[2]);
                                message.Add(new ZFrame());
                                message.Add(new ZFrame(content));
                                _frontend.Send(message);
                            }
                        }
                    }


                    if (_frontend.PollIn(pollItem, out zMessage, out zError))
                    {
                        ZFrame clientId = zMessage[0];
                        string content = zMessage[2].ReadString();

                        var request = content.ToMessageDictionary();

                        // With no registered workers every request is answered "OK" at once;
                        // otherwise it goes only to the worker whose identity equals the request's
                        // key "1", and a request naming no registered worker gets no reply.
                        if (_workers.Count > 0)
                        {
                            // A request without key "1" throws KeyNotFoundException, which ends
                            // the loop and is logged.
                            string worker = _workers.FirstOrDefault(w => w == request["1"]);
                            if(worker == null)
                                continue;

                            using (ZMessage message = new ZMessage())
                            {
                                // The client identity travels inside the message so the worker's
                                // reply can be routed back in the backend branch above.
                                message.Add(new ZFrame(worker));
                                message.Add(new ZFrame());
                                message.Add(clientId);
                                message.Add(new ZFrame());
                                message.Add(new ZFrame(content));

                                _backend.Send(message);
                            
                            }
                        }
                        else
                        {

                            using (ZMessage message = new ZMessage())
                            {
                                message.Add(clientId);
                                message.Add(new ZFrame());
                                message.Add(new ZFrame("OK", Encoding.UTF8));
                                _frontend.Send(message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
    }
}
