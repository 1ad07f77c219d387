/*
 * Connects the main form's volume and alert controls to the per-mode volume settings, and shuts
 * down the form's sound output. The threshold boxes and sound-level track bars feed
 * ApplyVolumeSettings, which writes them into the settings object of the active volume mode and
 * raises a settings-changed notification. The threshold handlers keep the minimum, middle and
 * maximum values ordered, play a test note and then call ApplyVolumeSettings. The alert setters
 * choose bid/offer or increasing/decreasing alert pairs by mode. Cleanup detaches handlers, stops
 * the workers, clocks and timers, and finishes with CloseChannels, which silences and releases the
 * MIDI channels.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using Midi;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Copies the threshold fields and the three track bars into the settings object for the
        /// current volume mode, then raises a settings-changed notification. Each level is the bar
        /// value scaled by the global volume over 127. With a bar at 64 and GlobalVolume 80, the
        /// level is 64 × 80 / 127 ≈ 40.31; a bar at 127 gives exactly 80. Only the active mode's
        /// object changes; the other modes keep their stored values.
        /// </summary>
        private void ApplyVolumeSettings()
        {
            try
            {
                // Before initialization nothing is written and no notification is raised, so
                // handlers that fire early leave the options as they are.
                if (!IsInitialized)
                {
                    return;
                }
                // Every case repeats the same seven assignments against a different settings
                // object, so a change to the formula has to be made in all eight cases to keep the
                // modes consistent.
                switch (this.options.VolumeMode)
                {
                    case MainForm.VolumeControlMode.Auto:
                        {
                            this.options.AutoVolumeSettings.MinimumThreshold = this.MinVol;
                            this.options.AutoVolumeSettings.MiddleThreshold = this.MidVol;
                            this.options.AutoVolumeSettings.MaximumThreshold = this.MaxVol;
                            // Both operands are cast to double, which keeps the fraction: a bar at
                            // 1 with GlobalVolume 100 stores about 0.787 instead of 0.
                            this.options.AutoVolumeSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.AutoVolumeSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.AutoVolumeSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.AutoVolumeSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            break;
                        }
                    case MainForm.VolumeControlMode.SmartVolume:
                        {
                            this.options.SmartVolumeSettings.MinimumThreshold = this.MinVol;
                            this.options.SmartVolumeSettings.MiddleThreshold = this.MidVol;
                            this.options.SmartVolumeSettings.MaximumThreshold = this.MaxVol;
                            this.options.SmartVolumeSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.SmartVolumeSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.SmartVolumeSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.SmartVolumeSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            // This runs after EnableTradeSounds is written, so the check inside
                            // ResetTradeState sees the checkbox's current state.
                            this.ResetTradeState();
                            break;
                        }
                    case MainForm.VolumeControlMode.TimeAndSales:
                        {
                            this.options.TimeSalesVolumeSettings.MinimumThreshold = this.MinVol;
                            this.options.TimeSalesVolumeSettings.MiddleThreshold = this.MidVol;
                            this.options.TimeSalesVolumeSettings.MaximumThreshold = this.MaxVol;
                            this.options.TimeSalesVolumeSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.TimeSalesVolumeSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.TimeSalesVolumeSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.TimeSalesVolumeSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            break;
                        }
                    case MainForm.VolumeControlMode.VolumeAtPrice:
                        {
                            this.options.VolAtPriceVolumeSettings.MinimumThreshold = this.MinVol;
                            this.options.VolAtPriceVolumeSettings.MiddleThreshold = this.MidVol;
                            this.options.VolAtPriceVolumeSettings.MaximumThreshold = this.MaxVol;
                            this.options.VolAtPriceVolumeSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VolAtPriceVolumeSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VolAtPriceVolumeSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VolAtPriceVolumeSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            break;
                        }
                    case MainForm.VolumeControlMode.VolumeInTime:
                        {
                            this.options.VolInTimeVolumeSettings.MinimumThreshold = this.MinVol;
                            this.options.VolInTimeVolumeSettings.MiddleThreshold = this.MidVol;
                            this.options.VolInTimeVolumeSettings.MaximumThreshold = this.MaxVol;
                            this.options.VolInTimeVolumeSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VolInTimeVolumeSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VolInTimeVolumeSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VolInTimeVolumeSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            break;
                        }
                    case MainForm.VolumeControlMode.VolumeProfileFixed:
                        {
                            this.options.VpVolumeSettings.MinimumThreshold = this.MinVol;
                            this.options.VpVolumeSettings.MiddleThreshold = this.MidVol;
                            this.options.VpVolumeSettings.MaximumThreshold = this.MaxVol;
                            this.options.VpVolumeSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VpVolumeSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VpVolumeSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.VpVolumeSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            break;
                        }
                    case MainForm.VolumeControlMode.VolumeProfileRelative:
                        {
                            this.options.RelativeVpVolumeSettings.MinimumThreshold = this.MinVol;
                            this.options.RelativeVpVolumeSettings.MiddleThreshold = this.MidVol;
                            this.options.RelativeVpVolumeSettings.MaximumThreshold = this.MaxVol;
                            this.options.RelativeVpVolumeSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.RelativeVpVolumeSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.RelativeVpVolumeSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.RelativeVpVolumeSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            break;
                        }
                    case MainForm.VolumeControlMode.BidOfferVolume:
                        {
                            this.options.BidOfferAlertSettings.MinimumThreshold = this.MinVol;
                            this.options.BidOfferAlertSettings.MiddleThreshold = this.MidVol;
                            this.options.BidOfferAlertSettings.MaximumThreshold = this.MaxVol;
                            this.options.BidOfferAlertSettings.MinimumSoundLevelAdj = (((double)this.minSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.BidOfferAlertSettings.MiddleSoundLevelAdj = (((double)this.midSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.BidOfferAlertSettings.MaximumSoundLevelAdj = (((double)this.maxSoundTrackBar.Value) * ((double)this.options.GlobalVolume)) / 127.0;
                            this.options.BidOfferAlertSettings.EnableTradeSounds = this.tradeSoundsCheckBox.Checked;
                            break;
                        }
                    // Modes not listed above write no settings but still reach the notification
                    // below.
                    default:
                        {
                            break;
                        }
                }
                // When this is called from one of the change handlers, listeners receive this
                // notification first and then the handler's own notification with an empty
                // message.
                this.OnSettingsChanged(new MainForm.SettingsChangedEventArgs(StringResolver.ResolveString(-1267783475)));
            }
            catch (Exception exception)
            {
                // A failure is logged, not rethrown, so any assignments made before the exception
                // stay in place.
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Drops the accumulated volume profiles and resets the last bid index and last trade
        /// volume. This happens only when smart-volume trade sounds are disabled and its alert mode
        /// is Off. If either is on, the tracked data is kept.
        /// </summary>
        private void ResetTradeState()
        {
            try
            {
                if (!this.options.SmartVolumeSettings.EnableTradeSounds && (this.options.SmartVolumeSettings.VolumeAlertMode == VolumeAlertMode.Off))
                {
                    // An empty list is left alone, and the two counters then keep their values
                    // too.
                    if (this.volumeProfiles.Count > 0)
                    {
                        this.volumeProfiles.Clear();
                        this.lastBidIndex = 0;
                        this.lastTradeVolume = 0L;
                    }
                }
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Handler for the middle threshold box. It parses the text into MidVol and then pushes the
        /// neighbours so that MinVol ≤ MidVol ≤ MaxVol holds. With Min 50, Mid 100 and Max 200,
        /// typing 30 moves Min to 30, and typing 250 moves Max to 250.
        /// </summary>
        private void MidVolumeChanged(object sender, EventArgs e)
        {
            try
            {
                // Non-numeric text makes Convert.ToInt32 throw a FormatException before anything
                // changes. The exception is caught and logged, and the previous thresholds stay.
                this.MidVol = System.Convert.ToInt32(this.alertCountBox.Text);
                if (System.Convert.ToInt32(this.alertCountBox.Text) < this.MinVol)
                {
                    // The box text is updated along with the field, so the displayed minimum
                    // matches the clamped value.
                    this.alertIntervalBox.Text = System.Convert.ToString(this.MidVol);
                    this.MinVol = this.MidVol;
                }
                if (System.Convert.ToInt32(this.alertCountBox.Text) > this.MaxVol)
                {
                    this.alertVolumeBox.Text = System.Convert.ToString(this.MidVol);
                    this.MaxVol = this.MidVol;
                }
                // Plays a C4 test note at the middle sound level before the settings are applied
                // and listeners are notified.
                this.PlayNote(this.primaryChannel, Pitch.C4, this.midSoundVolValue, false, 0);
                this.ApplyVolumeSettings();
                this.OnSettingsChanged(new MainForm.SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Handler for the maximum threshold box. Lowering the maximum drags the middle and minimum
        /// down with it. With Min 50, Mid 100 and Max 200, entering 40 sets Mid to 40 (box and
        /// field), and then, since 40 &lt; 50, Min to 40 as well. Raising the maximum never moves
        /// the other two.
        /// </summary>
        private void MaxVolumeChanged(object sender, EventArgs e)
        {
            try
            {
                this.MaxVol = System.Convert.ToInt32(this.alertVolumeBox.Text);
                // The middle is checked first. The second comparison still runs against the
                // unchanged minimum, and both compare the freshly parsed text.
                if (System.Convert.ToInt32(this.alertVolumeBox.Text) < this.MidVol)
                {
                    this.alertCountBox.Text = System.Convert.ToString(this.MaxVol);
                    this.MidVol = this.MaxVol;
                }
                if (System.Convert.ToInt32(this.alertVolumeBox.Text) < this.MinVol)
                {
                    this.alertIntervalBox.Text = System.Convert.ToString(this.MaxVol);
                    this.MinVol = this.MaxVol;
                }
                // Plays the test note at the maximum sound level, followed by the same
                // apply-and-notify sequence as MidVolumeChanged.
                this.PlayNote(this.primaryChannel, Pitch.C4, this.maxSoundVolValue, false, 0);
                this.ApplyVolumeSettings();
                this.OnSettingsChanged(new MainForm.SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Stores the aggregate volume and notifies listeners. Unlike the threshold handlers, it
        /// plays no note and does not call ApplyVolumeSettings, so no mode's settings object
        /// changes here. A parse failure is logged and leaves AggregateVolume unchanged.
        /// </summary>
        private void AggregateVolumeChanged(object sender, EventArgs e)
        {
            try
            {
                this.AggregateVolume = System.Convert.ToInt32(this.aggregateVolumeBox.Text);
                this.OnSettingsChanged(new MainForm.SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Mouse handler for the sound-level track bars. It recomputes all three sound levels from
        /// the bars and the global volume, whichever bar moved. It then plays C4 and stores the
        /// values in the active mode's settings through ApplyVolumeSettings.
        /// </summary>
        private void SoundVolumeChanged(object sender, MouseEventArgs e)
        {
            try
            {
                // Uses the same scaling as ApplyVolumeSettings, bar × GlobalVolume / 127; a bar at
                // 127 yields GlobalVolume.
                MaxSoundVol = (maxSoundTrackBar.Value * options.GlobalVolume) / 127;
                MidSoundVol = (midSoundTrackBar.Value * options.GlobalVolume) / 127;
                MinSoundVol = (minSoundTrackBar.Value * options.GlobalVolume) / 127;
                // The test note uses MaxSoundVol even when the minimum or middle bar was the one
                // moved.
                SendNoteOn(primaryChannel, Pitch.C4, MaxSoundVol);
                ApplyVolumeSettings();
                OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Multiplies the three sound levels of all eight mode settings objects by GlobalVolume /
        /// aggVolume. With GlobalVolume 50 and aggVolume 100 the ratio is 0.5, so a stored level of
        /// 80 becomes 40. Because aggVolume is a double, passing 0 gives an infinite ratio (NaN
        /// when GlobalVolume is also 0) rather than an exception. That value is then applied to
        /// every settings object.
        /// </summary>
        private void ScaleVolumeSettings(double aggVolume)
        {
            try
            {
                double multiplier = options.GlobalVolume / aggVolume;
                ScaleSettings(options.TimeSalesVolumeSettings, multiplier);
                ScaleSettings(options.VolAtPriceVolumeSettings, multiplier);
                ScaleSettings(options.SmartVolumeSettings, multiplier);
                ScaleSettings(options.VolInTimeVolumeSettings, multiplier);
                ScaleSettings(options.AutoVolumeSettings, multiplier);
                ScaleSettings(options.VpVolumeSettings, multiplier);
                ScaleSettings(options.RelativeVpVolumeSettings, multiplier);
                ScaleSettings(options.BidOfferAlertSettings, multiplier);
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Multiplies the minimum, middle and maximum sound levels of one settings object by the
        /// given factor. The parameter named globalVol carries the ratio from ScaleVolumeSettings,
        /// not the global volume itself. Thresholds and the trade-sound flag are not touched.
        /// </summary>
        private void ScaleSettings(UserOptions.VolumeSettings setting, double globalVol)
        {
            try
            {
                setting.MinimumSoundLevelAdj *= globalVol;
                setting.MiddleSoundLevelAdj *= globalVol;
                setting.MaximumSoundLevelAdj *= globalVol;
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Arms the minimum-level alerts for the current mode through SetCurrentAndNextVolumeAlert,
        /// with two calls per branch. Time-and-sales uses the bid and offer size alerts with None.
        /// Bid/offer volume uses the bid and offer volume alerts with MinimumIncreasing as the
        /// third argument.
        /// </summary>
        private void SetMinimumAlerts(object sender, EventArgs e)
        {
            try
            {
                if (this.options.VolumeMode == VolumeControlMode.TimeAndSales)
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MinimumSizeAtBid, MainForm.VolumeControlMode.TimeAndSales, MainForm.VolumeAlert.None);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MinimumSizeAtOffer, MainForm.VolumeControlMode.TimeAndSales, MainForm.VolumeAlert.None);
                }
                else if (this.options.VolumeMode == VolumeControlMode.BidOfferVolume)
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MinimumVolAtBid, MainForm.VolumeControlMode.BidOfferVolume, MainForm.VolumeAlert.MinimumIncreasing);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MinimumVolAtOffer, MainForm.VolumeControlMode.BidOfferVolume, MainForm.VolumeAlert.MinimumIncreasing);
                }
                else
                {
                    // Every mode other than the two handled above uses the increasing and
                    // decreasing pair, passing the current mode through unchanged and None as the
                    // third argument.
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MinimumIncreasing, this.options.VolumeMode, MainForm.VolumeAlert.None);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MinimumDecreasing, this.options.VolumeMode, MainForm.VolumeAlert.None);
                }
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Follows the same branch layout as SetMinimumAlerts, using the medium alerts and
        /// MiddleIncreasing as the third argument in the bid/offer volume branch.
        /// </summary>
        private void SetMediumAlerts(object sender, EventArgs e)
        {
            try
            {
                if (this.options.VolumeMode == VolumeControlMode.TimeAndSales)
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MediumSizeAtBid, MainForm.VolumeControlMode.TimeAndSales, MainForm.VolumeAlert.None);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MediumSizeAtOffer, MainForm.VolumeControlMode.TimeAndSales, MainForm.VolumeAlert.None);
                }
                else if (this.options.VolumeMode == VolumeControlMode.BidOfferVolume)
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MediumVolAtBid, MainForm.VolumeControlMode.BidOfferVolume, MainForm.VolumeAlert.MiddleIncreasing);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MediumVolAtOffer, MainForm.VolumeControlMode.BidOfferVolume, MainForm.VolumeAlert.MiddleIncreasing);
                }
                else
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MiddleIncreasing, this.options.VolumeMode, MainForm.VolumeAlert.None);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MiddleDecreasing, this.options.VolumeMode, MainForm.VolumeAlert.None);
                }
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Follows the same pattern for the maximum alerts, using MaximumIncreasing as the third
        /// argument for bid/offer volume.
        /// </summary>
        private void SetMaximumAlerts(object sender, EventArgs e)
        {
            try
            {
                if (this.options.VolumeMode == VolumeControlMode.TimeAndSales)
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MaximumSizeAtBid, MainForm.VolumeControlMode.TimeAndSales, MainForm.VolumeAlert.None);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MaximumSizeAtOffer, MainForm.VolumeControlMode.TimeAndSales, MainForm.VolumeAlert.None);
                }
                else if (this.options.VolumeMode == VolumeControlMode.BidOfferVolume)
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MaximumVolAtBid, MainForm.VolumeControlMode.BidOfferVolume, MainForm.VolumeAlert.MaximumIncreasing);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MaximumVolAtOffer, MainForm.VolumeControlMode.BidOfferVolume, MainForm.VolumeAlert.MaximumIncreasing);
                }
                else
                {
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MaximumIncreasing, this.options.VolumeMode, MainForm.VolumeAlert.None);
                    this.SetCurrentAndNextVolumeAlert(MainForm.VolumeAlert.MaximumDecreasing, this.options.VolumeMode, MainForm.VolumeAlert.None);
                }
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Opens the help window on tab 0 when the help tab of the main tab control is selected,
        /// and on tab 1 from any other tab.
        /// </summary>
        public void LabelQuickHelpClick(object sender, EventArgs e)
        {
            try
            {
                if (this.mainTabControl.SelectedTab == this.helpTab)
                {
                    this.ShowHelpWindow(0);
                }
                else
                {
                    this.ShowHelpWindow(1);
                }
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Shows the help window modally and centered, with a fixed dialog border, no icon and no
        /// size grip, owned by this form. A form shown with ShowDialog is not disposed when it
        /// closes, so the finally block disposes it, including when ShowDialog throws.
        /// </summary>
        private void ShowHelpWindow(int tabNum)
        {
            try
            {
                HelpWindow wind = new HelpWindow(appInfo, tabNum);
                try
                {
                    wind.ShowIcon = false;
                    wind.StartPosition = FormStartPosition.CenterScreen;
                    wind.FormBorderStyle = FormBorderStyle.FixedDialog;
                    wind.SizeGripStyle = SizeGripStyle.Hide;
                    wind.ShowDialog(this);
                }
                finally
                {
                    wind.Dispose();
                }
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Silences and releases the primary, secondary and alert channels on the named device. A
        /// channel is handled only if it is assigned (not negative) and the MIDI output is open.
        /// For such a channel it sends controller 123 (All Notes Off) and 121 (Reset All
        /// Controllers) with value 0, asks the sound output device to close it, and logs the
        /// result.
        /// </summary>
        public void CloseChannels(string device)
        {
            const int AllNotesOff = 123;
            const int ResetAllControllers = 121;
            try
            {
                if ((this.primaryChannel >= 0) && this.midiOutput.IsOpen)
                {
                    this.midiOutput.SendControlChange(this.primaryChannel, (Midi.Control)AllNotesOff, 0);
                    this.midiOutput.SendControlChange(this.primaryChannel, (Midi.Control)ResetAllControllers, 0);
                    // CloseDeviceChannel receives the channel value plus one, so a channel whose
                    // value is 0 is closed as 1.
                    SoundOutputDevice.Instance.CloseDeviceChannel(((int)this.primaryChannel) + 1, device);
                    logger.AddLog(LogEntryType.Informational, string.Format(StringResolver.ResolveString(-1267773133), this.primaryChannel, device));
                }
                if ((this.secondaryChannel >= 0) && this.midiOutput.IsOpen)
                {
                    this.midiOutput.SendControlChange(this.secondaryChannel, (Midi.Control)AllNotesOff, 0);
                    this.midiOutput.SendControlChange(this.secondaryChannel, (Midi.Control)ResetAllControllers, 0);
                    SoundOutputDevice.Instance.CloseDeviceChannel(((int)this.secondaryChannel) + 1, device);
                    logger.AddLog(LogEntryType.Informational, string.Format(StringResolver.ResolveString(-1267773075), this.secondaryChannel, device));
                }
                if ((this.alertChannel >= 0) && this.midiOutput.IsOpen)
                {
                    this.midiOutput.SendControlChange(this.alertChannel, (Midi.Control)AllNotesOff, 0);
                    this.midiOutput.SendControlChange(this.alertChannel, (Midi.Control)ResetAllControllers, 0);
                    SoundOutputDevice.Instance.CloseDeviceChannel(((int)this.alertChannel) + 1, device);
                    logger.AddLog(LogEntryType.Informational, string.Format(StringResolver.ResolveString(-1267773105), this.alertChannel, device));
                }
                // All three fields are set to -1 even when the output was closed and nothing was
                // sent, so a later call skips every channel. If an exception occurs above, these
                // assignments are skipped and the channels keep their values.
                this.primaryChannel = (Channel)(-1);
                this.secondaryChannel = (Channel)(-1);
                this.alertChannel = (Channel)(-1);
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Tears the form down in a fixed order. It detaches the combo box, grid and checkbox
        /// handlers, cancels the background worker, stops the clocks and timers, and closes the
        /// splash panel and setup wizard. The MIDI channels of the last device are closed at the
        /// end. Everything runs in one try block, so an exception in any step is logged and all
        /// remaining steps are skipped, including closing the channels.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                if (this.comboBoxSettings != null)
                {
                    this.comboBoxSettings.SelectedIndexChanged -= new EventHandler(this.SettingsSelectionChanged);
                }
                if (this.priceGrid != null)
                {
                    this.priceGrid.CellValueChanged -= new DataGridViewCellEventHandler(this.OnGridCellClick);
                    this.priceGrid.CurrentCellDirtyStateChanged -= new EventHandler(this.CommitGridEdit);
                    this.priceGrid.CellPainting -= new DataGridViewCellPaintingEventHandler(this.OnGridCellPainting);
                    // The grid's vertical scroll bars are reached through its child controls, so
                    // their Scroll handlers are removed one by one.
                    foreach (VScrollBar scrollBar in this.priceGrid.Controls.OfType<VScrollBar>())
                    {
                        scrollBar.Scroll -= new ScrollEventHandler(this.OnGridScroll);
                    }
                    // Clearing DataSource detaches the grid from its bound data.
                    this.priceGrid.DataSource = null;
                }
                if (this.alertCheckBox != null)
                {
                    this.alertCheckBox.KeyUp -= new KeyEventHandler(this.OnSelectAllKeyUp);
                    this.alertCheckBox.MouseClick -= new MouseEventHandler(this.OnSelectAllMouseClick);
                }
                if (this.backgroundWorker != null)
                {
                    // CancelAsync throws InvalidOperationException unless
                    // WorkerSupportsCancellation is true, so the flag is set first. CancelAsync
                    // only requests cancellation, and the worker is disposed right after without
                    // waiting for its work to end.
                    this.backgroundWorker.WorkerSupportsCancellation = true;
                    this.backgroundWorker.CancelAsync();
                    this.backgroundWorker.Dispose();
                }
                if (this.calculationWorker != null)
                {
                    // Only the handlers are removed from calculationWorker; it is neither
                    // cancelled nor disposed here.
                    this.calculationWorker.DoWork -= new DoWorkEventHandler(this.CalculateInBackground);
                    this.calculationWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.OnCalculationCompleted);
                }
                if (this.SyncClock != null)
                {
                    // Each clock is stopped if running, then reset and dropped. The null field
                    // makes a repeated Cleanup skip it.
                    if (this.SyncClock.IsRunning)
                    {
                        this.SyncClock.Stop();
                    }
                    this.SyncClock.Reset();
                    this.SyncClock = null;
                }
                if (this.midiClock != null)
                {
                    if (this.midiClock.IsRunning)
                    {
                        this.midiClock.Stop();
                    }
                    this.midiClock.Reset();
                    this.midiClock = null;
                }
                if (this.equalizerTimer != null)
                {
                    // For each timer, the handler is removed before Stop and Dispose, and the
                    // field is set to null afterwards so a repeated call skips it.
                    this.equalizerTimer.Tick -= new EventHandler(this.UpdateAnimationCells);
                    this.equalizerTimer.Stop();
                    this.equalizerTimer.Dispose();
                    this.equalizerTimer = null;
                }
                if (this.alertTimer2 != null)
                {
                    // alertTimer2 is a System.Timers.Timer, whose Elapsed event is raised on a
                    // thread-pool thread. This differs from the Tick-based timers around it.
                    this.alertTimer2.Elapsed -= new ElapsedEventHandler(this.OnAlertTimerElapsed);
                    this.alertTimer2.Stop();
                    this.alertTimer2.Dispose();
                    this.alertTimer2 = null;
                }
                if (this.AlertTimer != null)
                {
                    this.AlertTimer.Tick -= new EventHandler(this.ProcessBidOfferQueue);
                    this.AlertTimer.Stop();
                    this.AlertTimer.Dispose();
                    this.AlertTimer = null;
                }
                if (this.alertTimer != null)
                {
                    this.alertTimer.Tick -= new EventHandler(this.FlushPendingReset);
                    this.alertTimer.Stop();
                    this.alertTimer.Dispose();
                    this.alertTimer = null;
                }
                if (this.blinkTimer != null)
                {
                    this.blinkTimer.Tick -= new EventHandler(this.ProcessSquawkQueue);
                    this.blinkTimer.Stop();
                    this.blinkTimer.Dispose();
                    this.blinkTimer = null;
                }
                if (this.splashPanel != null)
                {
                    this.splashPanel.CloseForm();
                    this.splashPanel = null;
                }
                if (this.setupWizard != null)
                {
                    if (this.setupWizard.Visible)
                    {
                        this.setupWizard.Close();
                    }
                    this.setupWizard = null;
                }
                // Runs after the clocks and timers are stopped, and closes the channels on the
                // device named by LastDeviceName.
                this.CloseChannels(this.LastDeviceName);
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }
        /// <summary>
        /// Converts an integer to a MIDI pitch, clamping it to the 0–127 note range. For example,
        /// 130 becomes G9, -5 becomes CNeg1, and 60 is cast directly to (Pitch)60.
        /// </summary>
        private Midi.Pitch ToPitch(int pitch)
        {
            try
            {
                if (pitch > 127)
                {
                    return Pitch.G9;
                }
                if (pitch < 0)
                {
                    return Pitch.CNeg1;
                }
                return (Pitch)pitch;
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
            // Reached only after an exception has been logged; it returns the same lowest pitch
            // used for negative input.
            return Pitch.CNeg1;
        }
        /// <summary>
        /// Sets bidLockCount and offerLockCount from the speaker controls. With the stereo box
        /// unchecked, both get the same value. In stereo mode, the left and right speaker
        /// selections are joined into a key and matched against a fixed list of resolved strings,
        /// each of which gives its own pair.
        /// </summary>
        private void UpdateChannelLevels()
        {
            // A missing selection is cast to a null string and adds nothing to the concatenation,
            // so the key then holds only the other box's text.
            string selectedItem = (string)this.leftSpeakerComboBox.SelectedItem + (string)this.rightSpeakerComboBox.SelectedItem;
            if (!this.stereoCheckBox.Checked)
            {
                // Without stereo and without mono selected, both counts are 3. With mono, both
                // become 0 when the left speaker is selected and 127 otherwise.
                if (!this.MonoSelected)
                {
                    this.bidLockCount = 3;
                    this.offerLockCount = 3;
                    return;
                }
                this.bidLockCount = this.LeftSpeakerSelected ? 0 : 127;
                this.offerLockCount = this.LeftSpeakerSelected ? 0 : 127;
                return;
            }
            // The comparisons run in order and the first match wins; the key is used only in this
            // stereo branch.
            if (selectedItem == StringResolver.ResolveString(-1267773013))
            {
                this.bidLockCount = 3;
                this.offerLockCount = 0;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267782514))
            {
                this.bidLockCount = 1;
                this.offerLockCount = 2;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267772994))
            {
                this.bidLockCount = 1;
                this.offerLockCount = 0;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267773044))
            {
                this.bidLockCount = 2;
                this.offerLockCount = 1;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267773053))
            {
                this.bidLockCount = 0;
                this.offerLockCount = 3;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267773034))
            {
                this.bidLockCount = 0;
                this.offerLockCount = 1;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267772956))
            {
                this.bidLockCount = 2;
                this.offerLockCount = 0;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267772934))
            {
                this.bidLockCount = 0;
                this.offerLockCount = 2;
            }
            else if (selectedItem == StringResolver.ResolveString(-1267772984))
            {
                this.bidLockCount = 0;
                this.offerLockCount = 0;
            }
            else
            {
                // Any key not in the list falls back to bid 1 and offer 2, the same pair as the
                // second case.
                this.bidLockCount = 1;
                this.offerLockCount = 2;
            }
        }
        /// <summary>
        /// Replaces the entry in psClass.SettingsList that the matcher accepts by name with the
        /// given settings collection, and returns true. With no match, the list is unchanged and
        /// the result is false. An exception is logged and also yields false.
        /// </summary>
        private bool UpdateSettingsEntry(ref SettingsHandler.PriceSquawkSettingsClass psClass, SettingsHandler.SettingsCollection settings)
        {
            // The matcher carries the settings to compare against, because the predicate given to
            // FindIndex receives only each list element.
            SettingsMatcher matcher = new SettingsMatcher
            {
                Settings = settings
            };
            try
            {
                int index = psClass.SettingsList.FindIndex(new Predicate<SettingsHandler.SettingsCollection>(matcher.MatchesSettingsName));
                if (index != -1)
                {
                    // FindIndex returns the first match, so only that element is replaced; later
                    // entries that match the same name are left as they are.
                    psClass.SettingsList[index] = matcher.Settings;
                    return true;
                }
            }
            catch (Exception exception)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
            return false;
        }
    }
}
