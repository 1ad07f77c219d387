/*
 * Builds a four-tab setup form (Sound, Volume, Volume Alerts, Misc) in which each group offers a
 * Disable and a Continue button, and each click writes straight into the owning MainForm or into
 * NewSettings. Clicks also recolour the clicked button and its partner, rewrite that tab's status
 * text box and show a tooltip on the parent form. After construction the caller must run
 * Initialize. It snapshots the parent's settings for Cancel, which reapplies them, and loads
 * NewSettings. OK only closes the form, so changes already pushed to the parent stay in place.
 * Next and Back step through the tabs, and the SelectedIndexChanged handler keeps the buttons and
 * the parent's tab in step. Most handlers catch exceptions and log them through _logger instead of
 * letting them escape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

namespace DorvoLor.Lib
{
    using Logger.Logging;

    public class Wizard : Form
    {
        /// <summary>
        /// Deep copy of the parent's settings, taken by SetOldSettings before any wizard change.
        /// Button5_Click reapplies it on Cancel. It stays null if the copy fails.
        /// </summary>
        private SettingsHandler.SettingsCollection _oldSettings;
        /// <summary>
        /// Owning form; the wizard reads and writes its Options, its flags and its controls
        /// (mainTabControl, hotkeyGroupBox, hotkeyButton) directly, so most clicks take effect on
        /// the parent at once.
        /// </summary>
        private readonly MainForm _parent;

        /// <summary>
        /// Loaded in Initialize from SettingsHandler. The squawk-mode, voice and custom-sound
        /// handlers change its Options.
        /// </summary>
        private SettingsHandler.SettingsCollection _newSettings;
        /// <summary>
        /// Makes sure the time-alert box gets its KeyDown and LostFocus handlers only once. Without
        /// it, every click of that group's Continue button would add another pair, and one Enter
        /// would save the times and call UpdateAlertState once per click.
        /// </summary>
        private bool _timeAlertsHooked;
        /// <summary>
        /// Null until Initialize runs; handlers that read NewSettings.Options rely on Initialize
        /// having been called first.
        /// </summary>
        public SettingsHandler.SettingsCollection NewSettings
        {
            get { return _newSettings; }

            set { _newSettings = value; }
        }

        private IContainer components = null;
        /// <summary>
        /// _btnApply is captioned Next and advances the tab control, _btnBack steps back,
        /// _btnCancel restores the snapshot and closes, and _btnOK only closes. The wiring is in
        /// InitializeComponent.
        /// </summary>
        private Button _btnApply;
        private Button _btnBack;
        private Button _btnCancel;
        private Button _btnOK;
        private TabPage _bTS_General;
        private GroupBox _groupBox2;
        /// <summary>
        /// Although named CheckBox, these are Buttons. In each group one is captioned Disable and
        /// the other Continue, and which suffix carries which caption differs between groups, so
        /// check InitializeComponent before changing one.
        /// </summary>
        private TextBox _groupBox2_TextBox1;
        private Button _groupBox2_CheckBox2;
        private Button _groupBox2_CheckBox1;
        private GroupBox _groupBox3;
        private TextBox _groupBox3_TextBox1;
        private Button _groupBox3_CheckBox2;
        private Button _groupBox3_CheckBox1;
        private GroupBox _groupBox5;
        private Button _groupBox5_CheckBox2;
        private TextBox _groupBox5_TextBox1;
        private Button _groupBox5_CheckBox1;
        private GroupBox _groupBox4;
        private TextBox _groupBox4_TextBox1;
        private Button _groupBox4_CheckBox2;
        private Button _groupBox4_CheckBox1;
        /// <summary>
        /// _groupBox6 is a TextBox holding the Sound tab's status message; _groupBox26, _groupBox13
        /// and _groupBox15 do the same for the Volume, Volume Alerts and Misc tabs.
        /// </summary>
        private TextBox _groupBox6;
        private TextBox _groupBox31;
        /// <summary>
        /// Page order is Sound (0), Volume (1), Volume Alerts (2) and Misc (3). The Next and Back
        /// handlers clamp to this 0..3 range.
        /// </summary>
        private TabControl _tabControl1;
        private TabPage _tabPage1;
        private GroupBox _groupBox30;
        private TextBox _groupBox30_TextBox1;
        private Button _groupBox30_CheckBox2;
        private Button _groupBox30_CheckBox1;
        private GroupBox _groupBox9;
        private TextBox _groupBox9_TextBox1;
        private Button _groupBox9_CheckBox2;
        private Button _groupBox9_CheckBox1;
        private GroupBox _groupBox7;
        private Button _groupBox7_CheckBox3;
        private TextBox _groupBox7_TextBox1;
        private Button _groupBox7_CheckBox4;
        private GroupBox _groupBox8;
        private TextBox _groupBox8_TextBox1;
        private Button _groupBox8_CheckBox2;
        private Button _groupBox8_CheckBox1;
        private TextBox _groupBox26;
        private TabPage _bTS_VolumeAlerts;
        private GroupBox _groupBox10;
        private TextBox _groupBox10_TextBox1;
        private Button _groupBox10_CheckBox2;
        private Button _groupBox10_CheckBox1;
        private GroupBox _groupBox16;
        private TextBox _groupBox16_TextBox1;
        private Button _groupBox16_CheckBox2;
        private Button _groupBox16_CheckBox1;
        private GroupBox _groupBox14;
        private Button _groupBox14_CheckBox2;
        private TextBox _groupBox14_TextBox1;
        private Button _groupBox14_CheckBox1;
        private GroupBox _groupBox11;
        private TextBox _groupBox11_TextBox1;
        private Button _groupBox11_CheckBox2;
        private Button _groupBox11_CheckBox1;
        private TextBox _groupBox13;
        private TabPage _bTS_Misc;
        private GroupBox _groupBox25;
        private TextBox _groupBox25_TextBox1;
        private Button _groupBox25_CheckBox1;
        private Button _groupBox25_CheckBox2;
        private GroupBox _groupBox12;
        private TextBox _groupBox12_TextBox1;
        private Button _groupBox12_CheckBox2;
        private Button _groupBox12_CheckBox1;
        private GroupBox _groupBox18;
        private Button _groupBox18_CheckBox2;
        private TextBox _groupBox18_TextBox1;
        private Button _groupBox18_CheckBox1;
        private GroupBox _groupBox1;
        private TextBox _groupBox1_TextBox1;
        private Button _groupBox1_CheckBox1;
        private Button _groupBox1_CheckBox2;
        private TextBox _groupBox15;
        /// <summary>
        /// Time-alert input, which starts disabled with "00:00". That group's Continue enables it,
        /// and Enter in it copies its text to _parent.Options.AlertTimes.
        /// </summary>
        private TextBox _groupBox10_TextBox2;
        /// <summary>
        /// Starts disabled inside _groupBox12, which is itself created disabled.
        /// _groupBox25_CheckBox1_Click enables it and the Disable lambda of _groupBox12 disables it
        /// again.
        /// </summary>
        private TextBox _groupBox12_TextBox2;
        /// <summary>
        /// Every catch block logs here with MethodBase.GetCurrentMethod(), which names the method
        /// whose catch block ran.
        /// </summary>
        private readonly Logger.Logging.SimpleLogger _logger = new SimpleLogger();

        /// <summary>
        /// Setting CancelButton means Esc clicks _btnCancel, restoring the snapshot, and
        /// AcceptButton means Enter clicks _btnOK. Initialize is not called here.
        /// </summary>
        public Wizard(MainForm mainForm)
        {
            InitializeComponent();

            this._parent = mainForm;
            CancelButton = _btnCancel;
            AcceptButton = _btnOK;
        }

        /// <summary>
        /// Wired to SelectedIndexChanged, so it runs on every tab change, including the ones made
        /// by Next and Back. It first resets the parent's hotkeyGroupBox colours, which some
        /// Continue handlers turn blue. It then switches on the page Text, so each case label must
        /// equal the TabPage.Text set in InitializeComponent; a renamed page silently falls
        /// through. Back is disabled on Sound and Next on Misc.
        /// </summary>
        private void Wizard_tabControl1_Click(object sender, EventArgs e)
        {
            try
            {
                _parent.hotkeyGroupBox.BackColor = System.Drawing.Color.WhiteSmoke;
                _parent.hotkeyGroupBox.ForeColor = SystemColors.ControlText;
                switch (_tabControl1.SelectedTab.Text)
                {
                    case "Sound":
                        _parent.mainTabControl.SelectedIndex = 0;
                        _btnBack.Enabled = false;
                        _btnApply.Enabled = true;
                        break;
                    case "Volume":
                        _groupBox26.Text = "Volume Alerts can be coloured specifically and the volume required to trip a colour change can also be changed in the Settings on the Volume Alerts Tab.\r\n\r\nYou can also choose to squwak a custom sound when you get a volume trip using the Volume Alerts Tab";
                        _btnBack.Enabled = true;
                        _btnApply.Enabled = true;
                        break;
                    case "Volume Alerts":
                        _groupBox13.Text = "Pick from various options including having your Vol at Price volume squawked, only when it exceeds the Volume Profile amount.\r\n\r\n";
                        _btnBack.Enabled = true;
                        _btnApply.Enabled = true;
                        break;
                    case "Misc":
                        _parent.mainTabControl.SelectedIndex = 0;
                        _btnBack.Enabled = true;
                        _btnApply.Enabled = false;
                        _groupBox15.Text = "Continue to setup Price Squawk or complete the Wizard with your Settings as you have chosen";
                        break;
                }
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Order matters: the snapshot is taken before NewSettings is loaded and before anything
        /// can change. Run it once per form, because each call adds another subscription to both
        /// VisibleChanged events.
        /// </summary>
        public void Initialize()
        {
            try
            {
                SetOldSettings(_parent);
                NewSettings = SettingsHandler.GetSettingsCollection(_parent);
                Cursor.Current = Cursors.Default;
                // _groupBox8_CheckBox2 sits on the Volume page, so its visibility changes as that
                // page is shown or hidden. The handler switches the parent to its second tab only
                // when the button becomes visible.
                _groupBox8_CheckBox2.VisibleChanged += new EventHandler(Wizard_CheckBox1_OnVisibleChanged);
                // Same idea for the Volume Alerts page, through a button in its _groupBox11 group.
                _groupBox11_CheckBox1.VisibleChanged += new EventHandler((Object sender, EventArgs args) =>
                                                                 {
                                                                     try
                                                                     {
                                                                         if (_groupBox11_CheckBox1.Visible)
                                                                         {
                                                                             _parent.mainTabControl.SelectedIndex = 1;
                                                                         }
                                                                     }
                                                                     catch (Exception exception)
                                                                     {
                                                                         _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                     }
                                                                 });
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Runs on both show and hide; only the visible case moves the parent's mainTabControl to
        /// index 1.
        /// </summary>
        private void Wizard_CheckBox1_OnVisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (_groupBox8_CheckBox2.Visible)
                {
                    _parent.mainTabControl.SelectedIndex = 1;
                }
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Serializes the settings to an XML string and reads them back, giving a separate object
        /// graph. Later edits to the objects GetSettingsCollection returns then cannot reach the
        /// snapshot. Only what XmlSerializer handles survives the trip, such as public read/write
        /// members. On any failure the error is logged and _oldSettings keeps its previous value.
        /// </summary>
        private void SetOldSettings(MainForm mainForm)
        {
            try
            {
                var settings = SettingsHandler.GetSettingsCollection(mainForm);

                // The serializer is built from the runtime type so a derived collection keeps its
                // own members. The cast below still requires the result to be a
                // SettingsCollection.
                var x = new XmlSerializer(settings.GetType());
                var strWrite = new StringWriter();
                x.Serialize(strWrite, settings);

                var strRead = new StringReader(strWrite.ToString());
                _oldSettings = (SettingsHandler.SettingsCollection)x.Deserialize(strRead);
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Styles the Disable-type button of a pair: the sender turns IndianRed and its partner
        /// goes back to Transparent. Whenever it recolours, it also overwrites the Sound tab's
        /// _groupBox6 text, whichever tab the sender is on. Callers set their own status text
        /// afterwards. A sender that is not a Control, or whose BackColor is exactly Red, is left
        /// alone, and so is its partner.
        /// </summary>
        private void Wizard_ToggleMouseOverButton(object sender, Control parentRadioButton)
        {
            try
            {
                var button = sender as Control;

                if (button != null)
                {
                    if (button.BackColor != Color.Red)
                    {
                        button.BackColor = Color.IndianRed;
                        parentRadioButton.BackColor = Color.Transparent;
                        _groupBox6.Text = @"Custom Sounds are disabled.";
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Continue-type counterpart: the sender turns SteelBlue and the partner Transparent, and
        /// no status text is set. For example, Continue in _groupBox8 turns blue and
        /// _groupBox8_CheckBox1 is cleared. A sender already exactly Green is skipped.
        /// </summary>
        private void Wizard_ToggleMouseOverButton2(object sender, Control parentRadioButton)
        {
            try
            {
                var button = sender as Control;
                if (button != null)
                {
                    if (button.BackColor != Color.Green)
                    {
                        button.BackColor = Color.SteelBlue;
                        parentRadioButton.BackColor = Color.Transparent;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// On first display, fills the Sound tab's intro text by reusing the page's click handler,
        /// which ignores its arguments, so passing null is harmless.
        /// </summary>
        private void Wizard_Shown(object sender, EventArgs e)
        {
            try
            {
                _bTS_General_Click(null, null);
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles _btnCancel, and through CancelButton also Esc. If ApplySettings throws, Close is
        /// skipped and the form stays open after the error is logged.
        /// </summary>
        private void Button5_Click(object sender, EventArgs e)
        {
            try
            {
                _parent.ApplySettings(_oldSettings);
                Close();
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles the Next button and stops at index 3, the last of the four pages. For example,
        /// from Volume Alerts (2) it moves to Misc (3), and on Misc nothing happens. Adding a page
        /// means raising this bound. Changing SelectedIndex fires Wizard_tabControl1_Click, which
        /// updates the Back and Next states.
        /// </summary>
        private void _btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                if (_tabControl1.SelectedIndex < 3)
                {
                    _tabControl1.SelectedIndex += 1;
                }
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles the Back button. It never goes below index 0, and the index change again runs
        /// Wizard_tabControl1_Click.
        /// </summary>
        private void _btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                if (_tabControl1.SelectedIndex > 0)
                {
                    _tabControl1.SelectedIndex -= 1;
                }
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Disable in the Price Squawk group (_groupBox4_CheckBox1). It removes only the
        /// price part of the squawk mode: Price becomes Off and Both becomes InsideMarket, while
        /// Off and InsideMarket are left as they are. The Continue lambda of the same group does
        /// the reverse.
        /// </summary>
        private void _groupBox2_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox4_CheckBox2);
                switch (NewSettings.Options.Squawk)
                {
                    case SquawkMode.Price:
                        NewSettings.Options.Squawk = SquawkMode.Off;
                        break;
                    case SquawkMode.Both:
                        NewSettings.Options.Squawk = SquawkMode.InsideMarket;
                        break;
                }
                _groupBox6.Text = @"Custom Sounds are disabled.";
                _parent.ShowTooltip("Each time the inside market changes the price will be squawked", new Point(75, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in the voice group, _groupBox5_CheckBox2. It clears the male-voice flag
        /// on NewSettings and on seven volume-settings objects of the parent. The Enable lambda of
        /// _groupBox5_CheckBox1 sets the same seven to true, and both leave BidOfferAlertSettings
        /// alone. A new settings object must be added to both lists to stay in step.
        /// </summary>
        private void _groupBox5_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox5_CheckBox1);
                NewSettings.Options.EnableMaleVoice = false;
                _parent.Options.VolAtPriceVolumeSettings.EnableVolumeMaleVoice = false;
                _parent.Options.VolInTimeVolumeSettings.EnableVolumeMaleVoice = false;
                _parent.Options.SmartVolumeSettings.EnableVolumeMaleVoice = false;
                _parent.Options.AutoVolumeSettings.EnableVolumeMaleVoice = false;
                _parent.Options.VpVolumeSettings.EnableVolumeMaleVoice = false;
                _parent.Options.RelativeVpVolumeSettings.EnableVolumeMaleVoice = false;
                _parent.Options.TimeSalesVolumeSettings.EnableVolumeMaleVoice = false;
                _groupBox6.Text = @"Using the Default Voice for Custom Sounds.";
                _parent.ShowTooltip("Using the Default Voice for Custom Sounds", new Point(145, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in the Custom Sounds group, _groupBox2_CheckBox2, and turns on
        /// SquawkUseTradeSoundVolume in NewSettings. It then switches the parent to its second tab.
        /// Unlike most handlers it has no try/catch, so an exception here is not passed to _logger.
        /// </summary>
        private void _groupBox7_CheckBox3_Click(object sender, EventArgs e)
        {
            Wizard_ToggleMouseOverButton2(sender, _groupBox2_CheckBox1);
            NewSettings.Options.SquawkUseTradeSoundVolume = true;
            _groupBox6.Text = @"Custom Sounds for Volume are enabled.";
            _parent.mainTabControl.SelectedIndex = 1;
            _parent.ShowTooltip("This enables Custom Sounds when Volume is detected", new Point(130, 455));
        }

        /// <summary>
        /// Wired to the Sound page's Click and called from Wizard_Shown. It only sets the intro
        /// text and ignores both arguments.
        /// </summary>
        private void _bTS_General_Click(object sender, EventArgs e)
        {
            _groupBox6.Text = "The Sample Demo is setup to play a variety of sounds including iPhone Sounds (thanks to " +
                "Siri), SpaceInvader Sounds, Bell, Danger, Terminator and CityStruckDead Sounds";
        }

        /// <summary>
        /// Handles Disable in the Inside Market group, _groupBox8_CheckBox1. It turns off the
        /// parent's TradeSoundsEnabled and disables the other three groups on the Volume page so
        /// their buttons are inert. The Continue lambda of _groupBox8 sets the flag and re-enables
        /// those three groups.
        /// </summary>
        private void _groupBox12_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox8_CheckBox2);
                _parent.TradeSoundsEnabled = false;
                _groupBox7.Enabled = false;
                _groupBox9.Enabled = false;
                _groupBox30.Enabled = false;
                _groupBox26.Text = "All Trade Sounds and Volume Alerts are Disabled.";
                _parent.ShowTooltip("No sounds will be played for Trades and Volume Alerts.", new Point(75, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in the Trade Sounds and Alerts group, _groupBox7_CheckBox3. Setting
        /// Checked on the parent's BidAskPitchCheckBox raises that checkbox's CheckedChanged when
        /// the value changes, so the parent's own handling runs as if the user had ticked it.
        /// </summary>
        private void _groupBox9_CheckBox1_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox7_CheckBox4);
                _parent.BidAskPitchCheckBox.Checked = true;
                _groupBox26.Text = "Inside Market is Turned On";
                _parent.ShowTooltip("The Inside Market pitch is used for Bid and Ask", new Point(160, 300));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in the Volume Control group, _groupBox9_CheckBox2. The blue and white
        /// highlight it puts on the parent's hotkeyGroupBox lasts until the next tab change, when
        /// Wizard_tabControl1_Click sets WhiteSmoke again.
        /// </summary>
        private void _groupBox7_CheckBox4_Click_1(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox9_CheckBox1);
                _parent.VolumeControlEnabled = true;
                _groupBox26.Text = "Volume Control is Enabled for the Trading Window.";
                _parent.hotkeyGroupBox.BackColor = System.Drawing.Color.Blue;
                _parent.hotkeyGroupBox.ForeColor = System.Drawing.Color.White;
                _parent.ShowTooltip("The Volume Control allows you to adjust the position of the Volume Area at any time", new Point(100, 440));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Disable in _groupBox30 and sets the combined trade-sound mode to Any. Its pair
        /// below sets Layered, and both show the same status and tooltip text.
        /// </summary>
        private void _groupBox4_CheckBox1_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox30_CheckBox2);
                _parent.Options.CombinedTradeSoundMode = TradeSoundMode.Any;
                _groupBox26.Text = "The Trades widget will follow the mode you select here.";
                _parent.ShowTooltip("All Combined mode will play the sound for any deal including outside sales.", new Point(245, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in _groupBox30 (_groupBox30_CheckBox2) and sets the combined mode to
        /// Layered.
        /// </summary>
        private void _groupBox4_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox30_CheckBox1);
                _parent.Options.CombinedTradeSoundMode = TradeSoundMode.Layered;
                _groupBox26.Text = "The Trades widget will follow the mode you select here.";
                _parent.ShowTooltip("All Combined mode will play the sound for any deal including outside sales.", new Point(245, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Disable in the Volume Alerts group. Disabling _groupBox14 makes the alert-colour
        /// buttons unclickable until Continue in this group enables it again.
        /// </summary>
        private void _groupBox11_CheckBox1_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox11_CheckBox2);
                _groupBox14.Enabled = false;
                _parent.Options.EnableVolumeAlerts = false;
                _groupBox13.Text = "Volume Alerts are disabled.";
                _parent.ShowTooltip("Volume Alerts are disabled.", new Point(75, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in the Volume Alerts group; it turns alerts on and enables _groupBox14
        /// again.
        /// </summary>
        private void _groupBox11_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox11_CheckBox1);
                _parent.Options.EnableVolumeAlerts = true;
                _groupBox14.Enabled = true;
                _groupBox13.Text = "Volume Alerts are enabled.";
                _parent.hotkeyGroupBox.BackColor = System.Drawing.Color.Blue;
                _parent.hotkeyGroupBox.ForeColor = System.Drawing.Color.White;
                _parent.ShowTooltip("Play with the settings on the Volume Tab and you will see in a moment whether each trade triggers an Alert.", new Point(100, 440));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in _groupBox14 (_groupBox14_CheckBox2). It moves each of eight
        /// alert-settings objects to a spoken mode and clears its sound file. Only objects with
        /// MinimumThreshold above zero are touched. For example, a threshold of 0 leaves VolAtPrice
        /// as it was, while a threshold of 50 sets FullSpeech and an empty sound. RelativeVp and
        /// AutoVolume get GeneralSpeech instead, RelativeVp also turns its male voice on, and
        /// Bid/Offer also clears BidAlertSound. The Disable lambda mirrors this with OneOff and a
        /// .wav name per object.
        /// </summary>
        private void _groupBox14_CheckBox1_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox14_CheckBox1);

                // Objects with a zero or negative threshold keep their current mode and sound.
                if (_parent.Options.VolAtPriceVolumeSettings.MinimumThreshold > 0)
                {
                    _parent.Options.VolAtPriceVolumeSettings.VolumeAlertMode = VolumeAlertMode.FullSpeech;
                    _parent.Options.VolAtPriceVolumeSettings.VolumeAlertSound = String.Empty;
                }

                if (_parent.Options.VolInTimeVolumeSettings.MinimumThreshold > 0)
                {
                    _parent.Options.VolInTimeVolumeSettings.VolumeAlertMode = VolumeAlertMode.FullSpeech;
                    _parent.Options.VolInTimeVolumeSettings.VolumeAlertSound = String.Empty;
                }

                if (_parent.Options.SmartVolumeSettings.MinimumThreshold > 0)
                {
                    _parent.Options.SmartVolumeSettings.VolumeAlertMode = VolumeAlertMode.FullSpeech;
                    _parent.Options.SmartVolumeSettings.VolumeAlertSound = String.Empty;
                }

                if (_parent.Options.RelativeVpVolumeSettings.MinimumThreshold > 0)
                {
                    _parent.Options.RelativeVpVolumeSettings.VolumeAlertMode = VolumeAlertMode.GeneralSpeech;
                    _parent.Options.RelativeVpVolumeSettings.EnableVolumeMaleVoice = true;
                    _parent.Options.RelativeVpVolumeSettings.VolumeAlertSound = String.Empty;
                }

                if (_parent.Options.VpVolumeSettings.MinimumThreshold > 0)
                {
                    _parent.Options.VpVolumeSettings.VolumeAlertMode = VolumeAlertMode.FullSpeech;
                    _parent.Options.VpVolumeSettings.VolumeAlertSound = String.Empty;
                }

                if (_parent.Options.BidOfferAlertSettings.MinimumThreshold > 0)
                {
                    _parent.Options.BidOfferAlertSettings.VolumeAlertMode = VolumeAlertMode.FullSpeech;
                    _parent.Options.BidAlertSound = String.Empty;
                    _parent.Options.BidOfferAlertSettings.VolumeAlertSound = String.Empty;
                }

                if (_parent.Options.AutoVolumeSettings.MinimumThreshold > 0)
                {
                    _parent.Options.AutoVolumeSettings.VolumeAlertMode = VolumeAlertMode.GeneralSpeech;
                    _parent.Options.AutoVolumeSettings.VolumeAlertSound = String.Empty;
                }

                if (_parent.Options.TimeSalesVolumeSettings.MinimumThreshold > 0)
                {
                    _parent.Options.TimeSalesVolumeSettings.VolumeAlertMode = VolumeAlertMode.FullSpeech;
                    _parent.Options.TimeSalesVolumeSettings.VolumeAlertSound = String.Empty;
                }

                _groupBox13.Text = "All Volume Alerts now Play a speech message.";

                _parent.ShowTooltip("All Volume Alerts now Play a Spoken Message with the Volume Value and Price you Traded at.", new Point(240, 510));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Disable in the Alert Sounds group, _groupBox16_CheckBox1. It only clears the
        /// parent's AlertSoundsEnabled; the group's Continue lambda sets it again and moves the
        /// parent to its first tab.
        /// </summary>
        private void _groupBox14_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox16_CheckBox2);
                _parent.AlertSoundsEnabled = false;
                _groupBox13.Text = "All Volume Alerts and Bid/Offer Alerts are disabled.";
                _parent.ShowTooltip("Volume Alerts are disabled.", new Point(75, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Attached to the time-alert box's LostFocus. That box's KeyDown handler sets AcceptButton
        /// to null so Enter saves the alert times. This puts _btnOK back so Enter closes the form
        /// again once focus leaves the box.
        /// </summary>
        private void Wizard_button5_Click(object sender, EventArgs e)
        {
            try
            {
                AcceptButton = _btnOK;
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Disable in the Price Squawk Accessibility group, _groupBox1_CheckBox2. The two
        /// options are set before UpdateEqualizerMode and RefreshVolumeProfile run, so both calls
        /// see the new values.
        /// </summary>
        private void _groupBox17_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox1_CheckBox1);
                _parent.Options.VolumeProfileEnabled = false;
                _parent.Options.VolumeProfileTextEnabled = false;
                _parent.UpdateEqualizerMode();
                _parent.RefreshVolumeProfile();
                _groupBox15.Text = "Volume Statistics are hidden.";
                _parent.ShowTooltip("Detailed Statistics will be displayed in the form header.", new Point(145, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Continue counterpart, wired to _groupBox1_CheckBox1; it sets both flags to true and then
        /// refreshes in the same order.
        /// </summary>
        private void _groupBox17_CheckBox1_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox1_CheckBox2);
                _parent.Options.VolumeProfileEnabled = true;
                _parent.Options.VolumeProfileTextEnabled = true;
                _parent.UpdateEqualizerMode();
                _parent.RefreshVolumeProfile();
                _groupBox15.Text = "Volume Statistics are shown in the form Header.";
                _parent.ShowTooltip("Detailed Statistics are displayed in the form header.", new Point(150, 150));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Disable in the Inside Market Squawk group, _groupBox18_CheckBox1. It sets
        /// InsideMarketEnabled and EqualizerEnabled as opposites. The group's Continue lambda flips
        /// both and also sets VolumeMode to VolumeAtPrice.
        /// </summary>
        private void _groupBox25_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox18_CheckBox2);
                _parent.Options.InsideMarketEnabled = false;
                _parent.Options.EqualizerEnabled = true;
                _parent.UpdateEqualizerMode();
                _parent.RefreshVolumeProfile();
                _groupBox15.Text = "Inside Market is turned Off.";
                _parent.ShowTooltip("The Equalizer is now displayed in the Price Table.", new Point(145, 65));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in the Bid/Offer Alerts group, _groupBox12_CheckBox2; it only enables
        /// that group's text box.
        /// </summary>
        private void _groupBox25_CheckBox1_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox12_CheckBox1);
                _groupBox12_TextBox2.Enabled = true;
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Disable in the InsideMarket/Equalizer group, _groupBox25_CheckBox2. It changes
        /// no option; it only switches the parent to its second tab and shows instructions.
        /// </summary>
        private void _groupBox31_CheckBox1_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton(sender, _groupBox25_CheckBox1);
                _parent.mainTabControl.SelectedIndex = 1;
                _groupBox15.Text = "Press the Select screen determine button in the Settings window when Price Squawk is loaded and select the Security Notifications Popup window.";
                _parent.ShowTooltip("Position the form centrally in the Price Area.", new Point(140, 160));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Handles Continue in the InsideMarket/Equalizer group, _groupBox25_CheckBox1. It clicks
        /// the parent's hotkeyButton, which sits on the parent's second tab. If that tab is already
        /// selected it clicks at once. Otherwise it subscribes Screen_Select to the button's
        /// VisibleChanged and then switches the tab, so the click happens when the button is
        /// visible.
        /// </summary>
        private void _groupBox30_CheckBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Wizard_ToggleMouseOverButton2(sender, _groupBox25_CheckBox2);

                if (_parent.mainTabControl.SelectedIndex != 1)
                {
                    _parent.hotkeyButton.VisibleChanged += Screen_Select;
                    _parent.mainTabControl.SelectedIndex = 1;
                }
                else
                {
                    _parent.hotkeyButton.PerformClick();
                }
                _groupBox15.Text = "You can resize the form the way you like by dragging on the bottom right hand corner of the form.";
                _parent.ShowTooltip("Position the form centrally in the Price Area.", new Point(140, 160));
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// One-shot helper. It clicks only if the button is visible at that moment, then
        /// unsubscribes itself either way, so a first change to hidden ends the wait without a
        /// click.
        /// </summary>
        private void Screen_Select(object sender, EventArgs e)
        {
            try
            {
                if (_parent.hotkeyButton.Visible)
                {
                    _parent.hotkeyButton.PerformClick();
                }
                _parent.hotkeyButton.VisibleChanged -= Screen_Select;
            }
            catch (Exception exception)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Disposes the components container when it is present, then lets Form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and wires its events, with layout suspended until all are added.
        /// Several Click handlers are inline lambdas, and method names do not follow the button
        /// they serve; for example, _groupBox30_CheckBox1.Click runs _groupBox4_CheckBox1_Click.
        /// Follow the += lines rather than the names when tracing a button.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnApply = new System.Windows.Forms.Button();
            this._btnBack = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._bTS_General = new System.Windows.Forms.TabPage();
            this._groupBox2 = new System.Windows.Forms.GroupBox();
            this._groupBox2_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox2_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox2_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox3 = new System.Windows.Forms.GroupBox();
            this._groupBox3_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox3_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox3_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox5 = new System.Windows.Forms.GroupBox();
            this._groupBox5_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox5_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox5_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox4 = new System.Windows.Forms.GroupBox();
            this._groupBox4_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox4_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox4_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox6 = new System.Windows.Forms.TextBox();
            this._groupBox31 = new System.Windows.Forms.TextBox();
            this._tabControl1 = new System.Windows.Forms.TabControl();
            this._tabPage1 = new System.Windows.Forms.TabPage();
            this._groupBox30 = new System.Windows.Forms.GroupBox();
            this._groupBox30_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox30_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox30_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox9 = new System.Windows.Forms.GroupBox();
            this._groupBox9_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox9_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox9_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox7 = new System.Windows.Forms.GroupBox();
            this._groupBox7_CheckBox3 = new System.Windows.Forms.Button();
            this._groupBox7_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox7_CheckBox4 = new System.Windows.Forms.Button();
            this._groupBox8 = new System.Windows.Forms.GroupBox();
            this._groupBox8_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox8_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox8_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox26 = new System.Windows.Forms.TextBox();
            this._bTS_VolumeAlerts = new System.Windows.Forms.TabPage();
            this._groupBox10 = new System.Windows.Forms.GroupBox();
            this._groupBox10_TextBox2 = new System.Windows.Forms.TextBox();
            this._groupBox10_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox10_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox10_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox16 = new System.Windows.Forms.GroupBox();
            this._groupBox16_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox16_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox16_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox14 = new System.Windows.Forms.GroupBox();
            this._groupBox14_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox14_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox14_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox11 = new System.Windows.Forms.GroupBox();
            this._groupBox11_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox11_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox11_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox13 = new System.Windows.Forms.TextBox();
            this._bTS_Misc = new System.Windows.Forms.TabPage();
            this._groupBox25 = new System.Windows.Forms.GroupBox();
            this._groupBox25_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox25_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox25_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox12 = new System.Windows.Forms.GroupBox();
            this._groupBox12_TextBox2 = new System.Windows.Forms.TextBox();
            this._groupBox12_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox12_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox12_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox18 = new System.Windows.Forms.GroupBox();
            this._groupBox18_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox18_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox18_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox1 = new System.Windows.Forms.GroupBox();
            this._groupBox1_TextBox1 = new System.Windows.Forms.TextBox();
            this._groupBox1_CheckBox1 = new System.Windows.Forms.Button();
            this._groupBox1_CheckBox2 = new System.Windows.Forms.Button();
            this._groupBox15 = new System.Windows.Forms.TextBox();
            this._bTS_General.SuspendLayout();
            this._groupBox2.SuspendLayout();
            this._groupBox3.SuspendLayout();
            this._groupBox5.SuspendLayout();
            this._groupBox4.SuspendLayout();
            this._tabControl1.SuspendLayout();
            this._tabPage1.SuspendLayout();
            this._groupBox30.SuspendLayout();
            this._groupBox9.SuspendLayout();
            this._groupBox7.SuspendLayout();
            this._groupBox8.SuspendLayout();
            this._bTS_VolumeAlerts.SuspendLayout();
            this._groupBox10.SuspendLayout();
            this._groupBox16.SuspendLayout();
            this._groupBox14.SuspendLayout();
            this._groupBox11.SuspendLayout();
            this._bTS_Misc.SuspendLayout();
            this._groupBox25.SuspendLayout();
            this._groupBox12.SuspendLayout();
            this._groupBox18.SuspendLayout();
            this._groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnApply
            // 
            this._btnApply.Location = new System.Drawing.Point(269, 537);
            this._btnApply.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnApply.Name = "_btnApply";
            this._btnApply.Size = new System.Drawing.Size(88, 34);
            this._btnApply.TabIndex = 11;
            this._btnApply.Text = "Next";
            this._btnApply.UseVisualStyleBackColor = true;
            this._btnApply.Click += new System.EventHandler(this._btnApply_Click);
            // 
            // _btnBack
            // 
            this._btnBack.Location = new System.Drawing.Point(176, 537);
            this._btnBack.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnBack.Name = "_btnBack";
            this._btnBack.Size = new System.Drawing.Size(88, 34);
            this._btnBack.TabIndex = 10;
            this._btnBack.Text = "Back";
            this._btnBack.UseVisualStyleBackColor = true;
            this._btnBack.Click += new System.EventHandler(this._btnBack_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(364, 537);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(88, 34);
            this._btnCancel.TabIndex = 12;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this.Button5_Click);
            // 
            // _btnOK
            // 
            this._btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this._btnOK.FlatAppearance.BorderSize = 2;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnOK.Location = new System.Drawing.Point(459, 537);
            this._btnOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(88, 34);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                             {
                                                                 try
                                                                 {
                                                                     Close();
                                                                 }
                                                                 catch (Exception exception)
                                                                 {
                                                                     _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                 }
                                                             });
            // 
            // _bTS_General
            // 
            this._bTS_General.BackColor = System.Drawing.Color.Transparent;
            this._bTS_General.Controls.Add(this._groupBox2);
            this._bTS_General.Controls.Add(this._groupBox3);
            this._bTS_General.Controls.Add(this._groupBox5);
            this._bTS_General.Controls.Add(this._groupBox4);
            this._bTS_General.Controls.Add(this._groupBox6);
            this._bTS_General.Controls.Add(this._groupBox31);
            this._bTS_General.Location = new System.Drawing.Point(4, 4);
            this._bTS_General.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._bTS_General.Name = "_bTS_General";
            this._bTS_General.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._bTS_General.Size = new System.Drawing.Size(538, 522);
            this._bTS_General.TabIndex = 0;
            this._bTS_General.Text = "Sound";
            this._bTS_General.Click += new System.EventHandler(this._bTS_General_Click);
            // 
            // _groupBox2
            // 
            this._groupBox2.Controls.Add(this._groupBox2_TextBox1);
            this._groupBox2.Controls.Add(this._groupBox2_CheckBox2);
            this._groupBox2.Controls.Add(this._groupBox2_CheckBox1);
            this._groupBox2.Location = new System.Drawing.Point(25, 304);
            this._groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox2.Name = "_groupBox2";
            this._groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox2.Size = new System.Drawing.Size(477, 86);
            this._groupBox2.TabIndex = 3;
            this._groupBox2.TabStop = false;
            // 
            // _groupBox2_TextBox1
            // 
            this._groupBox2_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox2_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox2_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox2_TextBox1.Location = new System.Drawing.Point(5, 10);
            this._groupBox2_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox2_TextBox1.Multiline = true;
            this._groupBox2_TextBox1.Name = "_groupBox2_TextBox1";
            this._groupBox2_TextBox1.ReadOnly = true;
            this._groupBox2_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox2_TextBox1.TabIndex = 0;
            this._groupBox2_TextBox1.Text = "Custom Sounds";
            this._groupBox2_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox2_CheckBox2
            // 
            this._groupBox2_CheckBox2.Location = new System.Drawing.Point(233, 39);
            this._groupBox2_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox2_CheckBox2.Name = "_groupBox2_CheckBox2";
            this._groupBox2_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox2_CheckBox2.TabIndex = 8;
            this._groupBox2_CheckBox2.Text = "Continue";
            this._groupBox2_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox2_CheckBox2.Click += new System.EventHandler(this._groupBox7_CheckBox3_Click);
            // 
            // _groupBox2_CheckBox1
            // 
            this._groupBox2_CheckBox1.Location = new System.Drawing.Point(139, 39);
            this._groupBox2_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox2_CheckBox1.Name = "_groupBox2_CheckBox1";
            this._groupBox2_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox2_CheckBox1.TabIndex = 7;
            this._groupBox2_CheckBox1.Text = "Disable";
            this._groupBox2_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox2_CheckBox1.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               Wizard_ToggleMouseOverButton(sender, _groupBox2_CheckBox2);
                                                                               NewSettings.Options.SquawkUseTradeSoundVolume = false;
                                                                               _groupBox6.Text = @"Custom Sounds for Volume are disabled.";
                                                                               _parent.mainTabControl.SelectedIndex = 1;
                                                                               _parent.ShowTooltip("Check the Audio Settings tab to Add Sounds for Volume", _parent.GlobalVolumeTrackBar);
                                                                           });
            // 
            // _groupBox3
            // 
            this._groupBox3.Controls.Add(this._groupBox3_TextBox1);
            this._groupBox3.Controls.Add(this._groupBox3_CheckBox2);
            this._groupBox3.Controls.Add(this._groupBox3_CheckBox1);
            this._groupBox3.Location = new System.Drawing.Point(25, 142);
            this._groupBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox3.Name = "_groupBox3";
            this._groupBox3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox3.Size = new System.Drawing.Size(477, 75);
            this._groupBox3.TabIndex = 3;
            this._groupBox3.TabStop = false;
            // 
            // _groupBox3_TextBox1
            // 
            this._groupBox3_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox3_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox3_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox3_TextBox1.Location = new System.Drawing.Point(5, 9);
            this._groupBox3_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox3_TextBox1.Multiline = true;
            this._groupBox3_TextBox1.Name = "_groupBox3_TextBox1";
            this._groupBox3_TextBox1.ReadOnly = true;
            this._groupBox3_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox3_TextBox1.TabIndex = 0;
            this._groupBox3_TextBox1.Text = "Custom Sounds for Volume";
            this._groupBox3_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox3_CheckBox2
            // 
            this._groupBox3_CheckBox2.Location = new System.Drawing.Point(233, 36);
            this._groupBox3_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox3_CheckBox2.Name = "_groupBox3_CheckBox2";
            this._groupBox3_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox3_CheckBox2.TabIndex = 6;
            this._groupBox3_CheckBox2.Text = "Continue";
            this._groupBox3_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox3_CheckBox2.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton2(sender, _groupBox3_CheckBox1);
                                                                                   _groupBox5.Enabled = true;
                                                                                   _groupBox2.Enabled = true;
                                                                                   var option = NewSettings.Options.Squawk;
                                                                                   switch (option)
                                                                                   {
                                                                                       case SquawkMode.Off:
                                                                                           NewSettings.Options.Squawk = SquawkMode.InsideMarket;
                                                                                           break;
                                                                                       case SquawkMode.Price:
                                                                                           NewSettings.Options.Squawk = SquawkMode.Both;
                                                                                           break;
                                                                                       case SquawkMode.Both:
                                                                                           NewSettings.Options.Squawk = SquawkMode.Both;
                                                                                           break;
                                                                                   }
                                                                                   _groupBox6.Text = @"Inside Market Squawk is enabled.";
                                                                                   _parent.ShowTooltip("Using the Default Voice for Custom Sounds", new Point(145, 65));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox3_CheckBox1
            // 
            this._groupBox3_CheckBox1.Location = new System.Drawing.Point(139, 36);
            this._groupBox3_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox3_CheckBox1.Name = "_groupBox3_CheckBox1";
            this._groupBox3_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox3_CheckBox1.TabIndex = 5;
            this._groupBox3_CheckBox1.Text = "Disable";
            this._groupBox3_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox3_CheckBox1.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton(sender, _groupBox3_CheckBox2);
                                                                                   var option = NewSettings.Options.Squawk;
                                                                                   switch (option)
                                                                                   {
                                                                                       case SquawkMode.Off:
                                                                                           _groupBox5.Enabled = false;
                                                                                           _groupBox2.Enabled = false;
                                                                                           break;
                                                                                       case SquawkMode.InsideMarket:
                                                                                           NewSettings.Options.Squawk = SquawkMode.Off;
                                                                                           break;
                                                                                       case SquawkMode.Both:
                                                                                           NewSettings.Options.Squawk = SquawkMode.Price;
                                                                                           break;
                                                                                   }
                                                                                   if (NewSettings.Options.Squawk == SquawkMode.Off)
                                                                                   {
                                                                                       _groupBox6.Text = @"Inside Market Squawk is disabled.";
                                                                                   }
                                                                                   else
                                                                                   {
                                                                                       _groupBox6.Text = @"Using the Default Voice for Custom Sounds.";
                                                                                   }
                                                                                   _parent.ShowTooltip("Using the Default Voice for Custom Sounds", new Point(145, 65));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox5
            // 
            this._groupBox5.Controls.Add(this._groupBox5_CheckBox2);
            this._groupBox5.Controls.Add(this._groupBox5_TextBox1);
            this._groupBox5.Controls.Add(this._groupBox5_CheckBox1);
            this._groupBox5.Location = new System.Drawing.Point(25, 223);
            this._groupBox5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox5.Name = "_groupBox5";
            this._groupBox5.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox5.Size = new System.Drawing.Size(477, 76);
            this._groupBox5.TabIndex = 3;
            this._groupBox5.TabStop = false;
            // 
            // _groupBox5_CheckBox2
            // 
            this._groupBox5_CheckBox2.Location = new System.Drawing.Point(233, 38);
            this._groupBox5_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox5_CheckBox2.Name = "_groupBox5_CheckBox2";
            this._groupBox5_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox5_CheckBox2.TabIndex = 4;
            this._groupBox5_CheckBox2.Text = "Continue";
            this._groupBox5_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox5_CheckBox2.Click += new System.EventHandler(this._groupBox5_CheckBox2_Click);
            // 
            // _groupBox5_TextBox1
            // 
            this._groupBox5_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox5_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox5_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox5_TextBox1.Location = new System.Drawing.Point(5, 11);
            this._groupBox5_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox5_TextBox1.Multiline = true;
            this._groupBox5_TextBox1.Name = "_groupBox5_TextBox1";
            this._groupBox5_TextBox1.ReadOnly = true;
            this._groupBox5_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox5_TextBox1.TabIndex = 0;
            this._groupBox5_TextBox1.Text = "Custom Sounds Voice";
            this._groupBox5_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox5_CheckBox1
            // 
            this._groupBox5_CheckBox1.Location = new System.Drawing.Point(139, 38);
            this._groupBox5_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox5_CheckBox1.Name = "_groupBox5_CheckBox1";
            this._groupBox5_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox5_CheckBox1.TabIndex = 3;
            this._groupBox5_CheckBox1.Text = "Enable";
            this._groupBox5_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox5_CheckBox1.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton(sender, _groupBox5_CheckBox2);
                                                                                   NewSettings.Options.EnableMaleVoice = true;
                                                                                   _parent.Options.VolAtPriceVolumeSettings.EnableVolumeMaleVoice = true;
                                                                                   _parent.Options.VolInTimeVolumeSettings.EnableVolumeMaleVoice = true;
                                                                                   _parent.Options.SmartVolumeSettings.EnableVolumeMaleVoice = true;
                                                                                   _parent.Options.AutoVolumeSettings.EnableVolumeMaleVoice = true;
                                                                                   _parent.Options.VpVolumeSettings.EnableVolumeMaleVoice = true;
                                                                                   _parent.Options.RelativeVpVolumeSettings.EnableVolumeMaleVoice = true;
                                                                                   _parent.Options.TimeSalesVolumeSettings.EnableVolumeMaleVoice = true;
                                                                                   _groupBox6.Text = @"Using the Default Voice for Custom Sounds.";
                                                                                   _parent.ShowTooltip("Using the Default Voice for Custom Sounds", new Point(145, 65));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox4
            // 
            this._groupBox4.Controls.Add(this._groupBox4_TextBox1);
            this._groupBox4.Controls.Add(this._groupBox4_CheckBox2);
            this._groupBox4.Controls.Add(this._groupBox4_CheckBox1);
            this._groupBox4.Location = new System.Drawing.Point(25, 60);
            this._groupBox4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox4.Name = "_groupBox4";
            this._groupBox4.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox4.Size = new System.Drawing.Size(477, 76);
            this._groupBox4.TabIndex = 3;
            this._groupBox4.TabStop = false;
            // 
            // _groupBox4_TextBox1
            // 
            this._groupBox4_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox4_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox4_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox4_TextBox1.Location = new System.Drawing.Point(5, 12);
            this._groupBox4_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox4_TextBox1.Multiline = true;
            this._groupBox4_TextBox1.Name = "_groupBox4_TextBox1";
            this._groupBox4_TextBox1.ReadOnly = true;
            this._groupBox4_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox4_TextBox1.TabIndex = 0;
            this._groupBox4_TextBox1.Text = "Price Squawk";
            this._groupBox4_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox4_CheckBox2
            // 
            this._groupBox4_CheckBox2.BackColor = System.Drawing.Color.Transparent;
            this._groupBox4_CheckBox2.Location = new System.Drawing.Point(233, 39);
            this._groupBox4_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox4_CheckBox2.Name = "_groupBox4_CheckBox2";
            this._groupBox4_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox4_CheckBox2.TabIndex = 2;
            this._groupBox4_CheckBox2.Text = "Continue";
            this._groupBox4_CheckBox2.UseVisualStyleBackColor = false;
            this._groupBox4_CheckBox2.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton2(sender, _groupBox4_CheckBox1);
                                                                                   _groupBox5.Enabled = true;
                                                                                   _groupBox2.Enabled = true;
                                                                                   switch (NewSettings.Options.Squawk)
                                                                                   {
                                                                                       case SquawkMode.Off:
                                                                                           NewSettings.Options.Squawk = SquawkMode.Price;
                                                                                           break;
                                                                                       case SquawkMode.InsideMarket:
                                                                                           NewSettings.Options.Squawk = SquawkMode.Both;
                                                                                           break;
                                                                                   }
                                                                                   _groupBox6.Text = @"Price Squawk is enabled.";
                                                                                   _parent.ShowTooltip("Each time the inside market changes the price will be squawked", new Point(75, 65));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox4_CheckBox1
            // 
            this._groupBox4_CheckBox1.Location = new System.Drawing.Point(139, 39);
            this._groupBox4_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox4_CheckBox1.Name = "_groupBox4_CheckBox1";
            this._groupBox4_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox4_CheckBox1.TabIndex = 1;
            this._groupBox4_CheckBox1.Text = "Disable";
            this._groupBox4_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox4_CheckBox1.Click += new System.EventHandler(this._groupBox2_CheckBox2_Click);
            // 
            // _groupBox6
            // 
            this._groupBox6.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox6.Location = new System.Drawing.Point(25, 395);
            this._groupBox6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox6.Multiline = true;
            this._groupBox6.Name = "_groupBox6";
            this._groupBox6.Size = new System.Drawing.Size(477, 110);
            this._groupBox6.TabIndex = 0;
            this._groupBox6.Text = "The Sample Demo is setup as an example of a lot of different features which you can" +
                " configure.";
            // 
            // _groupBox31
            // 
            this._groupBox31.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox31.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox31.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox31.Location = new System.Drawing.Point(33, 25);
            this._groupBox31.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox31.Multiline = true;
            this._groupBox31.Name = "_groupBox31";
            this._groupBox31.ReadOnly = true;
            this._groupBox31.Size = new System.Drawing.Size(487, 37);
            this._groupBox31.TabIndex = 0;
            this._groupBox31.Text = "Please press the Completed button to get Price Squawk working.";
            this._groupBox31.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _tabControl1
            // 
            this._tabControl1.Alignment = System.Windows.Forms.TabAlignment.Right;
            this._tabControl1.Controls.Add(this._bTS_General);
            this._tabControl1.Controls.Add(this._tabPage1);
            this._tabControl1.Controls.Add(this._bTS_VolumeAlerts);
            this._tabControl1.Controls.Add(this._bTS_Misc);
            this._tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this._tabControl1.Location = new System.Drawing.Point(0, 0);
            this._tabControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabControl1.Multiline = true;
            this._tabControl1.Name = "_tabControl1";
            this._tabControl1.SelectedIndex = 0;
            this._tabControl1.Size = new System.Drawing.Size(567, 530);
            this._tabControl1.TabIndex = 0;
            this._tabControl1.SelectedIndexChanged += new System.EventHandler(this.Wizard_tabControl1_Click);
            // 
            // _tabPage1
            // 
            this._tabPage1.BackColor = System.Drawing.Color.Transparent;
            this._tabPage1.Controls.Add(this._groupBox30);
            this._tabPage1.Controls.Add(this._groupBox9);
            this._tabPage1.Controls.Add(this._groupBox7);
            this._tabPage1.Controls.Add(this._groupBox8);
            this._tabPage1.Controls.Add(this._groupBox26);
            this._tabPage1.Location = new System.Drawing.Point(4, 4);
            this._tabPage1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabPage1.Name = "_tabPage1";
            this._tabPage1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._tabPage1.Size = new System.Drawing.Size(538, 522);
            this._tabPage1.TabIndex = 1;
            this._tabPage1.Text = "Volume";
            // 
            // _groupBox30
            // 
            this._groupBox30.Controls.Add(this._groupBox30_TextBox1);
            this._groupBox30.Controls.Add(this._groupBox30_CheckBox2);
            this._groupBox30.Controls.Add(this._groupBox30_CheckBox1);
            this._groupBox30.Location = new System.Drawing.Point(25, 254);
            this._groupBox30.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox30.Name = "_groupBox30";
            this._groupBox30.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox30.Size = new System.Drawing.Size(477, 86);
            this._groupBox30.TabIndex = 3;
            this._groupBox30.TabStop = false;
            // 
            // _groupBox30_TextBox1
            // 
            this._groupBox30_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox30_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox30_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox30_TextBox1.Location = new System.Drawing.Point(5, 10);
            this._groupBox30_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox30_TextBox1.Multiline = true;
            this._groupBox30_TextBox1.Name = "_groupBox30_TextBox1";
            this._groupBox30_TextBox1.ReadOnly = true;
            this._groupBox30_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox30_TextBox1.TabIndex = 0;
            this._groupBox30_TextBox1.Text = "Select the Security Notifications Window";
            this._groupBox30_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox30_CheckBox2
            // 
            this._groupBox30_CheckBox2.Location = new System.Drawing.Point(233, 39);
            this._groupBox30_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox30_CheckBox2.Name = "_groupBox30_CheckBox2";
            this._groupBox30_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox30_CheckBox2.TabIndex = 1;
            this._groupBox30_CheckBox2.Text = "Continue";
            this._groupBox30_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox30_CheckBox2.Click += new System.EventHandler(this._groupBox4_CheckBox2_Click);
            // 
            // _groupBox30_CheckBox1
            // 
            this._groupBox30_CheckBox1.Location = new System.Drawing.Point(139, 39);
            this._groupBox30_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox30_CheckBox1.Name = "_groupBox30_CheckBox1";
            this._groupBox30_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox30_CheckBox1.TabIndex = 2;
            this._groupBox30_CheckBox1.Text = "Disable";
            this._groupBox30_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox30_CheckBox1.Click += new System.EventHandler(this._groupBox4_CheckBox1_Click);
            // 
            // _groupBox9
            // 
            this._groupBox9.Controls.Add(this._groupBox9_TextBox1);
            this._groupBox9.Controls.Add(this._groupBox9_CheckBox2);
            this._groupBox9.Controls.Add(this._groupBox9_CheckBox1);
            this._groupBox9.Location = new System.Drawing.Point(25, 174);
            this._groupBox9.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox9.Name = "_groupBox9";
            this._groupBox9.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox9.Size = new System.Drawing.Size(477, 75);
            this._groupBox9.TabIndex = 3;
            this._groupBox9.TabStop = false;
            // 
            // _groupBox9_TextBox1
            // 
            this._groupBox9_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox9_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox9_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox9_TextBox1.Location = new System.Drawing.Point(5, 11);
            this._groupBox9_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox9_TextBox1.Multiline = true;
            this._groupBox9_TextBox1.Name = "_groupBox9_TextBox1";
            this._groupBox9_TextBox1.ReadOnly = true;
            this._groupBox9_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox9_TextBox1.TabIndex = 0;
            this._groupBox9_TextBox1.Text = "Volume Control";
            this._groupBox9_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox9_CheckBox2
            // 
            this._groupBox9_CheckBox2.Location = new System.Drawing.Point(233, 34);
            this._groupBox9_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox9_CheckBox2.Name = "_groupBox9_CheckBox2";
            this._groupBox9_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox9_CheckBox2.TabIndex = 1;
            this._groupBox9_CheckBox2.Text = "Continue";
            this._groupBox9_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox9_CheckBox2.Click += new System.EventHandler(this._groupBox7_CheckBox4_Click_1);
            // 
            // _groupBox9_CheckBox1
            // 
            this._groupBox9_CheckBox1.Location = new System.Drawing.Point(139, 34);
            this._groupBox9_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox9_CheckBox1.Name = "_groupBox9_CheckBox1";
            this._groupBox9_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox9_CheckBox1.TabIndex = 2;
            this._groupBox9_CheckBox1.Text = "Disable";
            this._groupBox9_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox9_CheckBox1.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton(sender, _groupBox9_CheckBox2);
                                                                                   _parent.VolumeControlEnabled = false;
                                                                                   _groupBox26.Text = "Volume Control is Disabled for the Trading Window.";
                                                                                   _parent.ShowTooltip("The Volume Control is no longer shown.", new Point(75, 65));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox7
            // 
            this._groupBox7.Controls.Add(this._groupBox7_CheckBox3);
            this._groupBox7.Controls.Add(this._groupBox7_TextBox1);
            this._groupBox7.Controls.Add(this._groupBox7_CheckBox4);
            this._groupBox7.Location = new System.Drawing.Point(25, 91);
            this._groupBox7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox7.Name = "_groupBox7";
            this._groupBox7.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox7.Size = new System.Drawing.Size(477, 76);
            this._groupBox7.TabIndex = 3;
            this._groupBox7.TabStop = false;
            // 
            // _groupBox7_CheckBox3
            // 
            this._groupBox7_CheckBox3.Location = new System.Drawing.Point(233, 38);
            this._groupBox7_CheckBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox7_CheckBox3.Name = "_groupBox7_CheckBox3";
            this._groupBox7_CheckBox3.Size = new System.Drawing.Size(88, 34);
            this._groupBox7_CheckBox3.TabIndex = 1;
            this._groupBox7_CheckBox3.Text = "Continue";
            this._groupBox7_CheckBox3.UseVisualStyleBackColor = true;
            this._groupBox7_CheckBox3.Click += new System.EventHandler(this._groupBox9_CheckBox1_Click);
            // 
            // _groupBox7_TextBox1
            // 
            this._groupBox7_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox7_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox7_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox7_TextBox1.Location = new System.Drawing.Point(5, 11);
            this._groupBox7_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox7_TextBox1.Multiline = true;
            this._groupBox7_TextBox1.Name = "_groupBox7_TextBox1";
            this._groupBox7_TextBox1.ReadOnly = true;
            this._groupBox7_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox7_TextBox1.TabIndex = 0;
            this._groupBox7_TextBox1.Text = "Trade Sounds and Alerts";
            this._groupBox7_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox7_CheckBox4
            // 
            this._groupBox7_CheckBox4.Location = new System.Drawing.Point(139, 38);
            this._groupBox7_CheckBox4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox7_CheckBox4.Name = "_groupBox7_CheckBox4";
            this._groupBox7_CheckBox4.Size = new System.Drawing.Size(88, 34);
            this._groupBox7_CheckBox4.TabIndex = 2;
            this._groupBox7_CheckBox4.Text = "Disable";
            this._groupBox7_CheckBox4.UseVisualStyleBackColor = true;
            this._groupBox7_CheckBox4.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton(sender, _groupBox7_CheckBox3);
                                                                                   _parent.BidAskPitchCheckBox.Checked = false;
                                                                                   _groupBox26.Text = "Inside Market is Turned Off";
                                                                                   _parent.ShowTooltip("Inside Market is Turned Off", _parent.BidAskPitchCheckBox);
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox8
            // 
            this._groupBox8.Controls.Add(this._groupBox8_TextBox1);
            this._groupBox8.Controls.Add(this._groupBox8_CheckBox2);
            this._groupBox8.Controls.Add(this._groupBox8_CheckBox1);
            this._groupBox8.Location = new System.Drawing.Point(25, 10);
            this._groupBox8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox8.Name = "_groupBox8";
            this._groupBox8.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox8.Size = new System.Drawing.Size(477, 76);
            this._groupBox8.TabIndex = 3;
            this._groupBox8.TabStop = false;
            // 
            // _groupBox8_TextBox1
            // 
            this._groupBox8_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox8_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox8_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox8_TextBox1.Location = new System.Drawing.Point(5, 12);
            this._groupBox8_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox8_TextBox1.Multiline = true;
            this._groupBox8_TextBox1.Name = "_groupBox8_TextBox1";
            this._groupBox8_TextBox1.ReadOnly = true;
            this._groupBox8_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox8_TextBox1.TabIndex = 0;
            this._groupBox8_TextBox1.Text = "Inside Market";
            this._groupBox8_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox8_CheckBox2
            // 
            this._groupBox8_CheckBox2.Location = new System.Drawing.Point(233, 39);
            this._groupBox8_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox8_CheckBox2.Name = "_groupBox8_CheckBox2";
            this._groupBox8_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox8_CheckBox2.TabIndex = 1;
            this._groupBox8_CheckBox2.Text = "Continue";
            this._groupBox8_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox8_CheckBox2.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton2(sender, _groupBox8_CheckBox1);
                                                                                   _parent.TradeSoundsEnabled = true;
                                                                                   _groupBox7.Enabled = true;
                                                                                   _groupBox9.Enabled = true;
                                                                                   _groupBox30.Enabled = true;
                                                                                   _groupBox26.Text = "All Trade Sounds and Volume Alerts are Enabled.";
                                                                                   _parent.ShowTooltip("Sounds will be played for Trades and Volume Alerts.", _parent.BidBox);
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox8_CheckBox1
            // 
            this._groupBox8_CheckBox1.Location = new System.Drawing.Point(139, 39);
            this._groupBox8_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox8_CheckBox1.Name = "_groupBox8_CheckBox1";
            this._groupBox8_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox8_CheckBox1.TabIndex = 2;
            this._groupBox8_CheckBox1.Text = "Disable";
            this._groupBox8_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox8_CheckBox1.Click += new System.EventHandler(this._groupBox12_CheckBox2_Click);
            // 
            // _groupBox26
            // 
            this._groupBox26.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox26.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox26.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox26.Location = new System.Drawing.Point(25, 345);
            this._groupBox26.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox26.Multiline = true;
            this._groupBox26.Name = "_groupBox26";
            this._groupBox26.Size = new System.Drawing.Size(477, 158);
            this._groupBox26.TabIndex = 0;
            this._groupBox26.Text = "The Sample Demo is setup as an example of a lot of different features which you can" +
                " configure.";
            // 
            // _bTS_VolumeAlerts
            // 
            this._bTS_VolumeAlerts.BackColor = System.Drawing.Color.Transparent;
            this._bTS_VolumeAlerts.Controls.Add(this._groupBox10);
            this._bTS_VolumeAlerts.Controls.Add(this._groupBox16);
            this._bTS_VolumeAlerts.Controls.Add(this._groupBox14);
            this._bTS_VolumeAlerts.Controls.Add(this._groupBox11);
            this._bTS_VolumeAlerts.Controls.Add(this._groupBox13);
            this._bTS_VolumeAlerts.Location = new System.Drawing.Point(4, 4);
            this._bTS_VolumeAlerts.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._bTS_VolumeAlerts.Name = "_bTS_VolumeAlerts";
            this._bTS_VolumeAlerts.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._bTS_VolumeAlerts.Size = new System.Drawing.Size(538, 522);
            this._bTS_VolumeAlerts.TabIndex = 2;
            this._bTS_VolumeAlerts.Text = "Volume Alerts";
            // 
            // _groupBox10
            // 
            this._groupBox10.Controls.Add(this._groupBox10_TextBox2);
            this._groupBox10.Controls.Add(this._groupBox10_TextBox1);
            this._groupBox10.Controls.Add(this._groupBox10_CheckBox2);
            this._groupBox10.Controls.Add(this._groupBox10_CheckBox1);
            this._groupBox10.Location = new System.Drawing.Point(25, 254);
            this._groupBox10.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox10.Name = "_groupBox10";
            this._groupBox10.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox10.Size = new System.Drawing.Size(477, 108);
            this._groupBox10.TabIndex = 3;
            this._groupBox10.TabStop = false;
            // 
            // _groupBox10_TextBox2
            // 
            this._groupBox10_TextBox2.Enabled = false;
            this._groupBox10_TextBox2.Location = new System.Drawing.Point(7, 78);
            this._groupBox10_TextBox2.Margin = new System.Windows.Forms.Padding(4);
            this._groupBox10_TextBox2.Name = "_groupBox10_TextBox2";
            this._groupBox10_TextBox2.Size = new System.Drawing.Size(463, 22);
            this._groupBox10_TextBox2.TabIndex = 3;
            this._groupBox10_TextBox2.Text = "00:00";
            this._groupBox10_TextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox10_TextBox1
            // 
            this._groupBox10_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox10_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox10_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox10_TextBox1.Location = new System.Drawing.Point(5, 10);
            this._groupBox10_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox10_TextBox1.Multiline = true;
            this._groupBox10_TextBox1.Name = "_groupBox10_TextBox1";
            this._groupBox10_TextBox1.ReadOnly = true;
            this._groupBox10_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox10_TextBox1.TabIndex = 0;
            this._groupBox10_TextBox1.Text = "Time Alerts";
            this._groupBox10_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox10_CheckBox2
            // 
            this._groupBox10_CheckBox2.Location = new System.Drawing.Point(233, 39);
            this._groupBox10_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox10_CheckBox2.Name = "_groupBox10_CheckBox2";
            this._groupBox10_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox10_CheckBox2.TabIndex = 1;
            this._groupBox10_CheckBox2.Text = "Continue";
            this._groupBox10_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox10_CheckBox2.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton2(sender, _groupBox10_CheckBox1);
                                                                                   _groupBox10_TextBox2.Enabled = true;
                                                                                   if (!_timeAlertsHooked)
                                                                                   {
                                                                                       _groupBox10_TextBox2.KeyDown += new KeyEventHandler((Object keySender, KeyEventArgs keyArgs) =>
                                                                                                                                               {
                                                                                                                                                   try
                                                                                                                                                   {
                                                                                                                                                       AcceptButton = null;
                                                                                                                                                       if (keyArgs.KeyCode == Keys.Return)
                                                                                                                                                       {
                                                                                                                                                           _parent.Options.AlertTimes = _groupBox10_TextBox2.Text;
                                                                                                                                                           _parent.UpdateAlertState();
                                                                                                                                                       }
                                                                                                                                                   }
                                                                                                                                                   catch (Exception exception)
                                                                                                                                                   {
                                                                                                                                                       _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                                                                                                   }
                                                                                                                                               });
                                                                                       _groupBox10_TextBox2.LostFocus += new EventHandler(this.Wizard_button5_Click);
                                                                                       _timeAlertsHooked = true;
                                                                                   }
                                                                                   _groupBox13.Text = "Enter the alert times and press Enter to save them.";
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox10_CheckBox1
            // 
            this._groupBox10_CheckBox1.Location = new System.Drawing.Point(139, 39);
            this._groupBox10_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox10_CheckBox1.Name = "_groupBox10_CheckBox1";
            this._groupBox10_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox10_CheckBox1.TabIndex = 2;
            this._groupBox10_CheckBox1.Text = "Disable";
            this._groupBox10_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox10_CheckBox1.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton(sender, _groupBox10_CheckBox2);
                                                                                   _groupBox10_TextBox2.Text = String.Empty;
                                                                                   _parent.Options.AlertTimes = _groupBox10_TextBox2.Text;
                                                                                   _parent.UpdateAlertState();
                                                                                   _groupBox10_TextBox2.Enabled = false;
                                                                                   _groupBox13.Text = "Time Alerts are disabled.";
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox16
            // 
            this._groupBox16.Controls.Add(this._groupBox16_TextBox1);
            this._groupBox16.Controls.Add(this._groupBox16_CheckBox2);
            this._groupBox16.Controls.Add(this._groupBox16_CheckBox1);
            this._groupBox16.Location = new System.Drawing.Point(25, 174);
            this._groupBox16.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox16.Name = "_groupBox16";
            this._groupBox16.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox16.Size = new System.Drawing.Size(477, 75);
            this._groupBox16.TabIndex = 3;
            this._groupBox16.TabStop = false;
            // 
            // _groupBox16_TextBox1
            // 
            this._groupBox16_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox16_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox16_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox16_TextBox1.Location = new System.Drawing.Point(5, 11);
            this._groupBox16_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox16_TextBox1.Multiline = true;
            this._groupBox16_TextBox1.Name = "_groupBox16_TextBox1";
            this._groupBox16_TextBox1.ReadOnly = true;
            this._groupBox16_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox16_TextBox1.TabIndex = 0;
            this._groupBox16_TextBox1.Text = "Alert Sounds";
            this._groupBox16_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox16_CheckBox2
            // 
            this._groupBox16_CheckBox2.Location = new System.Drawing.Point(233, 34);
            this._groupBox16_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox16_CheckBox2.Name = "_groupBox16_CheckBox2";
            this._groupBox16_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox16_CheckBox2.TabIndex = 1;
            this._groupBox16_CheckBox2.Text = "Continue";
            this._groupBox16_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox16_CheckBox2.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton2(sender, _groupBox16_CheckBox1);
                                                                                   _parent.AlertSoundsEnabled = true;
                                                                                   _parent.mainTabControl.SelectedIndex = 0;
                                                                                   _groupBox13.Text = "All Volume Alerts and Bid/Offer Alerts are enabled.";
                                                                                   _parent.ShowTooltip("Alert sounds can be changed in the Settings.", new Point(230, 265));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox16_CheckBox1
            // 
            this._groupBox16_CheckBox1.Location = new System.Drawing.Point(139, 34);
            this._groupBox16_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox16_CheckBox1.Name = "_groupBox16_CheckBox1";
            this._groupBox16_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox16_CheckBox1.TabIndex = 2;
            this._groupBox16_CheckBox1.Text = "Disable";
            this._groupBox16_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox16_CheckBox1.Click += new System.EventHandler(this._groupBox14_CheckBox2_Click);
            // 
            // _groupBox14
            // 
            this._groupBox14.Controls.Add(this._groupBox14_CheckBox2);
            this._groupBox14.Controls.Add(this._groupBox14_TextBox1);
            this._groupBox14.Controls.Add(this._groupBox14_CheckBox1);
            this._groupBox14.Location = new System.Drawing.Point(25, 91);
            this._groupBox14.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox14.Name = "_groupBox14";
            this._groupBox14.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox14.Size = new System.Drawing.Size(477, 76);
            this._groupBox14.TabIndex = 3;
            this._groupBox14.TabStop = false;
            // 
            // _groupBox14_CheckBox2
            // 
            this._groupBox14_CheckBox2.Location = new System.Drawing.Point(233, 38);
            this._groupBox14_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox14_CheckBox2.Name = "_groupBox14_CheckBox2";
            this._groupBox14_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox14_CheckBox2.TabIndex = 1;
            this._groupBox14_CheckBox2.Text = "Continue";
            this._groupBox14_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox14_CheckBox2.Click += new System.EventHandler(this._groupBox14_CheckBox1_Click);
            // 
            // _groupBox14_TextBox1
            // 
            this._groupBox14_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox14_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox14_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox14_TextBox1.Location = new System.Drawing.Point(5, 11);
            this._groupBox14_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox14_TextBox1.Multiline = true;
            this._groupBox14_TextBox1.Name = "_groupBox14_TextBox1";
            this._groupBox14_TextBox1.ReadOnly = true;
            this._groupBox14_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox14_TextBox1.TabIndex = 0;
            this._groupBox14_TextBox1.Text = "Volume Alert Colours";
            this._groupBox14_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox14_CheckBox1
            // 
            this._groupBox14_CheckBox1.Location = new System.Drawing.Point(139, 38);
            this._groupBox14_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox14_CheckBox1.Name = "_groupBox14_CheckBox1";
            this._groupBox14_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox14_CheckBox1.TabIndex = 2;
            this._groupBox14_CheckBox1.Text = "Disable";
            this._groupBox14_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox14_CheckBox1.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton(sender, _groupBox14_CheckBox2);

                                                                                   if (_parent.Options.VolAtPriceVolumeSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.VolAtPriceVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.VolAtPriceVolumeSettings.VolumeAlertSound = "VolAtPrice.wav";
                                                                                   }

                                                                                   if (_parent.Options.VolInTimeVolumeSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.VolInTimeVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.VolInTimeVolumeSettings.VolumeAlertSound = "VolInTime.wav";
                                                                                   }

                                                                                   if (_parent.Options.SmartVolumeSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.SmartVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.SmartVolumeSettings.VolumeAlertSound = "SmartVolume.wav";
                                                                                   }

                                                                                   if (_parent.Options.RelativeVpVolumeSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.RelativeVpVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.RelativeVpVolumeSettings.VolumeAlertSound = "RelativeVp.wav";
                                                                                   }

                                                                                   if (_parent.Options.VpVolumeSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.VpVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.VpVolumeSettings.VolumeAlertSound = "Vp.wav";
                                                                                   }

                                                                                   if (_parent.Options.BidOfferAlertSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.BidOfferAlertSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.BidAlertSound = "Bid.wav";
                                                                                       _parent.Options.BidOfferAlertSettings.VolumeAlertSound = "BidOffer.wav";
                                                                                   }

                                                                                   if (_parent.Options.AutoVolumeSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.AutoVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.AutoVolumeSettings.VolumeAlertSound = "AutoVolume.wav";
                                                                                   }

                                                                                   if (_parent.Options.TimeSalesVolumeSettings.MinimumThreshold > 0)
                                                                                   {
                                                                                       _parent.Options.TimeSalesVolumeSettings.VolumeAlertMode = VolumeAlertMode.OneOff;
                                                                                       _parent.Options.TimeSalesVolumeSettings.VolumeAlertSound = "TimeSales.wav";
                                                                                   }

                                                                                   _groupBox13.Text = "All Volume Alerts now Play a sound.";

                                                                                   _parent.ShowTooltip("All Volume Alerts now Play a Spoken Message with the Volume Value and Price you Traded at.", new Point(240, 510));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox11
            // 
            this._groupBox11.Controls.Add(this._groupBox11_TextBox1);
            this._groupBox11.Controls.Add(this._groupBox11_CheckBox2);
            this._groupBox11.Controls.Add(this._groupBox11_CheckBox1);
            this._groupBox11.Location = new System.Drawing.Point(25, 10);
            this._groupBox11.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox11.Name = "_groupBox11";
            this._groupBox11.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox11.Size = new System.Drawing.Size(477, 76);
            this._groupBox11.TabIndex = 3;
            this._groupBox11.TabStop = false;
            // 
            // _groupBox11_TextBox1
            // 
            this._groupBox11_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox11_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox11_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox11_TextBox1.Location = new System.Drawing.Point(5, 12);
            this._groupBox11_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox11_TextBox1.Multiline = true;
            this._groupBox11_TextBox1.Name = "_groupBox11_TextBox1";
            this._groupBox11_TextBox1.ReadOnly = true;
            this._groupBox11_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox11_TextBox1.TabIndex = 0;
            this._groupBox11_TextBox1.Text = "Volume Alerts";
            this._groupBox11_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox11_CheckBox2
            // 
            this._groupBox11_CheckBox2.Location = new System.Drawing.Point(233, 39);
            this._groupBox11_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox11_CheckBox2.Name = "_groupBox11_CheckBox2";
            this._groupBox11_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox11_CheckBox2.TabIndex = 1;
            this._groupBox11_CheckBox2.Text = "Continue";
            this._groupBox11_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox11_CheckBox2.Click += new System.EventHandler(this._groupBox11_CheckBox2_Click);
            // 
            // _groupBox11_CheckBox1
            // 
            this._groupBox11_CheckBox1.Location = new System.Drawing.Point(139, 39);
            this._groupBox11_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox11_CheckBox1.Name = "_groupBox11_CheckBox1";
            this._groupBox11_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox11_CheckBox1.TabIndex = 2;
            this._groupBox11_CheckBox1.Text = "Disable";
            this._groupBox11_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox11_CheckBox1.Click += new System.EventHandler(this._groupBox11_CheckBox1_Click);
            // 
            // _groupBox13
            // 
            this._groupBox13.AcceptsReturn = true;
            this._groupBox13.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox13.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox13.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox13.Location = new System.Drawing.Point(25, 367);
            this._groupBox13.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox13.Multiline = true;
            this._groupBox13.Name = "_groupBox13";
            this._groupBox13.Size = new System.Drawing.Size(477, 135);
            this._groupBox13.TabIndex = 0;
            this._groupBox13.Text = "The Sample Demo is setup as an example of a lot of different features which you can" +
                " configure.";
            // 
            // _bTS_Misc
            // 
            this._bTS_Misc.BackColor = System.Drawing.Color.Transparent;
            this._bTS_Misc.Controls.Add(this._groupBox25);
            this._bTS_Misc.Controls.Add(this._groupBox12);
            this._bTS_Misc.Controls.Add(this._groupBox18);
            this._bTS_Misc.Controls.Add(this._groupBox1);
            this._bTS_Misc.Controls.Add(this._groupBox15);
            this._bTS_Misc.Location = new System.Drawing.Point(4, 4);
            this._bTS_Misc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._bTS_Misc.Name = "_bTS_Misc";
            this._bTS_Misc.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._bTS_Misc.Size = new System.Drawing.Size(538, 522);
            this._bTS_Misc.TabIndex = 3;
            this._bTS_Misc.Text = "Misc";
            // 
            // _groupBox25
            // 
            this._groupBox25.Controls.Add(this._groupBox25_TextBox1);
            this._groupBox25.Controls.Add(this._groupBox25_CheckBox1);
            this._groupBox25.Controls.Add(this._groupBox25_CheckBox2);
            this._groupBox25.Location = new System.Drawing.Point(25, 281);
            this._groupBox25.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox25.Name = "_groupBox25";
            this._groupBox25.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox25.Size = new System.Drawing.Size(477, 86);
            this._groupBox25.TabIndex = 3;
            this._groupBox25.TabStop = false;
            // 
            // _groupBox25_TextBox1
            // 
            this._groupBox25_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox25_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox25_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox25_TextBox1.Location = new System.Drawing.Point(5, 10);
            this._groupBox25_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox25_TextBox1.Multiline = true;
            this._groupBox25_TextBox1.Name = "_groupBox25_TextBox1";
            this._groupBox25_TextBox1.ReadOnly = true;
            this._groupBox25_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox25_TextBox1.TabIndex = 0;
            this._groupBox25_TextBox1.Text = "InsideMarket/Equalizer";
            this._groupBox25_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox25_CheckBox1
            // 
            this._groupBox25_CheckBox1.Location = new System.Drawing.Point(233, 39);
            this._groupBox25_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox25_CheckBox1.Name = "_groupBox25_CheckBox1";
            this._groupBox25_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox25_CheckBox1.TabIndex = 1;
            this._groupBox25_CheckBox1.Text = "Continue";
            this._groupBox25_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox25_CheckBox1.Click += new System.EventHandler(this._groupBox30_CheckBox2_Click);
            // 
            // _groupBox25_CheckBox2
            // 
            this._groupBox25_CheckBox2.Location = new System.Drawing.Point(139, 39);
            this._groupBox25_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox25_CheckBox2.Name = "_groupBox25_CheckBox2";
            this._groupBox25_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox25_CheckBox2.TabIndex = 2;
            this._groupBox25_CheckBox2.Text = "Disable";
            this._groupBox25_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox25_CheckBox2.Click += new System.EventHandler(this._groupBox31_CheckBox1_Click);
            // 
            // _groupBox12
            // 
            this._groupBox12.Controls.Add(this._groupBox12_TextBox2);
            this._groupBox12.Controls.Add(this._groupBox12_TextBox1);
            this._groupBox12.Controls.Add(this._groupBox12_CheckBox2);
            this._groupBox12.Controls.Add(this._groupBox12_CheckBox1);
            this._groupBox12.Enabled = false;
            this._groupBox12.Location = new System.Drawing.Point(25, 174);
            this._groupBox12.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox12.Name = "_groupBox12";
            this._groupBox12.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox12.Size = new System.Drawing.Size(477, 107);
            this._groupBox12.TabIndex = 3;
            this._groupBox12.TabStop = false;
            // 
            // _groupBox12_TextBox2
            // 
            this._groupBox12_TextBox2.Enabled = false;
            this._groupBox12_TextBox2.Location = new System.Drawing.Point(11, 78);
            this._groupBox12_TextBox2.Margin = new System.Windows.Forms.Padding(4);
            this._groupBox12_TextBox2.Name = "_groupBox12_TextBox2";
            this._groupBox12_TextBox2.Size = new System.Drawing.Size(459, 22);
            this._groupBox12_TextBox2.TabIndex = 3;
            // 
            // _groupBox12_TextBox1
            // 
            this._groupBox12_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox12_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox12_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox12_TextBox1.Location = new System.Drawing.Point(5, 11);
            this._groupBox12_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox12_TextBox1.Multiline = true;
            this._groupBox12_TextBox1.Name = "_groupBox12_TextBox1";
            this._groupBox12_TextBox1.ReadOnly = true;
            this._groupBox12_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox12_TextBox1.TabIndex = 0;
            this._groupBox12_TextBox1.Text = "Bid/Offer Alerts";
            this._groupBox12_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox12_CheckBox2
            // 
            this._groupBox12_CheckBox2.Location = new System.Drawing.Point(233, 37);
            this._groupBox12_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox12_CheckBox2.Name = "_groupBox12_CheckBox2";
            this._groupBox12_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox12_CheckBox2.TabIndex = 1;
            this._groupBox12_CheckBox2.Text = "Continue";
            this._groupBox12_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox12_CheckBox2.Click += new System.EventHandler(this._groupBox25_CheckBox1_Click);
            // 
            // _groupBox12_CheckBox1
            // 
            this._groupBox12_CheckBox1.Location = new System.Drawing.Point(139, 37);
            this._groupBox12_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox12_CheckBox1.Name = "_groupBox12_CheckBox1";
            this._groupBox12_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox12_CheckBox1.TabIndex = 2;
            this._groupBox12_CheckBox1.Text = "Disable";
            this._groupBox12_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox12_CheckBox1.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton(sender, _groupBox12_CheckBox2);
                                                                                   _groupBox12_TextBox2.Enabled = false;
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox18
            // 
            this._groupBox18.Controls.Add(this._groupBox18_CheckBox2);
            this._groupBox18.Controls.Add(this._groupBox18_TextBox1);
            this._groupBox18.Controls.Add(this._groupBox18_CheckBox1);
            this._groupBox18.Location = new System.Drawing.Point(25, 91);
            this._groupBox18.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox18.Name = "_groupBox18";
            this._groupBox18.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox18.Size = new System.Drawing.Size(477, 76);
            this._groupBox18.TabIndex = 3;
            this._groupBox18.TabStop = false;
            // 
            // _groupBox18_CheckBox2
            // 
            this._groupBox18_CheckBox2.Location = new System.Drawing.Point(233, 38);
            this._groupBox18_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox18_CheckBox2.Name = "_groupBox18_CheckBox2";
            this._groupBox18_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox18_CheckBox2.TabIndex = 1;
            this._groupBox18_CheckBox2.Text = "Continue";
            this._groupBox18_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox18_CheckBox2.Click += new System.EventHandler((Object sender, EventArgs args) =>
                                                                           {
                                                                               try
                                                                               {
                                                                                   Wizard_ToggleMouseOverButton2(sender, _groupBox18_CheckBox1);
                                                                                   _parent.Options.InsideMarketEnabled = true;
                                                                                   _parent.Options.EqualizerEnabled = false;
                                                                                   _parent.Options.VolumeMode = MainForm.VolumeControlMode.VolumeAtPrice;
                                                                                   _parent.UpdateEqualizerMode();
                                                                                   _parent.RefreshVolumeProfile();
                                                                                   _groupBox15.Text = "Inside Market is turned On.";
                                                                                   _parent.ShowTooltip("The Inside Market is now displayed in the Price Table.", new Point(145, 65));
                                                                               }
                                                                               catch (Exception exception)
                                                                               {
                                                                                   _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                                                                               }
                                                                           });
            // 
            // _groupBox18_TextBox1
            // 
            this._groupBox18_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox18_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox18_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox18_TextBox1.Location = new System.Drawing.Point(5, 11);
            this._groupBox18_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox18_TextBox1.Multiline = true;
            this._groupBox18_TextBox1.Name = "_groupBox18_TextBox1";
            this._groupBox18_TextBox1.ReadOnly = true;
            this._groupBox18_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox18_TextBox1.TabIndex = 0;
            this._groupBox18_TextBox1.Text = "Inside Market Squawk";
            this._groupBox18_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox18_CheckBox1
            // 
            this._groupBox18_CheckBox1.Location = new System.Drawing.Point(139, 38);
            this._groupBox18_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox18_CheckBox1.Name = "_groupBox18_CheckBox1";
            this._groupBox18_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox18_CheckBox1.TabIndex = 2;
            this._groupBox18_CheckBox1.Text = "Disable";
            this._groupBox18_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox18_CheckBox1.Click += new System.EventHandler(this._groupBox25_CheckBox2_Click);
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._groupBox1_TextBox1);
            this._groupBox1.Controls.Add(this._groupBox1_CheckBox1);
            this._groupBox1.Controls.Add(this._groupBox1_CheckBox2);
            this._groupBox1.Location = new System.Drawing.Point(25, 10);
            this._groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox1.Size = new System.Drawing.Size(477, 76);
            this._groupBox1.TabIndex = 3;
            this._groupBox1.TabStop = false;
            // 
            // _groupBox1_TextBox1
            // 
            this._groupBox1_TextBox1.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox1_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox1_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox1_TextBox1.Location = new System.Drawing.Point(5, 12);
            this._groupBox1_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox1_TextBox1.Multiline = true;
            this._groupBox1_TextBox1.Name = "_groupBox1_TextBox1";
            this._groupBox1_TextBox1.ReadOnly = true;
            this._groupBox1_TextBox1.Size = new System.Drawing.Size(467, 25);
            this._groupBox1_TextBox1.TabIndex = 0;
            this._groupBox1_TextBox1.Text = "Price Squawk Accessibility";
            this._groupBox1_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox1_CheckBox1
            // 
            this._groupBox1_CheckBox1.Location = new System.Drawing.Point(233, 39);
            this._groupBox1_CheckBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox1_CheckBox1.Name = "_groupBox1_CheckBox1";
            this._groupBox1_CheckBox1.Size = new System.Drawing.Size(88, 34);
            this._groupBox1_CheckBox1.TabIndex = 1;
            this._groupBox1_CheckBox1.Text = "Continue";
            this._groupBox1_CheckBox1.UseVisualStyleBackColor = true;
            this._groupBox1_CheckBox1.Click += new System.EventHandler(this._groupBox17_CheckBox1_Click);
            // 
            // _groupBox1_CheckBox2
            // 
            this._groupBox1_CheckBox2.Location = new System.Drawing.Point(139, 39);
            this._groupBox1_CheckBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox1_CheckBox2.Name = "_groupBox1_CheckBox2";
            this._groupBox1_CheckBox2.Size = new System.Drawing.Size(88, 34);
            this._groupBox1_CheckBox2.TabIndex = 2;
            this._groupBox1_CheckBox2.Text = "Disable";
            this._groupBox1_CheckBox2.UseVisualStyleBackColor = true;
            this._groupBox1_CheckBox2.Click += new System.EventHandler(this._groupBox17_CheckBox2_Click);
            // 
            // _groupBox15
            // 
            this._groupBox15.BackColor = System.Drawing.SystemColors.Control;
            this._groupBox15.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._groupBox15.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox15.Location = new System.Drawing.Point(25, 372);
            this._groupBox15.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._groupBox15.Multiline = true;
            this._groupBox15.Name = "_groupBox15";
            this._groupBox15.Size = new System.Drawing.Size(477, 130);
            this._groupBox15.TabIndex = 0;
            this._groupBox15.Text = "The Sample Demo is setup as an example of a lot of different features which you can" +
                " configure.";
            // 
            // Wizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 578);
            this.Controls.Add(this._btnBack);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnApply);
            this.Controls.Add(this._tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "Wizard";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Price Squawk - Setup";
            this.Shown += new System.EventHandler(this.Wizard_Shown);
            this._bTS_General.ResumeLayout(false);
            this._bTS_General.PerformLayout();
            this._groupBox2.ResumeLayout(false);
            this._groupBox2.PerformLayout();
            this._groupBox3.ResumeLayout(false);
            this._groupBox3.PerformLayout();
            this._groupBox5.ResumeLayout(false);
            this._groupBox5.PerformLayout();
            this._groupBox4.ResumeLayout(false);
            this._groupBox4.PerformLayout();
            this._tabControl1.ResumeLayout(false);
            this._tabPage1.ResumeLayout(false);
            this._tabPage1.PerformLayout();
            this._groupBox30.ResumeLayout(false);
            this._groupBox30.PerformLayout();
            this._groupBox9.ResumeLayout(false);
            this._groupBox9.PerformLayout();
            this._groupBox7.ResumeLayout(false);
            this._groupBox7.PerformLayout();
            this._groupBox8.ResumeLayout(false);
            this._groupBox8.PerformLayout();
            this._bTS_VolumeAlerts.ResumeLayout(false);
            this._bTS_VolumeAlerts.PerformLayout();
            this._groupBox10.ResumeLayout(false);
            this._groupBox10.PerformLayout();
            this._groupBox16.ResumeLayout(false);
            this._groupBox16.PerformLayout();
            this._groupBox14.ResumeLayout(false);
            this._groupBox14.PerformLayout();
            this._groupBox11.ResumeLayout(false);
            this._groupBox11.PerformLayout();
            this._bTS_Misc.ResumeLayout(false);
            this._bTS_Misc.PerformLayout();
            this._groupBox25.ResumeLayout(false);
            this._groupBox25.PerformLayout();
            this._groupBox12.ResumeLayout(false);
            this._groupBox12.PerformLayout();
            this._groupBox18.ResumeLayout(false);
            this._groupBox18.PerformLayout();
            this._groupBox1.ResumeLayout(false);
            this._groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
