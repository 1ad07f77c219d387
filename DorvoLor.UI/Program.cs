using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using AdapterIqFeed;
using DorvoLor.Core;
using DorvoLor.Logger.Logging;
using MidiSynth;
using StructureMap;
using ZeroMQ;

namespace DorvoLor.UI
{
    /// <summary>
    /// The control centre: sets the data side going, then shows the instrument screens.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            ObjectFactory.Initialize(x =>
            {
                x.For<ZContext>().Singleton().Use(new ZContext());
                x.For<SettingsBag>().Singleton().Use(new SettingsBag());
                x.For<ILogger>().Singleton().Use<SimpleLogger>();
                x.For<InstrumentManager>().Singleton().Use(new InstrumentManager());
                x.For<MidiSynthPlayer>().Singleton().Use<MidiSynthPlayer>();
            });

            // Endpoints and settings: App.config keys named as the SettingsKeys
            var settings = ObjectFactory.GetInstance<SettingsBag>();
            foreach (SettingsKeys key in Enum.GetValues(typeof(SettingsKeys)))
            {
                if (ConfigurationManager.AppSettings[key.ToString()] != null)
                {
                    settings.SetValue(key, ConfigurationManager.AppSettings[key.ToString()]);
                }
            }

            var connection = new ConnectionSetting { Name = "IQFEED", Mapping = "IQFEED" };
            settings.SetValue(SettingsKeys.ConnectionSetting, connection);
            settings.SetValue(SettingsKeys.IqFeedSetting, connection);
            ObjectFactory.GetInstance<InstrumentManager>().SetInstruments(new InstrumentLoader().GetInstruments(connection.Mapping, connection.Mapping));

            Start(() => new RouterDealer("Subscriptions", settings.GetString(SettingsKeys.RequestSubscription), settings.GetString(SettingsKeys.InstResponseEndPoint)));
            Start(() => new RouterDealer("Gateway", settings.GetString(SettingsKeys.InstRequestGWEndPoint), settings.GetString(SettingsKeys.PushSocket)));
            Start(() => new MessageBroker("InstrumentUpdate", settings.GetString(SettingsKeys.BusTradeInfoProducerEndPoint), settings.GetString(SettingsKeys.InstrumentUpdate)));
            Start(() => new SubscriptionsHost());
            Start(() => new ControlCenterRequestListener().Run("tcp://" + ConfigurationManager.AppSettings["DataStore"] + ":" + settings.GetString(SettingsKeys.PortNumber), true));
            Start(() => new IqFeedConnection(ObjectFactory.GetInstance<InstrumentManager>().GetInstruments()));

            Application.EnableVisualStyles();
            using (var lookUp = new InstrumentLookUp())
            {
                if (lookUp.ShowDialog() == DialogResult.OK)
                {
                    new Launcher().LaunchNewPriceSquawk(lookUp.GetSelectedSymbol(), lookUp.GetSelectedExpiry());
                }
            }
            Application.Run(new SymbolForm());
        }

        private static void Start(ThreadStart loop)
        {
            new Thread(loop) { IsBackground = true }.Start();
        }
    }
}
