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
                bool before = Get<bool>(form, "centerLocked");

                var message = Message.Create(form.Handle, 0x0312, (IntPtr)id, IntPtr.Zero);
                typeof(Form).GetMethod("WndProc", Private).Invoke(form, new object[] { message });

                Assert.NotEqual(before, Get<bool>(form, "centerLocked"));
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
                    GridItem root = grid.SelectedGridItem;
                    while (root.Parent != null)
                    {
                        root = root.Parent;
                    }
                    GridItem volume = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>())
                        .Single(i => i.Label.Trim() == "Global Volume Level");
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
    }
}
