using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DorvoLor.Core;
using DorvoLor.Core.Interfaces;
using DorvoLor.Logger.Logging;
using MidiSynth;
using StructureMap;
using Xunit;
using ZeroMQ;

namespace AdapterIqFeed.Tests
{
    /// <summary>
    /// The control centre's data side, set going as its start does, on the iqconnect stand-in replaying a tick file.
    /// A listener subscribed to the InstrumentUpdate endpoint (as PriceSquawk does) collects what reaches it.
    /// </summary>
    public sealed class ControlCentre : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new StringWriter();
        private readonly Process _iqconnect;
        private IDictionary<string, string> _reply;

        public readonly ConcurrentQueue<IDictionary<string, string>> Updates = new ConcurrentQueue<IDictionary<string, string>>();
        public volatile int AlertsAtFirstUpdate = -1;

        public ControlCentre()
        {
            Console.SetOut(TextWriter.Synchronized(_output)); // the MIDI stand-in prints what is played
            var folder = Path.Combine(Path.GetTempPath(), "iqfeed-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Instruments.xml"),
                "<settings><instruments><instrument genericSymbol=\"ES\" name=\"E-mini\" class=\"Future\" increment=\"0.25\" multiplier=\"1\" digits=\"2\" open=\"08:30\" close=\"15:15\">" +
                "<mapping type=\"iqfeed\" symbol=\"@ES\" exchange=\"CME\" pricecorrection=\"1\" /></instrument></instruments>" +
                "<setups><setup name=\"IQFEED\"><dom genericSymbol=\"ES\" expiryCode=\"H26\" expiryDate=\"202603\" defaultTradeSize=\"1\" />" +
                "<dom genericSymbol=\"ES\" expiryCode=\"M26\" expiryDate=\"202606\" defaultTradeSize=\"1\" /></setup></setups></settings>");
            var ticks = Path.Combine(folder, "ticks.csv");
            File.WriteAllLines(ticks, new[]
            {
                "10:00:00.000,@ESH26,5000.25,3,5000.00,5000.25,C",
                "10:00:01.000,@ESH26,5000.50,7,5000.25,5000.50,Cb",
                "10:00:02.000,@ESH26,5000.50,7,5000.25,5000.75,a",
                "10:00:03.000,@ESH26,5000.75,4,5000.50,5000.75,C"
            });

            ObjectFactory.Initialize(x =>
            {
                x.For<ZContext>().Singleton().Use(new ZContext());
                x.For<SettingsBag>().Singleton().Use(new SettingsBag());
                x.For<ILogger>().Singleton().Use<SimpleLogger>();
                x.For<InstrumentManager>().Singleton().Use(new InstrumentManager());
                x.For<MidiSynthPlayer>().Singleton().Use<MidiSynthPlayer>();
            });
            var settings = ObjectFactory.GetInstance<SettingsBag>();
            foreach (var key in new[] { SettingsKeys.RequestSubscription, SettingsKeys.InstResponseEndPoint, SettingsKeys.InstRequestGWEndPoint, SettingsKeys.PushSocket,
                                        SettingsKeys.BusTradeInfoProducerEndPoint, SettingsKeys.InstrumentUpdate, SettingsKeys.ApplicationMessagesProducer })
            {
                settings.SetValue(key, "tcp://127.0.0.1:" + FreePort());
            }
            settings.SetValue(SettingsKeys.HeartBeat, "1000");
            settings.SetValue(SettingsKeys.SimulationMode, "true");
            settings.SetValue(SettingsKeys.PsFolderPath, folder);
            var connection = new ConnectionSetting { Name = "IQFEED", Mapping = "IQFEED" };
            settings.SetValue(SettingsKeys.ConnectionSetting, connection);
            settings.SetValue(SettingsKeys.IqFeedSetting, connection);
            ObjectFactory.GetInstance<InstrumentManager>().SetInstruments(new InstrumentLoader().GetInstruments("IQFEED", "IQFEED"));

            // the stand-in publishes its free ports in the registry once it listens: its first output line
            var tests = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var root = tests;
            while (!File.Exists(Path.Combine(root.FullName, "stubs", "iqconnect", "iqconnect.csproj"))) root = root.Parent;
            _iqconnect = Process.Start(new ProcessStartInfo(Path.Combine(root.FullName, "stubs", "iqconnect", "bin", tests.Parent.Name, "net10.0", "iqconnect"), "\"" + ticks + "\" 0 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            var ready = _iqconnect.StandardOutput.ReadLineAsync();
            Assert.True(ready.Wait(TimeSpan.FromSeconds(20)), "iqconnect did not start");
            _iqconnect.StandardOutput.ReadToEndAsync();

            var listener = new SubscriptionListener(Utils.SetSubscription("ESH26"));
            listener.ListnerUpdate += update =>
            {
                if (AlertsAtFirstUpdate < 0) AlertsAtFirstUpdate = Alerts();
                Updates.Enqueue(update.ToMessageDictionary());
            };
            Start(() => listener.Run(settings.GetString(SettingsKeys.InstrumentUpdate)));
            Start(() => new RouterDealer("Subscriptions", settings.GetString(SettingsKeys.RequestSubscription), settings.GetString(SettingsKeys.InstResponseEndPoint)));
            Start(() => new RouterDealer("Gateway", settings.GetString(SettingsKeys.InstRequestGWEndPoint), settings.GetString(SettingsKeys.PushSocket)));
            Start(() => new MessageBroker("InstrumentUpdate", settings.GetString(SettingsKeys.BusTradeInfoProducerEndPoint), settings.GetString(SettingsKeys.InstrumentUpdate)));
            Start(() => new SubscriptionsHost());
            Start(() => new IqFeedConnection(ObjectFactory.GetInstance<InstrumentManager>().GetInstruments()));
        }

        public static void Start(ThreadStart loop)
        {
            new Thread(loop) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static bool WaitUntil(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!condition() && DateTime.UtcNow < deadline) Thread.Sleep(50);
            return condition();
        }

        public static string Ask(string endpoint, string request)
        {
            using (var socket = new ZSocket(ObjectFactory.GetInstance<ZContext>(), ZSocketType.REQ))
            {
                socket.Connect(endpoint);
                socket.Send(new ZFrame(request));
                ZMessage reply;
                ZError error;
                Assert.True(socket.PollIn(new ZPollItem { Timeout = TimeSpan.FromSeconds(20) }, out reply, out error), "no reply from " + endpoint);
                return reply[reply.Count - 1].ReadString();
            }
        }

        public int Alerts()
        {
            return _output.ToString().Split('\n').Count(l => l.Contains("TubularBells"));
        }

        /// <summary>PriceSquawk's instrument request (Host.GetInstrumentMarketDataSource), sent once.</summary>
        public IDictionary<string, string> Request()
        {
            lock (this)
            {
                return _reply ?? (_reply = Ask(ObjectFactory.GetInstance<SettingsBag>().GetString(SettingsKeys.RequestSubscription),
                                               "Ticker=ES|GenericSymbol=ES|ExpiryDate=202603").ToMessageDictionary());
            }
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            _iqconnect.Kill();
            _iqconnect.WaitForExit(5000);
        }
    }

    public class ControlCentreTests : IClassFixture<ControlCentre>
    {
        private readonly ControlCentre _centre;

        public ControlCentreTests(ControlCentre centre)
        {
            _centre = centre;
        }

        [Fact]
        public void InstrumentRequestGetsTheInstrumentsDetails()
        {
            var reply = _centre.Request();

            Assert.Equal("ESH26", reply["1"]); // PriceSquawk subscribes to "1=<this>"
            Assert.Equal("ES", reply["GenericSymbol"]);
            Assert.Equal("202603", reply["ExpiryDate"]);
            Assert.Equal("H26", reply["ExpiryCode"]);
            Assert.Equal(0.25m, decimal.Parse(reply["Increment"], CultureInfo.InvariantCulture));
            Assert.Equal("2", reply["Digits"]);
        }

        [Fact]
        public void TickStreamedByTheFeedReachesInstrumentUpdateSubscribers()
        {
            _centre.Request();

            Assert.True(ControlCentre.WaitUntil(() => _centre.Updates.Any(u => u["6"] == "5000.75" && u["MoveOffset"] == "2")));
            var trade = _centre.Updates.First(u => u["6"] == "5000.75" && u["MoveOffset"] == "2");
            Assert.Equal("ESH26", trade["1"]);
            Assert.Equal("4", trade["7"]);
            Assert.Equal(5000.50m, decimal.Parse(trade["87"], CultureInfo.InvariantCulture));
            Assert.Equal(5000.75m, decimal.Parse(trade["88"], CultureInfo.InvariantCulture));
            var ask = _centre.Updates.First(u => u["MoveOffset"] == "1"); // the "a" tick: an ask update at the new ask
            Assert.Equal(5000.75m, decimal.Parse(ask["6"], CultureInfo.InvariantCulture));
            var bid = _centre.Updates.First(u => u["MoveOffset"] == "0"); // the "b" of "Cb": a bid update with the bid size
            Assert.Equal("7", bid["7"]);
        }

        [Fact]
        public void RequestListenerAnswersLogPathHeartBeatAndSimulationMode()
        {
            var endpoint = "tcp://127.0.0.1:" + ControlCentre.FreePort();
            ControlCentre.Start(() => new ControlCenterRequestListener().Run(endpoint, true));

            var reply = ControlCentre.Ask(endpoint, "SETTINGS").ToMessageDictionary();

            Assert.Equal("TestLogs", reply["79"]);
            Assert.Equal("1000", reply["98"]);
            Assert.Equal("True", reply["46"]);
        }

        [Fact]
        public void LosingTheIqFeedConnectionPlaysTheAlert()
        {
            _centre.Request();
            var connection = (IqFeedConnection)ObjectFactory.GetInstance<IConnection>();

            // the stand-in reports "Not Connected" once its tick file is done
            Assert.True(ControlCentre.WaitUntil(() => _centre.AlertsAtFirstUpdate >= 0 && !connection.IsConnected));
            Assert.True(ControlCentre.WaitUntil(() => _centre.Alerts() == _centre.AlertsAtFirstUpdate + 1));
        }

        [Fact]
        public void FeedAnswersALowerCaseTickerWithItsContractOnce()
        {
            // SubscriptionsHost's request to the feed for an instrument not yet subscribed
            var reply = ControlCentre.Ask(ObjectFactory.GetInstance<SettingsBag>().GetString(SettingsKeys.InstRequestGWEndPoint), "Ticker=es|ExpiryDate=202606");

            Assert.Contains("ESM26", reply);
            Assert.Contains("202606", Assert.Single(reply.Split('|'), p => p.Split('=').Contains("ExpiryDate")));
        }

        [Fact]
        public void NewConnectionToAFeedReportingNotConnectedPlaysNoAlertAndDisposes()
        {
            _centre.Request();
            Assert.True(ControlCentre.WaitUntil(() => _centre.AlertsAtFirstUpdate >= 0 && _centre.Alerts() > _centre.AlertsAtFirstUpdate)); // "Not Connected"
            var alerts = _centre.Alerts();
            var fieldNames = new ManualResetEventSlim();
            ObjectFactory.GetInstance<ILogger>().NewLogEvent += e => { if (e.LogMessage.Contains("FIELDNAMES,")) fieldNames.Set(); };

            var connection = new IqFeedConnection(ObjectFactory.GetInstance<InstrumentManager>().GetInstruments());

            Assert.True(fieldNames.Wait(TimeSpan.FromSeconds(20))); // its field selection is answered after its STATS message
            Assert.Equal(alerts, _centre.Alerts()); // neither "established" nor "lost"
            connection.Dispose();
        }
    }
}
