using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

namespace DorvoLor.Lib.Tests
{
    /// <summary>The PriceSquawk window's dialogs, each opened through the window's own handler (needs DISPLAY).</summary>
    public class DialogTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void OnUiThread(Action<MainForm> body)
        {
            MainFormTests.OnUiThread(body);
        }

        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Private).GetValue(owner);
        }

        private static void Call(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, Private).Invoke(owner, new object[] { null, EventArgs.Empty });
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

        // The options' properties, under their categories.
        private static IEnumerable<GridItem> Properties(PropertyGrid grid)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>());
        }

        private static Dictionary<string, string> AppInfo()
        {
            return (Dictionary<string, string>)typeof(MainForm).GetField("appInfo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // Runs body while a timer drives each dialog of type T (drive, then close) and closes any other window but the main
        // form (message boxes, e.g. from the start-up licence check).
        private static void WithDialogs<T>(MainForm form, Action<T> drive, Action body) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    if (open is T)
                    {
                        drive((T)open);
                    }
                    open.Close();
                }
                timer.Start();
            };
            timer.Start();
            try
            {
                body();
            }
            finally
            {
                timer.Dispose();
            }
        }

        private static void AddHotkey(MainForm form, string name, string sequence)
        {
            WithDialogs<HotkeyForm>(form, dialog =>
            {
                Get<ComboBox>(dialog, "actionBox").SelectedItem = name;
                Get<TextBox>(dialog, "sequenceBox").Text = sequence;
                Call(dialog, "AddButtonClick");
            }, () => Call(form, "ShowHotkeyForm"));
        }

        [Fact]
        public void Hotkeys_AddAndRemoveRaiseHotkeyChangedAndAreKeptInTheSettings()
        {
            var changes = new List<string>();
            EventHandler<HotkeyForm.HotkeyChangedEventArgs> record = (s, e) => changes.Add(e.Hotkey);
            HotkeyForm.HotkeyChanged += record;
            try
            {
                OnUiThread(form =>
                {
                    AddHotkey(form, "Center", "Ctrl+Alt+C");
                    HotkeySerializable kept = form.LocalHotkeys.Single();
                    Assert.Equal("Center", kept.Name);
                    Assert.Equal("Ctrl+Alt+C", kept.Sequence);

                    WithDialogs<HotkeyForm>(form, dialog =>
                    {
                        Get<ListView>(dialog, "hotkeyList").Items[0].Selected = true;
                        Call(dialog, "RemoveButtonClick");
                    }, () => Call(form, "ShowHotkeyForm"));
                    Assert.Empty(form.LocalHotkeys);
                });
            }
            finally
            {
                HotkeyForm.HotkeyChanged -= record;
            }
            Assert.Equal(new[] { "Center", "Center:Remove" }, changes);
        }

        [Fact]
        public void Hotkeys_SequenceThatDoesNotParseIsRefused()
        {
            var changes = new List<string>();
            EventHandler<HotkeyForm.HotkeyChangedEventArgs> record = (s, e) => changes.Add(e.Hotkey);
            HotkeyForm.HotkeyChanged += record;
            string status = null;
            try
            {
                OnUiThread(form =>
                {
                    WithDialogs<HotkeyForm>(form, dialog =>
                    {
                        Get<TextBox>(dialog, "sequenceBox").Text = "Ctrl+Banana";
                        Call(dialog, "AddButtonClick");
                        status = Get<Label>(dialog, "statusLabel").Text;
                    }, () => Call(form, "ShowHotkeyForm"));
                    Assert.Empty(form.LocalHotkeys);
                });
            }
            finally
            {
                HotkeyForm.HotkeyChanged -= record;
            }
            Assert.Empty(changes);
            Assert.Contains("'Ctrl+Banana' is not a key sequence", status);
        }

        [Fact]
        public void Hotkeys_WmHotkeyRunsTheHotkeysAction()
        {
            OnUiThread(form =>
            {
                AddHotkey(form, "Mute", "Ctrl+Alt+M");
                int id = HotkeyForm.HotkeyRegister.Keys.Single();
                bool before = Get<bool>(form, "soundMuted");

                var message = Message.Create(form.Handle, 0x0312, (IntPtr)id, IntPtr.Zero);
                typeof(Form).GetMethod("WndProc", Private).Invoke(form, new object[] { message });

                Assert.NotEqual(before, Get<bool>(form, "soundMuted"));
            });
        }

        [Fact]
        public void Options_ChangedPropertyReachesTheWindow()
        {
            int trackBarValue = -1;
            OnUiThread(form =>
            {
                WithDialogs<OptionsForm>(form, dialog =>
                {
                    PropertyGrid grid = dialog.propertyGrid;
                    GridItem volume = Properties(grid).Single(i => i.Label.Trim() == "Global Volume Level");
                    int old = form.Options.GlobalVolume;
                    volume.PropertyDescriptor.SetValue(grid.SelectedObject, old == 30 ? 40 : 30);
                    typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", Private)
                        .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(volume, old) });
                    trackBarValue = Get<TrackBar>(form, "GlobalVolumeTrackBar").Value;
                }, () => Call(form, "ShowOptions"));
                Assert.Equal(form.Options.GlobalVolume, trackBarValue);
            });
        }

        [Fact]
        public void Options_AutoVolumeChangeHandsTheVolumeModeToTheAnalysis()
        {
            object controlMode = null, volumeMode = null;
            OnUiThread(form =>
            {
                Get<ComboBox>(form, "volumeColorCombo").SelectedItem = MainForm.VolumeControlMode.VolumeInTime; // config tab
                form.Options.AutoVolumeSettings.EnableTradeSounds = false;
                form.Options.AutoVolumeSettings.VolumeAlertMode = VolumeAlertMode.FullSpeech;
                WithDialogs<OptionsForm>(form, dialog =>
                {
                    PropertyGrid grid = dialog.propertyGrid;
                    GridItem auto = Properties(grid).Single(i => i.Label.Trim() == "Auto Volume Settings");
                    GridItem alertMode = auto.GridItems.Cast<GridItem>().Single(i => i.Label.Trim() == "Volume Alert Mode");
                    alertMode.PropertyDescriptor.SetValue(form.Options.AutoVolumeSettings, VolumeAlertMode.Off);
                    volumeMode = form.Options.VolumeMode; // the trial's restrictions may have changed it since
                    typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", Private)
                        .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(alertMode, VolumeAlertMode.FullSpeech) });
                    object analysis = form.GetType().GetField("volumeAnalysis", Private).GetValue(form);
                    controlMode = analysis.GetType().GetProperty("ControlMode").GetValue(analysis);
                }, () => Call(form, "ShowOptions"));
            });
            Assert.NotEqual(MainForm.VolumeControlMode.Auto, volumeMode); // the analysis starts in Auto
            Assert.Equal(volumeMode, controlMode);
        }

        [Fact]
        public void Options_ColourPropertyPicksFromTheDropDown()
        {
            var options = new UserOptions { BackgroundColor = Color.Black };
            PropertyDescriptor property = TypeDescriptor.GetProperties(options)["BackgroundColor"];
            var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
            Assert.IsType<ColorPickerEditor>(editor);
            Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(null));

            object picked = editor.EditValue(null, new ClickingEditorService(), options.BackgroundColor);

            Assert.Equal(Color.White, picked); // first swatch of the palette
        }

        // Stands in for the PropertyGrid's drop-down: "shows" the picker and clicks its first swatch.
        private sealed class ClickingEditorService : IWindowsFormsEditorService, IServiceProvider
        {
            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public void DropDownControl(Control control)
            {
                typeof(Control).GetMethod("OnMouseClick", Private).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            }

            public void CloseDropDown()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                return DialogResult.Cancel;
            }
        }

        [Fact]
        public void Help_QuickHelpShowsTheLadderMenuPage()
        {
            bool ladderShown = false;
            OnUiThread(form =>
            {
                WithDialogs<HelpWindow>(form, help =>
                {
                    ladderShown = Get<Panel>(help, "pnlContext").Controls.OfType<HelpLadderMenu>().Any();
                }, () => form.GetType().GetMethod("ShowHelpWindow", Private).Invoke(form, new object[] { 0 }));
            });
            Assert.True(ladderShown);
        }

        [Fact]
        public void Help_WizardPagesChangeTheWindowAndCancelPutsItBack()
        {
            OnUiThread(form =>
            {
                form.Options.InsideMarketEnabled = false;
                MainForm.VolumeControlMode mode = form.Options.VolumeMode;
                Call(form, "OpenWizard"); // the Help menu item
                Wizard wizard = Application.OpenForms.OfType<Wizard>().Single();
                for (int page = 1; page <= 3; page++)
                {
                    Get<Button>(wizard, "_btnApply").PerformClick(); // Next, up to the Misc page
                }
                Get<Button>(wizard, "_groupBox18_CheckBox2").PerformClick(); // Inside Market Squawk: Continue
                Assert.True(form.Options.InsideMarketEnabled);
                Assert.Equal(MainForm.VolumeControlMode.VolumeAtPrice, form.Options.VolumeMode);

                Get<Button>(wizard, "_btnCancel").PerformClick(); // the settings from before the wizard are applied again
                Assert.False(form.Options.InsideMarketEnabled);
                Assert.Equal(mode, form.Options.VolumeMode);
            });
        }

        [Fact]
        public void Help_AboutShowsTheApplicationInfo()
        {
            string software = null, patch = null;
            Dictionary<string, string> info = null;
            OnUiThread(form =>
            {
                WithDialogs<About>(form, about =>
                {
                    software = Get<Label>(about, "labelSoftware").Text;
                    patch = Get<Label>(about, "labelPatch").Text;
                }, () =>
                {
                    info = AppInfo(); // as the box is made (the licence answer rebuilds it)
                    Call(form, "OnAboutClicked");
                });
            });
            Assert.Equal(info["Release_"], software);
            Assert.Equal(info["Major"], patch); // the install key, which the help link also reads
        }

        [Fact]
        public void Help_LinkWithoutABrowserGivesTheKeyToPaste()
        {
            var captions = new List<string>();
            string copied = null, key = null;
            OnUiThread(form =>
            {
                WithDialogs<Form>(form, box => captions.Add(box.Text), () => Call(form, "OpenHelpLink")); // no browser under Xvfb
                copied = Clipboard.GetText();
                key = AppInfo()["Major"];
            });
            Assert.Contains("Need Help?", captions);
            Assert.Equal(key, copied);
        }

        [Fact]
        public void Splash_ShownWhileInitializingClosesAfterwards()
        {
            OnUiThread(form =>
            {
                SplashForm splash = Application.OpenForms.OfType<SplashForm>().Last(); // shown by Initialize through ShowPanel
                Assert.Equal(form.Location, splash.Location);
                Assert.True(PumpUntil(() => splash.IsDisposed || !splash.Visible, 5000), "splash closed");
            });
        }

        [Fact]
        public void ProgressColumn_PaintsTheRowsBar()
        {
            Color painted = Color.Empty;
            OnUiThread(form =>
            {
                var grid = Get<DataGridView>(form, "priceGrid");
                DataGridViewColumn column = grid.Columns["ColumnID"];
                PumpUntil(() => false, 300); // the grid laid out
                int row = Enumerable.Range(0, grid.RowCount).First(r => grid.GetRowDisplayRectangle(r, true).Height > 0);
                ((IList<MainForm.PriceData>)grid.DataSource)[row].Equalizer =
                    new MainForm.AnimationCell { Mode = MainForm.EqualizerMode.VpBar, VpMultiplier = 1, VpBarColor = Color.Lime };
                Rectangle cell = grid.GetCellDisplayRectangle(column.Index, row, false);
                using (var bitmap = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
                    painted = bitmap.GetPixel(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
                }
            });
            Assert.Equal(Color.Lime.ToArgb(), painted.ToArgb());
        }

        [Fact]
        public void Licence_DialogShowsUnlicensedAndClosingMarksTheWindow()
        {
            string status = null;
            int dialogStatus = -1;
            bool hostsLicensedControl = false;
            OnUiThread(form =>
            {
                WithDialogs<Form>(form, other => { }, () =>
                {
                    // the start-up licence check (refused by the stand-in) first
                    var check = Get<AbortableBackgroundWorker>(form, "calculationWorker");
                    DateTime end = DateTime.Now.AddSeconds(10);
                    while (check.IsBusy && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    Application.DoEvents();
                });
                form.Text = "ESZ5";

                WithDialogs<LicenseForm>(form, dialog =>
                {
                    status = Get<Label>(dialog, "statusLabel").Text;
                    hostsLicensedControl = dialog.Controls.OfType<LicensedControl>().Any();
                    dialogStatus = dialog.LicenseStatus;
                }, form.ShowLicenseForm);

                Assert.Equal("ESZ5 - Trial expired...", form.Text);
            });
            Assert.Equal("Not licensed - trial expired.", status);
            Assert.NotEqual(1, dialogStatus);
            Assert.True(hostsLicensedControl);
        }

        [Fact]
        public void Settings_UpdatePromptCancelledSavesNothing()
        {
            string name = "Cancelled " + Guid.NewGuid().ToString("N").Substring(0, 6);
            OnUiThread(form =>
            {
                Get<TabControl>(form, "mainTabControl").SelectedTab = Get<TabPage>(form, "settingsTab");
                WithDialogs<Form>(form, prompt =>
                {
                    if (prompt.Text != "Update") return;
                    prompt.Controls.OfType<TextBox>().Single().Text = name;
                    prompt.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
                }, () => Get<Button>(form, "hotkeyButton").PerformClick()); // "Update": save as a new name
                Assert.DoesNotContain(name, form.comboBoxSettings.Items.Cast<string>());
            });
            Assert.DoesNotContain(SettingsHandler.GetPriceSquawkSavedXmlSettings().SettingsList, s => s.SettingsName == name);
        }

        [Fact]
        public void Help_WizardButtonsSwitchOnlyTheirOwnSetting()
        {
            OnUiThread(form =>
            {
                form.Options.Squawk = SquawkMode.Both;
                form.Options.AlertTimes = DateTime.Now.AddHours(1).ToString();
                form.GetType().GetMethod("UpdateAlertState", Private).Invoke(form, null);
                Call(form, "OpenWizard");
                Wizard wizard = Application.OpenForms.OfType<Wizard>().Single();
                Action<string> click = button => Get<Button>(wizard, button).PerformClick();
                click("_groupBox3_CheckBox2"); // Inside Market squawk: Continue
                Assert.Equal(SquawkMode.Both, form.Options.Squawk);
                click("_groupBox4_CheckBox1"); // Price Squawk: Disable
                Assert.Equal(SquawkMode.InsideMarket, form.Options.Squawk);
                click("_groupBox3_CheckBox1"); // Inside Market squawk: Disable
                Assert.Equal(SquawkMode.Off, form.Options.Squawk);
                click("_groupBox3_CheckBox2");
                click("_groupBox4_CheckBox2"); // Price Squawk: Continue
                Assert.Equal(SquawkMode.Both, form.Options.Squawk);

                click("_btnApply"); // Next: Volume
                click("_groupBox7_CheckBox4"); // Trade Sounds and Alerts: Disable
                Assert.False(Get<CheckBox>(form, "BidAskPitchCheckBox").Checked);
                click("_groupBox7_CheckBox3"); // Continue
                Assert.True(Get<CheckBox>(form, "BidAskPitchCheckBox").Checked);

                click("_btnApply"); // Next: Volume Alerts
                Assert.True(Get<bool>(form, "checkPriceAlerts"));
                click("_groupBox10_CheckBox1"); // Time Alerts: Disable
                Assert.False(Get<bool>(form, "checkPriceAlerts"));
                click("_btnCancel");
            });
        }
    }
}
