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

        private bool IsVolumeAlertEnabled(VolumeAlert e, UserOptions.VolumeAlerts g)
        {
            try
            {
                switch (e)
                {
                    case VolumeAlert.BelowMinimumVolAtBid: return g.MinimumVolumeDecreasingAlert;
                    case VolumeAlert.MinimumVolAtBid: return g.MinimumVolumeIncreasingAlert || g.MiddleVolumeDecreasingAlert;
                    case VolumeAlert.MediumVolAtBid: return g.MiddleVolumeIncreasingAlert || g.MaximumVolumeDecreasingAlert;
                    case VolumeAlert.MaximumVolAtBid: return g.MaximumVolumeIncreasingAlert;
                    case VolumeAlert.BelowMinimumVolAtOffer: return g.MinimumVolumeDecreasingAlert;
                    case VolumeAlert.MinimumVolAtOffer: return g.MinimumVolumeIncreasingAlert || g.MiddleVolumeDecreasingAlert;
                    case VolumeAlert.MediumVolAtOffer: return g.MiddleVolumeIncreasingAlert || g.MaximumVolumeDecreasingAlert;
                    case VolumeAlert.MaximumVolAtOffer: return g.MaximumVolumeIncreasingAlert;
                    case VolumeAlert.MinimumIncreasing: return g.MinimumVolumeIncreasingAlert;
                    case VolumeAlert.MiddleIncreasing: return g.MiddleVolumeIncreasingAlert;
                    case VolumeAlert.MaximumIncreasing: return g.MaximumVolumeIncreasingAlert;
                    case VolumeAlert.MinimumDecreasing: return g.MinimumVolumeDecreasingAlert;
                    case VolumeAlert.MiddleDecreasing: return g.MiddleVolumeDecreasingAlert;
                    case VolumeAlert.MaximumDecreasing: return g.MaximumVolumeDecreasingAlert;
                    default: return false;
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); return false; }
        }

        private void EvaluateVolumeAlert(int e, int g)
        {
            try
            {
                if (!options.EnableVolumeAlerts)
                    return;
                if (options.OnSizeChange && e == lastAlertLevel)
                    return;
                bool al = false;
                VolumeAlert f = VolumeAlert.None;
                if (g < 2)
                {
                    al = (g == 1);
                    switch (e)
                    {
                        case 0:
                            f = al ? VolumeAlert.BelowMinimumSizeAtBid : VolumeAlert.BelowMinimumSizeBelowBid;
                            break;
                        case 1:
                            f = al ? VolumeAlert.MinimumSizeAtBid : VolumeAlert.MinimumSizeBelowBid;
                            break;
                        case 2:
                            f = al ? VolumeAlert.MediumSizeAtBid : VolumeAlert.MediumSizeBelowBid;
                            break;
                        case 3:
                            f = al ? VolumeAlert.MaximumSizeAtBid : VolumeAlert.MaximumSizeBelowBid;
                            break;
                    }
                }
                else
                {
                    al = (g == 4);
                    switch (e)
                    {
                        case 0:
                            f = al ? VolumeAlert.BelowMinimumSizeAtOffer : VolumeAlert.BelowMinimumSizeAboveOffer;
                            break;
                        case 1:
                            f = al ? VolumeAlert.MinimumSizeAtOffer : VolumeAlert.MinimumSizeAboveOffer;
                            break;
                        case 2:
                            f = al ? VolumeAlert.MediumSizeAtOffer : VolumeAlert.MediumSizeAboveOffer;
                            break;
                        case 3:
                            f = al ? VolumeAlert.MaximumSizeAtOffer : VolumeAlert.MaximumSizeAboveOffer;
                            break;
                    }
                }
                lastAlertLevel = e;
                if (f != VolumeAlert.None)
                    TriggerSizeAlert(f);
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private void TriggerSizeAlert(VolumeAlert e)
        {
            try
            {
                switch (e)
                {
                    case VolumeAlert.BelowMinimumSizeAtBid:
                    case VolumeAlert.BelowMinimumSizeBelowBid:
                        if (options.BelowMinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MinimumSizeAtBid:
                    case VolumeAlert.MinimumSizeBelowBid:
                        if (options.MinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MediumSizeAtBid:
                    case VolumeAlert.MediumSizeBelowBid:
                        if (options.MiddleSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MaximumSizeAtBid:
                    case VolumeAlert.MaximumSizeBelowBid:
                        if (options.MaximumSizeAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.BelowMinimumSizeAtOffer:
                    case VolumeAlert.BelowMinimumSizeAboveOffer:
                        if (options.BelowMinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MinimumSizeAtOffer:
                    case VolumeAlert.MinimumSizeAboveOffer:
                        if (options.MinimumSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MediumSizeAtOffer:
                    case VolumeAlert.MediumSizeAboveOffer:
                        if (options.MiddleSizeAlertAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    case VolumeAlert.MaximumSizeAtOffer:
                    case VolumeAlert.MaximumSizeAboveOffer:
                        if (options.MaximumSizeAlert)
                            SetCurrentAndNextVolumeAlert(e, VolumeControlMode.TimeAndSales, VolumeAlert.None);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private void UpdateStatusLabel(int e, long g, long m, SoundCompleteEventArgs x)
        {
            try
            {
                string y = "";
                if (AggregateVolumeEnabled)
                    g = x.GetIsMuted() ? x.GetPosition() : aggregateVolume;
                if (priceGrid.Rows.Count > e)
                {
                    y = string.Format("Bid/Ask: {0}, {1}  Time&Trades: {2} (C)", lastPriceText, g, m);
                    statusLabel.Text = y;
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private long GetCurrentVolume()
        {
            try
            {
                long e;
                switch (options.VolumeMode)
                {
                    case VolumeControlMode.TimeAndSales: e = timeAndSalesVolume; break;
                    case VolumeControlMode.VolumeAtPrice: e = volumeAtPrice; break;
                    case VolumeControlMode.VolumeInTime: e = volumeInTime; break;
                    case VolumeControlMode.SmartVolume: e = lastTradeVolume; break;
                    case VolumeControlMode.VolumeProfileFixed: e = lastVolumeTotal; break;
                    case VolumeControlMode.VolumeProfileRelative: e = lastVolumeTotal; break;
                    case VolumeControlMode.Auto: e = autoVolume; break;
                    default: e = volumeAtPrice; break;
                }
                return e == 0 ? timeAndSalesVolume : e;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
            return 0;
        }

        private void RefreshVolumeProfiles()
        {
            try
            {
                if (!(options.VolumeProfileEnabled || options.VolumeProfileTextEnabled))
                    return;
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

        private void UpdateSmartVolumeEqualizers()
        {
            try
            {
                if (!Monitor.TryEnter(profileLock, 100))
                    return;
                try
                {
                    foreach (VolumeProfile e in volumeProfiles)
                    {
                        var prd = priceRows.FirstOrDefault(f => f.Price == e.Price);
                        int g = 0;
                        if (prd == null)
                            continue;
                        g = priceRows.IndexOf(prd);
                        if ((g != bidRowIndex && g != lastMarkedRow) || !options.InsideMarketEnabled)
                        {
                            AnimationCell m = priceRows[g].Equalizer;
                            float multiplier;
                            if (options.VPIncrements <= 0)
                                multiplier = maxVolume > 0 ? (float)e.Vol / (float)maxVolume : 0f;
                            else
                            {
                                multiplier = (float)((double)e.Vol / (double)options.VPIncrements);
                                if (multiplier < 1)
                                    multiplier = 0f;
                            }
                            m.VpMultiplier = multiplier;
                            m.VolumeText = e.Vol;
                            m.Mode = equalizerMode;
                            m.VpBarColor = options.VPBarColor;
                            m.VpTextColor = options.VPTextColor;
                            priceRows[g].Equalizer = m;
                        }
                    }
                }
                finally { Monitor.Exit(profileLock); }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private void UpdateVolumeProfileEqualizers()
        {
            try
            {
                if (!Monitor.TryEnter(volumeProfileList.VpLock, 100))
                    return;
                try
                {
                    foreach (VolumeProfile e in volumeProfileList.VP)
                    {
                        var prd = priceRows.FirstOrDefault(f => f.Price == e.Price);
                        int g = 0;
                        if (prd == null)
                            continue;
                        g = priceRows.IndexOf(prd);
                        if ((g != bidRowIndex && g != lastMarkedRow) || !options.InsideMarketEnabled)
                        {
                            AnimationCell m = priceRows[g].Equalizer;
                            float multiplier;
                            if (options.VPIncrements <= 0)
                                multiplier = volumeProfileList.Max > 0 ? (float)e.Vol / (float)volumeProfileList.Max : 0f;
                            else
                            {
                                multiplier = (float)((double)e.Vol / (double)options.VPIncrements);
                                if (multiplier < 1)
                                    multiplier = 0f;
                            }
                            m.VpMultiplier = multiplier;
                            m.VolumeText = e.Vol;
                            m.Mode = equalizerMode;
                            m.VpBarColor = options.VPBarColor;
                            m.VpTextColor = options.VPTextColor;
                            priceRows[g].Equalizer = m;
                        }
                    }
                }
                finally { Monitor.Exit(volumeProfileList.VpLock); }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private void AddAnimationCell(SoundCompleteEventArgs e, double g)
        {
            try
            {
                Color m;
                int x = e.GetRepeat();
                m = x == 0 ? options.AskBarColor : ((x == 1) ? options.BidBarColor : options.DefaultBarColor);
                m = Color.FromArgb(255 * e.GetLoops() / options.GlobalVolume, m);
                animationCells.Add(new AnimationCell
                    {
                        AnimationPrice = g,
                        AnimationBarColor = m,
                        AnimationVolume = e.GetLoops()
                    });
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private void AddPriceRows(double e)
        {
            try
            {
                if (!(priceRows != null && priceRows.Count > 0 && priceRows.FirstOrDefault(f => f.Price == e) == null))
                    return;
                double m;
                int x, y;
                if (e < priceRows[priceRows.Count - 1].Price)
                {
                    m = priceRows[priceRows.Count - 1].Price;
                    x = (int)((m - e) * inversePrice * 10);
                    y = 1;
                    for (; y <= x; y++)
                    {
                        double price = Math.Round(m - tickSize * y, 8);
                        bool isAlert = AlertsList.FindIndex(delegate(double alert)
                        {
                            return alert == price;
                        }) >= 0;
                        priceRows.Add(new PriceData(price, 0, isAlert));
                    }
                }
                else
                {
                    m = priceRows[0].Price;
                    x = (int)((e - m) * inversePrice * 10);
                    for (int i = 1; i <= x; i++)
                    {
                        double price = Math.Round(m + tickSize * i, 8);
                        bool isAlert = AlertsList.FindIndex(delegate(double alert)
                        {
                            return alert == price;
                        }) >= 0;
                        priceRows.Insert(0, new PriceData(price, 0, isAlert));
                        insertedRowCount++;
                        lastMarkedRow++;
                        bidRowIndex++;
                    }
                }
                ScrollToPrice(e);
                LastRowCount = priceGrid.RowCount;
                priceGrid.Refresh();
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private Pitch ResolvePitch(double e, bool g)
        {
            try
            {
                int y = ToPitchSteps(e);
                currentPitch = g ? GetBidPitch(e) : GetOfferPitch(e);
                if (Math.Abs(y) >= Multiplier)
                {
                    if (AutoCenterEnabled && !soundMuted)
                    {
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

        private int ToPitchSteps(double e)
        {
            try
            {
                int g = Convert.ToInt32((e - basePrice) * inversePrice);
                if (options.InversePitch)
                {
                    g *= -1;
                }
                return g;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); return 0; }
        }

        private Pitch GetOfferPitch(double e)
        {
            try
            {
                int g = ToPitchSteps(e);
                switch (offerPitchMode)
                {
                    case BidAskMode.Fractional: return (Pitch)(int)(58 + 4 * (e - Math.Truncate(e)));
                    case BidAskMode.Chromatic: return (Pitch)(60 + g + pitchOffset);
                    case BidAskMode.Journalist: return (Pitch)askPitch;
                    case BidAskMode.MajorKey: return Pitch.C4;
                    default: return ToPitch(60 + g * (int)SelectedInterval);
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
            return Pitch.C4;
        }

        private Pitch GetBidPitch(double e)
        {
            try
            {
                int g = ToPitchSteps(e);
                switch (alertBidAskMode)
                {
                    case BidAskMode.Fractional: return (Pitch)(int)(58 + 4 * (e - Math.Truncate(e)));
                    case BidAskMode.Chromatic: return (Pitch)(60 + g + pitchOffset);
                    case BidAskMode.Journalist: return (Pitch)activeNote;
                    case BidAskMode.MajorKey: return Pitch.C4;
                    default: return ToPitch(60 + g * (int)SelectedInterval);
                }
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
            return Pitch.C4;
        }

        private void ResetCenter()
        {
            try
            {
                this.recenterPending = true;
                currentPitch = Pitch.C4;
                if (alertBidAskMode == BidAskMode.Chromatic || offerPitchMode == BidAskMode.Chromatic)
                    pitchOffset = (int)(4 * (centerPrice - Math.Truncate(centerPrice)) - 2);
                basePrice = centerPrice;
                centerScheduled = 0;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        private static int GetSoundLevel(long e, UserOptions.VolumeSettings g, out int m)
        {
            int x = 0;
            try
            {
                m = 0;
                if (e >= g.MinimumThreshold)
                {
                    x = g.MinimumSoundLevel;
                    m = 1;
                }
                if (e >= g.MiddleThreshold)
                {
                    x = g.MiddleSoundLevel;
                    m = 2;
                }
                if (e >= g.MaximumThreshold)
                {
                    x = g.MaximumSoundLevel;
                    m = 3;
                }
                if (!g.EnableTradeSounds)
                    x = -1;
                if (g.VolumeAlertMode == VolumeAlertMode.Off)
                    m = -1;
                return x;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); m = 0; return 0; }
        }

        private bool ShouldPlaySound(bool e, bool g, out int m)
        {
            try
            {
                if (e || !alertTrackingEnabled)
                {
                    m = options.GlobalVolume;
                    return true;
                }
                if (soundEnabled)
                {
                    if (g && bidLockCount == 0)
                    {
                        m = 0;
                        return true;
                    }
                    if (!g && offerLockCount == 0)
                    {
                        m = 0;
                        return true;
                    }
                }
                m = 0;
                return false;
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); m = 0; return false; }
        }

        private void UpdateSmoothedVolume(double e)
        {
            try
            {
                double m = (options.Smoothing * smoothedVolume + (1 - options.Smoothing) * e);
                smoothedVolume = m;
                double volume2 = volumeAnalysis.UpperQuartile + options.Sensitivity * volumeAnalysis.InterquartileRange;
                autoVolume = (long)m;
                options.AutoVolumeSettings.MinimumThreshold = (long)volumeAnalysis.LowerQuartile;
                options.AutoVolumeSettings.MiddleThreshold = (long)volumeAnalysis.UpperQuartile;
                options.AutoVolumeSettings.MaximumThreshold = (long)volume2;
                volumeAnalysis.AddValue(m);
                if(alertIntervalBox.IsHandleCreated)
                    if (options.VolumeMode == VolumeControlMode.Auto)
                    {
                        Invoke(new MethodInvoker(delegate() { 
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

        private void ShowVolumeTotals(long e, long g, long m)
        {
            try
            {
                alertIntervalBox.Text = e.ToString();
                alertCountBox.Text = g.ToString();
                alertVolumeBox.Text = m.ToString();
            }
            catch (Exception ex) { logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex); }
        }

        #endregion
    }
}
