/*
 * Turns volume, bid/offer and time-and-sales alerts, plus squawk words, into MIDI program-change
 * and note messages sent to midiOutput on alertChannel. Each alert method picks a recording name
 * from RecordingVoice or a user-configured sound, then either speaks a threshold number through
 * SpeakNumber or plays one note through PlaySoundNote. alertLookups maps a sound name to the
 * program and note that play it. Sounds are sent at once or scheduled on midiClock, and most paths
 * also schedule a follow-up callback on that clock. The squawkPending and alertPending flags and
 * the options object are shared with the rest of the form, and every method catches and logs its
 * own exceptions.
 */
#region Using directives

using System;
using System.Windows.Forms;

using Midi;
using LomaCons.InstallKey.ClientSide;
using LomaCons.InstallKey.Common;

using DorvoLor.Logger.Logging;

using Timer = System.Windows.Forms.Timer;
using System.Reflection;
using System.Collections.Concurrent;

using System.Linq;

#endregion

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        #region Volume Threshold

        /// <summary>
        /// Picks what to announce for a crossed volume threshold. The settings object supplies the
        /// thresholds, sound levels, voice gender and alert mode. In FullSpeech mode it calls
        /// SpeakNumber with the threshold value; in any other mode it plays one prerecorded note
        /// through PlaySoundNote. Alert values not listed in the switch play nothing.
        /// </summary>
        private void PlayVolumeAlert(PendingAlert alert, UserOptions.VolumeSettings volumeSetting)
        {
            try
            {
                // A non-empty custom VolumeAlertSound takes priority over the built-in recording.
                // Otherwise EnableVolumeMaleVoice chooses between the male and female alert
                // recordings. This sound is used only by the FullSpeech branches that speak a
                // threshold.
                var alertSound = !string.IsNullOrEmpty(volumeSetting.VolumeAlertSound) ? volumeSetting.VolumeAlertSound :
                                 volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleAlert : RecordingVoice.VolumeFemaleAlert;

                var volThresholdAlert = alert.GetAskAlert();

                switch (volThresholdAlert)
                {
                    // Each rising band pairs its threshold with that band's own sound level. For
                    // example, MinimumIncreasing with MinimumThreshold 500 and MinimumSoundLevel
                    // 90 speaks 500 at volume 90.
                    case VolumeAlert.MinimumIncreasing:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(volumeSetting.MinimumThreshold, alertSound, volumeSetting.MinimumSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMin : RecordingVoice.VolumeFemaleMin, volumeSetting.MinimumSoundLevel);

                        break;

                    case VolumeAlert.MiddleIncreasing:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(volumeSetting.MiddleThreshold, alertSound, volumeSetting.MiddleSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMed : RecordingVoice.VolumeFemaleMed, volumeSetting.MiddleSoundLevel);
                        break;

                    case VolumeAlert.MaximumIncreasing:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(volumeSetting.MaximumThreshold, alertSound, volumeSetting.MaximumSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMax : RecordingVoice.VolumeFemaleMax, volumeSetting.MaximumSoundLevel);

                        break;
                    // Here the number passed is 0 and the sound is the "min decreasing" recording
                    // rather than alertSound. In note mode, the same recording goes to
                    // PlaySoundNote.
                    case VolumeAlert.MinimumDecreasing:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(0, volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMinDecreasing : RecordingVoice.VolumeFemaleMinDecreasing, volumeSetting.MinimumSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMinDecreasing : RecordingVoice.VolumeFemaleMinDecreasing, volumeSetting.MinimumSoundLevel);

                        break;

                    // Falling past the middle level uses the minimum threshold, the minimum sound
                    // level and the minimum recording.
                    case VolumeAlert.MiddleDecreasing:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(volumeSetting.MinimumThreshold, alertSound, volumeSetting.MinimumSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMin : RecordingVoice.VolumeFemaleMin, volumeSetting.MinimumSoundLevel);

                        break;

                    // Falling past the maximum level uses the middle threshold, the middle sound
                    // level and the middle recording.
                    case VolumeAlert.MaximumDecreasing:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(volumeSetting.MiddleThreshold, alertSound, volumeSetting.MiddleSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMed : RecordingVoice.VolumeFemaleMed, volumeSetting.MiddleSoundLevel);

                        break;
                }

            }
            catch (Exception e1)
            {
                // Errors are logged with the current method so one failed alert does not stop the
                // caller.
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), e1);
            }
        }

        #endregion

        #region Inside Market event

        /// <summary>
        /// Announces how much volume sits at the inside bid or offer. The alert value decides both
        /// the side (bid or offer) and the size band. FullSpeech mode speaks the band's threshold
        /// with a side-specific sound; other modes play a side-specific single note.
        /// </summary>
        private void PlayBidOfferAlert(PendingAlert alert, UserOptions.VolumeSettings volumeSetting)
        {
            try
            {
                // Set to true only for the four bid-side alert values. Every other value,
                // including all the offer values, is treated as the offer side.
                var isituBid = false;
                var volThresholdAlert = alert.GetAskAlert();

                switch (volThresholdAlert)
                {
                    case VolumeAlert.BelowMinimumVolAtBid:
                    case VolumeAlert.MinimumVolAtBid:
                    case VolumeAlert.MediumVolAtBid:
                    case VolumeAlert.MaximumVolAtBid:

                        isituBid = true;
                        break;
                }

                string waverFile;

                if (isituBid)
                {
                    // The bid side takes its custom sound from options.BidAlertSound, not from the
                    // passed settings. When that is empty it falls back to the male or female bid
                    // recording.
                    var singleBid = string.IsNullOrEmpty(options.BidAlertSound) ? volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleBid : RecordingVoice.VolumeFemaleBid : options.BidAlertSound;
                    waverFile = singleBid;
                }
                else
                    waverFile = string.IsNullOrEmpty(volumeSetting.VolumeAlertSound) ? volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleOrder : RecordingVoice.VolumeFemaleOrder : volumeSetting.VolumeAlertSound;

                // Bid and offer values share each case. The isituBid flag computed above chooses
                // the "Tob" recordings for the bid and the "Offer" recordings for the offer side.
                switch (alert.GetAskAlert())
                {
                    case VolumeAlert.MinimumVolAtBid:
                    case VolumeAlert.MinimumVolAtOffer:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                        {
                            SpeakNumber(volumeSetting.MinimumThreshold, waverFile, volumeSetting.MinimumSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        }
                        else
                            PlaySoundNote(isituBid ? volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMinTob : RecordingVoice.VolumeFemaleMinTob : volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMinOffer : RecordingVoice.VolumeFemaleMinOffer, volumeSetting.MinimumSoundLevel);

                        break;

                    case VolumeAlert.MediumVolAtBid:
                    case VolumeAlert.MediumVolAtOffer:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                        {
                            SpeakNumber(volumeSetting.MiddleThreshold, waverFile, volumeSetting.MiddleSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        }
                        else
                            PlaySoundNote(isituBid ? volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMedTob : RecordingVoice.VolumeFemaleMedTob : volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMedOffer : RecordingVoice.VolumeFemaleMedOffer, volumeSetting.MiddleSoundLevel);

                        break;

                    case VolumeAlert.MaximumVolAtBid:
                    case VolumeAlert.MaximumVolAtOffer:
                        if (volumeSetting.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(volumeSetting.MaximumThreshold, waverFile, volumeSetting.MaximumSoundLevel, volumeSetting.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isituBid ? volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMaxTob : RecordingVoice.VolumeFemaleMaxTob : volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleMaxOffer : RecordingVoice.VolumeFemaleMaxOffer, volumeSetting.MaximumSoundLevel);

                        break;

                    // The below-minimum cases always go through SpeakNumber with 0, in both alert
                    // modes. They use the "not reach bid" recording for the bid and the "below
                    // min" recording for the offer, at the minimum sound level.
                    case VolumeAlert.BelowMinimumVolAtBid:
                    case VolumeAlert.BelowMinimumVolAtOffer:

                        SpeakNumber(0, isituBid ? volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleNotReachBidTob : RecordingVoice.VolumeFemaleNotReachBidTob : volumeSetting.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleBelowMin : RecordingVoice.VolumeFemaleBelowMin, volumeSetting.MinimumSoundLevel, volumeSetting.EnableVolumeMaleVoice);

                        break;
                }
            }
            catch (Exception e1)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), e1);
            }
        }

        /// <summary>
        /// Announces a time-and-sales trade by size band and side, using
        /// options.TimeSalesVolumeSettings. Below-bid and at-bid alerts share waverFile, and
        /// above-offer and at-offer alerts share offerWaverFile. In note mode, isAtbidPrice rather
        /// than the alert value chooses the recording.
        /// </summary>
        private void PlayTimeSalesAlert(PendingAlert alert, bool isAtbidPrice)
        {
            try
            {
                // Alert values whose integer value is 40 or more take BelowBidTradeSound and
                // AboveOfferTradeSound. Lower values take HitAlertSound and the time-and-sales
                // VolumeAlertSound.
                var waverFile = (int)alert.GetAskAlert() >= 40 ? options.BelowBidTradeSound : options.HitAlertSound;
                var offerWaverFile = (int)alert.GetAskAlert() >= 40 ? options.AboveOfferTradeSound : options.TimeSalesVolumeSettings.VolumeAlertSound;

                // An empty configured sound falls back to the "traded below bid" recording for the
                // male or female voice.
                waverFile = string.IsNullOrEmpty(waverFile) ?
                                options.TimeSalesVolumeSettings.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleTradedBelowBid : RecordingVoice.VolumeFemaleTradedBelowBid : waverFile;

                // An empty offer sound falls back to the "traded above offer" recording for the
                // chosen voice.
                offerWaverFile = string.IsNullOrEmpty(offerWaverFile) ?
                                options.TimeSalesVolumeSettings.EnableVolumeMaleVoice ? RecordingVoice.VolumeMaleTradedAboveOffer : RecordingVoice.VolumeFemaleTradedAboveOffer : offerWaverFile;

                switch (alert.GetAskAlert())
                {
                    // Below-minimum trades speak 0 with the side's sound at the minimum sound
                    // level. In note mode they play one of two "not below / not above" recordings,
                    // chosen by isAtbidPrice.
                    case VolumeAlert.BelowMinimumSizeBelowBid:
                    case VolumeAlert.BelowMinimumSizeAtBid:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(0, waverFile, options.TimeSalesVolumeSettings.MinimumSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleNotBelow : RecordingVoice.VolumeFemaleNotAboveBuy, options.TimeSalesVolumeSettings.MinimumSoundLevel);
                        break;
                    case VolumeAlert.BelowMinimumSizeAboveOffer:
                    case VolumeAlert.BelowMinimumSizeAtOffer:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(0, offerWaverFile, options.TimeSalesVolumeSettings.MinimumSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleNotBelow : RecordingVoice.VolumeFemaleNotAboveBuy, options.TimeSalesVolumeSettings.MinimumSoundLevel);
                        break;
                    // The minimum, medium and maximum bands speak their matching threshold at
                    // their matching sound level. For example, MediumSizeAtBid speaks
                    // MiddleThreshold at MiddleSoundLevel using waverFile.
                    case VolumeAlert.MinimumSizeBelowBid:
                    case VolumeAlert.MinimumSizeAtBid:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(options.TimeSalesVolumeSettings.MinimumThreshold, waverFile, options.TimeSalesVolumeSettings.MinimumSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleTradedMin : RecordingVoice.VolumeFemaleTradedMinBelowBid, options.TimeSalesVolumeSettings.MinimumSoundLevel);
                        break;
                    case VolumeAlert.MinimumSizeAboveOffer:
                    case VolumeAlert.MinimumSizeAtOffer:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(options.TimeSalesVolumeSettings.MinimumThreshold, offerWaverFile, options.TimeSalesVolumeSettings.MinimumSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleTradedMin : RecordingVoice.VolumeFemaleTradedMinBelowBid, options.TimeSalesVolumeSettings.MinimumSoundLevel);
                        break;
                    case VolumeAlert.MediumSizeBelowBid:
                    case VolumeAlert.MediumSizeAtBid:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(options.TimeSalesVolumeSettings.MiddleThreshold, waverFile, options.TimeSalesVolumeSettings.MiddleSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleTradedMed : RecordingVoice.VolumeFemaleTradedMedBuyPrice, options.TimeSalesVolumeSettings.MiddleSoundLevel);
                        break;
                    case VolumeAlert.MediumSizeAboveOffer:
                    case VolumeAlert.MediumSizeAtOffer:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(options.TimeSalesVolumeSettings.MiddleThreshold, offerWaverFile, options.TimeSalesVolumeSettings.MiddleSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleTradedMed : RecordingVoice.VolumeFemaleTradedMedBuyPrice, options.TimeSalesVolumeSettings.MiddleSoundLevel);
                        break;
                    case VolumeAlert.MaximumSizeBelowBid:
                    case VolumeAlert.MaximumSizeAtBid:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(options.TimeSalesVolumeSettings.MaximumThreshold, waverFile, options.TimeSalesVolumeSettings.MaximumSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleTradedMax : RecordingVoice.VolumeFemaleTradedMaxBuyPrice, options.TimeSalesVolumeSettings.MaximumSoundLevel);
                        break;
                    case VolumeAlert.MaximumSizeAboveOffer:
                    case VolumeAlert.MaximumSizeAtOffer:
                        if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.FullSpeech)
                            SpeakNumber(options.TimeSalesVolumeSettings.MaximumThreshold, offerWaverFile, options.TimeSalesVolumeSettings.MaximumSoundLevel, options.TimeSalesVolumeSettings.EnableVolumeMaleVoice);
                        else
                            PlaySoundNote(isAtbidPrice ? RecordingVoice.VolumeFemaleTradedMax : RecordingVoice.VolumeFemaleTradedMaxBuyPrice, options.TimeSalesVolumeSettings.MaximumSoundLevel);
                        break;
                }
            }
            catch (Exception e1)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), e1);
            }
        }

        /// <summary>
        /// Plays a single prerecorded alert note at once at the given velocity. It then schedules
        /// the volume-alert callback, so a follow-up always runs.
        /// </summary>
        private void PlaySoundNote(string note, int volume)
        {
            try
            {
                // An unknown note name sends nothing, but the callback below is still scheduled at
                // the current clock time. The alert chain therefore carries on.
                if (alertLookups.ContainsKey(note))
                {
                    // Both messages use 0 as their time and are sent now, not queued. The program
                    // change goes first so the note plays on the looked-up instrument.
                    new ProgramChangeMessage(midiOutput, alertChannel, (Midi.Instrument)alertLookups[note].Program, 0)
                        .SendNow();
                    new NoteOnMessage(midiOutput, alertChannel, (Midi.Pitch)alertLookups[note].Note, volume, 0)
                        .SendNow();
                    // The callback is placed 70 clock units after the current time, which leaves
                    // room for the note before the next step.
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, midiClock.Time + 70));
                }
                else
                {
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, midiClock.Time));
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        #endregion

        #region Squawk Mode

        /// <summary>
        /// Plays one squawk sound on the alert channel. It schedules the squawk callback and may
        /// mark a squawk as pending.
        /// </summary>
        private void PlaySquawk(string note)
        {
            try
            {
                // Sounds whose names start with "EBA" are skipped when bid/ask alerts are turned
                // off. A squawk callback 10 units ahead is still scheduled, and squawkPending is
                // left unchanged.
                if (!options.EnableBidAskAlert && note.StartsWith("EBA"))
                {
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, midiClock.Time + 10));
                    return;
                }

                // Velocity comes from the trade volume when SquawkUseTradeSoundVolume is set,
                // otherwise from the global volume.
                var vol = options.SquawkUseTradeSoundVolume ? tradeVolume : options.GlobalVolume;

                if (alertLookups.ContainsKey(note))
                {
                    new ProgramChangeMessage(midiOutput, alertChannel, (Midi.Instrument)alertLookups[note].Program, 0)
                        .SendNow();
                    new NoteOnMessage(midiOutput, alertChannel, (Midi.Pitch)alertLookups[note].Note, vol, 0)
                        .SendNow();
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, midiClock.Time + 70));
                }
                else
                {
                    // An unknown sound still schedules the squawk callback at the current time.
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, midiClock.Time));
                }

                // squawkPending is set only when no inside-market event is held and the velocity
                // is above zero. For example, with GlobalVolume 0 the flag stays as it was.
                if (insideMarketEvent != default(InsideMarketEvent) || vol <= 0) return;
                squawkPending = true;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Schedules several words one after another from a single starting time. It then schedules
        /// the squawk callback after the last word and sets squawkPending. Null or empty entries
        /// are skipped and take no time.
        /// </summary>
        private void PlayWordSequence(string[] inputArray, int volume)
        {
            try
            {
                var clock = midiClock.Time;

                var i = 0;

                foreach (var data in inputArray.Where(data => !string.IsNullOrEmpty(data)))
                {
                    // i is the offset from now for this word. PlayWord adds it to the clock time
                    // it reads itself.
                    PlayWord(data, volume, i);

                    // The Exch recording advances the offset by 30, and every other word by 80.
                    // For example, ["A", Exch, "B"] plays at 0, 80 and 110, and the callback lands
                    // at clock+190.
                    if (data.Equals(RecordingVoice.Exch))
                        i += 30;
                    else
                        i += 80;
                }

                // The callback is based on the clock time captured before the loop. With no
                // playable entries it falls at that time itself.
                midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, clock + i));

                squawkPending = true;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Schedules words with gaps sized by word length: 1 character gives 30, 2 gives 40, 3
        /// gives 50, and 4 or more give 70. It ends with the volume-alert callback. Unlike
        /// PlayWordSequence, it does not touch squawkPending.
        /// </summary>
        private void PlayWordsWithPauses(string[] inputArray, int volume)
        {
            try
            {
                var clock = midiClock.Time;

                var i = 0;

                foreach (var data in inputArray)
                {
                    // A null or empty entry ends the sequence. That entry plays the female alert
                    // recording, adds 45, and the break leaves the foreach.
                    if (!string.IsNullOrEmpty(data))
                    {
                        PlayWord(data, volume, i);

                        // Example: ["5", "00", ""] plays "5" at 0 and "00" at 30, plays the alert
                        // at 70 and stops. The callback falls at clock+115.
                        switch (data.Length)
                        {
                            case 1: i += 30; break;
                            case 2: i += 40; break;
                            case 3: i += 50; break;
                            case 4: i += 70; break;
                            default: i += 70; break;
                        }
                    }
                    else
                    {
                        PlayWord(RecordingVoice.VolumeFemaleAlert, volume, i);

                        i += 45;
                        break;
                    }
                }
                midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, clock + i));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Schedules one sound at the current clock time plus incrementByInMillisec, without
        /// sending anything at once. A name that resolves to a negative instrument index is
        /// silently skipped, and this method schedules no callback.
        /// </summary>
        private void PlayWord(string note, int volume, int incrementByInMillisec)
        {
            try
            {
                var clockTime = midiClock.Time + incrementByInMillisec;

                var containsVoice = false;

                if (IsKnownSound(note))
                    containsVoice = true;

                // Known sounds take their program from alertLookups. Other names are looked up by
                // exact text in AlertBox, and the index found is used as the instrument number.
                var selectedInstrument =
                    containsVoice ? alertLookups[note].Program : AlertBox.FindStringExact(note);
                if (selectedInstrument >= 0)
                {
                    var pcMsg =
                        new ProgramChangeMessage(midiOutput, alertChannel, (Midi.Instrument)selectedInstrument,
                            clockTime);

                    if (containsVoice)
                    {
                        var noteOnMessage = new NoteOnMessage(midiOutput, alertChannel, (Midi.Pitch)alertLookups[note].Note, volume,
                            clockTime);

                        // The program change is queued before the note so that, at the same
                        // timestamp, the note sounds on the chosen instrument. Known voices get a
                        // bare NoteOn with no scheduled note-off.
                        midiClock.Schedule(pcMsg);
                        midiClock.Schedule(noteOnMessage);
                    }
                    else
                    {
                        // Names found only in AlertBox play C4 as a NoteOnOff lasting 70 units on
                        // midiClock.
                        const Pitch pitch = Pitch.C4;
                        var noteOnOffMsg = new NoteOnOffMessage(midiOutput, alertChannel, pitch, volume, clockTime,
                            midiClock, 70);
                        midiClock.Schedule(pcMsg);
                        midiClock.Schedule(noteOnOffMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Works like PlayWord but always starts at the current clock time, and its C4 fallback
        /// note lasts 100 units. When exr is true it also schedules the squawk callback 100 units
        /// ahead.
        /// </summary>
        private void PlayTimedSound(string note, int volume, bool exr)
        {
            try
            {
                var containsVoice = false;

                if (IsKnownSound(note))
                    containsVoice = true;

                var selectedInstrument =
                    containsVoice ? alertLookups[note].Program : AlertBox.FindStringExact(note);
                if (selectedInstrument >= 0)
                {
                    var clockTime = midiClock.Time + 0;

                    var pcMsg =
                        new ProgramChangeMessage(midiOutput, alertChannel, (Midi.Instrument)selectedInstrument,
                            clockTime);

                    if (containsVoice)
                    {
                        var noteOnMessage = new NoteOnMessage(midiOutput, alertChannel, (Midi.Pitch)alertLookups[note].Note, volume,
                            clockTime);

                        midiClock.Schedule(pcMsg);
                        midiClock.Schedule(noteOnMessage);
                    }
                    else
                    {
                        const Pitch pitch = Pitch.C4;
                        var noteOnOffMsg = new NoteOnOffMessage(midiOutput, alertChannel, pitch, volume, clockTime,
                            midiClock, 100);
                        midiClock.Schedule(pcMsg);
                        midiClock.Schedule(noteOnOffMsg);
                    }
                    // With exr false and a resolved sound, no callback is scheduled. An unresolved
                    // sound schedules one at the current time whatever exr is.
                    if (exr)
                        midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, midiClock.Time + 100));
                }
                else
                {
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, midiClock.Time));
                }

            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// The clock calls this without guaranteeing the UI thread. ResetCenter is therefore posted
        /// with BeginInvoke when a different thread calls, and run directly otherwise.
        /// </summary>
        public void CallbackHandlerClock1(float time)
        {
            try
            {
                if (InvokeRequired)
                    BeginInvoke(new MethodInvoker(ResetCenter));
                else
                    ResetCenter();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Target of every squawk-callback schedule in this file. It clears alertPending and leaves
        /// squawkPending as it is.
        /// </summary>
        public void CallbackHandlerClockSquawkEvents(float time)
        {
            try
            {
                alertPending = false;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }

        #endregion
    }
}
