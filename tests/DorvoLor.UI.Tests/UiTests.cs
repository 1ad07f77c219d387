using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DorvoLor.Core;
using DorvoLor.Logger.Logging;
using DorvoLor.UI;
using StructureMap;
using Xunit;
using ZeroMQ;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvoLor.UI.Tests
{
    public class UiTests
    {
        static UiTests()
        {
            ObjectFactory.Initialize(registry =>
            {
                registry.For<SettingsBag>().Singleton().Use<SettingsBag>();
                registry.For<ILogger>().Singleton().Use<SimpleLogger>();
                registry.For<InstrumentManager>().Singleton().Use<InstrumentManager>();
            });
        }

        private static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // Runs one of the form's own handlers, closing (and recording the caption of) any message box it shows.
        private static List<string> Handle(Form form, string handler)
        {
            var captions = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            timer.Dispose();
            return captions;
        }

        private static IList<IContract> LoadContracts()
        {
            return new InstrumentLoader().GetInstruments("iqfeed", "IQFEED");
        }

        private static void UseNewInstrumentFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var bag = ObjectFactory.GetInstance<SettingsBag>();
            bag.SetValue(SettingsKeys.PsFolderPath, folder);
            bag.SetValue(SettingsKeys.ConnectionSetting, new ConnectionSetting { Mapping = "iqfeed" });
            bag.SetValue(SettingsKeys.HeartBeat, "1000");
        }

        private static void Fill(SymbolForm form, string name, string expiryDate, string expiryCode, string increment)
        {
            Get<TextBox>(form, "nameTextBox").Text = name;
            Get<TextBox>(form, "mapTextBox").Text = "Crude Oil";
            Get<ComboBox>(form, "classComboBox").SelectedItem = "Future";
            Get<ComboBox>(form, "dateComboBox").Text = expiryDate;
            Get<TextBox>(form, "mapExpiryTextBox").Text = expiryCode;
            Get<ComboBox>(form, "incrementComboBox").SelectedItem = increment;
            var row = Get<DataGridView>(form, "detailsGridView").Rows[0];
            row.Cells[0].Value = "IQFEED";
            row.Cells[1].Value = "@CL";
            row.Cells[2].Value = "NYMEX";
            row.Cells[3].Value = "1000";
        }

        [Fact]
        public void SymbolFormAddsUpdatesAndRemovesContracts()
        {
            UseNewInstrumentFile();
            using (var form = new SymbolForm())
            {
                Fill(form, "", "12/2026", "Z26", "0.01");
                Assert.Empty(Handle(form, "Button1Click"));
                Assert.Empty(LoadContracts());

                Fill(form, "CL", "12/2026", "Z26", "0.01");
                Assert.Equal(new[] { "Expiry has been added" }, Handle(form, "Button1Click"));
                var added = Assert.Single(LoadContracts());
                Assert.Equal("CLZ26", added.Local);
                Assert.Equal("@CL", added.Symbol);
                Assert.Equal(0.01m, added.Increment);
                Assert.Equal(1000m, added.Multiplier);

                Fill(form, "CL", "12/2026", "Z26", "0.05");
                Assert.Equal(new[] { "Symbol has been updated" }, Handle(form, "Button2Click"));
                Assert.Equal(0.05m, Assert.Single(LoadContracts()).Increment);

                Assert.Equal(new[] { "Remove Symbol" }, Handle(form, "Button3Click"));
                Assert.Empty(LoadContracts());
                Assert.Equal(new[] { "Remove Symbol" }, Handle(form, "Button3Click"));
            }
        }

        [Fact]
        public void LookUpListsExpiriesOfTypedSymbolAndReturnsChosenPair()
        {
            ObjectFactory.GetInstance<InstrumentManager>().SetInstruments(new IContract[]
            {
                new Future { GenericSymbol = "ES", ExpiryDate = "06/2026" },
                new Future { GenericSymbol = "NQ", ExpiryDate = "09/2026" },
                new Future { GenericSymbol = "ES", ExpiryDate = "03/2026" }
            });
            using (var lookUp = new InstrumentLookUp())
            {
                Handle(lookUp, "Form1_Load");
                Get<TextBox>(lookUp, "Name_TextBox").Text = "es";
                Handle(lookUp, "NameTextBoxChanged");
                var expiries = Get<ComboBox>(lookUp, "expiryDate_ComboBox");
                Assert.Equal(new object[] { "03/2026", "06/2026" }, expiries.Items.Cast<object>());
                expiries.SelectedIndex = 1;
                Handle(lookUp, "OkButtonClick");
                Assert.Equal("ES", lookUp.GetSelectedSymbol());
                Assert.Equal("06/2026", lookUp.GetSelectedExpiry());
            }
        }

        [Fact]
        public void LookUpDropsExpiriesOfAnUnknownSymbolAndStaysOpenWithoutOne()
        {
            ObjectFactory.GetInstance<InstrumentManager>().SetInstruments(new IContract[] { new Future { GenericSymbol = "ES", ExpiryDate = "03/2026" } });
            using (var lookUp = new InstrumentLookUp())
            {
                Handle(lookUp, "Form1_Load");
                var name = Get<TextBox>(lookUp, "Name_TextBox");
                name.Text = "es";
                Handle(lookUp, "NameTextBoxChanged");
                name.Text = "cl";
                Handle(lookUp, "NameTextBoxChanged");
                var expiries = Get<ComboBox>(lookUp, "expiryDate_ComboBox");
                Assert.Empty(expiries.Items);
                Assert.Equal("", expiries.Text);

                // OK with no symbol keeps the dialog open; OK once a symbol is typed closes it with OK
                name.Text = "";
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    var ticks = 0;
                    timer.Tick += (s, e) =>
                    {
                        if (ticks++ == 1) name.Text = "es";
                        Get<Button>(lookUp, "ok_Button").PerformClick();
                    };
                    timer.Start();
                    Assert.Equal(DialogResult.OK, lookUp.ShowDialog());
                    Assert.Equal(2, ticks);
                    Assert.Equal("ES", lookUp.GetSelectedSymbol());
                }
            }
        }

        [Fact]
        public void LauncherStartsPriceSquawkForTheChosenInstrument()
        {
            UseNewInstrumentFile();
            // plays the control centre's instrument registry (BasePort + subMetaPort of PriceSquawk_SA.exe.config)
            var context = new ZContext();
            using (var registry = new ZSocket(context, ZSocketType.REP))
            {
                registry.Bind("tcp://127.0.0.1:15701");
                new Launcher().LaunchNewPriceSquawk("ES", "03/2026");
                ZError error;
                var request = registry.PollIn(new ZPollItem { Timeout = TimeSpan.FromSeconds(30) }, out var message, out error) ? message[0].ReadString() : null;
                Process.Start("pkill", "-f PriceSquawk_SA.exe.*15700").WaitForExit();
                Assert.Equal("Ticker=ES|GenericSymbol=ES|ExpiryDate=03/2026", request);
            }
        }
    }
}
