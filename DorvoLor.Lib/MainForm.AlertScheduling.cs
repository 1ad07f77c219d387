/*
 * Builds the alert sounds as timed MIDI messages on two clocks: SyncClock carries the ping
 * sequence and the five-note trade motif, and midiClock carries the volume and size alerts.
 * SetCurrentAndNextVolumeAlert takes the alertLock and adds PendingAlert entries to callbackQueue,
 * with limits on repeats. DispatchVolumeAlert sends each entry to PlayBidOfferAlert,
 * PlayVolumeAlert or PlaySizeAlert based on its alert type. Outside one-off mode, each of these
 * players sets the instrument, plays two notes or one mapped note, and schedules a
 * CallbackHandlerClockVolumeAlertEvents callback for when the sound ends. It schedules that
 * callback at once when no instrument can be resolved. Every method catches its exceptions and
 * logs them instead of passing them on.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;
using Midi;

namespace DorvoLor.Lib
{
    /// <summary>
    /// Class that derives from Form 
    /// </summary>
    public partial class MainForm : Form
    {
        #region Private Methods

        /// <summary>
        /// Schedules a whole ping on SyncClock, with every event offset from basetime + 10 and
        /// spaced by alertDurationValue (d). With basetime 1000 and d 100, the melodic path plays
        /// notes at 1110, 1210 and 1310, and its callback lands at 1410.
        /// </summary>
        private void SchedulePingSequence(float basetime)
        {
            try
            {
                // Values up to 127 fit the range of a MIDI program number, so they are sent as a
                // melodic instrument. Larger values take the percussion path below.
                if (alertInstrument <= 127)
                {
                    // The program change comes first, at basetime + 10. It is scheduled one full d
                    // before the first note, so the instrument is already switched when that note
                    // sounds.
                    SyncClock.Schedule(new ProgramChangeMessage(midiOutput, alertChannel,
                        (Instrument)alertInstrument, basetime + 10));
                    SyncClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel, Pitch.C4, options.GlobalVolume,
                        basetime + 10 + alertDurationValue, SyncClock, alertDurationValue));
                    SyncClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel, Pitch.C4, options.GlobalVolume,
                        basetime + 10 + alertDurationValue + alertDurationValue, SyncClock, alertDurationValue));

                    // The pedal goes down at the same time as the third note, so that note is held
                    // past its own note-off. It is released one d later.
                    SyncClock.Schedule(new ControlChangeMessage(midiOutput, alertChannel, Midi.Control.SustainPedal,
                        127, (basetime + 10) + alertDurationValue + alertDurationValue + alertDurationValue));
                    SyncClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel, Pitch.C4, options.GlobalVolume,
                        (basetime + 10) + alertDurationValue + alertDurationValue + alertDurationValue, SyncClock,
                        alertDurationValue));
                    // Pedal value 0 lifts the sustain. It lands at the same time as the callback,
                    // so the held third note stops before the next step runs.
                    SyncClock.Schedule(new ControlChangeMessage(midiOutput, alertChannel, Midi.Control.SustainPedal,
                        0, (basetime + 10) + alertDurationValue + alertDurationValue + alertDurationValue + alertDurationValue));
                    // CallbackHandlerClock1 runs once the last scheduled event has been reached,
                    // at basetime + 10 + 4d.
                    SyncClock.Schedule(new CallbackMessage(CallbackHandlerClock1, (basetime + 10) + alertDurationValue + alertDurationValue + alertDurationValue + alertDurationValue));
                }
                else
                {
                    // The instrument number is moved down by 93 and cast to Percussion. For
                    // example, an alertInstrument of 128 gives 35. Percussion messages carry no
                    // channel argument and no program change is needed.
                    var perc = alertInstrument - 93;

                    SyncClock.Schedule(new PercussionMessage(midiOutput, (Percussion)perc,
                        options.GlobalVolume, basetime + 10));
                    // Three hits are spaced d apart with no sustain step. The callback therefore
                    // comes one d earlier than on the melodic path, at basetime + 10 + 3d.
                    SyncClock.Schedule(new PercussionMessage(midiOutput, (Percussion)perc,
                        options.GlobalVolume, basetime + 10 + alertDurationValue));
                    SyncClock.Schedule(new PercussionMessage(midiOutput, (Percussion)perc,
                        options.GlobalVolume, basetime + 10 + alertDurationValue + alertDurationValue));

                    SyncClock.Schedule(new CallbackMessage(CallbackHandlerClock1, (basetime + 10) + alertDurationValue + alertDurationValue + alertDurationValue));
                }
            }
            catch (Exception exp)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exp);
            }
        }

        /// <summary>
        /// Plays a five-note motif on SyncClock that starts from the clock's current time. The
        /// notes go down, centre, up, centre and down around C4 (60), with each note noteDuration
        /// apart after a 10-unit lead-in.
        /// </summary>
        private void ScheduleTradeEvent(string namedAlert)
        {
            try
            {
                var baseNote = 60 /*C4*/;
                var time1 = SyncClock.Time;
                // For one resolved alert name the step is the numeric value of SelectedInterval;
                // for all others it is 3. With a step of 3 the pitches are 57, 60, 63, 60, 57. A
                // null namedAlert throws here and ends up in the catch block below.
                var increment = namedAlert.Equals(StringResolver.ResolveString(-1267782218))
                    ? (int)SelectedInterval
                    : 3;
                // Compares namedAlert against three resolved names to choose the channel. Any name
                // that matches none of them falls back to primaryChannel.
                var instrumentToUse = namedAlert == StringResolver.ResolveString(-1267782212)
                    ? primaryChannel
                    : namedAlert == StringResolver.ResolveString(-1267782246)
                        ? secondaryChannel
                        : namedAlert == StringResolver.ResolveString(-1267782265)
                            ? alertChannel
                            : primaryChannel;

                // Uses the same three comparisons in the same order, so the instrument always
                // pairs with the channel chosen above. An unmatched name gets BidInstrument on
                // primaryChannel.
                var instrumentToUse1 = namedAlert == StringResolver.ResolveString(-1267782212)
                    ? BidInstrument
                    : namedAlert == StringResolver.ResolveString(-1267782246)
                        ? AskInstrument
                        : namedAlert == StringResolver.ResolveString(-1267782265)
                            ? alertInstrument
                            : BidInstrument;

                // The program change is scheduled at time1 itself, 10 units ahead of the first
                // note, so the notes sound with the chosen instrument.
                SyncClock.Schedule(new ProgramChangeMessage(midiOutput, instrumentToUse,
                    (Instrument)instrumentToUse1, time1));
                // With time1 = 0 and noteDuration = 200, the notes start at 10, 210, 410, 610 and
                // 810, and each lasts noteDuration.
                SyncClock.Schedule(new NoteOnOffMessage(midiOutput, instrumentToUse,
                    ToPitch(baseNote - increment), options.GlobalVolume, time1 + 10, SyncClock, noteDuration));
                SyncClock.Schedule(new NoteOnOffMessage(midiOutput, instrumentToUse,
                    ToPitch(baseNote), options.GlobalVolume, time1 + noteDuration + 10, SyncClock, noteDuration));
                SyncClock.Schedule(new NoteOnOffMessage(midiOutput, instrumentToUse,
                    ToPitch(baseNote + increment), options.GlobalVolume, time1 + noteDuration + noteDuration + 10, SyncClock, noteDuration));
                SyncClock.Schedule(new NoteOnOffMessage(midiOutput, instrumentToUse,
                    ToPitch(baseNote), options.GlobalVolume, time1 + noteDuration + noteDuration + noteDuration + 10, SyncClock, noteDuration));
                SyncClock.Schedule(new NoteOnOffMessage(midiOutput, instrumentToUse,
                    ToPitch(baseNote - increment), options.GlobalVolume, time1 + noteDuration + noteDuration + noteDuration + noteDuration + 10, SyncClock, noteDuration));
            }
            catch (Exception exp)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exp);
            }
        }

        /// <summary>
        /// Set the current and the next volume alert time 
        /// </summary>
        /// <param name="type">Volume alert type</param>
        /// <param name="mode">Volume disaply mode</param>
        public void SetCurrentAndNextVolumeAlert(VolumeAlert type, VolumeControlMode mode, VolumeAlert direction = VolumeAlert.None)
        {
            // Any failure, including one from the device query, is logged and the alert is dropped
            // without being queued.
            try
            {
                // Nothing is queued while the MIDI output device is closed or sound is muted.
                // Alerts raised during that time are lost rather than held back for later.
                if (!SoundOutputDevice.Instance.MidiOutputDevice.IsOpen || soundMuted) return;
                // The count-then-enqueue check below runs inside the lock, so two callers cannot
                // both pass the limit and both enqueue.
                lock (alertLock)
                {
                    if (mode == VolumeControlMode.BidOfferVolume)
                    {
                        // In bid/offer mode an alert is skipped if an alert with the same type is
                        // already waiting. Repeats collapse into one pending sound until that one
                        // is taken off the queue.
                        if (callbackQueue.Count(o => o.GetBidAlert() == type) == 0)
                        {
                            // Both the bid and the ask slot hold the same type.
                            // DispatchVolumeAlert switches on the ask slot, and PlaySizeAlert
                            // reads the bid slot.
                            var pendingAlert = new PendingAlert();
                            pendingAlert.SetBidAlert(type);
                            pendingAlert.SetAskAlert(type);
                            pendingAlert.SetMode(mode);
                            // Only this mode stores direction. PlayBidOfferAlert later reads it to
                            // choose pitch, loudness and whether the second note rises.
                            pendingAlert.SetSecondaryAlert(direction);
                            callbackQueue.Enqueue(pendingAlert);
                        }
                    }
                    else
                    {
                        //We keep the last two volume size alerts because there may be a direction and be an initial alert too
                        if (callbackQueue.Count(o => o.GetMode() == mode) < 2)
                        {
                            // This branch runs only while fewer than two alerts of this mode are
                            // waiting. A third one is discarded and does not replace an older one.
                            // The direction argument is not stored here.
                            var pendingAlert = new PendingAlert();
                            pendingAlert.SetBidAlert(type);
                            pendingAlert.SetAskAlert(type);
                            pendingAlert.SetMode(mode);
                            callbackQueue.Enqueue(pendingAlert);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exp);
            }
        }

        /// <summary>
        /// Sends one dequeued alert to its player according to its ask-slot type. time is passed on
        /// as the extra delay before the closing callback. A type with no case is ignored and
        /// schedules no callback.
        /// </summary>
        private void DispatchVolumeAlert(PendingAlert volumeAlert, UserOptions.VolumeSettings alertSound, float time)
        {
            try
            {
                // The three tiers are spaced noteOffset (5) semitones apart: 60, 65 and 70.
                var aPitch = 60 /*C4*/;
                var noteOffset = 5;
                var type = volumeAlert.GetAskAlert();
                switch (type)
                {
                    case VolumeAlert.BelowMinimumVolAtBid:
                    case VolumeAlert.BelowMinimumVolAtOffer:
                    case VolumeAlert.MinimumVolAtBid:
                    case VolumeAlert.MinimumVolAtOffer:
                    case VolumeAlert.MediumVolAtBid:
                    case VolumeAlert.MediumVolAtOffer:
                    case VolumeAlert.MaximumVolAtBid:
                    case VolumeAlert.MaximumVolAtOffer:
                        // All eight bid/offer volume types share a single player, which works out
                        // bid versus offer and the direction from the alert itself.
                        PlayBidOfferAlert(volumeAlert);
                        break;

                    case VolumeAlert.MinimumIncreasing:
                        // Increasing alerts pair each tier with its own level and play a rising
                        // second note.
                        PlayVolumeAlert(alertSound, time, aPitch, alertSound.MinimumSoundLevel, true);
                        break;

                    case VolumeAlert.MiddleIncreasing:
                        PlayVolumeAlert(alertSound, time, aPitch + noteOffset, alertSound.MiddleSoundLevel, true);
                        break;

                    case VolumeAlert.MaximumIncreasing:
                        PlayVolumeAlert(alertSound, time, aPitch + noteOffset + noteOffset, alertSound.MaximumSoundLevel, true);
                        break;

                    case VolumeAlert.MinimumDecreasing:
                        // Decreasing alerts reuse the tier pitches but are one level quieter. The
                        // minimum tier uses two thirds of MinimumSoundLevel in integer arithmetic,
                        // so 90 becomes 60 and 100 becomes 66.
                        PlayVolumeAlert(alertSound, time, aPitch, alertSound.MinimumSoundLevel * 2 / 3, false);
                        break;

                    case VolumeAlert.MiddleDecreasing:
                        PlayVolumeAlert(alertSound, time, aPitch + noteOffset, alertSound.MinimumSoundLevel, false);
                        break;

                    case VolumeAlert.MaximumDecreasing:
                        PlayVolumeAlert(alertSound, time, aPitch + noteOffset + noteOffset, alertSound.MiddleSoundLevel, false);
                        break;

                    case VolumeAlert.BelowMinimumSizeAtBid:
                    case VolumeAlert.BelowMinimumSizeBelowBid:
                        // The size types are grouped in pairs that share a pitch and level; the
                        // last argument selects bid side (true) or offer side (false).
                        // Below-minimum sizes again get two thirds of the minimum level.
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MinimumSoundLevel * 2 / 3, true);
                        break;

                    case VolumeAlert.MinimumSizeAtBid:
                    case VolumeAlert.MinimumSizeBelowBid:
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MinimumSoundLevel, true);
                        break;

                    case VolumeAlert.MediumSizeAtBid:
                    case VolumeAlert.MediumSizeBelowBid:
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MiddleSoundLevel, true);
                        break;

                    case VolumeAlert.MaximumSizeAtBid:
                    case VolumeAlert.MaximumSizeBelowBid:
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MaximumSoundLevel, true);
                        break;

                    case VolumeAlert.BelowMinimumSizeAtOffer:
                    case VolumeAlert.BelowMinimumSizeAboveOffer:
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MinimumSoundLevel * 2 / 3, false);
                        break;

                    case VolumeAlert.MinimumSizeAtOffer:
                    case VolumeAlert.MinimumSizeAboveOffer:
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MinimumSoundLevel, false);
                        break;

                    case VolumeAlert.MediumSizeAtOffer:
                    case VolumeAlert.MediumSizeAboveOffer:
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MiddleSoundLevel, false);
                        break;

                    case VolumeAlert.MaximumSizeAtOffer:
                    case VolumeAlert.MaximumSizeAboveOffer:
                        PlaySizeAlert(time, noteOffset, volumeAlert.GetBidAlert(), alertSound.MaximumSoundLevel, false);
                        break;
                }
            }
            catch (Exception exp)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exp);
            }
        }

        /// <summary>
        /// Plays a bid/offer volume alert on midiClock, starting from the clock's current time. In
        /// one-off mode the sound is handed to PlayTimedSound and no queue callback is scheduled.
        /// </summary>
        private void PlayBidOfferAlert(PendingAlert volumeAlert)
        {
            try
            {
                var midiChannelToUse = alertChannel;
                var timeToScheduleFor = midiClock.Time;
                // These defaults (C4, minimum level, falling second note) remain in effect when
                // the secondary alert matches none of the cases below, for example when it is
                // None.
                var level = options.BidOfferAlertSettings.MinimumSoundLevel;

                var noteTone = 60 /*C4*/;
                var noteOffset = 5;
                var isSoundDirectionBased = false;

                var bidOfferAlert = volumeAlert.GetAskAlert();
                // Only the four AtBid volume types count as bid. Every other type, including those
                // that reach here through unlisted values, uses the offer-side sound.
                var isBidSound = bidOfferAlert == VolumeAlert.BelowMinimumVolAtBid
                    || bidOfferAlert == VolumeAlert.MinimumVolAtBid
                    || bidOfferAlert == VolumeAlert.MediumVolAtBid
                    || bidOfferAlert == VolumeAlert.MaximumVolAtBid;

                var sound = isBidSound
                    ? options.BidAlertSound
                    : options.BidOfferAlertSettings.VolumeAlertSound;

                // An empty or null configured sound falls back to the built-in trade bid or ask
                // sound.
                if (string.IsNullOrEmpty(sound))
                {
                    sound = isBidSound ? TradeBidSound : TradeAskSound;
                }

                // The direction stored by SetCurrentAndNextVolumeAlert chooses the tier. Only the
                // increasing cases make the second note rise; the decreasing cases share the pitch
                // and level of the matching increasing case.
                switch (volumeAlert.GetSecondaryAlert())
                {
                    case VolumeAlert.MinimumIncreasing:
                        noteTone = 60 /*C4*/;
                        level = options.BidOfferAlertSettings.MinimumSoundLevel;
                        isSoundDirectionBased = true;
                        break;

                    case VolumeAlert.MiddleIncreasing:
                        noteTone = 60 + noteOffset;
                        level = options.BidOfferAlertSettings.MiddleSoundLevel;
                        isSoundDirectionBased = true;
                        break;

                    case VolumeAlert.MaximumIncreasing:
                        noteTone = 60 + noteOffset + noteOffset;
                        level = options.BidOfferAlertSettings.MaximumSoundLevel;
                        isSoundDirectionBased = true;
                        break;

                    case VolumeAlert.MaximumDecreasing:
                        noteTone = 60 + noteOffset + noteOffset;
                        level = options.BidOfferAlertSettings.MaximumSoundLevel;
                        break;

                    case VolumeAlert.MiddleDecreasing:
                        noteTone = 60 + noteOffset;
                        level = options.BidOfferAlertSettings.MiddleSoundLevel;
                        break;

                    case VolumeAlert.MinimumDecreasing:
                        noteTone = 60 /*C4*/;
                        level = options.BidOfferAlertSettings.MinimumSoundLevel;
                        break;
                }

                if (options.BidOfferAlertSettings.VolumeAlertMode == VolumeAlertMode.OneOff)
                {
                    PlayTimedSound(sound, level, true);
                }
                else
                {
                    var isTradeAlert = IsKnownSound(sound);

                    // Known sounds take their program number from alertLookups. Any other sound is
                    // looked up by exact text in AlertBox, and the item index found there is used
                    // as the program number.
                    var instrument = isTradeAlert
                      ? alertLookups[sound].Program
                      : AlertBox.FindStringExact(sound);

                    // A negative index means the sound could not be resolved. In that case the
                    // callback is scheduled for now and the method returns without playing, so the
                    // next step still runs.
                    if (instrument >= 0)
                    {
                        // SendNow applies the program change at once rather than through the
                        // clock, so it is in place before the notes scheduled below.
                        new ProgramChangeMessage(midiOutput, alertChannel, (Instrument)instrument, midiClock.Time).SendNow();
                    }
                    else
                    {
                        midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, midiClock.Time));
                        return;
                    }

                    if (isTradeAlert)
                    {
                        // A mapped sound plays one fixed note at its lookup pitch at once, with no
                        // note-off scheduled here. The callback follows noteDuration later.
                        new NoteOnMessage(midiOutput, midiChannelToUse, (Pitch)alertLookups[sound].Note, level, midiClock.Time).SendNow();
                        midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, timeToScheduleFor + noteDuration));
                        return;
                    }

                    if (isSoundDirectionBased)
                    {
                        midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(noteTone), level, timeToScheduleFor,
                            midiClock, alertDurationValue));
                        // The second note starts 20 units after the first one ends. With
                        // alertDurationValue 200 and noteDuration 300, the notes start at +0 and
                        // +220, and the callback runs at +500.
                        midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(noteTone + (int)SelectedInterval), level,
                            timeToScheduleFor + 20 + alertDurationValue, midiClock, alertDurationValue));

                        midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents,
                            timeToScheduleFor + alertDurationValue + noteDuration));
                    }
                    else
                    {
                        midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(noteTone), level, timeToScheduleFor,
                            midiClock, alertDurationValue));
                        // Same timing as the rising case, but the interval is subtracted. For
                        // example, 70 with an interval of 4 gives 66.
                        midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(noteTone - (int)SelectedInterval), level,
                            timeToScheduleFor + 20 + alertDurationValue, midiClock, alertDurationValue));

                        midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, timeToScheduleFor + alertDurationValue + noteDuration));
                    }
                }
            }
            catch (Exception exp)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exp);
            }
        }

        /// <summary>
        /// Plays a directional volume alert at the given pitch and level. time is the delay added
        /// before the closing callback, on top of any note length.
        /// </summary>
        private void PlayVolumeAlert(UserOptions.VolumeSettings volumeSettings, float time, int pitch, int level, bool isSoundDirectionBased)
        {
            try
            {
                var midiChannelToUse = alertChannel;
                var timeToScheduleAt = midiClock.Time;
                // A null setting falls back through ?? and an empty one through the check below,
                // so AlertSound is used in both cases.
                var alertTypeDescription = volumeSettings.VolumeAlertSound ?? AlertSound;

                if (string.IsNullOrEmpty(volumeSettings.VolumeAlertSound))
                {
                    alertTypeDescription = AlertSound;
                }

                // One-off mode ignores pitch and direction, leaves the sound to PlayTimedSound and
                // schedules no queue callback.
                if (volumeSettings.VolumeAlertMode == VolumeAlertMode.OneOff)
                {
                    PlayTimedSound(alertTypeDescription, level, true);
                    return;
                }

                // The instrument lookup and the handling of a negative result match
                // PlayBidOfferAlert.
                var isMappedAlert = IsKnownSound(alertTypeDescription);

                var instrument = isMappedAlert
                    ? alertLookups[alertTypeDescription].Program
                    : AlertBox.FindStringExact(alertTypeDescription);

                if (instrument >= 0)
                {
                    new ProgramChangeMessage(midiOutput, alertChannel, (Instrument)instrument, midiClock.Time).SendNow();
                }
                else
                {
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, midiClock.Time));
                    return;
                }

                if (isMappedAlert)
                {
                    // A mapped sound plays its own single note at the given level. The callback
                    // comes after time alone, with no note length added.
                    new NoteOnMessage(midiOutput, midiChannelToUse, (Pitch)alertLookups[alertTypeDescription].Note, level, midiClock.Time).SendNow();
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, timeToScheduleAt + time));
                    return;
                }

                if (isSoundDirectionBased)
                {
                    // The first note starts now. The second follows 20 units after the first ends
                    // and moves by SelectedInterval: up when isSoundDirectionBased is true, down
                    // otherwise.
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(pitch), level, timeToScheduleAt,
                        midiClock, alertDurationValue));
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(pitch + (int)SelectedInterval), level,
                        timeToScheduleAt + 20 + alertDurationValue, midiClock, alertDurationValue));

                    // The callback is due at alertDurationValue + time, counted from the start of
                    // the first note.
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents,
                        timeToScheduleAt + alertDurationValue + time));
                }
                else
                {
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(pitch), level, timeToScheduleAt,
                        midiClock, alertDurationValue));
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, midiChannelToUse, ToPitch(pitch - (int)SelectedInterval), level,
                        timeToScheduleAt + 20 + alertDurationValue, midiClock, alertDurationValue));

                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents,
                        timeToScheduleAt + alertDurationValue + time));
                }
            }
            catch (Exception exp)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exp);
            }
        }

        /// <summary>
        /// Plays a trade-size alert as two noteDuration-long notes on alertChannel. The final flag
        /// picks the bid sound and a rising pair, or the offer sound and a falling pair.
        /// </summary>
        private void PlaySizeAlert(float time, int noteOffset, VolumeAlert volumeAlertType, int level, bool isBidSoundIfFinTechSound)
        {
            try
            {
                var timeToScheduleAt = midiClock.Time;
                string defaultBidAlertSound = null, defaultOfferAlertSound = null;

                // Enum values below 40 take their sounds from the hit and time-and-sales settings.
                // Values of 40 and above use the below-bid and above-offer trade sounds.
                if ((int)volumeAlertType < 40)
                {
                    defaultBidAlertSound = options.HitAlertSound;
                }
                else
                {
                    defaultBidAlertSound = options.BelowBidTradeSound;
                }

                if ((int)volumeAlertType < 40)
                {
                    defaultOfferAlertSound = options.TimeSalesVolumeSettings.VolumeAlertSound;
                }
                else
                {
                    defaultOfferAlertSound = options.AboveOfferTradeSound;
                }

                // Only one of the two defaults is used, and the flag decides which one.
                var alertTypeDescription = isBidSoundIfFinTechSound ? defaultBidAlertSound : defaultOfferAlertSound;

                if (options.TimeSalesVolumeSettings.VolumeAlertMode == VolumeAlertMode.OneOff)
                {
                    // Both the one-off path and the scheduled path fall back to the trade bid or
                    // ask sound when the chosen setting is empty.
                    if (string.IsNullOrEmpty(alertTypeDescription))
                    {
                        alertTypeDescription = isBidSoundIfFinTechSound ? TradeBidSound : TradeAskSound;
                    }

                    PlayTimedSound(alertTypeDescription, level, true);
                    return;
                }

                if (string.IsNullOrEmpty(alertTypeDescription))
                {
                    alertTypeDescription = isBidSoundIfFinTechSound ? TradeBidSound : TradeAskSound;
                }

                var isMappedAlert = IsKnownSound(alertTypeDescription);

                var instrument = isMappedAlert
                    ? alertLookups[alertTypeDescription].Program
                    : AlertBox.FindStringExact(alertTypeDescription);

                // If the sound cannot be resolved, the method schedules an immediate callback and
                // plays nothing, as the other players do.
                if (instrument >= 0)
                {
                    new ProgramChangeMessage(midiOutput, alertChannel, (Instrument)instrument, midiClock.Time).SendNow();
                }
                else
                {
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents, midiClock.Time));
                    return;
                }

                // A mapped sound keeps its lookup note. Only sounds that are not mapped go through
                // the pitch table below, and a type that is not listed there stays at 60.
                var defaultNoteForMappedSound = isMappedAlert ? alertLookups[alertTypeDescription].Note : 60;
                if (!isMappedAlert)
                {
                    switch (volumeAlertType)
                    {
                        // Bid-side sizes go down as they grow: 65, 60, 55 and 50 from
                        // below-minimum to maximum. Offer-side sizes go up: 55, 60, 65 and 70.
                        case VolumeAlert.BelowMinimumSizeAtBid:
                        case VolumeAlert.BelowMinimumSizeBelowBid:
                            defaultNoteForMappedSound = 60 /*C4*/ + noteOffset;
                            break;

                        case VolumeAlert.MinimumSizeAtBid:
                        case VolumeAlert.MinimumSizeBelowBid:
                            defaultNoteForMappedSound = 60 /*C4*/;
                            break;

                        case VolumeAlert.MediumSizeAtBid:
                        case VolumeAlert.MediumSizeBelowBid:
                            defaultNoteForMappedSound = 60 /*C4*/ - noteOffset;
                            break;

                        case VolumeAlert.MaximumSizeAtBid:
                        case VolumeAlert.MaximumSizeBelowBid:
                            defaultNoteForMappedSound = 60 /*C4*/ - noteOffset - noteOffset;
                            break;

                        case VolumeAlert.BelowMinimumSizeAtOffer:
                        case VolumeAlert.BelowMinimumSizeAboveOffer:
                            defaultNoteForMappedSound = 60 /*C4*/ - noteOffset;
                            break;

                        case VolumeAlert.MinimumSizeAtOffer:
                        case VolumeAlert.MinimumSizeAboveOffer:
                            defaultNoteForMappedSound = 60 /*C4*/;
                            break;

                        case VolumeAlert.MediumSizeAtOffer:
                        case VolumeAlert.MediumSizeAboveOffer:
                            defaultNoteForMappedSound = 60 /*C4*/ + noteOffset;
                            break;

                        case VolumeAlert.MaximumSizeAtOffer:
                        case VolumeAlert.MaximumSizeAboveOffer:
                            defaultNoteForMappedSound = 60 /*C4*/ + noteOffset + noteOffset;
                            break;
                    }
                }

                if (isBidSoundIfFinTechSound)
                {
                    // With noteDuration 200 the notes start at +0 and +220, and the callback lands
                    // at +420 + time, 20 units after the second note ends.
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel, ToPitch(defaultNoteForMappedSound), level, timeToScheduleAt,
                        midiClock, noteDuration));
                    // A mapped sound repeats its same note. Otherwise the bid side rises by the
                    // numeric value of SelectedInterval, for example 50 to 54 with an interval of
                    // 4.
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel,
                        ToPitch(defaultNoteForMappedSound + (isMappedAlert ? 0 : (int)SelectedInterval)), level,
                        timeToScheduleAt + 20 + noteDuration, midiClock, noteDuration));

                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents,
                        timeToScheduleAt + 20 + noteDuration + noteDuration + time));
                }
                else
                {
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel, ToPitch(defaultNoteForMappedSound), level, timeToScheduleAt,
                        midiClock, noteDuration));
                    // The offer side falls by the same interval, for example 70 to 66. Mapped
                    // sounds again repeat their note unchanged.
                    midiClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel,
                        ToPitch(defaultNoteForMappedSound - (isMappedAlert ? 0 : (int)SelectedInterval)), level,
                        timeToScheduleAt + 20 + noteDuration, midiClock, noteDuration));

                    midiClock.Schedule(new CallbackMessage(CallbackHandlerClockVolumeAlertEvents,
                        timeToScheduleAt + 20 + noteDuration + noteDuration + time));
                }
            }
            catch (Exception exp)
            {
                // Errors are logged only. When the exception happens before the callback is
                // scheduled, this method schedules no callback.
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exp);
            }
        }

        #endregion Private Methods
    }
}
