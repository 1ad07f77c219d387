using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorvoLor.Lib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvoLor.Lib.Tests
{
    /// <summary>The PriceSquawk window (needs DISPLAY, e.g. Xvfb :99).</summary>
    public class MainFormTests
    {
        private const double Tick = 0.25;
        private const double Price = 2500.0;

        // One UI thread for all tests: Mono's WinForms posts worker completions to the first UI thread only.
        private static readonly BlockingCollection<Action> UiWork = new BlockingCollection<Action>();

        static MainFormTests()
        {
            var thread = new Thread(() =>
            {
                foreach (Action work in UiWork.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        internal static void OnUiThread(Action<MainForm> body)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            UiWork.Add(() =>
            {
                MainForm form = null;
                try
                {
                    form = new MainForm();
                    form.Initialize(Tick, Price, true, "ESZ5", SettingsHandler.GetSettingsCollection(form), (int)MainForm.Platform.Shrew);
                    body(form);
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    if (form != null)
                    {
                        form.Cleanup();
                        form.Close();
                    }
                    done.Set();
                }
            });
            done.Wait();
            if (error != null)
            {
                throw new Exception("on the UI thread", error);
            }
        }

        private static bool PumpUntil(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        private static IList<MainForm.PriceData> Ladder(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                var grid = control as DataGridView;
                IList<MainForm.PriceData> rows = grid != null ? grid.DataSource as IList<MainForm.PriceData> : Ladder(control);
                if (rows != null)
                {
                    return rows;
                }
            }
            return null;
        }

        [Fact]
        public void Initialize_BuildsTheLadderAroundThePrice()
        {
            OnUiThread(form =>
            {
                IList<MainForm.PriceData> rows = Ladder(form);
                int at = rows.ToList().FindIndex(r => Math.Abs(r.Price - Price) < 1e-7);
                Assert.True(at > 0 && at < rows.Count - 1, "price row inside the ladder");
                Assert.Equal(Price + Tick, rows[at - 1].Price, 7);
                Assert.Equal(Price - Tick, rows[at + 1].Price, 7);
                Assert.Equal("ESZ5", form.Text);
            });
        }

        // Runs the test with standard output captured: the MIDI stand-in prints every message it is sent there.
        private static void WithMidiPrinted(Action<MainForm, Func<string>> body)
        {
            var printed = new StringWriter();
            TextWriter midi = TextWriter.Synchronized(printed);
            TextWriter console = Console.Out;
            Console.SetOut(midi);
            try
            {
                OnUiThread(form => body(form, () => { lock (midi) { return printed.ToString(); } }));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        // Waits until the device has been quiet for a while (start-up tune over); pumps messages only if asked.
        private static string Quiet(Func<string> printed, bool pump)
        {
            string before;
            do { before = printed(); PumpUntil(() => !pump, 700); Thread.Sleep(pump ? 0 : 700); } while (printed() != before);
            return before;
        }

        // Pitches of the notes the MIDI stand-in printed for a channel, in order.
        private static List<int> Notes(string printed, string channel)
        {
            return printed.Split('\n').Where(l => l.Contains("NoteOn " + channel + " "))
                .Select(l => int.Parse(l.Substring(l.IndexOf('(') + 1, l.IndexOf(')') - l.IndexOf('(') - 1))).ToList();
        }

        [Fact]
        public void UpdateTickData_PlaysEachTradeByPriceAndMovesItsRow()
        {
            WithMidiPrinted((form, printed) =>
            {
                MainForm.PriceData row = Ladder(form).First(r => Math.Abs(r.Price - (Price + 1)) < 1e-7);
                string before = Quiet(printed, false); // no messages pumped: the licence answer is not applied yet
                form.UpdateTickData(Price, 5, Price - Tick, Price, 1);
                form.UpdateTickData(Price + 1, 7, Price + 1 - Tick, Price + 1, 1);
                DateTime end = DateTime.Now.AddSeconds(5);
                List<int> trades;
                do { Thread.Sleep(50); trades = Notes(printed().Substring(before.Length), "Channel1"); } while (trades.Count < 2 && DateTime.Now < end);
                Assert.True(trades.Count == 2, "two trade notes: " + printed().Substring(before.Length));
                Assert.True(trades[1] > trades[0], "higher price, higher pitch: " + printed().Substring(before.Length));
                Assert.True(PumpUntil(() => row.Volume > 0, 5000), "traded row's volume moves");
            });
        }

        [Fact]
        public void LicenceRefused_TrialExpiredWithSoundOff()
        {
            WithMidiPrinted((form, printed) =>
            {
                Assert.True(PumpUntil(() => form.Text.EndsWith(" - Trial expired..."), 20000), "title marked: " + form.Text);
                Assert.Equal(SquawkMode.Off, form.Options.Squawk);
                string before = Quiet(printed, true);
                form.UpdateTickData(Price + 1, 7, Price + 1 - Tick, Price + 1, 1);
                PumpUntil(() => false, 1000);
                Assert.Empty(Notes(printed().Substring(before.Length), "Channel1"));
            });
        }

        [Fact]
        public void PriceAlert_JumpPastTheLevelAlertsAtTheLevel()
        {
            WithMidiPrinted((form, printed) =>
            {
                var grid = WindowJobTests.Get<DataGridView>(form, "priceGrid");
                DataGridViewCell alertCell = grid["ColumnAlert", Ladder(form).ToList().FindIndex(r => Math.Abs(r.Price - (Price + 1)) < 1e-7)];
                grid.CurrentCell = alertCell;
                alertCell.Value = true;
                Func<int> alerts = () => Notes(printed(), "Channel3").Count;
                Func<int, bool> traded = count => WindowJobTests.Until(() => Notes(printed(), "Channel2").Count >= count);
                form.UpdateTickData(Price + 0.5, 1, Price + 0.25, Price + 0.5, -1);
                Assert.True(traded(1), printed());
                form.UpdateTickData(Price + 1.5, 1, Price + 1.25, Price + 1.5, -1); // two ticks past the alert
                Assert.True(WindowJobTests.Until(() => alerts() == 1), printed());

                form.AcknowledgeAlerts(); // the level's alert: no more until it times out
                form.UpdateTickData(Price + 0.75, 1, Price + 0.5, Price + 0.75, -1);
                form.UpdateTickData(Price + 1, 1, Price + 0.75, Price + 1, -1);
                Assert.True(traded(4), printed());
                Thread.Sleep(300);
                Assert.Equal(1, alerts());
            });
        }

        [Fact]
        public void VolumeInTime_SumsTheTradesOfEachSecondInTheWindow()
        {
            WithMidiPrinted((form, printed) =>
            {
                form.Options.SoundMode = Soundfont.Default;
                form.Options.TimeSalesVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;
                form.TimeWindow = 60;
                UserOptions.VolumeSettings inTime = form.Options.VolInTimeVolumeSettings;
                inTime.VolumeAlertMode = VolumeAlertMode.OneOff;
                inTime.MinimumThreshold = 5;
                inTime.MiddleThreshold = 10;
                inTime.MaximumThreshold = 20;
                UserOptions.VolumeAlerts alerts = form.Options.VolInTimeVolumeAlerts;
                alerts.MinimumVolumeIncreasingAlert = alerts.MiddleVolumeIncreasingAlert = alerts.MaximumVolumeIncreasingAlert = true;

                form.UpdateTickData(Price, 6, Price - Tick, Price, -1); // 6 in the window: minimum
                WindowJobTests.PlayAlerts(form, printed, 1);
                Thread.Sleep(1100);
                form.UpdateTickData(Price, 6, Price - Tick, Price, -1); // a second later 12 in the window: middle
                Assert.Equal(new[] { 40, 60 }, WindowJobTests.PlayAlerts(form, printed, 1));
            });
        }

        [Fact]
        public void SmartVolume_RowsAfterAnOffLadderPriceShowTheirVolume()
        {
            WithMidiPrinted((form, printed) =>
            {
                form.Options.VolumeProfileEnabled = true;
                form.Options.DisplaySmartVolume = true;
                form.Options.SmartVolumeSettings.EnableTradeSounds = true;
                form.Options.SmartVolumeRange = 10;
                MainForm.PriceData row = Ladder(form).First(r => Math.Abs(r.Price - (Price + 1)) < 1e-7);
                form.UpdateTickData(Price, 1, Price - Tick, Price, -1);
                form.UpdateTickData(Price + 100, 3, Price + 99.75, Price + 100, -1); // no row that far off
                form.UpdateTickData(Price + 1, 4, Price + 0.75, Price + 1, -1);
                Assert.True(WindowJobTests.Until(() => Notes(printed(), "Channel2").Count >= 3), printed());
                typeof(MainForm).GetMethod("RefreshVolumeProfile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Assert.Equal(4, row.Equalizer.VolumeText);
            });
        }

        [Fact]
        public void InitializeSound_FromAWorkerRebuildsTheSoundListsBeforeGoingOn()
        {
            OnUiThread(form =>
            {
                var alertBox = WindowJobTests.Get<ComboBox>(form, "AlertBox");
                alertBox.Items.Clear();
                int listed = -1;
                var worker = new Thread(() =>
                {
                    typeof(MainForm).GetMethod("InitializeSound", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                    listed = alertBox.Items.Count;
                });
                worker.Start();
                worker.Join(1000); // the window's thread busy: the worker waits for it to rebuild the lists
                Assert.True(PumpUntil(() => !worker.IsAlive, 10000));
                Assert.True(listed > 0, "sound lists rebuilt when InitializeSound returned");
            });
        }

        [Fact]
        public void Initialize_SmallTickShowsItsDecimals()
        {
            OnUiThread(form =>
            {
                form.Initialize(0.00001, 1.1, true, "EURUSD", SettingsHandler.GetSettingsCollection(form), (int)MainForm.Platform.Shrew);
                var grid = WindowJobTests.Get<DataGridView>(form, "priceGrid");
                int at = Ladder(form).ToList().FindIndex(r => Math.Abs(r.Price - 1.1) < 1e-9);
                Assert.Equal("1.10000", grid["ColumnPrice", at].FormattedValue);
            });
        }
    }
}
