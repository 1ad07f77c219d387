using System;
using System.Drawing;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        private void TradeAskSoundChanged(object sender,
            EventArgs e)
        {
            try
            {
                bool triggerTune = false;
                string triggerName;

                if ((int) secondaryChannel >= 0)
                {
                    if (midiOutput.IsOpen)
                    {
                        triggerTune = TryResolveSound(AskBox.SelectedItem.ToString(),
                            out triggerName);

                        AskInstrument = this.ResolveProgram(AskBox);
                        midiOutput.SendNoteOff(secondaryChannel, currentPitch, 0);
                        if (AskInstrument <= 127)
                        {
                            midiOutput.SendProgramChange(secondaryChannel, (Midi.Instrument) AskInstrument);
                        }
                        if (sender != null)
                        {
                            TradeAskSound =
                                (string) AskBox.SelectedItem;

                            if (triggerTune)
                            {
                                askPitch = alertLookups[triggerName].Note;

                                if (this.CallbackFlag)
                                {
                                    new Midi.NoteOnOffMessage(midiOutput,
                                        secondaryChannel, (Midi.Pitch) alertLookups[triggerName].Note, options.GlobalVolume,
                                        SyncClock.Time,
                                        SyncClock, noteDuration).SendNow();
                                }
                            }
                            else
                            {
                                askPitch = -1;
                                ScheduleEventTune(7);
                            }
                        }
                    }
                }

                this.ApplyTradeAskMode();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                    System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void SettingsSelectionChanged(object sender,
            EventArgs e)
        {
            try
            {
                SettingsHandler.PriceSquawkSettingsClass userOpts =
                    SettingsHandler.XmlSettings;
                int ind =
                    userOpts.SettingsList.FindIndex(
                        delegate(SettingsHandler.SettingsCollection p)
                        { return p.SettingsName.Equals(comboBoxSettings.SelectedItem.ToString()); });

                saveSettingsButton.Enabled = !comboBoxSettings.SelectedItem.ToString().Equals(StringResolver.ResolveString(-1267783982));
                deleteSettingsButton.Enabled = !comboBoxSettings.SelectedItem.ToString().Equals(StringResolver.ResolveString(-1267783982));

                this.CallbackFlag = false;

                if (ind >= 0)
                {
                    SettingsHandler.SettingsCollection sc = userOpts.SettingsList[ind];

                    this.ApplySettings(sc);

                    this.InitializeSound();
                }
                else
                {
                    MainForm.logger.AddLog(LogEntryType.Error,
                        "Could not find settings for SettingsTitle: " +
                        this.comboBoxSettings.SelectedText);
                }

                this.ResetCenter();

                this.CallbackFlag = true;

                this.alertPending = false;

                this.OnSettingsChanged(new SettingsChangedEventArgs("Load"));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                    System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void NotifySettingsChanged(object sender, EventArgs e)
        {
            this.OnSettingsChanged(new SettingsChangedEventArgs(StringResolver.ResolveString(-1267772707)));
        }

        private void AlertSoundChanged(object sender,
            EventArgs e)
        {
            try
            {
                if ((int)alertChannel >= 0)
                {
                    if (midiOutput.IsOpen)
                    {
                        bool triggerTune;
                        string triggerName;
                        triggerTune =
                            TryResolveSound(AlertBox.SelectedItem.ToString(), out triggerName);

                        alertInstrument = this.ResolveProgram(AlertBox);
                        midiOutput.SendNoteOff(alertChannel, currentPitch, 0);

                        if (alertInstrument <= 127)
                        {
                            midiOutput.SendProgramChange(alertChannel, (Midi.Instrument) alertInstrument);
                        }
                        AlertSound = (string) AlertBox.SelectedItem;

                        if (triggerTune)
                        {
                            alertNote = alertLookups[triggerName].Note;
                            if (this.CallbackFlag)
                            {

                                new Midi.NoteOnOffMessage(midiOutput, alertChannel, (Midi.Pitch) alertLookups[triggerName].Note, options.GlobalVolume, SyncClock.Time,
                                                          SyncClock, noteDuration).SendNow();
                            }
                        }
                        else
                        {
                            alertNote = -1;
                            ScheduleEventTune(6);
                        }
                    }
                }

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void RightSpeakerChanged(object sender,
                                                               EventArgs e)
        {
            try
            {
                RightSpeaker = (string)rightSpeakerComboBox.SelectedItem;

                this.UpdateChannelLevels();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void SettingsMouseClicked(object sender,
            MouseEventArgs e)
        {
            try
            {
                RefreshSettingsList();
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ApplyVolumeControlMode()
        {
            try
            {
                VolumeControlMode v =
                    options.VolumeMode;

                switch (v)
                {
                    case VolumeControlMode.TimeAndSales:
                        timeWindowUpDown.Enabled = false;
                        alertIntervalBox.BackColor = SystemColors.Window;
                        alertCountBox.BackColor = SystemColors.Window;
                        alertVolumeBox.BackColor = SystemColors.Window;

                        timeWindowUpDown.Enabled = false;

                        this.LoadVolumeSettings(this.options.TimeSalesVolumeSettings);

                        break;

                    case VolumeControlMode.VolumeAtPrice:
                        alertIntervalBox.BackColor = SystemColors.Window;
                        alertCountBox.BackColor = SystemColors.Window;
                        alertVolumeBox.BackColor = SystemColors.Window;

                        timeWindowUpDown.Enabled = false;

                        this.LoadVolumeSettings(this.options.VolAtPriceVolumeSettings);

                        break;

                    case VolumeControlMode.VolumeInTime:
                        alertIntervalBox.BackColor = SystemColors.Window;
                        alertCountBox.BackColor = SystemColors.Window;
                        alertVolumeBox.BackColor = SystemColors.Window;

                        timeWindowUpDown.Enabled = true;

                        this.LoadVolumeSettings(this.options.VolInTimeVolumeSettings);
                        break;

                    case VolumeControlMode.SmartVolume:
                        alertIntervalBox.BackColor = SystemColors.Window;
                        alertCountBox.BackColor = SystemColors.Window;
                        alertVolumeBox.BackColor = SystemColors.Window;

                        timeWindowUpDown.Enabled = false;

                        this.LoadVolumeSettings(this.options.SmartVolumeSettings);
                        this.ResetTradeState();
                        break;

                    case VolumeControlMode.VolumeProfileFixed:
                        timeWindowUpDown.Enabled = false;
                        alertIntervalBox.BackColor = SystemColors.Window;
                        alertCountBox.BackColor = SystemColors.Window;
                        alertVolumeBox.BackColor = SystemColors.Window;
                        this.LoadVolumeSettings(this.options.VpVolumeSettings);
                        break;

                    case VolumeControlMode.VolumeProfileRelative:
                        timeWindowUpDown.Enabled = false;
                        alertIntervalBox.BackColor = Color.LimeGreen;
                        alertCountBox.BackColor = Color.LimeGreen;
                        alertVolumeBox.BackColor = Color.LimeGreen;

                        this.LoadVolumeSettings(this.options.RelativeVpVolumeSettings);
                        break;

                    case VolumeControlMode.Auto:
                        timeWindowUpDown.Enabled = true;
                        alertIntervalBox.BackColor = Color.LimeGreen;
                        alertCountBox.BackColor = Color.LimeGreen;
                        alertVolumeBox.BackColor = Color.LimeGreen;

                        this.LoadVolumeSettings(this.options.AutoVolumeSettings);
                        break;

                    case VolumeControlMode.BidOfferVolume:
                        timeWindowUpDown.Enabled = false;
                        alertIntervalBox.BackColor = SystemColors.Window;
                        alertCountBox.BackColor = SystemColors.Window;
                        alertVolumeBox.BackColor = SystemColors.Window;

                        this.LoadVolumeSettings(this.options.BidOfferAlertSettings);
                        break;

                    default:
                        break;
                }
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void LoadVolumeSettings(
            UserOptions.VolumeSettings s)
        {
            try
            {
                alertIntervalBox.Validated -= new EventHandler(this.MinVolValidated);
                alertCountBox.Validated -= new EventHandler(this.MidVolumeChanged);
                alertVolumeBox.Validated -= new EventHandler(this.MaxVolumeChanged);

                tradeSoundsCheckBox.CheckStateChanged -= this.TradeSoundsChanged;
                volumeAlertCheckBox.CheckStateChanged -= this.VolumeAlertModeChanged;

                MinVol = s.MinimumThreshold;
                MidVol = s.MiddleThreshold;
                MaxVol = s.MaximumThreshold;

                alertIntervalBox.Text = s.MinimumThreshold.ToString();
                alertCountBox.Text = s.MiddleThreshold.ToString();
                alertVolumeBox.Text = s.MaximumThreshold.ToString();

                minSoundTrackBar.Value =
                    Math.Min(127, (int)(s.MinimumSoundLevelAdj * 127 / options.GlobalVolume));
                midSoundTrackBar.Value =
                    Math.Min(127, (int)(s.MiddleSoundLevelAdj * 127 / options.GlobalVolume));
                maxSoundTrackBar.Value =
                    Math.Min(127, (int)(s.MaximumSoundLevelAdj * 127 / options.GlobalVolume));

                tradeSoundsCheckBox.Checked = s.EnableTradeSounds;
                volumeAlertCheckBox.Checked = s.VolumeAlertMode != VolumeAlertMode.Off;

                alertIntervalBox.Validated += new EventHandler(this.MinVolValidated);
                alertCountBox.Validated += new EventHandler(this.MidVolumeChanged);
                alertVolumeBox.Validated += new EventHandler(this.MaxVolumeChanged);

                tradeSoundsCheckBox.CheckStateChanged += this.TradeSoundsChanged;
                volumeAlertCheckBox.CheckStateChanged += this.VolumeAlertModeChanged; 
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ToggleIcons(object sender, EventArgs e)
        {
            try
            {
                if (soundMuted)
                {
                    toolbarPlayButton.Image = MainFormResources.GetSoundOnBitmap();
                    actionButton.Image = MainFormResources.GetSoundOnBitmap();
                    this.soundMuted = false;
                }
                else
                {
                    toolbarPlayButton.Image = MainFormResources.GetMutedBitmap();
                    actionButton.Image = MainFormResources.GetMutedBitmap();
                    this.soundMuted = true;
                }

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        
        private void TradeSoundsChanged(object sender, EventArgs e)
        {
            try
            {
                ApplyVolumeSettings();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void VolumeAlertModeChanged(object sender, EventArgs e)
        {
            try
            {
                switch ((VolumeControlMode)options.VolumeMode)
                {
                    case VolumeControlMode.Auto:
                        options.AutoVolumeSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked) ? (int)
                            VolumeAlertMode.OneOff : (int) VolumeAlertMode.Off);
                        break;

                    case VolumeControlMode.SmartVolume:
                        options.SmartVolumeSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked)
                            ? (int)VolumeAlertMode.AlertSequence : (int)VolumeAlertMode.Off);
                        
                        this.ResetTradeState();
                        break;

                    case VolumeControlMode.TimeAndSales:
                        options.TimeSalesVolumeSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked)
                                 ? (int) VolumeAlertMode.AlertSequence
                                 : (int) VolumeAlertMode.Off);
                        break;

                    case VolumeControlMode.VolumeAtPrice:
                        options.VolAtPriceVolumeSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked)
                            ? (int)VolumeAlertMode.AlertSequence : (int)VolumeAlertMode.Off);
                        break;

                    case VolumeControlMode.VolumeInTime:
                        options.VolInTimeVolumeSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked)
                            ? (int)VolumeAlertMode.AlertSequence : (int)VolumeAlertMode.Off);
                        break;

                    case VolumeControlMode.VolumeProfileFixed:
                        options.VpVolumeSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked)
                            ? (int)VolumeAlertMode.AlertSequence : (int)VolumeAlertMode.Off);
                        break;

                    case VolumeControlMode.VolumeProfileRelative:
                        options.RelativeVpVolumeSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked)
                            ? (int)VolumeAlertMode.AlertSequence : (int)VolumeAlertMode.Off);
                        break;

                    case VolumeControlMode.BidOfferVolume:
                        options.BidOfferAlertSettings.VolumeAlertMode =
                            (VolumeAlertMode)
                            ((this.volumeAlertCheckBox.Checked)
                            ? (int)VolumeAlertMode.AlertSequence : (int)VolumeAlertMode.Off);
                        break;

                    default:
                        break;
                }

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void StereoChanged(object sender,
            EventArgs e)
        {
            try
            {
                if (stereoCheckBox.Checked)
                {
                    StereoSelected = true;
                    monoCheckBox.Checked = false;
                    leftSpeakerComboBox.Enabled = true;
                    rightSpeakerComboBox.Enabled = true;
                }
                else
                {
                    StereoSelected = false;
                    leftSpeakerComboBox.Enabled = false;
                    rightSpeakerComboBox.Enabled = false;
                }

                this.ApplySpeakerBalance();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void MonoChanged(object sender,
            EventArgs e)
        {
            try
            {
                if (monoCheckBox.Checked)
                {
                    MonoSelected = true;
                    stereoCheckBox.Checked = false;
                    leftSpeakerRadio2.Enabled = true;
                    leftSpeakerRadio.Enabled = true;
                    leftSpeakerRadio2.Checked = true;
                }
                else
                {
                    MonoSelected = false;
                    leftSpeakerRadio2.Checked = false;
                    leftSpeakerRadio2.Enabled = false;
                    leftSpeakerRadio.Checked = false;
                    leftSpeakerRadio.Enabled = false;
                }

                this.ApplySpeakerBalance();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        
        private void BidAskPitchChanged(object sender,
            EventArgs e)
        {
            try
            {
                BidAskPitchEnabled = this.BidAskPitchCheckBox.Checked;

                this.ApplyRightBidAskMode();

                this.ApplyTradeAskMode();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ApplyTradeAskMode()
        {
            try
            {
                if (AskBox.SelectedItem == null)
                {
                    return;
                }

                string triggerName;
                if (this.TryResolveSound(AskBox.SelectedItem.ToString(),
                    out triggerName))
                {
                    this.offerPitchMode =
                        BidAskMode.PitchOff;
                }
                else
                {
                    if (this.symbolName.ToLower().Contains("offer"))
                    {
                        if (this.symbolName.ToLower().Contains("bid"))
                        {
                            this.offerPitchMode =
                                BidAskPitchEnabled
                                ? BidAskMode.AskPitch
                                : BidAskMode.BidPitch;
                        }

                        this.ResetCenter();
                    }
                    else
                    {
                        this.offerPitchMode =
                            BidAskPitchEnabled
                                ? BidAskMode.BidAsk
                                : BidAskMode.None;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ApplyRightBidAskMode()
        {
            try
            {
                if (BidBox.SelectedItem == null)
                {
                    return;
                }

                string triggerName;
                if (this.TryResolveSound(BidBox.SelectedItem.ToString(),
                    out triggerName))
                {
                    this.alertBidAskMode =
                        BidAskMode.PitchOff;
                }
                else
                {
                    if (this.alertSoundName.ToLower().Contains("offer"))
                    {
                        if (this.alertSoundName.ToLower().Contains("bid"))
                        {
                            this.alertBidAskMode =
                                BidAskPitchEnabled
                                ? BidAskMode.AskPitch
                                : BidAskMode.BidPitch;
                        }

                        this.ResetCenter();
                    }
                    else
                    {
                        this.alertBidAskMode =
                            BidAskPitchEnabled
                                ? BidAskMode.BidAsk
                                : BidAskMode.None;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        
        private void SpeakerModeChanged(object sender, EventArgs e)
        {
            try
            {
                this.ApplySpeakerBalance();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
        
        private void ApplySpeakerBalance()
        {
            try
            {
                if (this.midiOutput == null)
                {
                    return;
                }

                if (!midiOutput.IsOpen)
                {
                    return;
                }
                if (StereoSelected)
                {
                    this.UpdateChannelLevels();

                    this.SendVolumeControl(true);

                    this.SendVolumeControl(false);

                    if ((int) alertChannel > -1)
                    {
                        midiOutput.SendControlChange(alertChannel, Midi.Control.Pan, 63);
                    }

                    ScheduleEventTune(5);
                }
                else if (MonoSelected)
                {
                    this.StereoSelected = false;

                    if (leftSpeakerRadio.Checked)
                    {
                        this.LeftSpeakerSelected = false;

                        if ((int) primaryChannel > -1)
                        {
                            midiOutput.SendControlChange(primaryChannel, Midi.Control.Pan, 127);
                        }

                        if ((int) secondaryChannel > -1)
                        {
                            midiOutput.SendControlChange(secondaryChannel, Midi.Control.Pan, 127);
                        }

                        if ((int) alertChannel > -1)
                        {
                            midiOutput.SendControlChange(alertChannel, Midi.Control.Pan, 127);
                        }

                        PlayNote(secondaryChannel, Midi.Pitch.C4, options.GlobalVolume,
                            false, 0);
                    }
                    else
                    {
                        this.LeftSpeakerSelected = true;
                        if ((int) primaryChannel > -1)
                        {
                            midiOutput.SendControlChange(primaryChannel, Midi.Control.Pan, 0);
                        }

                        if ((int) secondaryChannel > -1)
                        {
                            midiOutput.SendControlChange(secondaryChannel, Midi.Control.Pan, 0);
                        }

                        if ((int) alertChannel > -1)
                        {
                            midiOutput.SendControlChange(alertChannel, Midi.Control.Pan, 0);
                        }

                        PlayNote(primaryChannel, Midi.Pitch.C4, options.GlobalVolume,
                            false, 0);
                    }
                }
                else
                {
                    if ((int) primaryChannel > -1)
                    {
                        midiOutput.SendControlChange(primaryChannel, Midi.Control.Pan, 63);
                    }

                    if ((int) secondaryChannel > -1)
                    {
                        midiOutput.SendControlChange(secondaryChannel, Midi.Control.Pan, 63);
                    }

                    if ((int) alertChannel > -1)
                    {
                        midiOutput.SendControlChange(alertChannel, Midi.Control.Pan, 63);
                    }
                }
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void NumericKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar != (char) 8)
                {
                    e.Handled = !Char.IsNumber(e.KeyChar);
                }

                if (e.KeyChar == (char) Keys.Return)
                {
                    TextBox t = sender as TextBox;
                    if (t != null)
                    {
                        t.Parent.Focus();
                    }
                }
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void MinVolValidated(object sender, EventArgs e)
        {
            try
            {
                MinVol = Convert.ToInt32(alertIntervalBox.Text);

                if (Convert.ToInt32(alertIntervalBox.Text) > MidVol)
                {
                    alertCountBox.Text = Convert.ToString(MinVol);
                    MidVol = MinVol;
                }

                if (Convert.ToInt32(alertIntervalBox.Text) > MaxVol)
                {
                    alertVolumeBox.Text = Convert.ToString(MinVol);
                    MaxVol = MinVol;
                }

                this.PlayNote(primaryChannel, Midi.Pitch.C4, MinSoundVol, false, 0);

                this.ApplyVolumeSettings();

                this.OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
