using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DorvoLor.Core;
using DorvoLor.Logger.Logging;
using StructureMap;
using Xunit;
using ZeroMQ;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvoLor.Core.Tests
{
    public class CoreTests
    {
        static CoreTests()
        {
            ObjectFactory.Initialize(registry =>
            {
                registry.For<ZContext>().Singleton().Use(new ZContext());
                registry.For<SettingsBag>().Singleton().Use<SettingsBag>();
                registry.For<ILogger>().Singleton().Use<SimpleLogger>();
            });
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Next(ZSocket socket, TimeSpan wait)
        {
            ZMessage message;
            ZError error;
            return socket.PollIn(new ZPollItem { Timeout = wait }, out message, out error) ? message[message.Count - 1].ReadString() : null;
        }

        [Fact]
        public void MessageValuesAndDictionariesRoundTrip()
        {
            var encoded = "<Symbol>ES 03:15</Symbol>".EncodeMessageValue();
            Assert.DoesNotContain(":", encoded);
            Assert.DoesNotContain(" ", encoded);
            Assert.Equal("<Symbol>ES 03:15</Symbol>", encoded.DecodeMessageValue());

            var message = "".AddValuePair("ESH6", "1").AddValuePair("a=b", "2").Trim().Replace(" ", "|");
            var dictionary = message.ToMessageDictionary();
            Assert.Equal("ESH6", dictionary["1"]);
            Assert.Equal("a=b", dictionary["2"]);
            Assert.Equal(string.Empty, dictionary.GetValue("3"));
        }

        /// <summary>A new folder for the instrument file, with the iqfeed mapping as the connection.</summary>
        private static string NewInstrumentFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ObjectFactory.GetInstance<SettingsBag>().SetValue(SettingsKeys.PsFolderPath, folder);
            ObjectFactory.GetInstance<SettingsBag>().SetValue(SettingsKeys.ConnectionSetting, new ConnectionSetting { Mapping = "iqfeed" });
            return folder;
        }

        [Fact]
        public void LoaderReadsContractsAndManagerFindsThem()
        {
            var folder = NewInstrumentFolder();
            File.WriteAllText(Utils.GetInstrumentFilePath(ObjectFactory.GetInstance<SettingsBag>()),
                "<settings><instruments>" +
                "<instrument genericSymbol=\"ES\" name=\"E-mini\" class=\"Future\" increment=\"0.25\" multiplier=\"50\" digits=\"2\" open=\"08:30\" close=\"15:15\">" +
                "<mapping type=\"iqfeed\" symbol=\"@ES\" exchange=\"CME\" pricecorrection=\"1\" /></instrument>" +
                "<instrument genericSymbol=\"NQ\" name=\"Bad\" class=\"Future\" increment=\"x\" multiplier=\"20\" digits=\"2\">" +
                "<mapping type=\"iqfeed\" symbol=\"@NQ\" exchange=\"CME\" pricecorrection=\"1\" /></instrument>" +
                "</instruments><setups><setup name=\"IQFEED\">" +
                "<dom genericSymbol=\"ES\" expiryCode=\"H26\" expiryDate=\"03/2026\" defaultTradeSize=\"1\" />" +
                "<dom genericSymbol=\"NQ\" expiryCode=\"H26\" expiryDate=\"03/2026\" defaultTradeSize=\"1\" />" +
                "</setup></setups></settings>");

            var contracts = new InstrumentLoader().GetInstruments("iqfeed", "IQFEED");

            var es = Assert.Single(contracts);
            Assert.Equal("ESH26", es.Local);
            Assert.Equal("@ES", es.Symbol);
            Assert.Equal(0.25m, es.Increment);
            Assert.Equal("08:30", es.RthOpen);

            var manager = new InstrumentManager();
            manager.SetInstruments(contracts);
            Assert.Same(es, manager.GetInstrument("esh26"));
            Assert.Same(es, manager.GetInstrument("es", "03/2026"));
            Assert.Null(manager.GetInstrument("ES", "06/2026"));
            Assert.Equal("1", es.RequestId);
        }

        [Fact]
        public void LoaderAddsContractsToTheFileItWasGiven()
        {
            var folder = NewInstrumentFolder();
            var path = Path.Combine(folder, "Symbols.xml");
            File.WriteAllText(path,
                "<settings><instruments><instrument genericSymbol=\"ES\" class=\"Future\" increment=\"0.25\" multiplier=\"50\" digits=\"2\">" +
                "<mapping type=\"iqfeed\" symbol=\"@ES\" pricecorrection=\"1\" /></instrument></instruments>" +
                "<setups><setup name=\"iqfeed\"><dom genericSymbol=\"ES\" expiryCode=\"H26\" expiryDate=\"03/2026\" defaultTradeSize=\"1\" /></setup></setups></settings>");

            var loader = new InstrumentLoader(path);
            Assert.True(loader.AddNewContract(new Future { GenericSymbol = "ES", ExpiryCode = "M26", ExpiryDate = "06/2026" }));
            loader.SaveInstruments();

            var contracts = new InstrumentLoader(path).GetInstruments("iqfeed", "IQFEED");
            Assert.Equal(new[] { "03/2026", "06/2026" }, contracts.Select(c => c.ExpiryDate));
        }

        [Fact]
        public void QueuePublishesEachMessageWithItsOwnVolume()
        {
            // this test run sets no QueueMaximumSize, so the queue bunches every trade
            var queue = new MessageQueueHandler();
            using (var subscriber = new ZSocket(ObjectFactory.GetInstance<ZContext>(), ZSocketType.SUB))
            {
                subscriber.Connect("inproc://psInternalRawMessageQueue");
                subscriber.SubscribeAll();
                string received = null;
                for (int i = 0; i < 100 && received == null; i++)
                {
                    queue.Enqueue(new MessageItem('B', "ESH26", '0', "Ticker=ESH26|Side=Bid", 5000));
                    received = Next(subscriber, TimeSpan.FromMilliseconds(50));
                }
                Assert.Equal("Ticker=ESH26|Side=Bid", received);

                foreach (var volume in new[] { 3, 4 })
                {
                    queue.Enqueue(new MessageItem('2', "ESH26", '0', "2=ESH26|4=2|7={0}", 5000.25) { Volume = volume });
                    do received = Next(subscriber, TimeSpan.FromSeconds(5)); while (received != null && received.StartsWith("Ticker="));
                    Assert.Equal("2=ESH26|4=2|7=" + volume, received);
                }
            }
        }

        [Fact]
        public void SubscriptionsHostAnswersARequestWithoutGenericSymbol()
        {
            var settings = ObjectFactory.GetInstance<SettingsBag>();
            settings.SetValue(SettingsKeys.InstResponseEndPoint, "tcp://127.0.0.1:" + FreePort());
            settings.SetValue(SettingsKeys.InstRequestGWEndPoint, "tcp://127.0.0.1:" + FreePort());
            using (var client = new ZSocket(ObjectFactory.GetInstance<ZContext>(), ZSocketType.REQ))
            using (var gateway = new ZSocket(ObjectFactory.GetInstance<ZContext>(), ZSocketType.REP))
            {
                client.Bind(settings.GetString(SettingsKeys.InstResponseEndPoint));
                gateway.Bind(settings.GetString(SettingsKeys.InstRequestGWEndPoint));
                new Thread(() => new SubscriptionsHost()) { IsBackground = true }.Start();

                client.Send(new ZFrame("Ticker=ES|ExpiryDate=202603"));
                Assert.Equal("Ticker=ES|ExpiryDate=202603", Next(gateway, TimeSpan.FromSeconds(5)));
                gateway.Send(new ZFrame("OK"));
                Assert.Equal("Ticker=ES|ExpiryDate=202603", Next(client, TimeSpan.FromSeconds(5)));
            }
        }

        [Fact]
        public void DataRequestBrokerAnswersWhileNoWorkerIsRegistered()
        {
            var endpoint = "tcp://127.0.0.1:" + FreePort();
            ObjectFactory.GetInstance<SettingsBag>().SetValue(SettingsKeys.InstDataRequestEndPoint, endpoint);
            new Thread(() => new InstrumentDataRequestBroker()) { IsBackground = true }.Start();
            using (var client = new ZSocket(ObjectFactory.GetInstance<ZContext>(), ZSocketType.REQ))
            {
                client.Connect(endpoint);
                client.Send(new ZFrame("1=ESH26"));
                Assert.Equal("OK", Next(client, TimeSpan.FromSeconds(5)));
            }
        }

        [Fact]
        public void BrokersEndQuietlyWhenTheirContextIsTerminated()
        {
            var shared = ObjectFactory.GetInstance<ZContext>();
            var context = new ZContext();
            ObjectFactory.Configure(x => x.For<ZContext>().Use(context));
            var ports = Enumerable.Range(0, 4).Select(i => FreePort()).ToArray();
            var escaped = new List<Exception>();
            var brokers = new ThreadStart[]
            {
                () => new MessageBroker("Test", "tcp://127.0.0.1:" + ports[0], "tcp://127.0.0.1:" + ports[1]),
                () => new RouterDealer("Test", "tcp://127.0.0.1:" + ports[2], "tcp://127.0.0.1:" + ports[3])
            }.Select(run => new Thread(() => { try { run(); } catch (Exception e) { lock (escaped) escaped.Add(e); } }) { IsBackground = true }).ToArray();
            foreach (var broker in brokers) broker.Start();
            foreach (var port in ports)
            {
                for (int i = 0; i < 100; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) { Thread.Sleep(50); }
                }
            }
            ObjectFactory.Configure(x => x.For<ZContext>().Use(shared));

            context.Dispose();
            Assert.All(brokers, broker => Assert.True(broker.Join(5000)));
            Assert.Empty(escaped);
        }

        [Fact]
        public void ListenerReceivesOnlyItsTopic()
        {
            var endpoint = "tcp://127.0.0.1:" + FreePort();
            var received = new List<string>();
            using (var publisher = new ZSocket(ObjectFactory.GetInstance<ZContext>(), ZSocketType.PUB))
            {
                publisher.Bind(endpoint);
                var listener = new SubscriptionListener("1=ES");
                listener.ListnerUpdate += data => { lock (received) received.Add(data); };
                new Thread(() => listener.Run(endpoint)) { IsBackground = true }.Start();

                for (int i = 0; i < 100 && received.Count == 0; i++)
                {
                    publisher.Send(new ZFrame("1=NQ|2=1", Encoding.UTF8));
                    publisher.Send(new ZFrame("1=ES|2=" + i, Encoding.UTF8));
                    Thread.Sleep(50);
                }
                listener.Dispose();
            }
            lock (received)
            {
                Assert.NotEmpty(received);
                Assert.All(received, data => Assert.StartsWith("1=ES|", data));
            }
        }
    }
}
