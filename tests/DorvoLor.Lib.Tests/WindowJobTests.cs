using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DorvoLor.Logger.Logging;
using Xunit;

namespace DorvoLor.Lib.Tests
{
    /// <summary>
    /// The window's own jobs as a user runs them (needs DISPLAY). The refused licence lands when the window pumps its
    /// messages and stops the sound, so the sound tests pump none: they call the handlers the window's timers would call.
    /// </summary>
    public class WindowJobTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        internal static T Get<T>(MainForm form, string field)
        {
            return (T)typeof(MainForm).GetField(field, Private).GetValue(form);
        }

        private static void Call(MainForm form, string handler, object sender = null, EventArgs args = null)
        {
            typeof(MainForm).GetMethod(handler, Private).Invoke(form, new[] { sender, args ?? EventArgs.Empty });
        }

        internal static bool Until(Func<bool> done, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }
            return done();
        }

        // Runs the test with the MIDI stand-in's printout captured; midi() returns what it printed since the start.
        private static void WithMidi(Action<MainForm, Func<string>> body)
        {
            var printed = new StringWriter();
            TextWriter midi = TextWriter.Synchronized(printed);
            TextWriter console = Console.Out;
            Console.SetOut(midi);
            try
            {
                MainFormTests.OnUiThread(form => body(form, () => { lock (midi) { return printed.ToString(); } }));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        // (pitch, velocity) of each note the MIDI stand-in played on a channel, in order.
        private static List<Tuple<int, int>> Notes(string printed, string channel)
        {
            return Regex.Matches(printed, "NoteOn " + channel + @" \S+ \((\d+)\) velocity (\d+)").Cast<Match>()
                .Select(m => Tuple.Create(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value))).ToList();
        }

        private static int Row(MainForm form, double price)
        {
            return Get<IList<MainForm.PriceData>>(form, "priceRows").ToList().FindIndex(r => Math.Abs(r.Price - price) < 1e-7);
        }

        private static string Log()
        {
            string file = Path.Combine(new SimpleLogger().GetLogPath(), "Log.txt");
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void Initialize_WithoutWindowSettingsKeepsTheWindowsOwn()
        {
            MainFormTests.OnUiThread(form =>
            {
                int noteDuration = form.NoteDuration;
                var launch = new SettingsHandler.SettingsCollection
                {
                    Symbol = "ES", ExpiryDate = "202603", BaseIp = "127.0.0.1", BasePort = "15000",
                    Dimensions = new SettingsHandler.Dimensions { Height = 740, Width = 280 }
                };
                form.Initialize(0.25, 2500, true, "ESZ5", launch, (int)MainForm.Platform.Shrew);

                SettingsHandler.SettingsCollection captured = SettingsHandler.GetSettingsCollection(form);
                Assert.All(new[] { captured.TradeBidSound, captured.TradeAskSound, captured.AlertSound }, Assert.NotNull);
                Assert.Equal(noteDuration, captured.NoteDuration);
                Assert.True(captured.TradeSoundsEnabled);
            });
        }

        [Fact]
        public void Squawk_TradeSizeSetsTheVelocity()
        {
            WithMidi((form, midi) =>
            {
                UserOptions.VolumeSettings sizes = form.Options.TimeSalesVolumeSettings;
                sizes.EnableTradeSounds = true;
                sizes.MinimumThreshold = 5;
                sizes.MiddleThreshold = 10;
                sizes.MaximumThreshold = 20;
                int step = 0;
                foreach (int vol in new[] { 25, 1, 7, 12, 25 })
                {
                    double price = 2500 + 0.25 * step++;
                    form.UpdateTickData(price, vol, price - 0.25, price, -1); // at the ask: the ask instrument's channel
                }
                Func<List<Tuple<int, int>>> played = () => Notes(midi(), "Channel2").Where(n => n.Item1 > 60 && n.Item1 <= 64).ToList();
                Assert.True(Until(() => played().Count >= 3), midi());
                Thread.Sleep(300);
                // one semitone per price step from the first trade; below the minimum size no note
                Assert.Equal(new[] { Tuple.Create(62, 40), Tuple.Create(63, 60), Tuple.Create(64, 127) }, played());
            });
        }

        [Fact]
        public void Squawk_SpeakerChoicePansBidAndAsk()
        {
            WithMidi((form, midi) =>
            {
                Get<ComboBox>(form, "leftSpeakerComboBox").SelectedItem = "Ask";
                Get<ComboBox>(form, "rightSpeakerComboBox").SelectedItem = "Bid";
                form.UpdateTickData(2500, 3, 2500, 2500.25, -1); // at the bid
                form.UpdateTickData(2500.25, 3, 2500, 2500.25, -1); // at the ask
                Assert.True(Until(() => Notes(midi(), "Channel2").Any(n => n.Item1 == 61)), midi());
                Assert.Contains("ControlChange Channel1 Pan (10) value 127", midi()); // bid right
                Assert.Contains("ControlChange Channel2 Pan (10) value 0", midi()); // ask left
            });
        }

        [Fact]
        public void PriceAlert_RowAlertFiresUntilAcknowledged()
        {
            WithMidi((form, midi) =>
            {
                var grid = Get<DataGridView>(form, "priceGrid");
                DataGridViewCell alertCell = grid["ColumnAlert", Row(form, 2501)];
                grid.CurrentCell = alertCell;
                alertCell.Value = true;
                Assert.Contains(2501.0, form.AlertsList);

                Func<int> alertNotes = () => Notes(midi(), "Channel3").Count;
                form.UpdateTickData(2500.5, 1, 2500.25, 2500.5, -1);
                form.UpdateTickData(2500.75, 1, 2500.5, 2500.75, -1);
                Assert.True(Until(() => Notes(midi(), "Channel2").Any(n => n.Item1 == 61)), midi());
                Assert.Equal(0, alertNotes()); // no alert on a price without one
                form.UpdateTickData(2501, 1, 2500.75, 2501, -1);
                Assert.True(Until(() => alertNotes() == 1), midi());

                form.AcknowledgeAlerts();
                form.UpdateTickData(2501, 1, 2500.75, 2501, -1);
                form.UpdateTickData(2500.75, 1, 2500.5, 2500.75, -1);
                form.UpdateTickData(2501, 1, 2500.75, 2501, -1);
                Assert.True(Until(() => Notes(midi(), "Channel2").Count(n => n.Item1 == 62) >= 2), midi());
                Assert.Equal(1, alertNotes());
            });
        }

        // Plays the queued volume alerts as the window's squawk timer does, waiting for each to finish.
        internal static List<int> PlayAlerts(MainForm form, Func<string> midi, int count)
        {
            for (int i = 0; i < count; i++)
            {
                int before = Notes(midi(), "Channel3").Count;
                Assert.True(Until(() =>
                {
                    Call(form, "ProcessSquawkQueue");
                    return Notes(midi(), "Channel3").Count > before;
                }), midi());
            }
            return Notes(midi(), "Channel3").Select(n => n.Item2).ToList();
        }

        [Fact]
        public void VolumeAlert_EachThresholdCrossedPlaysItsLevel()
        {
            WithMidi((form, midi) =>
            {
                form.Options.SoundMode = Soundfont.Default;
                form.Options.TimeSalesVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;
                UserOptions.VolumeSettings atPrice = form.Options.VolAtPriceVolumeSettings;
                atPrice.VolumeAlertMode = VolumeAlertMode.OneOff;
                atPrice.MinimumThreshold = 5;
                atPrice.MiddleThreshold = 10;
                atPrice.MaximumThreshold = 20;
                UserOptions.VolumeAlerts alerts = form.Options.VolAtPriceVolumeAlerts;
                alerts.MinimumVolumeIncreasingAlert = alerts.MiddleVolumeIncreasingAlert = alerts.MaximumVolumeIncreasingAlert = true;

                form.UpdateTickData(2500, 6, 2499.75, 2500, -1); // volume at the price 6: minimum
                PlayAlerts(form, midi, 1);
                form.UpdateTickData(2500, 1, 2499.75, 2500, -1); // 7: still minimum, no alert
                form.UpdateTickData(2500, 5, 2499.75, 2500, -1); // 12: middle
                PlayAlerts(form, midi, 1);
                form.UpdateTickData(2500, 10, 2499.75, 2500, -1); // 22: maximum
                Assert.Equal(new[] { 40, 60, 127 }, PlayAlerts(form, midi, 1));
            });
        }

        [Fact]
        public void VolumeAlert_TestButtonsPlayMinimumMediumMaximum()
        {
            WithMidi((form, midi) =>
            {
                form.Options.SoundMode = Soundfont.Default;
                form.Options.VolumeMode = MainForm.VolumeControlMode.TimeAndSales;
                form.Options.TimeSalesVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                Get<TabControl>(form, "mainTabControl").SelectedTab = Get<TabPage>(form, "settingsTab");

                foreach (string button in new[] { "clearVolumeButton", "resetVolumeButton", "sortButton" })
                {
                    Get<Button>(form, button).PerformClick();
                    PlayAlerts(form, midi, 2); // at the bid and at the offer
                }
                Assert.Equal(new[] { 40, 40, 60, 60, 127, 127 }, Notes(midi(), "Channel3").Select(n => n.Item2));
            });
        }

        [Fact]
        public void Toolbar_MuteCentreAndMenuItems()
        {
            WithMidi((form, midi) =>
            {
                Func<int, bool> played = pitch => Notes(midi(), "Channel2").Any(n => n.Item1 == pitch);
                form.UpdateTickData(2500, 1, 2499.75, 2500, -1);
                form.UpdateTickData(2500.25, 1, 2500, 2500.25, -1);
                Assert.True(Until(() => played(61)), midi());

                Get<ToolStripButton>(form, "toolbarPlayButton").PerformClick(); // mute
                Assert.Contains("ControlChange Channel2 AllNotesOff (123) value 0", midi());
                form.UpdateTickData(2500.5, 1, 2500.25, 2500.5, -1);
                Thread.Sleep(500);
                Get<ToolStripButton>(form, "toolbarPlayButton").PerformClick(); // sound on
                form.UpdateTickData(2500.75, 1, 2500.5, 2500.75, -1);
                Assert.True(Until(() => played(63)), midi());
                Assert.False(played(62), "muted trade played");

                Get<ToolStripButton>(form, "rescanMidiDevicesToolStripButton").PerformClick(); // centre on the last price
                form.UpdateTickData(2501, 1, 2500.75, 2501, -1);
                Assert.True(Until(() => Notes(midi(), "Channel2").Count(n => n.Item1 == 61) == 2), midi());

                Get<ToolStripMenuItem>(form, "alwaysOnTopMenuItem").PerformClick();
                Assert.True(form.TopMost && form.AlwaysOnTop);
                Get<ToolStripMenuItem>(form, "newPriceOnlyMenuItem").PerformClick();
                Assert.True(form.NewPriceOnlyEnabled);
                Get<ToolStripMenuItem>(form, "volumeAlertsEnabledItem").PerformClick();
                Assert.False(form.Options.EnableVolumeAlerts);
            });
        }

        [Fact]
        public void NamedSettings_SaveAsSelectSaveDelete()
        {
            string name = "Jobs " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Func<SettingsHandler.SettingsCollection> saved = () =>
                SettingsHandler.GetPriceSquawkSavedXmlSettings().SettingsList.FirstOrDefault(s => s.SettingsName == name);
            MainFormTests.OnUiThread(form =>
            {
                var settings = Get<ComboBox>(form, "comboBoxSettings");
                Get<TabControl>(form, "mainTabControl").SelectedTab = Get<TabPage>(form, "settingsTab");
                var answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Update");
                    if (prompt == null) return;
                    answer.Stop();
                    prompt.Controls.OfType<TextBox>().Single().Text = name;
                    ((Button)prompt.AcceptButton).PerformClick();
                };
                answer.Start();
                Get<Button>(form, "hotkeyButton").PerformClick(); // "Update": save as a new name
                Assert.Equal(name, settings.SelectedItem);
                Assert.NotNull(saved());

                form.NoteDuration = 321;
                Get<Button>(form, "saveSettingsButton").PerformClick();
                Assert.Equal(321, saved().NoteDuration);

                settings.SelectedItem = "Default Settings";
                Assert.NotEqual(321, form.NoteDuration);
                settings.SelectedItem = name;
                Assert.Equal(321, form.NoteDuration);

                Get<Button>(form, "deleteSettingsButton").PerformClick(); // "RESET": delete the selected settings
                Assert.Null(saved());
                Assert.DoesNotContain(name, settings.Items.Cast<string>());
                Assert.False(Get<Button>(form, "deleteSettingsButton").Enabled); // back on "Default Settings", which stays
            });
        }

        [Fact]
        public void NamedSettings_ImportUpgradesFiveZeroSoundfont()
        {
            string file = Path.GetTempFileName();
            string name = "Import " + Guid.NewGuid().ToString("N").Substring(0, 6);
            try
            {
                foreach (string version in new[] { "5.0.3", "5.1.0" })
                {
                    var export = new SettingsHandler.PriceSquawkSettingsClass { Version = version };
                    export.SettingsList.Add(new SettingsHandler.SettingsCollection
                    {
                        SettingsName = name + version, Options = new UserOptions { SoundMode = Soundfont.PriceSquawk }
                    });
                    using (Stream writer = File.Create(file))
                    {
                        new XmlSerializer(typeof(SettingsHandler.PriceSquawkSettingsClass)).Serialize(writer, export);
                    }
                    Assert.True(SettingsHandler.OpenSettingsFromXml(file));
                }
                List<SettingsHandler.SettingsCollection> list = SettingsHandler.XmlSettings.SettingsList;
                Assert.Equal(Soundfont.Default, list.Single(s => s.SettingsName == name + "5.0.3").Options.SoundMode);
                Assert.Equal(Soundfont.PriceSquawk, list.Single(s => s.SettingsName == name + "5.1.0").Options.SoundMode);
            }
            finally
            {
                SettingsHandler.XmlSettings.SettingsList.RemoveAll(s => s.SettingsName != null && s.SettingsName.StartsWith(name));
                File.Delete(file);
            }
        }

        [Fact]
        public void MidiDevice_ChoiceReopensTheNamedDevice()
        {
            WithMidi((form, midi) =>
            {
                form.Options.SoundMode = Soundfont.External;
                var dialog = new OptionsForm(form.Options);
                GridItem root = dialog.propertyGrid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                GridItem device = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Single(g => g.Label == "Device Name");
                string log = Log();

                foreach (string name in new[] { "Missing Synth", "Console MIDI Out" })
                {
                    string before = midi();
                    device.PropertyDescriptor.SetValue(form.Options, name);
                    Call(form, "HandlePropertyChanged", dialog, new PropertyValueChangedEventArgs(device, string.Empty));
                    Assert.Equal(name == "Console MIDI Out", midi().Substring(before.Length).Contains("ProgramChange Channel1"));
                }
                Assert.Contains("MIDI output device 'Missing Synth' not found. Installed devices: Console MIDI Out", Log().Substring(log.Length));
                Assert.Contains("MIDI output device selected: Console MIDI Out", Log().Substring(log.Length));
                dialog.Dispose();
            });
        }

        [Fact]
        public void Log_WritesEachEntryUpToItsLevel()
        {
            string entry = "window jobs " + Guid.NewGuid();
            var logger = new SimpleLogger();
            logger.AddLog(LogEntryType.Info, entry);
            logger.AddLog(LogEntryType.File, entry + " file"); // File is past the Debug level: dropped
            Assert.Contains(",Info," + entry + Environment.NewLine, Log());
            Assert.DoesNotContain(entry + " file", Log());
        }

        [Fact]
        public void AlertTimes_NextAlertOnALaterDayAtAnEarlierClockTime()
        {
            MainFormTests.OnUiThread(form =>
            {
                DateTime later = DateTime.Now.Date.AddDays(2); // midnight: earlier in the day than now
                form.Options.AlertTimes = later.ToString();
                typeof(MainForm).GetMethod("UpdateAlertState", Private).Invoke(form, null);
                Assert.Equal(later, Get<DateTime>(form, "nextAlertTime"));
            });
        }

        [Fact]
        public void PriceAlert_OtherCellOfAnAlertRowAddsNoSecondAlert()
        {
            MainFormTests.OnUiThread(form =>
            {
                var grid = Get<DataGridView>(form, "priceGrid");
                int row = Row(form, 2501);
                grid.CurrentCell = grid["ColumnAlert", row];
                grid["ColumnAlert", row].Value = true;
                grid["ColumnPrice", row].Value = 2501.0;
                Assert.Single(form.AlertsList, 2501.0);
            });
        }

        [Fact]
        public void PriceColumn_CommaSeparatorKeepsTheDecimals()
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            MainFormTests.OnUiThread(form =>
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    form.Initialize(0.25, 2500, true, "ESZ5", SettingsHandler.GetSettingsCollection(form), (int)MainForm.Platform.Shrew);
                    var grid = Get<DataGridView>(form, "priceGrid");
                    Assert.Equal("2500,25", grid["ColumnPrice", Row(form, 2500.25)].FormattedValue);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            });
        }

        [Fact]
        public void NamedSettings_OpeningTheSavedFileReplacesTheList()
        {
            string file = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Squawkbox\PriceSquawk\ApplicationSettings.XML";
            List<string> saved = SettingsHandler.GetPriceSquawkSavedXmlSettings().SettingsList.Select(s => s.SettingsName).ToList();
            SettingsHandler.InitializeSettingsXml(); // the list as the window holds it
            Assert.True(SettingsHandler.OpenSettingsFromXml(file));
            Assert.Equal(saved, SettingsHandler.XmlSettings.SettingsList.Select(s => s.SettingsName));
        }
    }
}
