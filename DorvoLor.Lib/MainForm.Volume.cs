/*
 * Turns incoming trade volume and prices into sound and display decisions for a price ladder.
 * Volume is bucketed into levels by thresholds, and those levels drive size alerts, from
 * EvaluateVolumeAlert through TriggerSizeAlert. Prices become MIDI pitches measured in steps from
 * basePrice, and ResolvePitch rebases that centre through ResetCenter once a price drifts too far.
 * Other methods grow the priceRows ladder, paint volume-profile bars into each row's equalizer
 * cell, and keep smoothed auto-volume thresholds that GetCurrentVolume and GetSoundLevel read.
 * Every method catches and logs its own exceptions and returns a fallback value instead of
 * throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;
using System.Reflection;
using System.Drawing.Imaging;
using System.Threading;
using Midi;
using System.Linq;

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        #region Methods

        /// <summary>
        /// Reports whether any user option covers the given alert. Each bid or offer level alert is
        /// turned on by either the increasing flag of its own tier or the decreasing flag of the
        /// tier above. For example, MinimumVolAtBid is enabled when minimum-increasing or
        /// middle-decreasing is set. Values not listed fall through to false.
        /// </summary>
        private bool IsVolumeAlertEnabled(VolumeAlert alert, UserOptions.VolumeAlerts alerts)
        {
            try
            {
                switch (alert)
                {
                    case VolumeAlert.BelowMinimumVolAtBid: return alerts.MinimumVolumeDecreasingAlert;
                    case VolumeAlert.MinimumVolAtBid: return alerts.MinimumVolumeIncreasingAlert || alerts.MiddleVolumeDecreasingAlert;
                    case VolumeAlert.MediumVolAtBid: return alerts.MiddleVolumeIncreasingAlert || alerts.MaximumVolumeDecreasingAlert;
                    case VolumeAlert.MaximumVolAtBid: return alerts.MaximumVolumeIncreasingAlert;
                    case VolumeAlert.BelowMinimumVolAtOffer: return alerts.MinimumVolumeDecreasingAlert;
                    case VolumeAlert.MinimumVolAtOffer: return alerts.MinimumVolumeIncreasingAlert || alerts.MiddleVolumeDecreasingAlert;
                    case VolumeAlert.MediumVolAtOffer: return alerts.MiddleVolumeIncreasingAlert || alerts.MaximumVolumeDecreasingAlert;
                    case VolumeAlert.MaximumVolAtOffer: return alerts.MaximumVolumeIncreasingAlert;
                    case VolumeAlert.MinimumIncreasing: return alerts.MinimumVolumeIncreasingAlert;
                    case VolumeAlert.MiddleIncreasing: return alerts.MiddleVolumeIncreasingAlert;
                    case VolumeAlert.MaximumIncreasing: return alerts.MaximumVolumeIncreasingAlert;
                    case VolumeAlert.MinimumDecreasing: return alerts.MinimumVolumeDecreasingAlert;
                    case VolumeAlert.MiddleDecreasing: return alerts.MiddleVolumeDecreasingAlert;
                    case VolumeAlert.MaximumDecreasing: return alerts.MaximumVolumeDecreasingAlert;
                    default: return false;
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); return false; }
        }

        /// <summary>
        /// Converts a volume level (0 to 3, as produced by GetSoundLevel) and a trade side into one
        /// size alert and fires it.
        /// </summary>
        private void EvaluateVolumeAlert(int level, int tradeSide)
        {
            try
            {
                if (!options.EnableVolumeAlerts)
                    return;
                // With OnSizeChange set, a level equal to the previous one is suppressed, so
                // repeated trades of the same size tier alert only once.
                if (options.OnSizeChange && level == lastAlertLevel)
                    return;
                bool isAtPrice = false;
                VolumeAlert alert = VolumeAlert.None;
                // Sides below 2 are bid-side: 1 means at the bid, any other value means below it.
                // Sides from 2 up are offer-side: 4 means at the offer, anything else means above
                // it.
                if (tradeSide < 2)
                {
                    isAtPrice = (tradeSide == 1);
                    // A level outside 0 to 3 matches no case, so alert stays None and nothing
                    // fires.
                    switch (level)
                    {
                        case 0:
                            alert = isAtPrice ? VolumeAlert.BelowMinimumSizeAtBid : VolumeAlert.BelowMinimumSizeBelowBid;
                            break;
                        case 1:
                            alert = isAtPrice ? VolumeAlert.MinimumSizeAtBid : VolumeAlert.MinimumSizeBelowBid;
                            break;
                        case 2:
                            alert = isAtPrice ? VolumeAlert.MediumSizeAtBid : VolumeAlert.MediumSizeBelowBid;
                            break;
                        case 3:
                            alert = isAtPrice ? VolumeAlert.MaximumSizeAtBid : VolumeAlert.MaximumSizeBelowBid;
                            break;
                    }
                }
                else
                {
                    isAtPrice = (tradeSide == 4);
                    switch (level)
                    {
                        case 0:
                            alert = isAtPrice ? VolumeAlert.BelowMinimumSizeAtOffer : VolumeAlert.BelowMinimumSizeAboveOffer;
                            break;
                        case 1:
                            alert = isAtPrice ? VolumeAlert.MinimumSizeAtOffer : VolumeAlert.MinimumSizeAboveOffer;
                            break;
                        case 2:
                            alert = isAtPrice ? VolumeAlert.MediumSizeAtOffer : VolumeAlert.MediumSizeAboveOffer;
                            break;
                        case 3:
                            alert = isAtPrice ? VolumeAlert.MaximumSizeAtOffer : VolumeAlert.MaximumSizeAboveOffer;
                            break;
                    }
                }
                // Recorded even when no alert was produced, so the OnSizeChange check compares
                // against the latest level seen, not the latest level that alerted.
                lastAlertLevel = level;
                if (alert != VolumeAlert.None)
                    TriggerSizeAlert(alert);
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Fires a size alert only when the option flag for its tier is on. The bid and offer
        /// variants of each tier share one flag; for example, MediumSizeAtBid and
        /// MediumSizeAboveOffer both depend on MiddleSizeAlertAlert. Each alert is passed on with
        /// TimeAndSales mode and no follow-up alert.
        /// </summary>
        private void TriggerSizeAlert(VolumeAlert alert)
        {
            try
            {
                switch (alert)
                {
                    case VolumeAlert.BelowMinimumSizeAtBid:
                    case VolumeAlert.BelowMinimumSizeBelowBid:
                        if (options.BelowMinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MinimumSizeAtBid:
                    case VolumeAlert.MinimumSizeBelowBid:
                        if (options.MinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MediumSizeAtBid:
                    case VolumeAlert.MediumSizeBelowBid:
                        if (options.MiddleSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MaximumSizeAtBid:
                    case VolumeAlert.MaximumSizeBelowBid:
                        if (options.MaximumSizeAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.BelowMinimumSizeAtOffer:
                    case VolumeAlert.BelowMinimumSizeAboveOffer:
                        if (options.BelowMinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MinimumSizeAtOffer:
                    case VolumeAlert.MinimumSizeAboveOffer:
                        if (options.MinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MediumSizeAtOffer:
                    case VolumeAlert.MediumSizeAboveOffer:
                        if (options.MiddleSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MaximumSizeAtOffer:
                    case VolumeAlert.MaximumSizeAboveOffer:
                        if (options.MaximumSizeAlert)
                            SetCurrentAndNextVolumeAlert(alert, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Shows the last price, the displayed volume and the time-and-sales volume in the status
        /// bar.
        /// </summary>
        private void UpdateStatusLabel(int row, long volume, long tradesVolume, SoundCompleteEventArgs latest)
        {
            try
            {
                // In aggregate mode the caller's volume is replaced: by the event's position when
                // it reports muted, otherwise by the running aggregateVolume.
                if (AggregateVolumeEnabled)
                    volume = latest.GetIsMuted() ? latest.GetPosition() : aggregateVolume;
                // The label is only rewritten while the grid holds more rows than the given row
                // index.
                if (priceGrid.Rows.Count > row)
                {
                    statusLabel.Text = string.Format("Bid/Ask: {0}, {1}  Time&Trades: {2} (C)", lastPriceText, volume, tradesVolume);
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Picks the volume figure that matches the current VolumeMode. Both volume-profile modes
        /// read lastVolumeTotal, and unknown modes fall back to volumeAtPrice.
        /// </summary>
        private long GetCurrentVolume()
        {
            try
            {
                long volume;
                switch (options.VolumeMode)
                {
                    case VolumeControlMode.TimeAndSales: volume = timeAndSalesVolume; break;
                    case VolumeControlMode.VolumeAtPrice: volume = volumeAtPrice; break;
                    case VolumeControlMode.VolumeInTime: volume = volumeInTime; break;
                    case VolumeControlMode.SmartVolume: volume = lastTradeVolume; break;
                    case VolumeControlMode.VolumeProfileFixed: volume = lastVolumeTotal; break;
                    case VolumeControlMode.VolumeProfileRelative: volume = lastVolumeTotal; break;
                    case VolumeControlMode.Auto: volume = autoVolume; break;
                    default: volume = volumeAtPrice; break;
                }
                // A zero reading falls back to time-and-sales volume, so modes with no data yet
                // still yield a value. An exception yields 0.
                return volume == 0 ? timeAndSalesVolume : volume;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
            return 0;
        }

        /// <summary>
        /// Refreshes the equalizer bars from one of two profile sources, and only when the profile
        /// bars or the profile text are enabled.
        /// </summary>
        private void RefreshVolumeProfiles()
        {
            try
            {
                if (!(options.VolumeProfileEnabled || options.VolumeProfileTextEnabled))
                    return;
                // Without smart volume, the shared volumeProfileList is painted and the method
                // ends. With smart volume, the per-trade volumeProfiles are painted instead, but
                // only when trade sounds are on or the alert mode is not Off.
                if (!options.DisplaySmartVolume)
                    UpdateVolumeProfileEqualizers();
                if (!options.DisplaySmartVolume)
                    return;
                if (!options.SmartVolumeSettings.EnableTradeSounds && options.SmartVolumeSettings.VolumeAlertMode == VolumeAlertMode.Off)
                    return;
                UpdateSmartVolumeEqualizers();
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Writes each smart-volume profile entry into the equalizer cell of the ladder row at the
        /// same price.
        /// </summary>
        private void UpdateSmartVolumeEqualizers()
        {
            try
            {
                // Waits at most 100 ms for profileLock and skips this refresh if the lock is busy.
                // That keeps the caller from blocking, and the finally block only ever releases a
                // lock that was actually taken.
                if (!Monitor.TryEnter(profileLock, 100))
                    return;
                try
                {
                    foreach (VolumeProfile profile in volumeProfiles)
                    {
                        // Prices are matched by exact equality. A profile price with no ladder row
                        // is skipped, not added.
                        var prd = priceRows.FirstOrDefault(f => f.Price == profile.Price);
                        int row = 0;
                        if (prd == null)
                            continue;
                        row = priceRows.IndexOf(prd);
                        // When the inside market is shown, the bid row and the last marked row
                        // keep their own display and are left untouched.
                        if ((row != bidRowIndex && row != lastMarkedRow) || !options.InsideMarketEnabled)
                        {
                            AnimationCell cell = priceRows[row].Equalizer;
                            float multiplier;
                            // With no increment set, the bar length is relative to maxVolume (Vol
                            // 250 with max 1000 gives 0.25). Otherwise it counts whole increments
                            // (Vol 250 with increment 100 gives 2.5), and anything under one
                            // increment draws no bar.
                            if (options.VPIncrements <= 0)
                                multiplier = maxVolume > 0 ? (float)profile.Vol / (float)maxVolume : 0f;
                            else
                            {
                                multiplier = (float)((double)profile.Vol / (double)options.VPIncrements);
                                if (multiplier < 1)
                                    multiplier = 0f;
                            }
                            cell.VpMultiplier = multiplier;
                            cell.VolumeText = profile.Vol;
                            cell.Mode = equalizerMode;
                            cell.VpBarColor = options.VPBarColor;
                            cell.VpTextColor = options.VPTextColor;
                            // The cell is assigned back to the row, so the changes persist whether
                            // AnimationCell is a class or a struct.
                            priceRows[row].Equalizer = cell;
                        }
                    }
                }
                finally { Monitor.Exit(profileLock); }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Same painting as UpdateSmartVolumeEqualizers, but it reads the shared volumeProfileList
        /// under its own VpLock and scales against that list's Max.
        /// </summary>
        private void UpdateVolumeProfileEqualizers()
        {
            try
            {
                // Waits at most 100 ms for VpLock and skips the frame if another thread holds it.
                if (!Monitor.TryEnter(volumeProfileList.VpLock, 100))
                    return;
                try
                {
                    foreach (VolumeProfile profile in volumeProfileList.VP)
                    {
                        var prd = priceRows.FirstOrDefault(f => f.Price == profile.Price);
                        int row = 0;
                        if (prd == null)
                            continue;
                        row = priceRows.IndexOf(prd);
                        if ((row != bidRowIndex && row != lastMarkedRow) || !options.InsideMarketEnabled)
                        {
                            AnimationCell cell = priceRows[row].Equalizer;
                            float multiplier;
                            // With no increment set, the bar is the fraction of the list maximum.
                            // Otherwise it is the number of whole increments, with values under 1
                            // cleared to 0.
                            if (options.VPIncrements <= 0)
                                multiplier = volumeProfileList.Max > 0 ? (float)profile.Vol / (float)volumeProfileList.Max : 0f;
                            else
                            {
                                multiplier = (float)((double)profile.Vol / (double)options.VPIncrements);
                                if (multiplier < 1)
                                    multiplier = 0f;
                            }
                            cell.VpMultiplier = multiplier;
                            cell.VolumeText = profile.Vol;
                            cell.Mode = equalizerMode;
                            cell.VpBarColor = options.VPBarColor;
                            cell.VpTextColor = options.VPTextColor;
                            priceRows[row].Equalizer = cell;
                        }
                    }
                }
                finally { Monitor.Exit(volumeProfileList.VpLock); }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Queues one animated bar for a trade at the given price. The event's repeat value chooses
        /// the colour: 0 is the ask colour, 1 is the bid colour, and anything else is the default
        /// colour.
        /// </summary>
        private void AddAnimationCell(SoundCompleteEventArgs args, double price)
        {
            try
            {
                Color color;
                int side = args.GetRepeat();
                color = side == 0 ? options.AskBarColor : ((side == 1) ? options.BidBarColor : options.DefaultBarColor);
                // The alpha scales with the event's loop count against GlobalVolume; for example,
                // 64 loops at a global volume of 128 gives 255*64/128 = 127. The division is
                // integer. A zero GlobalVolume, or an alpha outside 0 to 255, throws into the
                // catch, and no cell is added.
                color = Color.FromArgb(255 * args.GetLoops() / options.GlobalVolume, color);
                animationCells.Add(new AnimationCell
                    {
                        AnimationPrice = price,
                        AnimationBarColor = color,
                        AnimationVolume = args.GetLoops()
                    });
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Extends the price ladder so it reaches newPrice. Rows are ordered from the highest price
        /// at index 0 down to the lowest at the end.
        /// </summary>
        private void AddPriceRows(double newPrice)
        {
            try
            {
                // Runs only on a non-empty ladder that does not already hold newPrice; otherwise
                // there is nothing to extend.
                if (!(priceRows != null && priceRows.Count > 0 && priceRows.FirstOrDefault(f => f.Price == newPrice) == null))
                    return;
                double edgePrice;
                int rowCount, step;
                if (newPrice < priceRows[priceRows.Count - 1].Price)
                {
                    edgePrice = priceRows[priceRows.Count - 1].Price;
                    // The row count is the price gap times inversePrice times 10, truncated. For
                    // example, edge 100.0, new price 99.5 and inversePrice 4 give (0.5*4*10) = 20
                    // rows, each one tickSize apart.
                    rowCount = (int)((edgePrice - newPrice) * inversePrice * 10);
                    step = 1;
                    for (; step <= rowCount; step++)
                    {
                        // Rounding to 8 decimals keeps repeated tick arithmetic from drifting, so
                        // exact-equality lookups against alerts and profile prices still match.
                        double price = Math.Round(edgePrice - tickSize * step, 8);
                        bool isAlert = AlertsList.FindIndex(delegate(double alert)
                        {
                            return alert == price;
                        }) >= 0;
                        // Lower prices are appended at the bottom, so no existing row index moves.
                        priceRows.Add(new PriceData(price, 0, isAlert));
                    }
                }
                else
                {
                    edgePrice = priceRows[0].Price;
                    rowCount = (int)((newPrice - edgePrice) * inversePrice * 10);
                    for (int i = 1; i <= rowCount; i++)
                    {
                        double price = Math.Round(edgePrice + tickSize * i, 8);
                        bool isAlert = AlertsList.FindIndex(delegate(double alert)
                        {
                            return alert == price;
                        }) >= 0;
                        // Higher prices are inserted at the top, which shifts every existing row
                        // down by one.
                        priceRows.Insert(0, new PriceData(price, 0, isAlert));
                        // The counters move with each insert, so insertedRowCount, lastMarkedRow
                        // and bidRowIndex keep pointing at the same prices as before.
                        insertedRowCount++;
                        lastMarkedRow++;
                        bidRowIndex++;
                    }
                }
                // After extending, the grid scrolls to the new price and the row count is recorded
                // before repainting.
                ScrollToPrice(newPrice);
                LastRowCount = priceGrid.RowCount;
                priceGrid.Refresh();
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Returns the pitch for a price on the bid or offer side, and recentres the scale when the
        /// price is Multiplier or more steps away from basePrice.
        /// </summary>
        private Pitch ResolvePitch(double price, bool useBidPitch)
        {
            try
            {
                int steps = ToPitchSteps(price);
                // The pitch is computed before any recentring, so it reflects the old basePrice.
                currentPitch = useBidPitch ? GetBidPitch(price) : GetOfferPitch(price);
                if (Math.Abs(steps) >= Multiplier)
                {
                    if (AutoCenterEnabled && !soundMuted)
                    {
                        // The centerScheduled flag allows only one ScheduleTune to be posted to
                        // the UI thread until ResetCenter clears it again.
                        if (centerScheduled == 0)
                        {
                            BeginInvoke(new MethodInvoker(ScheduleTune));
                            centerScheduled = 1;
                        }
                    }
                    else
                        ResetCenter();
                }
                return currentPitch;
            }
            catch(Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); return Pitch.C0; } 
        }

        /// <summary>
        /// Converts a price into whole steps from basePrice. Convert.ToInt32 rounds to the nearest
        /// integer, with halves going to even; for example, price 101.5, base 100 and inversePrice
        /// 4 give 6 steps. InversePitch mirrors the direction, and an overflow is caught and
        /// returns 0.
        /// </summary>
        private int ToPitchSteps(double price)
        {
            try
            {
                int steps = Convert.ToInt32((price - basePrice) * inversePrice);
                if (options.InversePitch)
                {
                    steps *= -1;
                }
                return steps;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); return 0; }
        }

        /// <summary>
        /// Maps an offer price to a pitch according to offerPitchMode.
        /// </summary>
        private Pitch GetOfferPitch(double price)
        {
            try
            {
                int steps = ToPitchSteps(price);
                switch (offerPitchMode)
                {
                    // Fractional mode ignores steps and uses only the price's fractional part; for
                    // example, 100.75 gives 58 + 4*0.75 = 61.
                    case BidAskMode.Fractional: return (Pitch)(int)(58 + 4 * (price - Math.Truncate(price)));
                    // Chromatic mode moves one note per step around 60, shifted by the pitchOffset
                    // that ResetCenter sets. The number is cast straight to Pitch.
                    case BidAskMode.Chromatic: return (Pitch)(60 + steps + pitchOffset);
                    case BidAskMode.Journalist: return (Pitch)askPitch;
                    case BidAskMode.MajorKey: return Pitch.C4;
                    // Unlisted modes spread the steps by SelectedInterval, so with an interval of
                    // 2, three steps give 66 before ToPitch.
                    default: return ToPitch(60 + steps * (int)SelectedInterval);
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
            return Pitch.C4;
        }

        /// <summary>
        /// Same mapping as GetOfferPitch, but driven by alertBidAskMode, and Journalist mode uses
        /// activeNote in place of askPitch.
        /// </summary>
        private Pitch GetBidPitch(double price)
        {
            try
            {
                int steps = ToPitchSteps(price);
                switch (alertBidAskMode)
                {
                    case BidAskMode.Fractional: return (Pitch)(int)(58 + 4 * (price - Math.Truncate(price)));
                    case BidAskMode.Chromatic: return (Pitch)(60 + steps + pitchOffset);
                    case BidAskMode.Journalist: return (Pitch)activeNote;
                    case BidAskMode.MajorKey: return Pitch.C4;
                    default: return ToPitch(60 + steps * (int)SelectedInterval);
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
            return Pitch.C4;
        }

        /// <summary>
        /// Makes centerPrice the new reference, so later step counts start again from zero there.
        /// </summary>
        private void ResetCenter()
        {
            try
            {
                this.recenterPending = true;
                currentPitch = Pitch.C4;
                // In chromatic mode the offset follows the centre's fraction, cast toward zero:
                // 100.75 gives (int)(3-2) = 1, 100.25 gives (int)(1-2) = -1, and 100.4 gives
                // (int)(-0.4) = 0.
                if (alertBidAskMode == BidAskMode.Chromatic || offerPitchMode == BidAskMode.Chromatic)
                    pitchOffset = (int)(4 * (centerPrice - Math.Truncate(centerPrice)) - 2);
                basePrice = centerPrice;
                // Clearing the flag lets ResolvePitch schedule another recentre the next time the
                // price drifts out of range.
                centerScheduled = 0;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Returns the sound level for a volume and reports its tier (0 to 3) through alertLevel.
        /// </summary>
        private static int GetSoundLevel(long volume, UserOptions.VolumeSettings settings, out int alertLevel)
        {
            int level = 0;
            try
            {
                alertLevel = 0;
                // The thresholds are checked in rising order, and each hit overwrites the one
                // before, so the last threshold met wins. With thresholds 100/500/1000, a volume
                // of 600 gives the middle sound level and tier 2, and a volume of 50 gives level 0
                // and tier 0.
                if (volume >= settings.MinimumThreshold)
                {
                    level = settings.MinimumSoundLevel;
                    alertLevel = 1;
                }
                if (volume >= settings.MiddleThreshold)
                {
                    level = settings.MiddleSoundLevel;
                    alertLevel = 2;
                }
                if (volume >= settings.MaximumThreshold)
                {
                    level = settings.MaximumSoundLevel;
                    alertLevel = 3;
                }
                // These settings override the result: -1 for the level means no trade sound, and
                // -1 for alertLevel means no alert.
                if (!settings.EnableTradeSounds)
                    level = -1;
                if (settings.VolumeAlertMode == VolumeAlertMode.Off)
                    alertLevel = -1;
                return level;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); alertLevel = 0; return 0; }
        }

        /// <summary>
        /// Decides whether a sound may play and at what volume.
        /// </summary>
        private bool ShouldPlaySound(bool isPriceAlert, bool isBid, out int volume)
        {
            try
            {
                // Price alerts, or any sound while alert tracking is off, always play at
                // GlobalVolume.
                if (isPriceAlert || !alertTrackingEnabled)
                {
                    volume = options.GlobalVolume;
                    return true;
                }
                // Otherwise a sound is allowed only when sound is enabled and its side has no
                // active locks. It is then reported with volume 0; every other case returns false.
                if (soundEnabled)
                {
                    if (isBid && bidLockCount == 0)
                    {
                        volume = 0;
                        return true;
                    }
                    if (!isBid && offerLockCount == 0)
                    {
                        volume = 0;
                        return true;
                    }
                }
                volume = 0;
                return false;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); volume = 0; return false; }
        }

        /// <summary>
        /// Feeds a new volume sample into an exponential moving average and re-derives the
        /// auto-mode thresholds from the quartile statistics.
        /// </summary>
        private void UpdateSmoothedVolume(double volume)
        {
            try
            {
                // Smoothing weights the previous value: with Smoothing 0.8, a previous value of
                // 100 and a new sample of 200 give 0.8*100 + 0.2*200 = 120.
                double smoothed = (options.Smoothing * smoothedVolume + (1 - options.Smoothing) * volume);
                smoothedVolume = smoothed;
                // The maximum threshold sits Sensitivity interquartile ranges above the upper
                // quartile. The lower and upper quartiles become the minimum and middle
                // thresholds.
                double volume2 = volumeAnalysis.UpperQuartile + options.Sensitivity * volumeAnalysis.InterquartileRange;
                autoVolume = (long)smoothed;
                options.AutoVolumeSettings.MinimumThreshold = (long)volumeAnalysis.LowerQuartile;
                options.AutoVolumeSettings.MiddleThreshold = (long)volumeAnalysis.UpperQuartile;
                options.AutoVolumeSettings.MaximumThreshold = (long)volume2;
                // The sample is added after the thresholds are set, so they always reflect the
                // earlier samples only.
                volumeAnalysis.AddValue(smoothed);
                // The UI update is marshalled with Invoke only once the control's handle exists,
                // and only in Auto mode. The call blocks until the UI thread has applied the new
                // sound levels.
                if(alertIntervalBox.IsHandleCreated)
                    if (options.VolumeMode == VolumeControlMode.Auto)
                    {
                        Invoke(new MethodInvoker(delegate() { 
                                    // TotalVolume is the largest of the three thresholds, and
                                    // VolumeAnalysis turns it into the minimum, middle and maximum
                                    // sound levels, in that order.
                                    TotalVolume = Math.Max(Math.Max(options.AutoVolumeSettings.MinimumThreshold, options.AutoVolumeSettings.MiddleThreshold), options.AutoVolumeSettings.MaximumThreshold);
                                    int[] snd = VolumeAnalysis.GetSoundLevels(TotalVolume);
                                    options.AutoVolumeSettings.MinimumSoundLevel = snd[0];
                                    options.AutoVolumeSettings.MiddleSoundLevel = snd[1];
                                    options.AutoVolumeSettings.MaximumSoundLevel = snd[2];
                                }));
                    }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        /// <summary>
        /// Writes the alert interval, trade count and volume into their text boxes as plain
        /// numbers.
        /// </summary>
        private void ShowVolumeTotals(long interval, long count, long volume)
        {
            try
            {
                alertIntervalBox.Text = interval.ToString();
                alertCountBox.Text = count.ToString();
                alertVolumeBox.Text = volume.ToString();
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        #endregion
    }
}
