/*
 * Runs the alert sounds, spoken announcements and price grid updates of the form. A single gate,
 * alertPending, lets only one item play at a time: ProcessSquawkQueue sets it before starting an
 * item and CallbackHandlerClockVolumeAlertEvents clears it. ProcessSquawkQueue picks work in a
 * fixed order: untriggered price alerts, then CheckAlerts, then the callback queue, then a net
 * reading of the queued inside-market moves. CallbackHandlerLoopSound reschedules itself on the
 * MIDI clock for as long as the current volume level matches the alert it last played.
 * ProcessBidOfferQueue first reads completed sounds to find the current row, then drains bid and
 * offer updates, raises volume alerts and recentres the grid, while UpdateAnimationCells steps the
 * volume bars separately.
 */
namespace DorvoLor.Lib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    using Midi;

    using DorvoLor.Logger.Logging;

    /// <summary>
    /// Handles queued announcements, alert sounds and the price grid animation.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Repeats the volume alert sound while the volume stays at the alerted level.
        /// </summary>
        /// <param name="time">The clock time of the callback.</param>
        public void CallbackHandlerLoopSound(float time)
        {
            // Any exception is logged and swallowed, so a failing pass leaves the loop state as it
            // was and schedules no further callback.
            try
            {
                // Looping runs only while sound is on, PitBackGround is enabled and the alert mode
                // is OneOff; otherwise all alert state is cleared and nothing is rescheduled,
                // which ends the loop.
                if (this.soundMuted || !this.options.PitBackGround || this.options.AutoVolumeSettings.VolumeAlertMode != VolumeAlertMode.OneOff)
                {
                    this.increasingAlert = VolumeAlert.None;
                    this.dropAlert = VolumeAlert.None;
                    this.lastVolumeAlert = VolumeAlert.None;
                    this.autoLoopState = AutoLoopState.NoLoop;
                    return;
                }

                // alert stays None unless the rule for the current state finds the level still
                // matches; a None result ends the loop below.
                VolumeAlert alert = VolumeAlert.None;
                switch (this.autoLoopState)
                {
                    case AutoLoopState.VolumeIncreased:
                        // The alert's numeric value minus 9 must equal the current level; for
                        // instance an alert whose value is 11 would match level 2.
                        if ((int)this.increasingAlert - 9 == this.currentVolumeLevel)
                        {
                            alert = this.increasingAlert;
                        }

                        break;
                    case AutoLoopState.VolumeDropped:
                        // Drops use 3 minus the alert's value, so an alert whose value is 1
                        // matches level 2. Any pending increase is discarded on this path whether
                        // or not the drop matches.
                        if (3 - (int)this.dropAlert == this.currentVolumeLevel)
                        {
                            alert = this.dropAlert;
                        }

                        this.increasingAlert = VolumeAlert.None;
                        break;
                    // Once looping, each alert kind is tied to one level and repeats only while
                    // currentVolumeLevel stays there; for example MiddleIncreasing keeps repeating
                    // only at level 2.
                    case AutoLoopState.VolumeSteady:
                        this.increasingAlert = VolumeAlert.None;
                        this.dropAlert = VolumeAlert.None;
                        switch (this.lastVolumeAlert)
                        {
                            case VolumeAlert.MaximumDecreasing:
                            case VolumeAlert.MiddleIncreasing:
                                if (this.currentVolumeLevel == 2)
                                {
                                    alert = this.lastVolumeAlert;
                                }

                                break;
                            case VolumeAlert.MiddleDecreasing:
                            case VolumeAlert.MinimumIncreasing:
                                if (this.currentVolumeLevel == 1)
                                {
                                    alert = this.lastVolumeAlert;
                                }

                                break;
                            case VolumeAlert.MinimumDecreasing:
                                if (this.currentVolumeLevel == 0)
                                {
                                    alert = this.lastVolumeAlert;
                                }

                                break;
                            case VolumeAlert.MaximumIncreasing:
                                if (this.currentVolumeLevel == 3)
                                {
                                    alert = this.lastVolumeAlert;
                                }

                                break;
                        }

                        break;
                }

                if (alert != VolumeAlert.None)
                {
                    // Moving to VolumeSteady makes later callbacks check lastVolumeAlert against
                    // the fixed level table above instead of the increase or drop formulas.
                    this.autoLoopState = AutoLoopState.VolumeSteady;
                    this.lastVolumeAlert = alert;
                    // Decreasing alerts play the level of the band below: MaximumDecreasing uses
                    // the middle level, MiddleDecreasing the minimum, and MinimumDecreasing the
                    // separate AutoBelowMinVolume option.
                    int soundLevel = 0;
                    switch (alert)
                    {
                        case VolumeAlert.MinimumIncreasing:
                            soundLevel = this.options.AutoVolumeSettings.MinimumSoundLevel;
                            break;
                        case VolumeAlert.MiddleIncreasing:
                            soundLevel = this.options.AutoVolumeSettings.MiddleSoundLevel;
                            break;
                        case VolumeAlert.MaximumIncreasing:
                            soundLevel = this.options.AutoVolumeSettings.MaximumSoundLevel;
                            break;
                        case VolumeAlert.MinimumDecreasing:
                            soundLevel = this.options.AutoBelowMinVolume;
                            break;
                        case VolumeAlert.MiddleDecreasing:
                            soundLevel = this.options.AutoVolumeSettings.MinimumSoundLevel;
                            break;
                        case VolumeAlert.MaximumDecreasing:
                            soundLevel = this.options.AutoVolumeSettings.MiddleSoundLevel;
                            break;
                    }

                    // A null or empty configured sound falls back to AlertSound.
                    string sound = string.IsNullOrEmpty(this.options.AutoVolumeSettings.VolumeAlertSound) ? this.AlertSound : this.options.AutoVolumeSettings.VolumeAlertSound;
                    this.PlayTimedSound(sound, soundLevel, false);
                    // Reschedules this same handler PitInterval * 100 clock units ahead; with
                    // PitInterval 5 the next check is at Time + 500.
                    this.midiClock.Schedule(new CallbackMessage(this.CallbackHandlerLoopSound, this.midiClock.Time + (this.options.PitInterval * 100)));
                }
                else
                {
                    // A level that no longer matches stops the loop and clears every stored alert,
                    // so only a new alert can start it again.
                    this.autoLoopState = AutoLoopState.NoLoop;
                    this.increasingAlert = VolumeAlert.None;
                    this.dropAlert = VolumeAlert.None;
                    this.lastVolumeAlert = VolumeAlert.None;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Marks the volume alert callback as finished.
        /// </summary>
        /// <param name="time">The clock time of the callback.</param>
        public void CallbackHandlerClockVolumeAlertEvents(float time)
        {
            try
            {
                // Clearing the gate lets the next ProcessSquawkQueue call start another item; no
                // other method here sets it back to false.
                this.alertPending = false;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Starts the next queued alert or announcement when none is in progress.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ProcessSquawkQueue(object sender, EventArgs e)
        {
            try
            {
                // Only one alert or announcement runs at a time; the branches below set
                // alertPending before starting one.
                if (this.alertPending)
                {
                    return;
                }

                if (this.alertSoundsFlag)
                {
                    // Price alerts are tried when Squawk is above its zero value or alerts are not
                    // yet acknowledged; an alert that plays ends this pass.
                    if ((int)this.options.Squawk > 0 || !this.alertsAcknowledged)
                    {
                        if (this.TryTriggerPriceAlert())
                        {
                            return;
                        }
                    }
                }

                // CheckAlerts runs only when checkPriceAlerts is set, and a true result ends the
                // pass before queued callbacks are looked at.
                if (this.checkPriceAlerts && this.CheckAlerts())
                {
                    return;
                }

                // The callback queue is read under alertLock; one item is dequeued per pass and
                // handed to ApplyVolumeControl.
                lock (this.alertLock)
                {
                    if (this.callbackQueue.Count > 0)
                    {
                        this.alertPending = true;
                        this.ApplyVolumeControl(this.callbackQueue.Dequeue());
                        return;
                    }
                }

                // Queued inside-market moves are classified on every pass that reaches here, which
                // also empties alertIndexes, even when the squawk mode does not announce them.
                if (this.alertIndexes.Count > 0)
                {
                    InsideMarketEvent marketEvent = this.ClassifyInsideMarket();
                    // In Both or InsideMarket mode the classified event itself is announced at the
                    // current clock time.
                    if (this.options.Squawk == SquawkMode.Both || this.options.Squawk == SquawkMode.InsideMarket)
                    {
                        this.alertPending = true;
                        this.ScheduleSquawk(marketEvent, this.midiClock.Time, false);
                    }
                    else if (this.insideMarketEvent != InsideMarketEvent.None)
                    {
                        this.alertPending = true;
                        this.ScheduleSquawk(this.insideMarketEvent, this.midiClock.Time, false);
                        this.insideMarketEvent = InsideMarketEvent.None;
                    }
                }
                else if (this.insideMarketEvent != InsideMarketEvent.None)
                {
                    this.alertPending = true;
                    this.ScheduleSquawk(this.insideMarketEvent, this.midiClock.Time, false);
                    this.insideMarketEvent = InsideMarketEvent.None;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Plays the first price alert that has not been triggered yet.
        /// </summary>
        /// <returns>True if an alert was played.</returns>
        private bool TryTriggerPriceAlert()
        {
            try
            {
                // Alerts are searched in list order, so the earliest untriggered one plays first.
                int index = this.alerts.FindIndex(alert => !alert.GetIsTriggered());
                if (index < 0)
                {
                    return false;
                }

                this.alertPending = true;
                // Marking the alert as triggered before speaking keeps it from playing again on
                // later passes.
                this.alerts[index].SetIsTriggered(true);
                string sound = string.IsNullOrEmpty(this.options.PriceAlertSound) ? this.AlertSound : this.options.PriceAlertSound;
                // The alert's threshold price is spoken with the chosen sound.
                this.SpeakPrice(this.alerts[index].GetThreshold(), sound);
                return true;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            // Reached only after an exception was logged.
            return false;
        }

        /// <summary>
        /// Works out the overall inside market change from the queued bid and offer moves.
        /// </summary>
        /// <returns>The inside market event.</returns>
        private InsideMarketEvent ClassifyInsideMarket()
        {
            try
            {
                // Counts are kept per direction so that opposite moves cancel out in the net
                // changes below.
                int higherBids = 0;
                int higherOffers = 0;
                int lowerBids = 0;
                int lowerOffers = 0;
                // alertIndexes is read and cleared inside one hold of updateLock; values other
                // than the four move kinds are not counted.
                lock (this.updateLock)
                {
                    foreach (InsideMarketEvent marketEvent in this.alertIndexes.Select(index => (InsideMarketEvent)index))
                    {
                        switch (marketEvent)
                        {
                            case InsideMarketEvent.NewHigherBid:
                                higherBids++;
                                break;
                            case InsideMarketEvent.NewLowerBid:
                                lowerBids++;
                                break;
                            case InsideMarketEvent.NewLowerOffer:
                                lowerOffers++;
                                break;
                            case InsideMarketEvent.NewHigherOffer:
                                higherOffers++;
                                break;
                        }
                    }

                    this.alertIndexes.Clear();
                }

                // Example: three higher bids, one lower bid and two higher offers give bidChange 2
                // and offerChange 2, the equal-rise case, which yields OfferLifted with a bid
                // price announcement.
                int bidChange = higherBids - lowerBids;
                int offerChange = higherOffers - lowerOffers;
                InsideMarketEvent result;
                InsideMarketEvent announcement;
                // Both sides rising by the same net count is OfferLifted; unequal rises give
                // OfferPulled and announce the ask.
                if (bidChange > 0 && offerChange > 0)
                {
                    if (offerChange == bidChange)
                    {
                        result = InsideMarketEvent.OfferLifted;
                        announcement = InsideMarketEvent.BidPriceAnnounce;
                    }
                    else
                    {
                        result = InsideMarketEvent.OfferPulled;
                        announcement = InsideMarketEvent.AskPriceAnnounce;
                    }
                }
                else if (bidChange < 0 && offerChange < 0)
                {
                    if (bidChange == offerChange)
                    {
                        result = InsideMarketEvent.BidTaken;
                        announcement = InsideMarketEvent.AskPriceAnnounce;
                    }
                    else
                    {
                        result = InsideMarketEvent.BidPulled;
                        announcement = InsideMarketEvent.BidPriceAnnounce;
                    }
                }
                else if (bidChange > 0 && offerChange == 0)
                {
                    result = InsideMarketEvent.NewBid;
                    announcement = InsideMarketEvent.BidPriceAnnounce;
                }
                else if (bidChange < 0 && offerChange == 0)
                {
                    result = InsideMarketEvent.BidPulled;
                    announcement = InsideMarketEvent.BidPriceAnnounce;
                }
                else if (offerChange < 0 && bidChange == 0)
                {
                    result = InsideMarketEvent.NewOffer;
                    announcement = InsideMarketEvent.AskPriceAnnounce;
                }
                else if (offerChange > 0 && bidChange == 0)
                {
                    result = InsideMarketEvent.OfferPulled;
                    announcement = InsideMarketEvent.AskPriceAnnounce;
                }
                else
                {
                    result = InsideMarketEvent.Unknown;
                    announcement = this.lastInsideMarketEvent >= InsideMarketEvent.NewOffer ? InsideMarketEvent.AskPriceAnnounce : InsideMarketEvent.BidPriceAnnounce;
                }

                // The announcement is stored for ProcessSquawkQueue only when Squawk's value is
                // above 1 and the move was classified.
                if ((int)this.options.Squawk > 1 && result != InsideMarketEvent.Unknown)
                {
                    this.insideMarketEvent = announcement;
                }

                // lastInsideMarketEvent keeps the latest result, Unknown included, and is compared
                // against NewOffer in the fallback case above.
                this.lastInsideMarketEvent = result;
                return result;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            return InsideMarketEvent.None;
        }

        /// <summary>
        /// Scrolls the price grid so that the given price is near the middle.
        /// </summary>
        /// <param name="price">The price to show.</param>
        private void ScrollToPrice(double price)
        {
            // The matcher carries the price into the row predicate used below.
            GridRowPriceMatcher matcher = new GridRowPriceMatcher();
            matcher.Form = this;
            matcher.Price4 = price;
            try
            {
                // A price within 1e-07 of zero, a missing grid or a grid with no displayed rows
                // does nothing and leaves recenterPending set.
                if (Math.Abs(matcher.Price4 - 0d) > 1e-07 && this.priceGrid != null && this.priceGrid.DisplayedRowCount(false) > 0)
                {
                    RowSearchState search = new RowSearchState();
                    search.Source = matcher;
                    int halfRows = this.priceGrid.DisplayedRowCount(false) / 2;
                    // SingleOrDefault throws when more than one row matches; the exception is
                    // logged and nothing scrolls.
                    search.RowIndex = this.priceRows.IndexOf(this.priceRows.SingleOrDefault(new Func<PriceData, bool>(search.Source.MatchesRowPrice)));
                    if (search.RowIndex >= 0)
                    {
                        // Scrolls only when insertedRowCount lies outside the middle of the
                        // visible rows; for example, with the first row at 10 and 21 rows shown
                        // (half 10), scrolling is skipped only when insertedRowCount is exactly
                        // 20.
                        if (this.priceGrid.FirstDisplayedScrollingRowIndex + halfRows > this.insertedRowCount || this.priceGrid.FirstDisplayedScrollingRowIndex + this.priceGrid.DisplayedRowCount(false) - halfRows <= this.insertedRowCount)
                        {
                            // Starting the view half a screen above the matched row puts that row
                            // near the middle, clamped at the top row.
                            search.RowIndex = Math.Max(search.RowIndex - halfRows, 0);
                            if (this.priceGrid.InvokeRequired)
                            {
                                // Off the UI thread the change is posted through
                                // search.RestoreScroll to the form's thread.
                                this.BeginInvoke(new MethodInvoker(search.RestoreScroll));
                            }
                            else
                            {
                                this.priceGrid.FirstDisplayedScrollingRowIndex = search.RowIndex;
                            }
                        }

                        // The pending flag is cleared once the price is found, whether or not a
                        // scroll was needed.
                        this.recenterPending = false;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Advances the volume bar animation of the price grid.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void UpdateAnimationCells(object sender, EventArgs e)
        {
            try
            {
                // Animation pauses while the grid is rebuilding.
                if (this.IsRebuilding)
                {
                    return;
                }

                // Muting or an empty list clears the cells instead of stepping them.
                if (this.animationCells != null && this.animationCells.Count > 0 && !this.soundMuted)
                {
                    // Keeps one cell per price, the one with the largest AnimationVolume; on a tie
                    // the earlier cell is kept.
                    List<AnimationCell> cells = this.animationCells
                        .GroupBy(cell => cell.AnimationPrice)
                        .Select(group => group.Aggregate((current, next) => next.AnimationVolume > current.AnimationVolume ? next : current))
                        .ToList();

                    // Prices that had more than one cell restart their bar from zero, or are
                    // dropped when no grid row has that price.
                    List<double> repeatedPrices = this.animationCells
                        .GroupBy(cell => cell.AnimationPrice)
                        .Where(group => group.Count() > 1)
                        .Select(group => group.Key)
                        .ToList();

                    int index;
                    foreach (double repeatedPrice in repeatedPrices)
                    {
                        AnimationPriceMatcher priceMatcher = new AnimationPriceMatcher();
                        priceMatcher.Price3 = repeatedPrice;
                        PriceData row = this.priceRows.FirstOrDefault(new Func<PriceData, bool>(priceMatcher.MatchesPrice));
                        if (row != null)
                        {
                            index = this.priceRows.IndexOf(row);
                            this.priceRows[index].Volume = 0d;
                        }
                        else
                        {
                            cells.RemoveAll(new Predicate<AnimationCell>(priceMatcher.MatchesAnimationPrice));
                        }
                    }

                    // Each step adds 10 to the row volume below 100 and 20 from 100 upward, so a
                    // bar starting at 0 reaches 100 after 10 ticks and 200 after 5 more, then
                    // resets.
                    foreach (AnimationCell animationCell in cells)
                    {
                        AnimationCellMatch cellMatch = new AnimationCellMatch();
                        cellMatch.Cell = animationCell;
                        PriceData row = this.priceRows.FirstOrDefault(new Func<PriceData, bool>(cellMatch.MatchesAnimationCell));
                        if (row != null)
                        {
                            index = this.priceRows.IndexOf(row);
                            // Colour and volume are copied only at the start of a bar, while the
                            // row volume is still near zero.
                            if (this.priceRows[index].Volume < 1e-07)
                            {
                                this.priceRows[index].Equalizer.AnimationBarColor = cellMatch.Cell.AnimationBarColor;
                                this.priceRows[index].Equalizer.AnimationVolume = cellMatch.Cell.AnimationVolume;
                            }

                            if (this.priceRows[index].Volume >= 0d && this.priceRows[index].Volume < 100d)
                            {
                                this.priceRows[index].Volume += 10d;
                            }
                            else
                            {
                                this.priceRows[index].Volume += 20d;
                            }

                            // Reaching 200 resets the row and zeroes the cell's price, which is
                            // what the RemoveAll below filters on.
                            if (this.priceRows[index].Volume >= 200d)
                            {
                                this.priceRows[index].Volume = 0d;
                                cellMatch.Cell.AnimationPrice = 0d;
                            }
                        }
                    }

                    // Cells with a near-zero price are dropped and the filtered list replaces the
                    // field; cells with no matching row are kept.
                    cells.RemoveAll(cell => cell.AnimationPrice < 1e-07);
                    this.animationCells = cells;
                }
                else if (this.animationCells != null)
                {
                    this.animationCells.Clear();
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Applies the queued bid and offer updates to the price grid.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ProcessBidOfferQueue(object sender, EventArgs e)
        {
            try
            {
                // Updates stay queued while the grid is rebuilding.
                if (this.IsRebuilding)
                {
                    return;
                }

                // Volume is read once, so every update in this batch uses the same value.
                long volume = this.GetCurrentVolume();
                // Completed sounds are handled first because they set currentRow, which the
                // updates below use as their row.
                this.ProcessSoundCompletions(volume);
                lock (this.bidOfferLock)
                {
                    // The whole queue is drained in one pass under bidOfferLock.
                    while (this.bidOfferQueue.Count > 0)
                    {
                        BidOfferUpdate update = this.bidOfferQueue.Dequeue();
                        // Bid and offer volume alerts are raised only when their alert mode is
                        // above its zero value.
                        if ((int)this.options.BidOfferAlertSettings.VolumeAlertMode > 0)
                        {
                            if (update.GetMarketEvent() == InsideMarketEvent.BidUpdate)
                            {
                                int bidLevel;
                                GetSoundLevel(update.GetIndex(), this.options.BidOfferAlertSettings, out bidLevel);
                                // A negative level raises no alert but is still stored as the last
                                // level, so the next update is compared against it.
                                if (bidLevel >= 0)
                                {
                                    // The previous level is passed along with the new one; true
                                    // marks the bid side, and the offer call below passes false.
                                    this.RaiseDirectionalVolumeAlert(bidLevel, this.lastBidLevel, VolumeControlMode.BidOfferVolume, true);
                                }

                                this.lastBidLevel = bidLevel;
                            }

                            if (update.GetMarketEvent() == InsideMarketEvent.OfferUpdate)
                            {
                                int offerLevel;
                                GetSoundLevel(update.GetIndex(), this.options.BidOfferAlertSettings, out offerLevel);
                                if (offerLevel >= 0)
                                {
                                    this.RaiseDirectionalVolumeAlert(offerLevel, this.lastOfferLevel, VolumeControlMode.BidOfferVolume, false);
                                }

                                this.lastOfferLevel = offerLevel;
                            }
                        }

                        // Updates go to currentRow when a traded row was found, otherwise to
                        // insertedRowCount.
                        this.UpdateInsideMarket(update, volume, this.currentRow >= 0 ? this.currentRow : this.insertedRowCount);
                    }
                }

                // insertedRowCount follows the found row, so later batches and ScrollToPrice use
                // it.
                if (this.currentRow >= 0)
                {
                    this.insertedRowCount = this.currentRow;
                }

                // Recentring is retried on every pass until ScrollToPrice finds the price and
                // clears the flag.
                if (this.recenterPending)
                {
                    this.ScrollToPrice(this.centerPrice);
                }

                this.UpdateSession();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Handles the sounds that have completed since the last update.
        /// </summary>
        /// <param name="volume">The current volume.</param>
        private void ProcessSoundCompletions(long volume)
        {
            try
            {
                // Nothing happens when the stack is empty, which also keeps Max and Min below from
                // running on an empty list.
                if (this.soundCompleteStack.Count > 0)
                {
                    PriceLevelChecker levelChecker = new PriceLevelChecker();
                    // Peek returns the most recently pushed event; its pitch is the level used to
                    // find the current row, and its duration goes to the status label.
                    SoundCompleteEventArgs latest = this.soundCompleteStack.Peek();
                    levelChecker.Level = latest.GetPitch();
                    long duration = latest.GetDuration();
                    // Every stacked event is mapped through GetSoundDuration, and the highest and
                    // lowest results both go to AddPriceRows before the row lookup.
                    List<double> durations = this.soundCompleteStack.Select(new Func<SoundCompleteEventArgs, double>(PredicateCache.Instance.GetSoundDuration)).ToList();
                    double highest = durations.Max();
                    double lowest = durations.Min();
                    this.AddPriceRows(highest);
                    this.AddPriceRows(lowest);
                    this.isTradeHighlighted = true;
                    PriceData row = this.priceRows.FirstOrDefault(new Func<PriceData, bool>(levelChecker.IsAtLevel));
                    // currentRow is -1 when no row matches the level.
                    this.currentRow = this.priceRows.IndexOf(row);
                    // A new highlight is set only when the row was found, differs from
                    // insertedRowCount, exists in the grid and no row is highlighted yet.
                    if (this.currentRow != this.insertedRowCount && this.currentRow != -1 && this.priceGrid.RowCount > this.currentRow && this.highlightedRow == -1)
                    {
                        this.highlightedRow = this.currentRow;
                        // Invalidating the cell in the resolved column for both the new and the
                        // previous row makes both repaint.
                        this.priceGrid.InvalidateCell(this.priceGrid.Columns[StringResolver.ResolveString(-1267782445)].Index, this.highlightedRow);
                        this.priceGrid.InvalidateCell(this.priceGrid.Columns[StringResolver.ResolveString(-1267782445)].Index, this.previousRow);
                    }

                    this.UpdateStatusLabel(this.currentRow, duration, volume, latest);
                    // Clearing the stack means each completed sound is handled in one batch only.
                    this.soundCompleteStack.Clear();
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Refreshes the volume profiles when a reset is pending.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void FlushPendingReset(object sender, EventArgs e)
        {
            try
            {
                // If RefreshVolumeProfiles throws, the catch skips the clear below, so the reset
                // is tried again on the next call.
                if (this.pendingReset)
                {
                    this.RefreshVolumeProfiles();
                }

                this.pendingReset = false;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
