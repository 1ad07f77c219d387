/*
 * Answers each request on a ZeroMQ REP socket with a fixed reply built from the configured log
 * path, the heartbeat interval and the simulation-mode flag, and ignores what the request
 * contains. Run blocks the calling thread in its receive-and-reply loop. Dispose clears the loop
 * flag, and the loop checks that flag only after a reply has been sent.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Text;
using System.Threading;
using DorvoLor.Logger.Logging;
using StructureMap;
using ZeroMQ;
using Encoding = System.Text.Encoding;

namespace DorvoLor.Core
{
    public class ControlCenterRequestListener : IDisposable
    {
        private bool _listen;
        private ILogger _logger;
        private ZSocket _socket;
        
        public void Dispose()
        {
            _listen = false;
            Thread.Sleep(250);
        }

        public void Run(string endPoint, bool bind)
        {
            try
            {
                _logger = ObjectFactory.GetInstance<ILogger>();
                
                _listen = true;

                var context = ObjectFactory.GetInstance<ZContext>();

                // A REP socket must alternate between receiving and sending, so each pass through
                // the loop below receives exactly one message and sends exactly one reply.
                using (var receiver = _socket = new ZSocket(context, ZSocketType.REP))
                {
                    if (endPoint != null)
                    {
                        if (bind)
                        {
                            receiver.Bind(endPoint);
                        }
                        else
                        {
                            receiver.Connect(endPoint);
                        }
                    }

                    while (_listen)
                    {
                        // READ
                        receiver.ReceiveMessage();

                        string request = "";
                        request = request.AddValuePair(ConfigurationManager.AppSettings["LogPath"], "79");
                        var settings = ObjectFactory.GetInstance<SettingsBag>();
                        request = request.AddValuePair(settings.GetInt(SettingsKeys.HeartBeat).ToString(), "98");
                        request = request.AddValuePair(settings.GetBool(SettingsKeys.SimulationMode).ToString(), "46");

                        // Spaces between the appended pairs become '|' separators; a space inside
                        // any value, such as one in the log path, is turned into '|' as well.
                        request = request.Trim().Replace(" ", "|");

                        receiver.Send(new ZFrame(request, Encoding.UTF8));
                    }
                } 
            }
            catch (Exception ex)
            {
                // An exception from setup or from any iteration ends the loop, and the using block
                // disposes the socket before this logs it.
                _logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
    }
}
