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

        [Fact]
        public void LoaderReadsContractsAndManagerFindsThem()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ObjectFactory.GetInstance<SettingsBag>().SetValue(SettingsKeys.PsFolderPath, folder);
            ObjectFactory.GetInstance<SettingsBag>().SetValue(SettingsKeys.ConnectionSetting, new ConnectionSetting { Mapping = "iqfeed" });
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
