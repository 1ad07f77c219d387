/*
 * Turns incoming ticks into trade sounds and volume alerts. UpdateTickData stamps each tick with
 * the local time and enqueues it on pendingTrades under syncLock; it may run off the UI thread, as
 * its InvokeRequired check allows. The first tick after needsRefresh also rebuilds and recentres
 * the price grid. TradeWorkerDoWork runs on the background worker and drains that queue, and
 * BuildTradeSummary folds runs of similar ticks into one SoundCompleteEventArgs.
 * EvaluateTradeAlerts classifies each run, asks ComputeAlertVolume to merge the per-mode volume
 * levels and raise level-change alerts, then plays the sound. The result goes to the UI through
 * ReportProgress, while the Populate helpers fill the instrument and speaker combo boxes.
 */
namespace DorvoLor.Lib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Reflection;
    using System.Drawing.Drawing2D;
    using System.Threading;
    using System.Timers;
    using LomaCons.InstallKey.ClientSide;
    using Midi;
    using DorvoLor.Logger.Logging;

    /// <summary>
    /// The application's main form
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Fills AlertBox with every instrument name followed by every percussion name, then
        /// selects the entry matching selectedInstrumentName and records the selected list index in
        /// alertInstrument.
        /// </summary>
        private void PopulateInstruments(string selectedInstrumentName)
        {
            try
            {
                // Clearing first means a repeated call rebuilds the list instead of appending a
                // second copy of every name.
                if (AlertBox.Items.Count > 0)
                {
                    AlertBox.Items.Clear();
                }

                foreach (Midi.Instrument v in Enum.GetValues(typeof(Midi.Instrument)))
                {
                    AlertBox.Items.Add(v.Name());
                }

                foreach (Midi.Percussion p in Enum.GetValues(typeof(Percussion)))
                {
                    AlertBox.Items.Add(p.Name());
                }

                // Saved names may carry a "_sound" suffix, which is stripped so the rest can be
                // matched against the enum member names.
                string name = selectedInstrumentName.Replace(@"_sound", string.Empty);
                
                if (Enum.IsDefined(typeof(Midi.Instrument), name))
                {
                    object result = Enum.Parse(typeof(Midi.Instrument), name);
                    // The instrument enum value is used directly as the list index, because
                    // instruments were added first and in enum order.
                    AlertBox.SelectedIndex = (int)result;
                }
                else if (Enum.IsDefined(typeof(Midi.Percussion), name))
                {
                    object result = Enum.Parse(typeof(Percussion), name);
                    // Percussion entries follow the instrument entries, so the enum value is
                    // shifted into that second block: a percussion value of 36 gives 128 + 36 - 35
                    // = 129.
                    AlertBox.SelectedIndex = 128 + (int)result - 35;
                    
                }
                else
                {
                    // A name that matches neither enum falls back to list index 127.
                    AlertBox.SelectedIndex = 127;
                }

                // alertInstrument holds a list position, not an enum value, so instruments and
                // percussion share one index space.
                alertInstrument = AlertBox.SelectedIndex;
            }
            catch (Exception ex)
            {
                // Any failure here is only logged, and alertInstrument keeps its previous value.
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        
        /// <summary>
        /// Adds the Off, Bid and Ask modes to the left speaker box and selects either the given
        /// name or, when it is null, Off at index 0.
        /// </summary>
        private void PopulateSecondarySoundModes(string selectName)
        {
            
            try
            {
                leftSpeakerComboBox.Items.Add("Off");
                leftSpeakerComboBox.Items.Add("Bid");
                leftSpeakerComboBox.Items.Add("Ask");
                if (selectName != null)
                {
                    leftSpeakerComboBox.SelectedItem = selectName;
                }
                else
                {
                    leftSpeakerComboBox.SelectedIndex = 0;
                }

                
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Same three modes for the right speaker box, but a null name defaults to index 1, so the
        /// right speaker starts on Bid.
        /// </summary>
        private void PopulatePrimarySoundModes(string selectName)
        {
            try
            {
                rightSpeakerComboBox.Items.Add("Off");
                rightSpeakerComboBox.Items.Add("Bid");
                rightSpeakerComboBox.Items.Add("Ask");
                if (selectName != null)
                {
                    rightSpeakerComboBox.SelectedItem = selectName;
                }
                else
                {
                    rightSpeakerComboBox.SelectedIndex = 1;
                }

                
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                
            }
        }

        /// <summary>
        /// Overload for feeds that do not report the aggressor side: BidOrAsk is set to -1, so
        /// ResolveTradeSide later infers the side from price against bid and ask.
        /// </summary>
        public void UpdateTickData(double tickPrice, double tickVol, double bidPrice, double askPrice)
        {
            try
            {
                //update data structure with incoming tick data
                var newTick = new TimeAndSales
                                  {
                                      Time = DateTime.Now,
                                      Price = tickPrice,
                                      Vol = (int) tickVol,
                                      Bid = bidPrice,
                                      Ask = askPrice,
                                      BidOrAsk = -1
                                  };

                // Runs once after startup or after a tick-size change has set needsRefresh, so the
                // grid is centred on the first real price before any sound plays.
                if (needsRefresh && CallbackFlag)
                {
                    //don't trigger tick sound until new tick arrives so that we don't play sound on startup/when a new pips valye is selected
                    if (priceRows.ToList().FindIndex(p => p.Price == tickPrice) < 0 && priceGrid != null)
                    {
                        // The grid is rebuilt only when the price has no row yet; the rebuild is
                        // marshalled to the UI thread when this call arrives on another thread.
                        if (priceGrid.InvokeRequired)
                        {
                            // BeginInvoke does not wait, so the rebuild may run after the lines
                            // below; tickSize is read when the delegate runs, not when it is
                            // queued.
                            BeginInvoke((MethodInvoker)delegate { RebuildPriceGrid(tickPrice, tickSize); });
                        }
                        else
                        {
                            RebuildPriceGrid(tickPrice, tickSize);
                        }
                    }

                    centerPrice = tickPrice;
                    ResetCenter();
                    // Clearing the flag here keeps later ticks from recentring the grid until
                    // something sets needsRefresh again.
                    needsRefresh = false;
                    SendPreviewNote();
                }

                // syncLock is shared with TradeWorkerDoWork, which drains pendingTrades under the
                // same lock, so producer and consumer never touch the queue at once.
                lock (syncLock)
                {
                    pendingTrades.Enqueue(newTick);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Update tick data
        /// </summary>
        /// <param name="tickPrice">Trade Price</param>
        /// <param name="tickVol">Trade Vol</param>
        /// <param name="bidPrice">Bid Price</param>
        /// <param name="askPrice">Ask Price</param>
        /// <param name="bidOrAsk">Indicates whether the bid (0) or offer (1) was lifted / hit. -1 indicates unknown</param>
        public void UpdateTickData(double tickPrice, double tickVol, double bidPrice, double askPrice, int bidOrAsk)
        {
            // Same flow as the four-argument overload, but the caller's side code is kept in
            // BidOrAsk.
            try
            {
                //update data structure with incoming tick data
                var newTick = new TimeAndSales
                {
                    Time = DateTime.Now,
                    Price = tickPrice,
                    Vol = (int)tickVol,
                    Bid = bidPrice,
                    Ask = askPrice,
                    BidOrAsk = bidOrAsk
                };

                // Unlike the other overload, the grid rebuild below is skipped for NaN prices and
                // prices within 1e-7 of zero. centerPrice is still set to tickPrice, and
                // needsRefresh is still cleared.
                if (needsRefresh && CallbackFlag)
                {
                    //don't trigger tick sound until new tick arrives so that we don't play sound on startup/when a new pips valye is selected
                    if (priceRows.ToList().FindIndex(p => p.Price == tickPrice) < 0 && priceGrid != null && !double.IsNaN(tickPrice) && Math.Abs(tickPrice)>1.0e-07)
                    {
                        if (priceGrid.InvokeRequired)
                        {
                            BeginInvoke((MethodInvoker)delegate { RebuildPriceGrid(tickPrice, tickSize); });
                        }
                        else
                        {
                            RebuildPriceGrid(tickPrice, tickSize);
                        }
                    }

                    centerPrice = tickPrice;
                    ResetCenter();
                    needsRefresh = false;
                    SendPreviewNote();
                }

                lock (syncLock)
                {
                    pendingTrades.Enqueue(newTick);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Sound loop for the background worker. Each pass moves all pending ticks into a local
        /// queue, turns the front run of them into one summary, evaluates alerts and sound for it,
        /// reports it to the UI, and then sleeps only when nothing is left to process.
        /// </summary>
        private void TradeWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Starts as a blank instance so the sleep check at the bottom has a value even before
            // any tick arrives.
            var playSoundStart = new SoundCompleteEventArgs();
            var localTicks = new Queue<TimeAndSales>();

            try
            {
                // The pool thread may already carry a name from an earlier run, and assigning
                // Thread.Name a second time throws, so it is set only when empty.
                if (Thread.CurrentThread.Name == null)
                {
                    Thread.CurrentThread.Name = "SoundQueueWorker";
                }
                
                //setup worker thread to play sounds
                while (!backgroundWorker.CancellationPending)
                {
                    Object thisLock = syncLock;
                    {
                        lock (thisLock)
                        {
                            // The count is read and the queue drained inside the lock, so ticks
                            // from UpdateTickData are either fully moved or left for the next
                            // pass.
                            int count = pendingTrades.Count;
                            
                            for (int i = 0; i < count; i++)
                            {
                                localTicks.Enqueue(pendingTrades.Dequeue());
                            }
                        }
                    }

                    if (localTicks.Count > 0)
                    {
                        // Consumes only the first run of similar ticks; any rest stays in
                        // localTicks for the next pass, and the summary's paused flag reports that
                        // backlog.
                        playSoundStart = BuildTradeSummary(ref localTicks);
                        
                        // With aggregation off, every run is evaluated. With aggregation on, only
                        // a run that pushed the running volume past aggregateVolumeLimit is
                        // evaluated, since BuildTradeSummary marks that case with the muted flag.
                        if (!AggregateVolumeEnabled || (AggregateVolumeEnabled && playSoundStart.GetIsMuted()))
                        {
                            int tradeVolumeForOrders;
                            // The looping flag carries whether a sound was played, and the loop
                            // count is the alert-derived volume when VolumeIntensity is on,
                            // otherwise the global volume.
                            playSoundStart.SetIsLooping(EvaluateTradeAlerts(playSoundStart, out tradeVolumeForOrders));
                            playSoundStart.SetLoops(options.VolumeIntensity ? tradeVolumeForOrders : options.GlobalVolume);
                        }
                        //send new tick to trigger tick graphs
                        if (IsHandleCreated)
                        {
                            // ReportProgress raises its event on the UI thread; it is skipped
                            // until the form has a window handle to draw the tick graphs on.
                            backgroundWorker.ReportProgress(0, playSoundStart);
                        }

                        // The last traded price of the run becomes the default pitch for the next
                        // BuildTradeSummary call. The field is also written by UpdateTickData on
                        // the feed side.
                        centerPrice = playSoundStart.GetPitch();
                    }

                    // When ticks remain in localTicks the loop spins again at once to catch up;
                    // otherwise it waits 2 ms in sound modes below 10 and 10 ms in the others.
                    if (!playSoundStart.GetIsPaused())
                    {
                        Thread.Sleep(ActiveSoundMode < 10 ? 2 : 10);
                    }

                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Folds ticks from the front of localTicks into one summary until the next tick differs
        /// from the first tick of the run. Duration sums the volume, Pitch/Speed/StartTime come
        /// from the last tick, Gain/Channel hold the largest tick and its side, and Pan/Priority
        /// hold a tick below the starting value of 1 and its side. The caller must pass a non-empty
        /// queue, since the first tick is peeked without a check.
        /// </summary>
        private SoundCompleteEventArgs BuildTradeSummary(ref Queue<TimeAndSales> localTicks)
        {
            TimeAndSales lastTick;
            TimeAndSales tick = null;
            int tradeSound;
            var soundCompleteEventArgs = new SoundCompleteEventArgs();
            // The defaults keep the previous centre price as pitch and speed, so a summary built
            // from no ticks still points at the current price.
            soundCompleteEventArgs.SetPitch(centerPrice);
            soundCompleteEventArgs.SetDuration(0);
            soundCompleteEventArgs.SetSpeed(centerPrice);
            soundCompleteEventArgs.SetPosition(0);
            soundCompleteEventArgs.SetIsMuted(false);
            soundCompleteEventArgs.SetIsLooping(false);
            soundCompleteEventArgs.SetGain(0);
            soundCompleteEventArgs.SetChannel(0);
            // Pan starts at 1 and volumes are integers, so only ticks with zero or negative volume
            // ever replace it.
            soundCompleteEventArgs.SetPan(1);
            soundCompleteEventArgs.SetPriority(0);
            soundCompleteEventArgs.SetStartTime(DateTime.Now);

            //keep adding to sound tick object until we hit a price tick which has different price or bid/ask to last tick
            try
            {
                // lastTick stays the first tick of the run for the whole loop, so each following
                // tick is compared with the run's start, not with its neighbour.
                lastTick = localTicks.Peek();
                while (localTicks.Count > 0)
                {
                    tick = localTicks.Dequeue();

                    soundCompleteEventArgs.SetDuration(soundCompleteEventArgs.GetDuration() + tick.Vol);

                    // Each tick overwrites Pitch, Speed and StartTime, so the summary ends with
                    // the last price, bid and time of the run.
                    soundCompleteEventArgs.SetPitch(tick.Price);
                    soundCompleteEventArgs.SetSpeed(tick.Bid);
                    soundCompleteEventArgs.SetStartTime(tick.Time);

                    tradeSound = -1;
                    // The -1 seed is overwritten in every path of ResolveTradeSide, so the
                    // returned side depends only on the tick and the stored lastTradeSide.
                    tradeSound = ResolveTradeSide(tick, tradeSound);
                    soundCompleteEventArgs.SetRepeat(tradeSound);

                    // Example: volumes 2 then 5 leave Gain at 5, with Channel set to the side of
                    // the 5-lot tick.
                    if (tick.Vol > soundCompleteEventArgs.GetGain())
                    {
                        soundCompleteEventArgs.SetGain(tick.Vol);
                        soundCompleteEventArgs.SetChannel(tradeSound);
                    }

                    if (tick.Vol < soundCompleteEventArgs.GetPan())
                    {
                        soundCompleteEventArgs.SetPan(tick.Vol);
                        soundCompleteEventArgs.SetPriority(tradeSound);
                    }

                    if (AggregateVolumeEnabled)
                    {
                        // aggregateVolume is a field, so the running total carries across calls
                        // until it reaches the limit.
                        aggregateVolume += tick.Vol;
                    }

                    // Reaching the limit ends the run early, even if the next tick would match.
                    // The muted flag tells the worker to evaluate sound, and Position keeps the
                    // total before it is reset to zero.
                    if (aggregateVolume >= aggregateVolumeLimit && AggregateVolumeEnabled)
                    {
                        soundCompleteEventArgs.SetIsMuted(true);
                        soundCompleteEventArgs.SetPosition(aggregateVolume);
                        aggregateVolume = 0;
                        break;
                    }

                    if (localTicks.Count > 0)
                    {
                        TimeAndSales nextAggregatedTick = localTicks.Peek();
                        //keep adding ticks together until we build a tick where we need to play a different sound
                        if (Math.Abs(nextAggregatedTick.Price - lastTick.Price) > 1.0e-07 ||
                            (ActiveSoundMode < 10 && nextAggregatedTick.BidOrAsk != lastTick.BidOrAsk) ||
                            (ActiveSoundMode >= 10 && (Math.Abs(nextAggregatedTick.Bid - lastTick.Bid)>1.0e-07 ||
                                 Math.Abs(nextAggregatedTick.Ask - lastTick.Ask)>1.0e-07)))
                        {
                            break;
                        }
                    }
                }

                //if local ticks has more records, don't sleep between plays
                soundCompleteEventArgs.SetIsPaused(localTicks.Count != 0);

                // A true paused flag means ticks are still queued, and the worker then skips its
                // sleep.
                return soundCompleteEventArgs;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                // On failure the partly filled summary is still returned, so the worker keeps
                // running with whatever was gathered.
                return soundCompleteEventArgs;
            }
        }

        /// <summary>
        /// Maps a tick to a side code: 1 when the price equals the bid, 0 when it equals the ask, 3
        /// when it is above the ask, 4 when it is below the bid. A price between bid and ask
        /// repeats the last resolved side, which is kept in the lastTradeSide field across calls.
        /// </summary>
        private int ResolveTradeSide(TimeAndSales tick, int lastBidOrAsk)
        {
            try
            {
                // A negative BidOrAsk means the feed gave no side, so the side is inferred by
                // comparing prices with a 1e-7 tolerance.
                if (tick.BidOrAsk < 0)
                {
                    //use buy price change to determine bid/offer pitch - if there is no live bid or offer
                    if (Math.Abs(tick.Price - tick.Bid) < 1.0e-07)
                    {
                        // The lastTradeSide field is updated together with the result, so later
                        // ambiguous ticks reuse this side.
                        lastBidOrAsk = 1;
                        lastTradeSide = 1;
                    }
                    else if (Math.Abs(tick.Price - tick.Ask) < 1.0e-07)
                    {
                        lastBidOrAsk = 0;
                        lastTradeSide = 0;
                    }
                    else if (tick.Price - tick.Ask > 1.0e-07)
                    {
                        //tick up
                        lastBidOrAsk = 3;
                        lastTradeSide = 3;
                    }
                    else if (tick.Bid - tick.Price > 1.0e-07)
                    {
                        //tick down
                        lastBidOrAsk = 4;
                        lastTradeSide = 4;
                    }
                    else
                    {
                        lastBidOrAsk = lastTradeSide;
                    }
                }
                else
                {
                    // Explicit side codes 0, 1, 3 and 4 pass through unchanged and are remembered.
                    // Any other non-negative value, such as 2, falls back to the last remembered
                    // side.
                    switch (tick.BidOrAsk)
                    {
                        case 0:
                            lastBidOrAsk = 0;
                            lastTradeSide = 0;
                            break;
                        case 1:
                            lastBidOrAsk = 1;
                            lastTradeSide = 1;
                            break;
                        case 3:
                            lastBidOrAsk = 3;
                            lastTradeSide = 3;
                            break;
                        case 4:
                            lastBidOrAsk = 4;
                            lastTradeSide = 4;
                            break;
                        default:
                            lastBidOrAsk = lastTradeSide;
                            break;
                    }
                }
                
            }
            catch(Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                // On failure side 0 is returned and lastTradeSide keeps its old value.
                return 0;
            }

            return lastBidOrAsk;
        }

        /// <summary>
        /// Decides whether and how loudly a summarized run sounds. It derives pitch and price
        /// alerts from the last price, feeds the run into trade tracking, merges the volume levels
        /// and plays the sound. It returns true when something was played, and the worker stores
        /// that result as the looping flag.
        /// </summary>
        private bool EvaluateTradeAlerts(SoundCompleteEventArgs soundCompleteEventArgs, out int tradeVol)
        {
            var price = soundCompleteEventArgs.GetPitch();
            var aggregateTradeVolume = soundCompleteEventArgs.GetDuration();
            var timestamp = soundCompleteEventArgs.GetStartTime();
            // tradeVol starts at the global volume and is only replaced by the alert or
            // ShouldPlaySound paths below.
            tradeVol = options.GlobalVolume;

            try
            {
                // Side codes 1 (at bid) and 4 (below bid) count as trades on the bid side; this
                // flag is later passed to ComputeAlertVolume as its isBid argument.
                bool isTrade = soundCompleteEventArgs.GetRepeat() == 1 || soundCompleteEventArgs.GetRepeat() == 4;

                Pitch interP = ResolvePitch(price, isTrade);

                bool isPriceAlert = CheckPriceAlerts(price);

                //store current trade vol
                timeAndSalesVolume = (int)soundCompleteEventArgs.GetGain();

                if (alertTrackingEnabled || options.EnableVolumeAlerts)
                {
                    // In aggregate mode the tracked volume is the total carried in Position at the
                    // limit; otherwise it is the summed volume of this run.
                    ProcessTrade(price, AggregateVolumeEnabled ? soundCompleteEventArgs.GetPosition() : aggregateTradeVolume, timestamp);

                    tradeVol = ComputeAlertVolume(isTrade, soundCompleteEventArgs.GetRepeat());
                }

                int tempGV;
                // ShouldPlaySound can override the computed volume through its out value.
                if (ShouldPlaySound(isPriceAlert, isTrade, out tempGV))
                {
                    tradeVol = tempGV;
                }

                // tradeVolume rises at once to any louder value, but drops to a quieter one only
                // while squawkPending is set, and that flag is cleared after one use.
                if (tradeVol < tradeVolume)
                {
                    if (squawkPending)
                    {
                        tradeVolume = tradeVol;
                        squawkPending = false;
                    }
                }
                else if (tradeVol >= tradeVolume)
                {
                    tradeVolume = tradeVol;
                }

                // A volume of zero or less plays nothing and makes the method return false.
                if (tradeVol > 0)
                {
                    SendVolumeControl(isTrade);

                    //play tick sound
                    PlayTradeSound(price, interP, tradeVol, isPriceAlert, isTrade, soundCompleteEventArgs.GetRepeat());

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            // After a failure the method still reports true, and tradeVol keeps whatever was
            // assigned before the exception.
            return true;
        }

        /// <summary>
        /// Merges the sound levels of every enabled volume source into one volume. In modes other
        /// than Any it starts from the global volume and keeps the minimum; in Any it starts from 0
        /// and keeps the maximum. Each source also compares its new alert level with the level
        /// stored on the last call, raises an alert when it changes, and stores the new level.
        /// </summary>
        private int ComputeAlertVolume(bool isBid, int tradeSide)
        {
            try
            {
                bool volumeSet = false;
                bool useMinimum = options.CombinedTradeSoundMode != TradeSoundMode.Any;
                // Example: with GlobalVolume 80 and levels 60 and 90, a minimum mode returns 60,
                // while Any returns 90.
                int volume = useMinimum ? options.GlobalVolume : 0;

                if (options.VolAtPriceVolumeSettings.EnableTradeSounds || options.VolAtPriceVolumeSettings.VolumeAlertMode > 0)
                {
                    int alertLevel;
                    // A negative level means this source gives no volume, and a negative
                    // alertLevel means no alert level; either one leaves volume or alerts
                    // unchanged for that source.
                    int level = GetSoundLevel(volumeAtPrice, options.VolAtPriceVolumeSettings, out alertLevel);
                    if (level >= 0)
                    {
                        // This is the first source, so its level is taken as is rather than
                        // combined.
                        volume = level;
                        volumeSet = true;
                    }

                    if (alertLevel >= 0)
                    {
                        // bidCount holds the previous volume-at-price alert level, so an alert
                        // fires only on a change between calls.
                        RaiseVolumeAlert(alertLevel, bidCount, VolumeControlMode.VolumeAtPrice);
                    }

                    // The new level is stored even when it is negative, so a later return to a
                    // valid level compares against that negative value.
                    bidCount = alertLevel;
                }

                if (options.VolInTimeVolumeSettings.EnableTradeSounds || options.VolInTimeVolumeSettings.VolumeAlertMode > 0)
                {
                    int alertLevel;
                    int level = GetSoundLevel(volumeInTime, options.VolInTimeVolumeSettings, out alertLevel);
                    if (level >= 0)
                    {
                        volume = useMinimum ? Math.Min(level, volume) : Math.Max(level, volume);
                        volumeSet = true;
                    }

                    if (alertLevel >= 0)
                    {
                        // askCount holds the previous volume-in-time alert level, the same way
                        // bidCount does for volume at price.
                        RaiseVolumeAlert(alertLevel, askCount, VolumeControlMode.VolumeInTime);
                    }

                    askCount = alertLevel;
                }

                if (options.SmartVolumeSettings.EnableTradeSounds || options.SmartVolumeSettings.VolumeAlertMode > 0)
                {
                    int alertLevel;
                    int level = GetSoundLevel(lastTradeVolume, options.SmartVolumeSettings, out alertLevel);
                    if (level >= 0)
                    {
                        volume = useMinimum ? Math.Min(level, volume) : Math.Max(level, volume);
                        volumeSet = true;
                    }

                    if (alertLevel >= 0)
                    {
                        // Smart-volume alert state is kept on the profile at lastBidIndex, so
                        // switching profiles compares against that profile's own last level.
                        RaiseVolumeAlert(alertLevel, volumeProfiles[lastBidIndex].FixedState, VolumeControlMode.SmartVolume);
                    }

                    volumeProfiles[lastBidIndex].FixedState = alertLevel;
                }

                if (options.VpVolumeSettings.EnableTradeSounds || options.VpVolumeSettings.VolumeAlertMode > 0)
                {
                    int alertLevel;
                    int level = GetSoundLevel(lastVolumeTotal, options.VpVolumeSettings, out alertLevel);
                    if (level >= 0)
                    {
                        volume = useMinimum ? Math.Min(level, volume) : Math.Max(level, volume);
                        volumeSet = true;
                    }

                    if (alertLevel >= 0)
                    {
                        // The fixed and relative profile sources both read lastVolumeTotal, but
                        // each keeps its previous level in its own field of the current profile.
                        RaiseVolumeAlert(alertLevel, volumeProfileList.VP[volumeProfileList.Index].FixedState, VolumeControlMode.VolumeProfileFixed);
                    }

                    volumeProfileList.VP[volumeProfileList.Index].FixedState = alertLevel;
                }

                if (options.RelativeVpVolumeSettings.EnableTradeSounds || options.RelativeVpVolumeSettings.VolumeAlertMode > 0)
                {
                    int alertLevel;
                    int level = GetSoundLevel(lastVolumeTotal, options.RelativeVpVolumeSettings, out alertLevel);
                    if (level >= 0)
                    {
                        volume = useMinimum ? Math.Min(level, volume) : Math.Max(level, volume);
                        volumeSet = true;
                    }

                    if (alertLevel >= 0)
                    {
                        RaiseVolumeAlert(alertLevel, volumeProfileList.VP[volumeProfileList.Index].RelativeState, VolumeControlMode.VolumeProfileRelative);
                    }

                    volumeProfileList.VP[volumeProfileList.Index].RelativeState = alertLevel;
                }

                if (options.AutoVolumeSettings.EnableTradeSounds || options.AutoVolumeSettings.VolumeAlertMode > 0)
                {
                    // Auto volume is skipped entirely unless a positive maximum threshold is
                    // configured, and its stored level then stays unchanged.
                    if (options.AutoVolumeSettings.MaximumThreshold > 0L)
                    {
                        int alertLevel;
                        int level = GetSoundLevel(autoVolume, options.AutoVolumeSettings, out alertLevel);
                        if (level >= 0)
                        {
                            if (autoVolume < options.AutoVolumeSettings.MinimumThreshold)
                            {
                                // Below the minimum threshold the computed level is replaced by
                                // the configured AutoBelowMinVolume.
                                level = options.AutoBelowMinVolume;
                            }

                            volume = useMinimum ? Math.Min(level, volume) : Math.Max(level, volume);
                            volumeSet = true;
                        }

                        if (alertLevel >= 0)
                        {
                            RaiseVolumeAlert(alertLevel, autoVolumeLevel, VolumeControlMode.Auto);
                        }

                        autoVolumeLevel = alertLevel;
                    }
                }

                if (options.BidOfferAlertSettings.EnableTradeSounds)
                {
                    int alertLevel;
                    // This source only shapes the volume. It raises no alert and stores no level,
                    // and it uses bid or ask volume according to the isBid flag.
                    int level = GetSoundLevel(isBid ? bidVolume : askVolume, options.BidOfferAlertSettings, out alertLevel);
                    if (level >= 0)
                    {
                        volume = useMinimum ? Math.Min(level, volume) : Math.Max(level, volume);
                        volumeSet = true;
                    }
                }

                if (options.TimeSalesVolumeSettings.EnableTradeSounds || options.TimeSalesVolumeSettings.VolumeAlertMode > 0)
                {
                    int alertLevel;
                    int level = GetSoundLevel(timeAndSalesVolume, options.TimeSalesVolumeSettings, out alertLevel);
                    if (level >= 0)
                    {
                        if (options.CombinedTradeSoundMode == 0)
                        {
                            // When CombinedTradeSoundMode is 0, a largest tick below the minimum
                            // threshold silences the sound. Otherwise the level is combined with
                            // the volume so far, or with 0 if no earlier source set one.
                            volume = timeAndSalesVolume < options.TimeSalesVolumeSettings.MinimumThreshold ? 0 : Math.Max(level, volumeSet ? volume : 0);
                        }
                        else
                        {
                            volume = useMinimum ? Math.Min(level, volume) : Math.Max(level, volume);
                        }

                        volumeSet = true;
                    }

                    if (alertLevel >= 0)
                    {
                        // Time-and-sales alerts go through EvaluateVolumeAlert with the trade side
                        // rather than through RaiseVolumeAlert.
                        EvaluateVolumeAlert(alertLevel, tradeSide);
                    }

                    lastAlertLevel = alertLevel;
                }

                // If no source produced a level, the global volume is used unchanged.
                return !volumeSet ? options.GlobalVolume : volume;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            // After a failure the volume is 0, so the caller plays nothing for this run.
            return 0;
        }

        /// <summary>
        /// Turns a change between alert levels 0 to 3 into a rising or falling alert and shows it.
        /// Moving up to 1, 2 or 3 gives Minimum, Middle or MaximumIncreasing; moving down to 0, 1
        /// or 2 gives Minimum, Middle or MaximumDecreasing.
        /// </summary>
        private void RaiseVolumeAlert(int newLevel, int previousLevel, VolumeControlMode volumeMode)
        {
            try
            {
                // An unchanged level or globally disabled volume alerts produce nothing, so
                // repeated calls at the same level stay quiet.
                if (newLevel == previousLevel || !options.EnableVolumeAlerts)
                {
                    return;
                }

                VolumeAlert volumeAlert = VolumeAlert.None;
                // A previous level outside 0 to 3, such as a stored -1, matches no case, so the
                // first valid level after it raises no alert.
                switch (previousLevel)
                {
                    case 0:
                        switch (newLevel)
                        {
                            case 1:
                                volumeAlert = VolumeAlert.MinimumIncreasing;
                                break;
                            case 2:
                                volumeAlert = VolumeAlert.MiddleIncreasing;
                                break;
                            case 3:
                                volumeAlert = VolumeAlert.MaximumIncreasing;
                                break;
                        }
                        break;
                    case 1:
                        switch (newLevel)
                        {
                            case 0:
                                volumeAlert = VolumeAlert.MinimumDecreasing;
                                break;
                            case 2:
                                volumeAlert = VolumeAlert.MiddleIncreasing;
                                break;
                            case 3:
                                volumeAlert = VolumeAlert.MaximumIncreasing;
                                break;
                        }
                        break;
                    case 2:
                        switch (newLevel)
                        {
                            case 0:
                                volumeAlert = VolumeAlert.MinimumDecreasing;
                                break;
                            case 1:
                                volumeAlert = VolumeAlert.MiddleDecreasing;
                                break;
                            case 3:
                                volumeAlert = VolumeAlert.MaximumIncreasing;
                                break;
                        }
                        break;
                    case 3:
                        switch (newLevel)
                        {
                            case 0:
                                volumeAlert = VolumeAlert.MinimumDecreasing;
                                break;
                            case 1:
                                volumeAlert = VolumeAlert.MiddleDecreasing;
                                break;
                            case 2:
                                volumeAlert = VolumeAlert.MaximumDecreasing;
                                break;
                        }
                        break;
                }

                if (volumeAlert != VolumeAlert.None)
                {
                    ShowVolumeAlert(volumeAlert, volumeMode);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Same transition table as RaiseVolumeAlert, but it also picks a bid or ask alert that
        /// depends only on the new level: 0 gives Minimum, 1 Low, 2 High and 3 Maximum. Example: a
        /// move from 3 down to 2 on the ask side gives HighAsk together with MaximumDecreasing.
        /// </summary>
        private void RaiseDirectionalVolumeAlert(int newLevel, int previousLevel, VolumeControlMode volumeMode, bool isBid)
        {
            try
            {
                if (newLevel == previousLevel || !options.EnableVolumeAlerts)
                {
                    return;
                }

                VolumeAlert directionalAlert = VolumeAlert.None;
                VolumeAlert volumeAlert = VolumeAlert.None;
                switch (previousLevel)
                {
                    case 0:
                        switch (newLevel)
                        {
                            case 1:
                                directionalAlert = isBid ? VolumeAlert.LowBid : VolumeAlert.LowAsk;
                                volumeAlert = VolumeAlert.MinimumIncreasing;
                                break;
                            case 2:
                                directionalAlert = isBid ? VolumeAlert.HighBid : VolumeAlert.HighAsk;
                                volumeAlert = VolumeAlert.MiddleIncreasing;
                                break;
                            case 3:
                                directionalAlert = isBid ? VolumeAlert.MaximumBid : VolumeAlert.MaximumAsk;
                                volumeAlert = VolumeAlert.MaximumIncreasing;
                                break;
                        }
                        break;
                    case 1:
                        switch (newLevel)
                        {
                            case 0:
                                directionalAlert = isBid ? VolumeAlert.MinimumBid : VolumeAlert.MinimumAsk;
                                volumeAlert = VolumeAlert.MinimumDecreasing;
                                break;
                            case 2:
                                directionalAlert = isBid ? VolumeAlert.HighBid : VolumeAlert.HighAsk;
                                volumeAlert = VolumeAlert.MiddleIncreasing;
                                break;
                            case 3:
                                directionalAlert = isBid ? VolumeAlert.MaximumBid : VolumeAlert.MaximumAsk;
                                volumeAlert = VolumeAlert.MaximumIncreasing;
                                break;
                        }
                        break;
                    case 2:
                        switch (newLevel)
                        {
                            case 0:
                                directionalAlert = isBid ? VolumeAlert.MinimumBid : VolumeAlert.MinimumAsk;
                                volumeAlert = VolumeAlert.MinimumDecreasing;
                                break;
                            case 1:
                                directionalAlert = isBid ? VolumeAlert.LowBid : VolumeAlert.LowAsk;
                                volumeAlert = VolumeAlert.MiddleDecreasing;
                                break;
                            case 3:
                                directionalAlert = isBid ? VolumeAlert.MaximumBid : VolumeAlert.MaximumAsk;
                                volumeAlert = VolumeAlert.MaximumIncreasing;
                                break;
                        }
                        break;
                    case 3:
                        switch (newLevel)
                        {
                            case 0:
                                directionalAlert = isBid ? VolumeAlert.MinimumBid : VolumeAlert.MinimumAsk;
                                volumeAlert = VolumeAlert.MinimumDecreasing;
                                break;
                            case 1:
                                directionalAlert = isBid ? VolumeAlert.LowBid : VolumeAlert.LowAsk;
                                volumeAlert = VolumeAlert.MiddleDecreasing;
                                break;
                            case 2:
                                directionalAlert = isBid ? VolumeAlert.HighBid : VolumeAlert.HighAsk;
                                volumeAlert = VolumeAlert.MaximumDecreasing;
                                break;
                        }
                        break;
                }

                if (directionalAlert != VolumeAlert.None)
                {
                    // Whether the alert is enabled is checked against the non-directional alert,
                    // and both alerts are then passed on together.
                    if (!IsAlertEnabled(volumeAlert, volumeMode))
                    {
                        return;
                    }

                    SetCurrentAndNextVolumeAlert(directionalAlert, volumeMode, volumeAlert);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Shows a non-directional alert if the mode's alert list enables it; None is passed as the
        /// second alert.
        /// </summary>
        private void ShowVolumeAlert(VolumeAlert volumeAlert, VolumeControlMode volumeMode)
        {
            try
            {
                if (!IsAlertEnabled(volumeAlert, volumeMode))
                {
                    return;
                }

                SetCurrentAndNextVolumeAlert(volumeAlert, volumeMode, VolumeAlert.None);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Looks up the alert settings list for the given mode and asks IsVolumeAlertEnabled about
        /// it. Modes with no case here, and any failure, give false, so such alerts are never
        /// shown.
        /// </summary>
        private bool IsAlertEnabled(VolumeAlert volumeAlert, VolumeControlMode volumeMode)
        {
            try
            {
                bool enabled = false;
                switch (volumeMode)
                {
                    case VolumeControlMode.Auto:
                        enabled = IsVolumeAlertEnabled(volumeAlert, options.AutoVolumeAlerts);
                        break;
                    case VolumeControlMode.VolumeInTime:
                        enabled = IsVolumeAlertEnabled(volumeAlert, options.VolInTimeVolumeAlerts);
                        break;
                    case VolumeControlMode.VolumeAtPrice:
                        enabled = IsVolumeAlertEnabled(volumeAlert, options.VolAtPriceVolumeAlerts);
                        break;
                    case VolumeControlMode.SmartVolume:
                        enabled = IsVolumeAlertEnabled(volumeAlert, options.SmartVolumeAlerts);
                        break;
                    case VolumeControlMode.VolumeProfileFixed:
                        enabled = IsVolumeAlertEnabled(volumeAlert, options.VPVolumeAlerts);
                        break;
                    case VolumeControlMode.VolumeProfileRelative:
                        enabled = IsVolumeAlertEnabled(volumeAlert, options.RelativeVpVolumeAlerts);
                        break;
                    case VolumeControlMode.BidOfferVolume:
                        enabled = IsVolumeAlertEnabled(volumeAlert, options.BidOfferAlerts);
                        break;
                }

                return enabled;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            return false;
        }
    }

}
