/*
 * Runs a price display window's session. InitializeSession sets up tick scaling, clocks, hotkeys,
 * settings and sound, then starts a worker whose license check result comes back to the UI thread
 * through ApplyLicenseStatus. That status sets the window title suffix and whether
 * backgroundWorker keeps running. Through ApplyProModeRestrictions, it also decides which options
 * and controls are forced off or enabled again, based on the level read from appInfo. Hotkeys are
 * registered against this window's handle, so WndProc receives their messages and passes them to
 * HandleHotkeyPressed by registration id. The settings methods fill comboBoxSettings from the XML
 * settings list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Midi;
using DorvoLor.Logger.Logging;
using Timer = System.Timers.Timer;
using Message = System.Windows.Forms.Message;

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        private void HandleHotkeyPressed(int keyId)
        {
            // Looks up the pressed id among the hotkeys this form registered itself; ids it does
            // not know are passed on to the shared GlobalHotkeyRegister instead.
            GlobalHotkey hotkey;
            // TryGetValue leaves hotkey null when the id is missing, which is the test used just
            // below.
            globalHotkeys.TryGetValue(keyId, out hotkey);

            if (hotkey != null)
            {
                // The press is logged for every known hotkey, even when its name matches none of
                // the four actions below.
                logger.AddLog(LogEntryType.Info, string.Format(StringResolver.ResolveString(-1267784703), hotkey.Name));

                var name = hotkey.Name;

                // Dispatch is by the hotkey's display name rather than its id, so the names saved
                // in hotkeySerializables must match these resolved strings exactly or the press
                // does nothing.
                if (name == StringResolver.ResolveString(-1267779608))
                {
                    CenterButtonClick();
                }
                else if (name == StringResolver.ResolveString(-1267779764))
                {
                    MuteButtonClick();
                }
                else if (name == StringResolver.ResolveString(-1267791656))
                {
                    AcknowledgeAlerts();
                }
                else if (name == StringResolver.ResolveString(-1267780050))
                {
                    ResetVp();
                }

                // Returning here keeps GlobalHotkeyRegister from also handling a key this form
                // owns.
                return;
            }

            GlobalHotkeyRegister.Instance.GlobalHotkeyPressed(keyId);
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // 0x0312 is the Win32 WM_HOTKEY message, which is posted to the window whose
                // handle was given when the hotkey was registered (see ReregisterHotkeys).
                if (m.Msg == 0x0312)
                {
                    // For WM_HOTKEY, WParam carries the id the hotkey was registered with, the
                    // same key used in globalHotkeys.
                    var keyId = (int)m.WParam;

                    HandleHotkeyPressed(keyId);
                }

                // The message still goes to the base handler after the hotkey is handled, so
                // normal window processing is unchanged.
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                // Any exception from hotkey handling or base processing is logged and swallowed
                // here, so it never escapes the message loop.
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Sets up a session for one symbol; basePrice becomes the center and priceStepSize the
        /// tick. The later steps depend on the fields set first, so their order matters.
        /// </summary>
        private void InitializeSession(double priceStepSize, double basePrice, string symbol, int digits)
        {
            try
            {
                // Rows from any earlier session are dropped before the new tick size is applied.
                priceRows.Clear();

                // The clocks are created under stateLock and only when still null, so repeated
                // sessions reuse the same clocks. midiClock must exist before ApplyLicenseStatus
                // schedules notes on it.
                lock (stateLock)
                {
                    if (SyncClock == null) { SyncClock = new Clock(6000f); }
                    if (midiClock == null) { midiClock = new Clock(6000f); }
                }

                Text = symbol;
                centerPrice = basePrice;
                tickSize = priceStepSize;
                // Converts prices into tick counts; for example a tick of 0.25 gives 4. A zero
                // tick yields positive infinity rather than an exception, since this is double
                // division.
                inversePrice = 1d / tickSize;

                // Formats the tick with up to ten fraction digits and no trailing zeros in the
                // current culture, to learn both the separator and how many decimals prices need.
                var check = tickSize.ToString("0.##########");
                if (check.Contains('.'))
                {
                    // Kind 1 means '.' separates decimals; for example 0.25 formats as "0.25",
                    // giving 2 digits.
                    decimalSeparatorKind = 1;
                    decimalDigits = check.Split('.')[1].Length;
                }
                else
                {
                    // Kind 2 covers cultures using ',' as the decimal separator. A whole-number
                    // tick such as 1 formats as "1", which has neither separator, so both fields
                    // keep their previous values.
                    if (check.Contains(','))
                    {
                        decimalSeparatorKind = 2;
                        decimalDigits = check.Split(',')[1].Length;
                    }
                }

                // The splash panel is optional; when present its text is updated between the setup
                // stages below.
                if (splashPanel != null)
                {
                    splashPanel.SetMsg(string.Format(@"DorvoLor: HandleNewPrice:"));
                }

                // Hotkeys are re-registered against this window's handle for the new session.
                RefreshHotkeys();
                ValidateChildren();

                if (splashPanel != null)
                {
                    splashPanel.SetMsg(string.Format(@"DorvoLor: HandleVolumeUpdate:"));
                }

                ShowPrices(basePrice, priceStepSize);

                if (splashPanel != null)
                {
                    splashPanel.SetMsg(string.Format(@"DorvoLor: ConnectToSQ4:"));
                }

                ApplySettings();
                UpdateControlsFromOptions();

                if (splashPanel != null)
                {
                    splashPanel.SetMsg(string.Format(@"DorvoLor: ResumeUpload:"));
                }

                InitializeSound();

                // The main worker is started only when idle, because RunWorkerAsync throws if it
                // is already busy.
                if (!backgroundWorker.IsBusy)
                {
                    backgroundWorker.RunWorkerAsync();
                }

                ResetCenter();

                // appInfo is rebuilt after settings and sound are applied, so it reflects the
                // state set above.
                appInfo = BuildSettingsDictionary();

                BringToFront();

                // System.Timers.Timer raises Elapsed on a thread-pool thread once per second, not
                // on the UI thread.
                alertTimer2 = new Timer(1000);
                alertTimer2.Elapsed += OnAlertTimerElapsed;
                alertTimer2.Enabled = true;

                // digits is passed as the worker argument and reaches the license check as an int.
                StartCalculation(digits);

                statusLabel.ForeColor = Color.DarkBlue;

                // Only a positive center price and tick mark the session as initialized. Both must
                // exceed 1e-7, so zero or negative inputs still run the setup above but leave
                // IsInitialized unchanged.
                if (basePrice > 0.0000001 && priceStepSize > 0.0000001)
                {
                    IsInitialized = true;
                }

                // CallbackFlag is set only when every step above finished without throwing, since
                // an exception jumps straight to the log.
                CallbackFlag = true;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Creates a fresh cancellable worker for each call. The worker runs CalculateInBackground
        /// off the UI thread and hands its result to OnCalculationCompleted.
        /// </summary>
        private void StartCalculation(int intervalIndex)
        {
            try
            {
                calculationWorker = new AbortableBackgroundWorker { WorkerSupportsCancellation = true };
                calculationWorker.DoWork += CalculateInBackground;
                calculationWorker.RunWorkerCompleted += OnCalculationCompleted;
                calculationWorker.RunWorkerAsync(intervalIndex);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void CalculateInBackground(object sender, DoWorkEventArgs e)
        {
            try
            {
                // workerLock keeps two of these workers from running the check at the same time.
                lock (workerLock)
                {
                    var currentTime = DateTime.UtcNow;
                    // A new check runs when the last one is more than 24 hours old or the cached
                    // status is -1. Otherwise the cached LicenseManager.Status is reused without a
                    // new check.
                    if (currentTime.Subtract(LicenseManager.LastChecked) > TimeSpan.FromHours(24) || LicenseManager.Status == -1)
                    {
                        var client = new LicenseManager();
                        // The check's int status becomes the worker result that
                        // OnCalculationCompleted passes to ApplyLicenseStatus.
                        var result = client.Check(this, (int) e.Argument, PsVersion);
                        e.Result = result;

                        if (LicenseManager.IsFirstTime)
                        {
                            // This runs on a worker thread, so the tooltip is built and shown
                            // through BeginInvoke on the UI thread.
                            BeginInvoke(new MethodInvoker(() =>
                            {
                                var toolTip = new ToolTip
                                        {
                                            IsBalloon = true,
                                            ToolTipIcon = ToolTipIcon.None,
                                            ShowAlways = true
                                        };
                                Focus();

                                // The balloon is shown first with empty text and then at once with
                                // the message, both at the same point relative to the form.
                                toolTip.Show(string.Empty, this, new Point(125, 65));
                                toolTip.Show("DorvoLor clock is not synced!", this, new Point(125, 65));
                            }));
                        }
                    }
                    else
                    {
                        e.Result = LicenseManager.Status;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // An abort of this worker is logged as information rather than as an error.
                logger.AddLog(LogEntryType.Info, StringResolver.ResolveString(-1267781398));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Receives the license status from CalculateInBackground and applies it on the UI thread.
        /// </summary>
        private void OnCalculationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // If the window handle does not exist yet, or no longer exists, the result is
                // dropped; BeginInvoke would need that handle.
                if (!IsHandleCreated)
                {
                    return;
                }

                if (InvokeRequired)
                {
                    // When raised off the UI thread, the status is marshalled with BeginInvoke.
                    // The check for 15 below then runs before ApplyLicenseStatus has executed.
                    BeginInvoke(new MethodInvoker(() => ApplyLicenseStatus((int)e.Result)));
                }
                else
                {
                    ApplyLicenseStatus((int)e.Result);
                }

                // Status 15 shows a blocking error dialog in addition to the normal status
                // handling.
                if ((int)e.Result == 15)
                {
                    MessageBox.Show("Subscription error occurred - Please contact DorvoLor support \r\n Email : help@vendor.example",
                                    "Error accessing our sound streaming server",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }
            catch (Exception)
            {
                // On failure the main worker is asked to stop, and the exception is rethrown to
                // the caller rather than logged.
                backgroundWorker.CancelAsync();
                throw;
            }
        }

        /// <summary>
        /// Applies the status chosen in the license dialog, marshalled to the UI thread when
        /// needed, in the same way as a background check result.
        /// </summary>
        public void LicenseFormClosed(object sender, LicenseForm.LicenseFormClosedEventArgs e)
        {
            try
            {
                //call license form method in main thread
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => ApplyLicenseStatus(e.LicenseStatus)));
                }
                else
                {
                    ApplyLicenseStatus(e.LicenseStatus);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Updates the title, the main worker, the alert timers, the option restrictions and the
        /// license menu for one status. Status 1 is the licensed path and 12 an ended trial; any
        /// other value disables squawk and alerts.
        /// </summary>
        private void ApplyLicenseStatus(int licensestatus)
        {
            try
            {
                // isLoaded is set first, so it is true even when a later step throws.
                isLoaded = true;
                var licenseManager = new LicenseManager();
                licenseManager.UpdateLicenseInfo();

                var oldtitle = Text;

                // Status 1 clears any trial marker from the title and restarts the main worker if
                // it is idle.
                if (licensestatus == 1)
                {
                    if (oldtitle.EndsWith(@" - Trial expired..."))
                    {
                        Text = oldtitle.Substring(0, oldtitle.Length - 17);
                    }

                    if (oldtitle.EndsWith(@" - Trial ended..."))
                    {
                        Text = oldtitle.Substring(0, oldtitle.Length - 16);
                    }

                    if (!backgroundWorker.IsBusy)
                    {
                        backgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    if (licensestatus == 12)
                    {
                        // For status 12 the marker is added only while the worker is running and
                        // not already cancelling, and only if the title lacks it, so repeated
                        // calls do not stack it.
                        if (backgroundWorker.IsBusy && !backgroundWorker.CancellationPending && !oldtitle.Contains(@" - Trial ended..."))
                        {
                            Text = oldtitle + @" - Trial ended...";
                        }
                    }
                    else
                    {
                        // Every other status appends the expired marker, stops the main worker and
                        // turns off squawk, blinking and alert timers.
                        Text = oldtitle + @" - Trial expired...";

                        if (backgroundWorker.IsBusy)
                        {
                            backgroundWorker.CancelAsync();
                        }

                        options.Squawk = SquawkMode.Off;
                        squawkMenuItem.Checked = false;
                        squawkMenuItem.Enabled = false;
                        blinkTimer.Enabled = false;
                        AlertTimer.Enabled = false;
                    }
                }

                // appInfo is rebuilt after the changes above, and ApplyProModeRestrictions reads
                // its level from it.
                appInfo = BuildSettingsDictionary();

                ApplyProModeRestrictions();

                // The AccessProLevelData entry is converted with Convert.ToBoolean, so it must
                // hold a value that converts to a boolean.
                if (Convert.ToBoolean(appInfo["AccessProLevelData"]))
                {
                    upgradeButton.Visible = false;
                    licenseMenuItem.Text = @"Pro Licensed";
                    licenseMenuItem.Enabled = false;
                }
                else
                {
                    upgradeButton.Visible = true;
                    licenseMenuItem.Enabled = true;
                    licenseMenuItem.Text = @"Enter License";

                    // The license prompt tooltip is skipped on first run.
                    if (!LicenseManager.IsFirstTime)
                    {
                        ShowTooltip("For time & sales volume meter\nplease enter your license key.", new Point(280, 65));
                    }
                    
                    // If a FREE alert is defined, its instrument is selected at time 0 and its
                    // note is played at full velocity 127 at time 80 on the MIDI clock.
                    if (alertLookups.ContainsKey("FREE"))
                    {
                        midiClock.Schedule(new ProgramChangeMessage(midiOutput, alertChannel, (Instrument)alertLookups["FREE"].Program, 0f));
                        midiClock.Schedule(new NoteOnMessage(midiOutput, alertChannel, (Pitch)alertLookups["FREE"].Note, 127, 80f));
                    }
                }

                // Status -1 still runs all the steps above before the invalid license dialog
                // appears.
                if (licensestatus == -1)
                {
                    MessageBox.Show("Error 10 ... Please contact DorvoLor support!\r\n\r\n Email : help@vendor.example"
                        , "Invalid License Received"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error);
                }
            }
            catch (Exception)
            {
                backgroundWorker.CancelAsync();
                throw;
            }
        }

        /// <summary>
        /// Makes sure the default-named settings entry exists, then lists all entries in
        /// comboBoxSettings and selects the default one. The list index is used directly as the
        /// combo index, so the combo must be empty beforehand for the two to line up.
        /// </summary>
        private void LoadSettingsCollections()
        {
            try
            {
                SettingsHandler.PriceSquawkSettingsClass settings = SettingsHandler.InitializeSettingsXml();

                var index = settings.SettingsList.FindIndex(e => e.SettingsName == StringResolver.ResolveString(-1267783982));

                // When the default entry is missing, it is built from the form's current state and
                // saved to the XML, so later lookups find it.
                if (index == -1)
                {
                    var collection = SettingsHandler.GetSettingsCollection(this);
                    collection.SettingsName = StringResolver.ResolveString(-1267783982);

                    settings.SettingsList.Add(collection);

                    SettingsHandler.SaveSettingsToXml(settings);
                }

                foreach (SettingsHandler.SettingsCollection setting in settings.SettingsList)
                {
                    comboBoxSettings.Items.Add(setting.SettingsName);
                }

                // The index is looked up again because adding the entry may have changed it from
                // -1.
                index = settings.SettingsList.FindIndex(e => e.SettingsName == StringResolver.ResolveString(-1267783982));
                comboBoxSettings.SelectedIndex = index;

                // Save and delete are disabled whenever the default entry is selected. Because the
                // default entry is selected above, both end up disabled here.
                saveSettingsButton.Enabled = !comboBoxSettings.SelectedItem.ToString().Equals(StringResolver.ResolveString(-1267783982));
                deleteSettingsButton.Enabled = !comboBoxSettings.SelectedItem.ToString().Equals(StringResolver.ResolveString(-1267783982));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            finally
            {
                // The change handler is attached only after the selection is made, so setting
                // SelectedIndex above does not trigger SettingsSelectionChanged. It is attached
                // even if loading failed, and each call adds another subscription.
                comboBoxSettings.SelectedIndexChanged += SettingsSelectionChanged;
            }
        }

        private void RefreshHotkeys()
        {
            try
            {
                // Any exception from re-registration is logged here instead of propagating.
                ReregisterHotkeys();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ReregisterHotkeys()
        {
            try
            {
                // All current registrations are removed first, so ids from an earlier session
                // cannot linger in globalHotkeys.
                if (globalHotkeys.Count > 0 && globalHotkeys != null)
                {
                    // Enumerating a ToList snapshot lets entries be removed from the dictionary
                    // inside the loop.
                    foreach (var hotkey in globalHotkeys.ToList())
                    {
                        hotkey.Value.Unregister();
                        globalHotkeys.Remove(hotkey.Key);

                        logger.AddLog(LogEntryType.Info, string.Format("DorvoLor: Removing hotkey: {0}", hotkey.Value.GetKeySequence()));
                    }
                }

                if (hotkeySerializables != null && hotkeySerializables.Count > 0)
                {
                    foreach (HotkeySerializable t in hotkeySerializables)
                    {
                        // Passing Handle ties each hotkey to this window and creates the handle if
                        // needed; the key presses then arrive in WndProc.
                        var registerhotkey = new GlobalHotkey(t.Sequence, Handle, t.Name);

                        // A hotkey whose registration fails is neither added nor logged.
                        if (registerhotkey.Register())
                        {
                            logger.AddLog(LogEntryType.Info, string.Format("DorvoLor: Hotkey key sequence: {0} added.", t.Sequence));
                            try
                            {
                                // Adding a registration id that is already present throws
                                // ArgumentException, which is logged as a duplicate and skipped.
                                globalHotkeys.Add(registerhotkey.ID, registerhotkey);
                            }
                            catch (Exception)
                            {
                                logger.AddLog(LogEntryType.Info, string.Format("DorvoLor: Hotkey key sequence: {0}, name:{1} already exists.", t.Sequence,t.Name));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Loads the saved entry with the given name, selects it and applies it. A missing name
        /// throws, and that exception is caught and logged below, so the caller only sees the log.
        /// Like LoadSettingsCollections, it appends to the combo items without clearing them first.
        /// </summary>
        private void SelectSettingsByName(string settingstobeloaded)
        {
            try
            {
                SettingsHandler.PriceSquawkSettingsClass settings = SettingsHandler.InitializeSettingsXml();

                foreach (SettingsHandler.SettingsCollection setting in settings.SettingsList)
                {
                    comboBoxSettings.Items.Add(setting.SettingsName);
                }

                var index = settings.SettingsList.FindIndex(e => e.SettingsName == settingstobeloaded);

                if (index >= 0)
                {
                    comboBoxSettings.SelectedIndex = index;

                    // The entry is applied directly, before the change handler is attached in
                    // finally, so the handler does not apply it a second time.
                    ApplySettings(settings.SettingsList[index]);
                }
                else
                {
                    throw new Exception(@"DorvoLor saved settings not found. Name: " + settingstobeloaded);
                }

                // Save and delete stay enabled for any entry other than the default one.
                saveSettingsButton.Enabled = !comboBoxSettings.SelectedItem.ToString().Equals(StringResolver.ResolveString(-1267783982));
                deleteSettingsButton.Enabled = !comboBoxSettings.SelectedItem.ToString().Equals(StringResolver.ResolveString(-1267783982));

            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            finally
            {
                // The handler is attached even when the lookup failed.
                comboBoxSettings.SelectedIndexChanged += SettingsSelectionChanged;
            }
        }

        /// <summary>
        /// An index outside the rebuilt item list throws ArgumentOutOfRangeException, which is
        /// logged rather than propagated.
        /// </summary>
        private void SelectSettingsIndex(int index)
        {
            try
            {
                RefreshSettingsList();
                comboBoxSettings.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void RefreshSettingsList()
        {
            try
            {
                // Reads the cached XmlSettings instead of reloading the file, and clears the combo
                // first so the item positions match the list positions.
                SettingsHandler.PriceSquawkSettingsClass settings = SettingsHandler.XmlSettings;
                comboBoxSettings.Items.Clear();

                foreach (SettingsHandler.SettingsCollection setting in settings.SettingsList)
                {
                    comboBoxSettings.Items.Add(setting.SettingsName);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Copies the current option values into the controls. An empty combo is filled with the
        /// current value already selected, while a filled one only has its selection changed.
        /// </summary>
        private void UpdateControlsFromOptions()
        {
            try
            {
                if (IntervalBox.Items.Count == 0)
                {
                    SelectInterval(SoundInterval);
                }
                else
                {
                    IntervalBox.SelectedItem = SoundInterval;
                }

                if (leftSpeakerComboBox.Items.Count == 0)
                {
                    PopulateSecondarySoundModes(LeftSpeaker);
                }
                else
                {
                    leftSpeakerComboBox.SelectedItem = LeftSpeaker;
                }

                if (rightSpeakerComboBox.Items.Count == 0)
                {
                    PopulatePrimarySoundModes(RightSpeaker);
                }
                else
                {
                    rightSpeakerComboBox.SelectedItem = RightSpeaker;
                }

                // The combo index is the numeric value of VolumeMode, so the item order must
                // follow that enum.
                volumeColorCombo.SelectedIndex = (int) options.VolumeMode;

                resetVolumeMenuItem.Checked = TradeSoundsEnabled;
                alertSoundsMenuItem.Checked = AlertSoundsEnabled;
                volumeAlertsMenuItem.Checked = VolumeControlEnabled;
                volumeAlertsEnabledItem.Checked = options.EnableVolumeAlerts;

                squawkMenuItem.Checked = options.Squawk > 0;
                squawkMode = options.Squawk;
                newPriceOnlyMenuItem.Checked = NewPriceOnlyEnabled;
                alwaysOnTopMenuItem.Checked = AlwaysOnTop;
                stereoCheckBox.Checked = StereoSelected;
                monoCheckBox.Checked = MonoSelected;
                leftSpeakerRadio2.Checked = LeftSpeakerSelected;
                leftSpeakerRadio.Checked = !LeftSpeakerSelected;
                aggregateVolumeCheckBox.Checked = AggregateVolumeEnabled;
                BidAskPitchCheckBox.Checked = BidAskPitchEnabled;
                checkBoxAutoCenterActive.Checked = AutoCenterEnabled;
                aggregateVolumeBox.Text = Convert.ToString(AggregateVolume);
                // A zero value falls back to the control's minimum. A non-zero value outside the
                // control's range throws ArgumentOutOfRangeException, which skips every control
                // update after it.
                noteDurationUpDown.Value = NoteDuration != 0 
                    ? Convert.ToDecimal(NoteDuration) 
                    : noteDurationUpDown.Minimum;
                autoCenterUpDown.Value = AutoCenter == 0 
                    ? autoCenterUpDown.Minimum 
                    : Convert.ToDecimal(AutoCenter);
                timeWindowUpDown.Value = TimeWindow == 0 
                    ? timeWindowUpDown.Minimum 
                    : Convert.ToDecimal(TimeWindow);
                alertDurationUpDown.Value = AlertDuration == 0 
                    ? alertDurationUpDown.Minimum 
                    : Convert.ToDecimal(AlertDuration);
                GlobalVolumeTrackBar.Value = options.GlobalVolume;
                
                // This runs last, after every control reflects the options.
                ApplyVolumeControlMode();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Applies limits based on the level string read from appInfo. One match unlocks the pro
        /// controls, and a second value strips alert and sound features. Non-pro forces the options
        /// off, and pro only re-enables controls without re-checking them.
        /// </summary>
        private void ApplyProModeRestrictions()
        {
            try
            {
                // appInfo must contain this key; a missing key throws KeyNotFoundException, which
                // is logged and leaves the options unchanged.
                var isPro = appInfo[StringResolver.ResolveString(-1267787957)] == StringResolver.ResolveString(-1267778950);
                options.IsPro = isPro;

                if (!isPro)
                {
                    // Trade sounds and volume alerts are turned off in all six per-mode volume
                    // settings, so switching the mode cannot bring them back.
                    options.AutoVolumeSettings.EnableTradeSounds = false;
                    options.VolAtPriceVolumeSettings.EnableTradeSounds = false;
                    options.RelativeVpVolumeSettings.EnableTradeSounds = false;
                    options.SmartVolumeSettings.EnableTradeSounds = false;
                    options.VpVolumeSettings.EnableTradeSounds = false;
                    options.VolInTimeVolumeSettings.EnableTradeSounds = false;
                    options.AutoVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;
                    options.VolAtPriceVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;
                    options.RelativeVpVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;
                    options.SmartVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;
                    options.VpVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;
                    options.VolInTimeVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;

                    squawkMenuItem.Checked = false;
                    squawkMenuItem.Enabled = false;
                    options.Squawk = SquawkMode.Off;
                    newPriceOnlyMenuItem.Checked = false;
                    newPriceOnlyMenuItem.Enabled = false;
                    volumeColorCombo.SelectedIndex = 0;
                    volumeColorCombo.Enabled = false;
                    options.VolumeMode = VolumeControlMode.TimeAndSales;
                    aggregateVolumeCheckBox.Checked = false;
                    aggregateVolumeCheckBox.Enabled = false;
                    BidAskPitchCheckBox.Checked = false;
                    BidAskPitchCheckBox.Enabled = false;
                    aggregateVolumeBox.Enabled = false;
                    timeWindowUpDown.Enabled = false;
                    options.VolumeProfileEnabled = false;
                    options.VolumeProfileTextEnabled = false;

                    // Clears flag bits 2 and 1 from the equalizer mode; for example 7 becomes 5
                    // and then 4, while any higher bits are kept.
                    equalizerMode = (EqualizerMode)((int)equalizerMode & ~2);
                    equalizerMode = (EqualizerMode)((int)equalizerMode & ~1);
                }
                else
                {
                    squawkMenuItem.Enabled = true;
                    newPriceOnlyMenuItem.Enabled = true;
                    volumeColorCombo.Enabled = true;
                    aggregateVolumeCheckBox.Enabled = true;
                    BidAskPitchCheckBox.Enabled = true;
                    aggregateVolumeBox.Enabled = true;
                    // The time window control is enabled only for the Auto and VolumeInTime modes.
                    timeWindowUpDown.Enabled = options.VolumeMode == VolumeControlMode.Auto || options.VolumeMode == VolumeControlMode.VolumeInTime;
                }

                // A second level value also disables session alerts, inside-market and price
                // alerts, and resets the soundfont to Default.
                if (appInfo[StringResolver.ResolveString(-1267787957)] == StringResolver.ResolveString(-1267784313))
                {
                    volumeAlertsMenuItem.Checked = false;
                    volumeAlertsMenuItem.Enabled = false;
                    options.EnableSessionAlerts = false;
                    options.InsideMarketEnabled = false;
                    checkPriceAlerts = false;

                    alertVolumeBox.Enabled = false;
                    alertIntervalBox.Enabled = false;
                    alertCountBox.Enabled = false;
                    volumeAlertsEnabledItem.Enabled = false;
                    volumeAlertsEnabledItem.Checked = false;

                    options.SoundMode = Soundfont.Default;
                    // Sound is initialized again so the Default soundfont takes effect
                    // immediately.
                    InitializeSound();
                }
                else
                {
                    volumeAlertsMenuItem.Enabled = true;
                    volumeAlertsEnabledItem.Enabled = true;
                    alertIntervalBox.Enabled = true;
                    alertCountBox.Enabled = true;
                    alertVolumeBox.Enabled = true;
                    // Any other level turns the alert controls and price alert checking back on.
                    checkPriceAlerts = true;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
