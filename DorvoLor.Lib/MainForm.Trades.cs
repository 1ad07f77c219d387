/*
 * Turns each trade (price, volume, time) into running tallies and sends MIDI sound and UI updates
 * from them. ProcessTrade runs four steps in order: volume at the current price, one-second time
 * buckets summed over a rolling window, a per-price volume profile capped at a configured number
 * of active levels, and a relative volume profile whose maximum sets three scaled thresholds.
 * These steps share fields such as volumeAtPrice, volumeInTime, m_LastTradeSeconds, lastBidIndex
 * and maxVolume. The other methods send pan changes, trade and alert notes and scheduled tunes on
 * SyncClock, or record inside bid/ask and queue depth events under locks. Most methods catch and
 * log their own exceptions, so a failure ends only that step.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Midi;
using DorvoLor.Logger.Logging;

// ReSharper disable SuggestVarOrType_SimpleTypes
// ReSharper disable SuggestVarOrType_BuiltInTypes
// ReSharper disable SuggestVarOrType_Elsewhere

namespace DorvoLor.Lib
{
    public partial class MainForm
    {
        /// <summary>
        /// Handles one trade by running the steps in a fixed order. HandlePriceChange must run
        /// first because the else branch below reads the volumeAtPrice it has just updated. Each
        /// helper catches its own errors, so one failing step is logged and the later steps still
        /// run.
        /// </summary>
        private void ProcessTrade(double eventPrice, long eventVolume, DateTime eventDateTime)
        {
            try
            {
                HandlePriceChange(eventPrice, eventVolume);

                RollTimeBucket(eventPrice, eventVolume, eventDateTime);

                // The per-price profile is kept only when smart-volume trade sounds or a
                // smart-volume alert mode is on. Otherwise lastTradeVolume falls back to the
                // running total at the current price.
                if (options.SmartVolumeSettings.EnableTradeSounds || (int) options.SmartVolumeSettings.VolumeAlertMode > 0)
                {
                    AddVolumeAtPrice(eventPrice, eventVolume);
                }
                else
                    lastTradeVolume = volumeAtPrice;

                // Runs for every trade, whatever the sound settings are.
                UpdateVolumeMaximum(eventPrice, eventVolume);
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

           
        }

        /// <summary>
        /// Adds the trade to the relative volume profile and keeps the returned value in
        /// lastVolumeTotal. Thresholds are recomputed whenever the stored MaximumThreshold differs
        /// from the profile's Max. ApplyVolumeThresholds stores Max scaled by
        /// VolumeProfileMaxMultipler, so the two stay equal only when that product truncates back
        /// to Max. For example, with a multiplier of 0.8 and Max 1000 the threshold becomes 800,
        /// and the recompute runs again on the next trade.
        /// </summary>
        private void UpdateVolumeMaximum(double eventPrice, long eventVolume)
        {
            try
            {
                long max;
                lastVolumeTotal = volumeProfileList.Add(eventPrice, eventVolume);
                max = volumeProfileList.Max;

                if (options.RelativeVpVolumeSettings.MaximumThreshold != max)
                {
                    ApplyVolumeThresholds();
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Derives the three relative thresholds from the profile's current maximum. Each product
        /// is truncated by the cast to long: with Max 1000 and a multiplier of 0.333, the threshold
        /// is 333.
        /// </summary>
        private void ApplyVolumeThresholds()
        {
            try
            {
                var max = volumeProfileList.Max;
                options.RelativeVpVolumeSettings.MinimumThreshold = (long)(max * options.VolumeProfileMinMultipler);
                options.RelativeVpVolumeSettings.MiddleThreshold = (long)(max * options.VolumeProflieMidMultiplier);
                options.RelativeVpVolumeSettings.MaximumThreshold = (long)(max * options.VolumeProfileMaxMultipler);
                // Invoke runs UpdateUIVolumeSettings on the UI thread and blocks this thread until
                // it returns. It is only done in VolumeProfileRelative mode, where these
                // thresholds are the active volume settings.
                if (options.VolumeMode == VolumeControlMode.VolumeProfileRelative)
                {
                    Invoke(new MethodInvoker(UpdateUIVolumeSettings));
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            
            
        }

        /// <summary>
        /// Keeps a running volume total for trades at centerPrice. A trade more than 1e-7 away from
        /// centerPrice resets the total, bidCount and lastAlertLevel before its own volume is
        /// added. For example, with centerPrice 100.25 and a total of 40, a 5-lot at 100.25 makes
        /// 45, while a 5-lot at 100.50 makes 5.
        /// </summary>
        private void HandlePriceChange(double eventPrice, long eventVolume)
        {
            try
            {
                if (Math.Abs(eventPrice - centerPrice) > 0.0000001)
                {
                    volumeAtPrice = 0;
                    bidCount = 0;
                    lastAlertLevel = 0;
                }

                volumeAtPrice = volumeAtPrice + eventVolume;
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
           
        }

        /// <summary>
        /// Groups trades into whole-second buckets, using whole seconds counted from
        /// DateTime.MinValue. A trade in the same second as the last one adds to the open bucket. A
        /// trade in a new second closes the previous bucket into the time-and-sales list and starts
        /// a new one.
        /// </summary>
        private void RollTimeBucket(double eventPrice, long eventVolume, DateTime eventDateTime)
        {
            try
            {
                var eventTimeSeconds = eventDateTime.Ticks / TimeSpan.TicksPerSecond;
                if (eventTimeSeconds == m_LastTradeSeconds)
                {
                    m_TradeEventVolume = m_TradeEventVolume + eventVolume;
                    volumeInTime = volumeInTime + eventVolume;
                }
                else
                {
                    // The closed bucket is stamped with m_LastTradeSeconds inside
                    // RecordTimeAndSale, so that field must only be moved forward after this call.
                    // RecordTimeAndSale also rebuilds volumeInTime from the entries it keeps, and
                    // the next line adds the new bucket's first trade on top.
                    RecordTimeAndSale(centerPrice, m_TradeEventVolume, eventTimeSeconds);
                    m_TradeEventVolume = eventVolume;
                    volumeInTime = volumeInTime + m_TradeEventVolume;
                    m_LastTradeSeconds = eventTimeSeconds;
                    // The smoothed volume is updated once per new second, and only when
                    // auto-volume trade sounds or an auto-volume alert mode is on. It receives the
                    // window total including the new bucket's first trade.
                    if (options.AutoVolumeSettings.EnableTradeSounds || (int) options.AutoVolumeSettings.VolumeAlertMode > 0)
                        UpdateSmoothedVolume(volumeInTime);
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            
        }

        /// <summary>
        ///     Records the entry of the time bucket just ended and removes the entries older than the time window
        /// before timeSeconds, the second of the trade that starts the next bucket.
        /// Trades are added in order (by time) so they will always be in order.
        /// </summary>
        private void RecordTimeAndSale(double price, long volume, long timeSeconds)
        {
            try
            {
                // The entry is stamped with the second of the bucket being closed, not with
                // timeSeconds.
                var AddTimeAndSalesEvent = new TimeAndSales
                {
                    Time = new DateTime(m_LastTradeSeconds * TimeSpan.TicksPerSecond),
                    Vol = volume,
                    Price = price
                };

                // The cutoff is the start of the new bucket's second minus TimeWindow seconds.
                // Entries at or before it are dropped.
                var CutOff = new DateTime(timeSeconds * TimeSpan.TicksPerSecond).Subtract(TimeSpan.FromSeconds(TimeWindow));
                timeAndSalesList.Add(AddTimeAndSalesEvent);
                if (timeAndSalesList.Count > 0)
                {
                    // Scans backward from the newest entry, summing the volumes of entries later
                    // than the cutoff, and stops at the first entry at or before it. This relies
                    // on ascending time order, so everything from index 0 to the stop index is
                    // stale. For example, with a 10-second window, entries at seconds 90, 95 and
                    // 100, and timeSeconds 101, the cutoff is 91. The scan keeps 100 and 95, stops
                    // at 90, removes one entry, and volumeInTime becomes the volume at 95 plus the
                    // volume at 100.
                    var numberOfTradesToRemove = timeAndSalesList.Count - 1;
                    volumeInTime = 0;
                    while ((numberOfTradesToRemove >= 0) &&
                           (timeAndSalesList[numberOfTradesToRemove].Time.CompareTo(CutOff) > 0))
                    {
                        volumeInTime = volumeInTime + timeAndSalesList[numberOfTradesToRemove].Vol;
                        numberOfTradesToRemove--;
                    }
                    // A stop index of -1 means every entry lies inside the window, so nothing is
                    // removed.
                    if (numberOfTradesToRemove > -1)
                        timeAndSalesList.RemoveRange(0, numberOfTradesToRemove + 1);
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            
        }

        /// <summary>
        /// Adds a trade to the per-price volume profile under profileLock. The lock object is
        /// copied to a local first, so Exit releases the same object Enter took.
        /// </summary>
        private void AddVolumeAtPrice(double eventPrice, long eventVolume)
        {
            try
            {
                var padLock = profileLock;
                Monitor.Enter(padLock);
                try
                {
                    // Price levels match when they lie within 1e-8 of each other. A price with no
                    // match gets a new entry appended at the end of the list.
                    var index = volumeProfiles.FindIndex(v => Math.Abs(v.Price - eventPrice) < 0.00000001);
                    // The index of the previous trade's level is saved before lastBidIndex moves.
                    // TrimVolumeProfile uses it to tell whether price rose or fell.
                    var lastVolumeIndex = lastBidIndex;
                    if (index > -1)
                    {
                        // lastTradeVolume takes the cumulative volume at the traded level, not the
                        // size of this trade.
                        volumeProfiles[index].Vol = volumeProfiles[index].Vol + eventVolume;
                        lastTradeVolume = volumeProfiles[index].Vol;
                        lastBidIndex = index;
                    }
                    else
                    {
                        volumeProfiles.Add(new VolumeProfile { Price = eventPrice, Vol = eventVolume });
                        lastTradeVolume = eventVolume;
                        lastBidIndex = volumeProfiles.Count - 1;
                    }

                    TrimVolumeProfile(eventPrice, lastVolumeIndex);
                }
                finally
                {
                    Monitor.Exit(padLock);
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Raises maxVolume from the level just traded. When more levels hold volume than
        /// options.SmartVolumeRange allows, it zeroes one edge level: the lowest level when price
        /// moved up, and the highest level when price moved down. Zeroed levels stay in the list
        /// and stop counting toward the limit. If the price is unchanged, nothing is trimmed.
        /// </summary>
        private void TrimVolumeProfile(double price, int lastVolumeIndex)
        {
            try
            {
                if (volumeProfiles[lastBidIndex].Vol > maxVolume)
                    maxVolume = volumeProfiles[lastBidIndex].Vol;

                // The count includes the level just added or updated by AddVolumeAtPrice, because
                // it is added before this call.
                if (volumeProfiles.Count(x => x.Vol > 0) > options.SmartVolumeRange)
                {
                    var lastPrice = volumeProfiles[lastVolumeIndex].Price;
                    var maxIndex = volumeProfiles.Count;
                    // The loop leaves maxIndex on the lowest-priced level with volume below price,
                    // and minIndex on the highest-priced level with volume above 0, despite the
                    // names. For example, with a range of 3, levels 100, 101 and 102 holding
                    // volume, and a new trade at 103 after 102, four levels are active. Price
                    // rose, so level 100 is zeroed.
                    var maxPrice = price;
                    double minPrice = 0;
                    var minIndex = 0;
                    // maxVolume is rebuilt from every level before the trim, so it can still
                    // include the volume of the level zeroed just below.
                    maxVolume = 0;
                    for (var index = 0; index < volumeProfiles.Count; index++)
                    {
                        if (volumeProfiles[index].Price < maxPrice && volumeProfiles[index].Vol > 0)
                        {
                            maxPrice = volumeProfiles[index].Price;
                            maxIndex = index;
                        }
                        if (volumeProfiles[index].Price > minPrice && volumeProfiles[index].Vol > 0)
                        {
                            minPrice = volumeProfiles[index].Price;
                            minIndex = index;
                        }
                        if (volumeProfiles[index].Vol > maxVolume)
                            maxVolume = volumeProfiles[index].Vol;
                    }
                    if (price > lastPrice)
                    {
                        volumeProfiles[maxIndex].Vol = 0;
                        volumeProfiles[maxIndex].FixedState = 0;
                    }
                    else if (price < lastPrice)
                    {
                        volumeProfiles[minIndex].Vol = 0;
                        volumeProfiles[minIndex].FixedState = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Sends a MIDI pan change for bid or offer activity, and skips silently if either channel
        /// is unset (negative) or sound is disabled. On the 0-127 pan scale, 0 is hard left, 127 is
        /// hard right and 63 is near centre.
        /// </summary>
        private void SendVolumeControl(bool newPrice)
        {
            int pitchNumber;
            try
            {
                if (secondaryChannel < 0 || primaryChannel < 0)
                    return;

                if (!soundEnabled)
                    return;

                if (newPrice)
                {
                    // Lock counts 0 and 3 pan near centre, 1 pans left and 2 pans right. Any other
                    // count pans bids fully left.
                    switch (bidLockCount)
                    {
                        case 0:
                            pitchNumber = 63;
                            break;
                        case 1:
                            pitchNumber = 0;
                            break;
                        case 2:
                            pitchNumber = 127;
                            break;
                        case 3:
                            pitchNumber = 63;
                            break;
                        default:
                            pitchNumber = 0;
                            break;
                    }
                    midiOutput.SendControlChange(primaryChannel, Midi.Control.Pan, pitchNumber);
                }
                else
                {
                    // The offer side uses the same mapping on the secondary channel, except that
                    // any other count pans fully right.
                    switch (offerLockCount)
                    {
                        case 0:
                            pitchNumber = 63;
                            break;
                        case 1:
                            pitchNumber = 0;
                            break;
                        case 2:
                            pitchNumber = 127;
                            break;
                        case 3:
                            pitchNumber = 63;
                            break;
                        default:
                            pitchNumber = 127;
                            break;
                    }
                    midiOutput.SendControlChange(secondaryChannel, Midi.Control.Pan, pitchNumber);
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            
        }

        /// <summary>
        /// Looks for a configured alert price that was hit exactly or crossed since centerPrice,
        /// then hands the result to TriggerAlert. With alert sounds off, the alert flag stays
        /// false, so TriggerAlert returns false. If an exception occurs, the method returns true.
        /// </summary>
        private bool CheckPriceAlerts(double eventPrice)
        {
            bool alert = false;
            var alertPrice = eventPrice;
            try
            {
                if (alertSoundsFlag)
                {
                    if(AlertsList.FindIndex(m => Math.Abs(m - eventPrice) < 0.0000001) >= 0)
                        return TriggerAlert(eventPrice, true);  
                    // The number of steps is the move in ticks, truncated. For example, with
                    // centerPrice 100.00, tickSize 0.25 and a trade at 100.80, 0.80 / 0.25 = 3.2
                    // gives 3 steps: 100.25, 100.50 and 100.75.
                    var upTicks = (int)(Math.Abs(eventPrice - centerPrice) / tickSize);
                    if(eventPrice > centerPrice)
                    {
                        // The first alert price met walking away from centerPrice wins, and its
                        // price, not the trade price, is reported.
                        for(var i = 1; i <= upTicks; i++)
                        {
                            var StepPrice = centerPrice + (i * tickSize);
                            if(AlertsList.FindIndex(m => Math.Abs(m - StepPrice) < 0.0000001) >= 0)
                            {
                                alert = true;
                                alertPrice = StepPrice;
                                break;
                            }
                        }
                    }
                    if(eventPrice < centerPrice)
                    {
                        // Walks downward in the same way when the trade is below centerPrice.
                        for(var i = 1; i <= upTicks; i++)
                        {
                            var StepPrice = centerPrice - (i * tickSize);
                            if(AlertsList.FindIndex(m => Math.Abs(m - StepPrice) < 0.0000001) >= 0)
                            {
                                alert = true;
                                alertPrice = StepPrice;
                                break;
                            }
                        }
                    }
                }
                return TriggerAlert(alertPrice, alert);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                return true;
            }
        }

        /// <summary>
        /// A non-alert always returns false. For an alert price already in the alerts list (matched
        /// within 1e-8), it returns the opposite of that alert's enabled flag. A price seen for the
        /// first time is added with false and reported as true.
        /// </summary>
        private bool TriggerAlert(double price, bool alert)
        {
            if(alert)
            {
                var alertIndex = alerts.FindIndex(m => Math.Abs(m.GetThreshold() - price) < 0.00000001);
                if(alertIndex >= 0)
                {
                    return !alerts[alertIndex].GetIsEnabled();
                }
                alerts.Add(new Alert(price, false));
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Plays nothing while muted. When NewPriceOnlyEnabled is set, only trades away from
        /// centerPrice play. lastTrade selects the primary channel, otherwise the secondary channel
        /// is used.
        /// </summary>
        private void PlayTradeSound(double price, Pitch key, int velocity, bool loopBack, bool lastTrade,
            int InstrumentNum)
        {
            try
            {
                if (!soundMuted)
                    if (!NewPriceOnlyEnabled || Math.Abs(price - centerPrice) > 0.0000001)
                        PlayNote(lastTrade ? primaryChannel : secondaryChannel, key, velocity, loopBack,
                            InstrumentNum);
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Plays only when output is initialised and open, callbacks are allowed and the channel is
        /// valid. Notes are also held back until alerts are acknowledged.
        /// </summary>
        private void PlayNote(Channel channel, Pitch key, int velocity, bool loopBack, int InstrumentNum)
        {
            try
            {
                if (!CallbackFlag || !IsInitialized || !midiOutput.IsOpen ||
                    channel < 0)
                    return;
                // SyncClock is started on first use because the notes take their start time from
                // it.
                if (!SyncClock.IsRunning)
                    SyncClock.Start();
                if (alertsAcknowledged)
                {
                    // InstrumentNum selects the routing. 3 and 4 play the above-offer and
                    // below-bid program sounds. 0 and 1 undo the flag set by 3 and 4 respectively
                    // before playing a plain note. Loop-back notes go to the alert instrument at
                    // GlobalVolume, which ignores the velocity and channel passed in.
                    if (!loopBack)
                        switch (InstrumentNum)
                        {
                            case 3:
                                PlayAboveOfferTradeSound(channel, key, velocity);
                                break;
                            case 4:
                                PlayBelowBidTradeSound(channel, key, velocity);
                                break;
                            case 0:
                                ClearAboveOfferState(channel, key, velocity);
                                break;
                            case 1:
                                ClearBelowBidState(channel, key, velocity);
                                break;
                            default:
                                SendNoteOn(channel, key, velocity);
                                break;
                        }
                    else
                        SendInstrumentNote(key, options.GlobalVolume);
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// If an above-offer program sound has played since the last clear, this calls
        /// TradeAskSoundChanged once and drops the flag. Repeated calls therefore fire it only once
        /// per above-offer sound.
        /// </summary>
        private void ClearAboveOfferState(Channel channel, Pitch key, int velocity)
        {
            try
            {
                if (m_AboveOfferSoundRan)
                {
                    TradeAskSoundChanged(null, null);
                    m_AboveOfferSoundRan = false;
                }
                SendNoteOn(channel, key, velocity);
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// This does the same for the below-bid flag, firing OnTradeSoundChanged once per below-bid
        /// sound.
        /// </summary>
        private void ClearBelowBidState(Channel channel, Pitch key, int velocity)
        {
            try
            {
                if (m_BelowBidSoundRan)
                {
                    OnTradeSoundChanged(null, null);
                    m_BelowBidSoundRan = false;
                }
                SendNoteOn(channel, key, velocity);
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// The below-bid flag is set only when the configured sound is actually played. Without a
        /// configured sound, a plain note is sent and the flag is left alone.
        /// </summary>
        private void PlayBelowBidTradeSound(Channel channel, Pitch key, int velocity)
        {
            try
            {
                if (hasBelowBidSound)
                {
                    PlayProgramNote(channel, key, velocity, options.BelowBidTradeSound);
                    m_BelowBidSoundRan = true;
                }
                else
                    SendNoteOn(channel, key, velocity);
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// This mirrors PlayBelowBidTradeSound for the above-offer sound and its flag.
        /// </summary>
        private void PlayAboveOfferTradeSound(Channel channel, Pitch key, int velocity)
        {
            try
            {
                if (hasAboveOfferSound)
                {
                    PlayProgramNote(channel, key, velocity, options.AboveOfferTradeSound);
                    m_AboveOfferSoundRan = true;
                }
                else
                    SendNoteOn(channel, key, velocity);
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Sends a note on the given channel with whatever program that channel currently has. The
        /// clock and NoteDuration are passed so the note's length is measured on SyncClock.
        /// </summary>
        private void SendNoteOn(Channel channel, Pitch key, int velocity)
        {
            try
            {
                var nom = new NoteOnOffMessage(midiOutput, channel, key, velocity, SyncClock.Time, SyncClock,
                    NoteDuration);
                nom.SendNow();
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Switches the channel to a named sound, then plays a note. A name found by IsKnownSound
        /// takes both its program and its note from alertLookups, replacing key. Any other name
        /// uses its position in AlertBox's list as the program number and keeps key.
        /// </summary>
        private void PlayProgramNote(Channel channel, Pitch key, int velocity, string instrumentName)
        {
            try
            {
                var customSoundExists = IsKnownSound(instrumentName);
                int idx;
                if (customSoundExists)
                    idx = alertLookups[instrumentName].Program;
                else
                    idx = AlertBox.FindStringExact(instrumentName);
                // FindStringExact returns -1 for a name not in the list, so an unknown sound plays
                // nothing.
                if (idx < 0)
                    return;
                // The program change goes out before the note so the note uses the new instrument.
                // The program then stays on that channel until another program change is sent.
                var pcm = new ProgramChangeMessage(midiOutput, channel, (Instrument) idx, midiClock.Time);
                pcm.SendNow();
                var actualPitch = customSoundExists
                    ? alertLookups[instrumentName].Note
                    : (int) key;
                var nom = new NoteOnOffMessage(midiOutput, channel, (Pitch) actualPitch, velocity, SyncClock.Time,
                    SyncClock, NoteDuration);
                nom.SendNow();
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Plays the alert instrument on alertChannel. Outside PriceSquawk mode, values up to 127
        /// are sent as a program change followed by the note.
        /// </summary>
        private void SendInstrumentNote(Pitch key, int velocity)
        {
            try
            {
                if (options.SoundMode != Soundfont.PriceSquawk)
                    if (alertInstrument <= 127)
                    {
                        var nom = new NoteOnOffMessage(midiOutput, alertChannel, key, velocity, SyncClock.Time,
                            SyncClock, alertDurationValue);
                        midiOutput.SendProgramChange(alertChannel, (Instrument) alertInstrument);
                        nom.SendNow();
                    }
                    else
                    {
                        // Values above 127 become alertInstrument - 93, used both as the program
                        // on channel 10 and as the percussion note. For example, 128 gives 35.
                        var percDrumProgram = alertInstrument - 93;
                        midiOutput.SendProgramChange(Channel.Channel10, (Instrument) percDrumProgram);
                        var dm = new PercussionMessage(midiOutput, (Percussion) percDrumProgram, velocity, 0f);
                        dm.SendNow();
                    }
                else
                {
                    // In PriceSquawk mode, the note is alertNote when it is 0 or above, otherwise
                    // the passed key.
                    var nom = new NoteOnOffMessage(midiOutput, alertChannel,
                        alertNote > -1 ? (Pitch) alertNote : key, velocity, SyncClock.Time, SyncClock,
                        alertDurationValue);
                    midiOutput.SendProgramChange(alertChannel, (Instrument) alertInstrument);
                    nom.SendNow();
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        ///     Safely get a control value from the UI thread
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public int SafeValue(ComboBox box)
        {
            // Invoke is synchronous, so the closure has set returnValue before the method returns.
            // It returns SelectedIndex, which is -1 with no selection, or 0 if an exception is
            // logged.
            var returnValue = 0;
            try
            {
                if (box.InvokeRequired)
                    Invoke(new MethodInvoker(() => { returnValue = box.SelectedIndex; }));
                else
                    returnValue = box.SelectedIndex;
            }
            catch (Exception ex)
            {
                // Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            return returnValue;
        }

        /// <summary>
        ///     Updates the inside market bid and offer values and queues the event.
        /// </summary>
        public void UpdateDepthData(int insideEvent, double eventPrice, int vol)
        {
            // Records the inside bid or offer, then queues the event for the squawk and
            // inside-market consumers. Event codes outside the six bid and offer cases change
            // neither side but can still be queued.
            try
            {
                var mde = (InsideMarketEvent) insideEvent;
                switch (mde)
                {
                    case InsideMarketEvent.LevelOneBid:
                    case InsideMarketEvent.Bid:
                    case InsideMarketEvent.BidUpdate:
                        bidPrice = eventPrice;
                        bidVolume = vol;
                        break;
                    case InsideMarketEvent.LevelOneOffer:
                    case InsideMarketEvent.Offer:
                    case InsideMarketEvent.OfferUpdate:
                        askPrice = eventPrice;
                        askVolume = vol;
                        break;
                }

                // Only raw event codes 1 to 29 are queued for squawk, and only while squawk is on
                // and sound is not muted. updateLock serialises this Add with any other code that
                // locks the same object.
                if ((int) options.Squawk != 0 && !soundMuted && insideEvent > 0 && insideEvent < 30)
                {
                    var padLock = updateLock;
                    Monitor.Enter(padLock);
                    try
                    {
                        alertIndexes.Add(insideEvent);
                    }
                    finally
                    {
                        Monitor.Exit(padLock);
                    }
                }
                // The update carries the event, the price and the volume, which is stored through
                // SetIndex. It is queued under bidOfferLock when the inside-market display or
                // bid/offer alerts are enabled.
                if (options.InsideMarketEnabled || (int) options.BidOfferAlertSettings.VolumeAlertMode > 0)
                {
                    var padLock = bidOfferLock;
                    Monitor.Enter(padLock);
                    try
                    {
                        var update = new BidOfferUpdate();
                        update.SetMarketEvent(mde);
                        update.SetPrice(eventPrice);
                        update.SetIndex(vol);
                        bidOfferQueue.Enqueue(update);
                    }
                    finally
                    {
                        Monitor.Exit(padLock);
                    }
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        ///     Replaces the equalizer animation cell of a row and clears its volume
        /// </summary>
        /// <param name="channel"></param>
        private void ResetAnimationCell(int channel)
        {
            // channel is used as an index into priceRows; an index out of range is logged and the
            // row is left unchanged. The new cell takes the current equalizerMode.
            try
            {
                var ac = new AnimationCell();
                ac.Mode = equalizerMode;
                priceRows[channel].Equalizer = ac;
                priceRows[channel].Volume = 0;
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        ///     Schedules the Midi tune for an event type
        /// </summary>
        /// <param name="type">Indicates type of tune file to use</param>
        public void ScheduleEventTune(int type)
        {
            // Plays a short tune chosen by type, with every message timed from one snapshot of
            // SyncClock. It returns early when the MIDI device is closed or callbacks are
            // disabled. Type values not listed schedule nothing.
            try
            {
                if (!SoundOutputDevice.Instance.MidiOutputDevice.IsOpen)
                    return;
                if (!CallbackFlag)
                    return;
                if (!SyncClock.IsRunning)
                    SyncClock.Start();
                var time = SyncClock.Time;
                switch (type)
                {
                    // In PriceSquawk mode, plays the VpLowTradeName lookup sound now. 100 clock
                    // units later, it restores the program resolved from AlertBox and fires
                    // CallbackHandlerClock1. In other modes it plays the ping sequence.
                    case 1:
                        if (options.SoundMode == Soundfont.PriceSquawk)
                        {
                            SyncClock.Schedule(new ProgramChangeMessage(midiOutput, alertChannel,
                                (Instrument) alertLookups[VpLowTradeName].Program, time));
                            SyncClock.Schedule(new NoteOnMessage(midiOutput, alertChannel,
                                (Pitch) alertLookups[VpLowTradeName].Note, options.GlobalVolume, time));
                            SyncClock.Schedule(new ProgramChangeMessage(midiOutput, alertChannel,
                                (Instrument) ResolveProgram(AlertBox), time + 100.0f));
                            SyncClock.Schedule(new CallbackMessage(CallbackHandlerClock1, time + 100.0f));
                        }
                        else
                        {
                            SchedulePingSequence(time);
                        }
                        break;
                    // Four notes alternate between the primary and secondary channels: the upper
                    // note twice, then the lower note twice. They start one noteDuration apart
                    // from 10. For example, with noteDuration 200 they start at 10, 210, 410 and
                    // 610 past time.
                    case 2:
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                            ToPitch(UpperNote), options.GlobalVolume, time + 10.0f, SyncClock, noteDuration));
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                            ToPitch(UpperNote), options.GlobalVolume,
                            time + noteDuration + 10.0f, SyncClock, noteDuration));
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                            ToPitch(LowerNote), options.GlobalVolume,
                            time + noteDuration + noteDuration + 10.0f, SyncClock, noteDuration));
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                            ToPitch(LowerNote), options.GlobalVolume,
                            time + noteDuration + noteDuration + noteDuration + 10.0f, SyncClock,
                            noteDuration));
                        break;
                    case 3:
                        ScheduleTradeEvent(TuneBitmapConstants.BufferTuneFileD4);
                        break;
                    case 4:
                        ScheduleTradeEvent(TuneBitmapConstants.BufferTuneFileClock2);
                        break;
                    // Four C4 notes alternate between the channels, each starting one noteDuration
                    // after the last. For example, with noteDuration 200 they start at 210, 410,
                    // 610 and 810.
                    case 5:
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                            Pitch.C4, options.GlobalVolume,
                            time + 10.0f + noteDuration, SyncClock, noteDuration));
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                            Pitch.C4, options.GlobalVolume,
                            time + 10.0f + noteDuration + noteDuration, SyncClock, noteDuration));
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                            Pitch.C4, options.GlobalVolume,
                            time + 10.0f + noteDuration + noteDuration + noteDuration, SyncClock,
                            noteDuration));
                        SyncClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                            Pitch.C4, options.GlobalVolume,
                            time + 10.0f + noteDuration + noteDuration + noteDuration +
                            noteDuration, SyncClock, noteDuration));
                        break;
                    // Percussion values above 127 are scheduled as four hits rather than a tune
                    // file. The first hit is at time, with no offset of 10. For example, with
                    // noteDuration 200 the hits fall at 0, 210, 410 and 610.
                    case 6:
                        if (alertInstrument <= 127)
                        {
                            ScheduleTradeEvent(TuneBitmapConstants.BufferTuneFileB3);
                        }
                        else
                        {
                            var percDrumProgram = alertInstrument - 93;
                            SyncClock.Schedule(new PercussionMessage(midiOutput, (Percussion) percDrumProgram,
                                options.GlobalVolume, time));
                            SyncClock.Schedule(new PercussionMessage(midiOutput, (Percussion) percDrumProgram,
                                options.GlobalVolume,
                                time + noteDuration + 10.0f));
                            SyncClock.Schedule(new PercussionMessage(midiOutput, (Percussion) percDrumProgram,
                                options.GlobalVolume,
                                time + noteDuration + noteDuration + 10.0f));
                            SyncClock.Schedule(new PercussionMessage(midiOutput, (Percussion) percDrumProgram,
                                options.GlobalVolume,
                                time + noteDuration + noteDuration + noteDuration + 10.0f));
                        }
                        break;
                    case 7:
                        ScheduleTradeEvent(TuneBitmapConstants.BufferTuneFileClock1);
                        break;
                    case 8:
                        // In PriceSquawk mode, plays one note, which is alertNote when it is 0 or
                        // above, otherwise 60 (middle C). The callback is scheduled for when that
                        // note ends.
                        if (options.SoundMode == Soundfont.PriceSquawk)
                        {
                            SyncClock.Schedule(new NoteOnOffMessage(midiOutput, alertChannel,
                                (Pitch) (alertNote > -1 ? alertNote : 60), options.GlobalVolume, time,
                                SyncClock, alertDurationValue));
                            SyncClock.Schedule(new CallbackMessage(CallbackHandlerClock1, time + alertDurationValue));
                        }
                        else
                            SchedulePingSequence(time);
                        break;
                }
            }
            catch (Exception ex)
            {
                //Log exception info
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
