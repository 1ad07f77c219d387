/*
 * Supplies the small predicates, selectors and capture objects that MainForm uses when it searches
 * price rows, alerts, volume profiles, animation cells, settings collections and output devices.
 * Most price tests treat two doubles as equal when they differ by less than 1e-07, so values that
 * drift slightly from rounding still match. Each nested capture class holds the value a callback
 * needs, such as a target price or a settings name. Some also hold a reference back to the form,
 * so the callback can later rebuild the price grid, show volume totals or apply a license status.
 * Their public fields must be set before a method runs, and the methods read them at call time.
 * PredicateCache keeps stateless delegates in static fields and one shared instance whose methods
 * fit several of those delegate types.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;
using System.ComponentModel;
using Midi;

#pragma warning disable 1587, 1591, 419

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        ///<summary>
        /// If TradeBidSound is a known sound, determine whether it appears between separators in the sound name.
        /// Otherwise, return whether the two strings are equal, ignoring case.
        ///</summary>
        bool MatchesBidSound(string soundName)
        {
            // When TradeBidSound is a known sound, soundName only needs to contain it with the
            // same resolved separator on both sides, so a longer composite name can still match.
            // Otherwise the whole names must agree after lowercasing with the current culture:
            // "Chime" matches "chime" but not "chime2". soundName must be non-null in both
            // branches, and TradeBidSound must be non-null in the second.
            if (IsKnownSound(TradeBidSound))
                return soundName.Contains(StringResolver.ResolveString(-1267777033) + TradeBidSound + StringResolver.ResolveString(-1267777033));
            else
                return soundName.ToLower().Equals(TradeBidSound.ToLower());
        }

        ///<summary>
        /// If TradeAskSound is a known sound, determine whether it appears between separators in the sound name.
        /// Otherwise, return whether the two strings are equal, ignoring case.
        ///</summary>
        bool MatchesAskSound(string soundName)
        {
            // Follows the same rule as MatchesBidSound but uses TradeAskSound. A known sound must
            // appear between two copies of the separator inside soundName, and any other name must
            // equal soundName, ignoring case.
            if (IsKnownSound(TradeAskSound))
                return soundName.Contains(StringResolver.ResolveString(-1267777033) + TradeAskSound + StringResolver.ResolveString(-1267777033));
            else
                return soundName.ToLower().Equals(TradeAskSound.ToLower());
        }

        ///<summary>
        /// Schedule the event tune.
        ///</summary>
        void ScheduleTune()
        {
            // Delegates to ScheduleEventTune with the fixed argument 1, giving a parameterless
            // entry point.
            ScheduleEventTune(1);
        }

        ///<summary>
        /// Determine whether a date/time equals the last bid time.
        ///</summary>
        bool IsSameBidTime(DateTime dt)
        {
            // DateTime.Equals compares only tick counts. Values with the same ticks match even if
            // their Kind differs, and a one-tick difference does not match.
            return dt.Equals(lastBidTime);
        }

        ///<summary>
        /// Determine whether a date/time equals the next alert time.
        ///</summary>
        bool IsSameAskTime(DateTime dt)
        {
            // The comparison target is nextAlertTime, using the same tick-exact equality as
            // IsSameBidTime.
            return dt.Equals(nextAlertTime);
        }

        ///<summary>
        /// Add alert checkbox to grid control.
        ///</summary>
        void EnsureAlertCheckBoxAdded()
        {
            // Add checkbox if it isn't there already
            if (!priceGrid.Controls.Contains(alertCheckBox))
                priceGrid.Controls.Add(alertCheckBox);
        }

        ///<summary>
        /// Select settings chosen combobox entry.
        ///</summary>
        bool IsSelectedSettings(SettingsHandler.SettingsCollection s)
        {
            // SelectedItem is cast to string before ==. A null selection becomes null and matches
            // only a null SettingsName, and a selected item of another type throws
            // InvalidCastException. == compares contents ordinally and case-sensitively.
            return s.SettingsName == (string)comboBoxSettings.SelectedItem;
        }

        ///<summary>
        /// Select settings chosen combobox entry.
        ///</summary>
        bool IsSettingsSelectionEqual(SettingsHandler.SettingsCollection s)
        {
            // Unlike IsSelectedSettings, this uses string.Equals(object), which returns false
            // instead of throwing when SelectedItem is null or not a string. SettingsName itself
            // must be non-null.
            return s.SettingsName.Equals(comboBoxSettings.SelectedItem);
        }

        /// <summary>
        /// Holds a target price and the owning form for a row search followed by a grid rebuild.
        /// Both fields must be set before either method runs.
        /// </summary>
        private sealed class BidOrAskTickCapture
        {
            public double TargetPrice;
            public MainForm Form;

            internal bool MatchesTargetPrice(PriceData data)
            {
                // Matches within tolerance: a row at 1.23450000001 matches a target of 1.2345
                // because the difference is 1e-11. A row at 1.2346 does not, because the
                // difference is 1e-4.
                return Math.Abs(data.Price - TargetPrice) < 1e-07;
            }

            internal void NotifyTargetPrice()
            {
                // Rebuilds the grid around the captured price using the form's tickSize, which is
                // read at call time rather than captured.
                Form.RebuildPriceGrid(TargetPrice, Form.tickSize);
            }
        }

        /// <summary>
        /// Pairs an alert with a mode so pending alerts can be filtered on both.
        /// </summary>
        private sealed class AlertRequest
        {
            public VolumeAlert Alert2;
            public VolumeControlMode Mode2;

            internal bool MatchesAlert(PendingAlert pending)
            {
                // Only the ask alert slot of the pending entry is compared, using != on
                // VolumeAlert; the bid and secondary slots play no part. The mode is checked only
                // after the alert matches.
                if (pending.GetAskAlert() != Alert2)
                    return false;
                return pending.GetMode() == Mode2;
            }

            internal bool MatchesMode(PendingAlert pending)
            {
                // Runs the same two-step test as MatchesAlert: ask alert first, then mode.
                if (pending.GetAskAlert() != Alert2)
                    return false;
                return pending.GetMode() == Mode2;
            }
        }

        /// <summary>
        /// Remembers a row index together with the matcher that located it, and reaches the form
        /// through that matcher's Form field.
        /// </summary>
        private sealed class RowSearchState
        {
            public int RowIndex;
            public GridRowPriceMatcher Source;

            internal void RestoreScroll()
            {
                // Scrolls the price grid so the saved row becomes the first displayed row. Source
                // and Source.Form must be non-null, and RowIndex must be a row the grid can show.
                Source.Form.priceGrid.FirstDisplayedScrollingRowIndex = RowIndex;
            }
        }

        private sealed class AskPriceMatch
        {
            public double Price2;

            internal bool MatchesProfilePrice(VolumeProfile profile)
            {
                // A profile matches when its Price is within 1e-07 of Price2.
                return Math.Abs(profile.Price - Price2) < 1e-07;
            }
        }

        /// <summary>
        /// Carries a smoothed volume into a later call to ShowVolumeTotals.
        /// </summary>
        private sealed class SmoothingState
        {
            public double Volume2;
            public MainForm Form;

            internal void PushVolumeUpdate()
            {
                // The quartiles are read from volumeAnalysis at call time. The long casts truncate
                // all three doubles toward zero, so 1234.9 becomes 1234 and -2.7 becomes -2.
                Form.ShowVolumeTotals((long)Form.volumeAnalysis.LowerQuartile, (long)Form.volumeAnalysis.UpperQuartile, (long)Volume2);
            }
        }

        private sealed class AlertMatcher
        {
            public double Target;

            internal bool IsNearTarget(PriceData data)
            {
                // Tests the row price against Target with the shared 1e-07 tolerance.
                return Math.Abs(data.Price - Target) < 1e-07;
            }
        }

        private sealed class DoubleProximityChecker
        {
            public double Reference;

            internal bool IsNear(double value)
            {
                // Tests a bare double rather than a row against Reference.
                return Math.Abs(value - Reference) < 1e-07;
            }
        }

        /// <summary>
        /// Matches both price rows and animation cells against one captured price, letting one
        /// value test both kinds of item.
        /// </summary>
        private sealed class AnimationPriceMatcher
        {
            public double Price3;

            internal bool MatchesPrice(PriceData data)
            {
                return Math.Abs(data.Price - Price3) < 1e-07;
            }

            internal bool MatchesAnimationPrice(AnimationCell cell)
            {
                // Compares the cell's AnimationPrice, not a row price, with Price3.
                return Math.Abs(cell.AnimationPrice - Price3) < 1e-07;
            }
        }

        private sealed class BelowPriceLevel
        {
            public double Value;

            internal bool IsWithinValue(double value)
            {
                // Matches when value lies within 1e-07 of Value on either side, not only below it.
                return Math.Abs(value - Value) < 1e-07;
            }
        }

        /// <summary>
        /// Carries a grid row price plus the form; RowSearchState reaches the grid through this
        /// Form field.
        /// </summary>
        private sealed class GridRowPriceMatcher
        {
            public double Price4;
            public MainForm Form;

            internal bool MatchesRowPrice(PriceData data)
            {
                return Math.Abs(data.Price - Price4) < 1e-07;
            }
        }

        private sealed class LookupEntryBuilder
        {
            public string[] Fields;

            internal bool MatchesSecondField(string value)
            {
                // Compares against the second element of Fields, so Fields must have at least two
                // entries or IndexOutOfRangeException is thrown. value must be non-null, and the
                // comparison is ordinal and case-sensitive.
                return value.Equals(Fields[1]);
            }
        }

        private sealed class AlertLevelMatcher
        {
            public double Level;

            internal bool MatchesAlertLevel(Alert alert)
            {
                // Compares the alert's threshold, not a price, with Level using the 1e-07
                // tolerance.
                return Math.Abs(alert.GetThreshold() - Level) < 1e-07;
            }
        }

        private sealed class SettingNameContext
        {
            public string Name2;

            internal bool MatchesName(SettingsHandler.SettingsCollection settings)
            {
                // Requires an exact ordinal, case-sensitive match, with no trimming.
                return settings.SettingsName.Equals(Name2);
            }
        }

        private sealed class DoubleTargetChecker
        {
            public double Target;

            internal bool IsAtTarget(double value)
            {
                return Math.Abs(value - Target) < 1e-07;
            }
        }

        private sealed class PriceLevelChecker
        {
            public double Level;

            internal bool IsAtLevel(PriceData data)
            {
                return Math.Abs(data.Price - Level) < 1e-07;
            }
        }

        private sealed class OutputDeviceNameMatcher
        {
            public string DeviceName;

            internal bool MatchesDeviceName(OutputDevice device)
            {
                // device.Name must be non-null. Names are compared ordinally and case-sensitively,
                // so a name that differs only in letter case does not match.
                return device.Name.Equals(DeviceName);
            }
        }

        private sealed class SettingsNameFilter
        {
            public string Name3;

            internal bool MatchesTrimmedName(SettingsHandler.SettingsCollection settings)
            {
                // Only the captured name is trimmed, and it is trimmed on every call. " Default "
                // matches an entry named "Default", but an entry named " Default" does not match.
                // Name3 must be non-null.
                return settings.SettingsName == Name3.Trim();
            }
        }

        private sealed class AbovePriceLevel
        {
            public double Reference;

            internal bool IsNearReference(double value)
            {
                // Matches when value lies within 1e-07 of Reference on either side, not only above
                // it.
                return Math.Abs(value - Reference) < 1e-07;
            }
        }

        private sealed class LowerLevelAlertMatch
        {
            public double Threshold;

            internal bool IsWithinThreshold(double value)
            {
                return Math.Abs(value - Threshold) < 1e-07;
            }
        }

        private sealed class OffsetChecker
        {
            public double Offset;

            internal bool IsWithinOffset(double value)
            {
                return Math.Abs(value - Offset) < 1e-07;
            }
        }

        private sealed class LicenseClosedContext
        {
            public LicenseForm.LicenseFormClosedEventArgs EventArgs;
            public MainForm Form;

            internal void HandleLicenseClosed()
            {
                // Forwards the status from the closed license dialog to the form's
                // ApplyLicenseStatus.
                Form.ApplyLicenseStatus(EventArgs.LicenseStatus);
            }
        }

        private sealed class DownwardLevel
        {
            public double Target;

            internal bool IsWithinTargetDistance(double value)
            {
                // Uses the same symmetric 1e-07 window as the other double checkers.
                return Math.Abs(value - Target) < 1e-07;
            }
        }

        private sealed class AnimationPriceUpdater
        {
            public double Price5;
            public MainForm Form;

            internal bool MatchesUpdatePrice(PriceData data)
            {
                // Finds the row at the captured price before PushAnimationUpdate rebuilds around
                // that same price.
                return Math.Abs(data.Price - Price5) < 1e-07;
            }

            internal void PushAnimationUpdate()
            {
                // Reads tickSize from the form at call time, like NotifyTargetPrice.
                Form.RebuildPriceGrid(Price5, Form.tickSize);
            }
        }

        /// <summary>
        /// Plain holder for three alert slots and a mode. The accessors read and write the fields
        /// without validation, and AlertRequest compares only the ask slot and the mode.
        /// </summary>
        private sealed class PendingAlert
        {
            private VolumeAlert bidAlert;
            private VolumeAlert askAlert;
            private VolumeControlMode mode;
            private VolumeAlert secondaryAlert;

            public VolumeAlert GetBidAlert()
            {
                return bidAlert;
            }

            public void SetBidAlert(VolumeAlert value)
            {
                bidAlert = value;
            }

            public VolumeAlert GetAskAlert()
            {
                return askAlert;
            }

            public void SetAskAlert(VolumeAlert value)
            {
                askAlert = value;
            }

            public VolumeControlMode GetMode()
            {
                return mode;
            }

            public void SetMode(VolumeControlMode value)
            {
                mode = value;
            }

            public VolumeAlert GetSecondaryAlert()
            {
                return secondaryAlert;
            }

            public void SetSecondaryAlert(VolumeAlert value)
            {
                secondaryAlert = value;
            }
        }

        private sealed class ProfileLookup
        {
            public VolumeProfile Profile;

            internal bool MatchesProfile(PriceData data)
            {
                // Reads Profile.Price on each call, so a change to the captured profile after
                // capture changes which rows match. Profile must be non-null.
                return Math.Abs(data.Price - Profile.Price) < 1e-07;
            }
        }

        private sealed class WorkerCompletedContext
        {
            public RunWorkerCompletedEventArgs EventArgs;
            public MainForm Form;

            internal void HandleWorkerCompleted()
            {
                // Result must hold a boxed int, or the unboxing cast throws InvalidCastException.
                // Reading Result also rethrows when the worker ended with an error or was
                // cancelled, as completion arguments for BackgroundWorker do.
                Form.ApplyLicenseStatus((int)EventArgs.Result);
            }
        }

        private sealed class AlertDistanceChecker
        {
            public double Distance;

            internal bool IsWithinDistance(Alert alert)
            {
                // Compares the alert threshold with Distance using the 1e-07 tolerance.
                return Math.Abs(alert.GetThreshold() - Distance) < 1e-07;
            }
        }

        private sealed class PriceBox
        {
            public double Distance;

            internal bool IsPriceWithinDistance(PriceData data)
            {
                // A row matches when its Price lies within 1e-07 of Distance.
                return Math.Abs(data.Price - Distance) < 1e-07;
            }
        }

        private sealed class AnimationCellMatch
        {
            public AnimationCell Cell;

            internal bool MatchesAnimationCell(PriceData data)
            {
                // Reads Cell.AnimationPrice on each call, so Cell must be non-null and later
                // changes to it are seen.
                return Math.Abs(data.Price - Cell.AnimationPrice) < 1e-07;
            }
        }

        private sealed class ComboBoxReader
        {
            public int SelectedIndex;
            public ComboBox ComboBox;

            internal void CaptureSelection()
            {
                // Copies the combo box's current SelectedIndex, which WinForms reports as -1 when
                // nothing is selected. ComboBox must be set first.
                SelectedIndex = ComboBox.SelectedIndex;
            }
        }

        private sealed class InsideMarketMatcher
        {
            public BidOfferUpdate State;

            internal bool MatchesInsideMarket(PriceData data)
            {
                // Gets the price from State.GetPrice() at call time, so SetPrice calls on the
                // shared BidOfferUpdate after capture change what matches.
                return Math.Abs(data.Price - State.GetPrice()) < 1e-07;
            }
        }

        private sealed class ExactSettingsNameMatcher
        {
            public string Name4;

            internal bool MatchesExactName(SettingsHandler.SettingsCollection settings)
            {
                // Requires an exact ordinal match of the two names.
                return settings.SettingsName.Equals(Name4);
            }
        }

        private sealed class ExactValueChecker
        {
            public double Value;

            internal bool IsExactValue(double value)
            {
                // Despite the name, this test allows the same 1e-07 tolerance as the other
                // checkers.
                return Math.Abs(value - Value) < 1e-07;
            }
        }

        private sealed class ObjectNameMatcher
        {
            public object Value;

            internal bool MatchesNameValue(SettingsHandler.SettingsCollection settings)
            {
                // string.Equals(object) is true only when Value is a string with the same
                // characters. A boxed number or null gives false.
                return settings.SettingsName.Equals(Value);
            }

            internal bool MatchesNameFallback(SettingsHandler.SettingsCollection settings)
            {
                // Gives the same result as MatchesNameValue for any input.
                return settings.SettingsName.Equals(Value);
            }
        }

        private sealed class SettingsMatcher
        {
            public SettingsHandler.SettingsCollection Settings;

            internal bool MatchesSettingsName(SettingsHandler.SettingsCollection settings)
            {
                // Matches by name only, so a different SettingsCollection object with an equal
                // SettingsName also matches, as does the captured object itself.
                return settings.SettingsName.Equals(Settings.SettingsName);
            }
        }

        private sealed class VolumeProfileDistanceMatcher
        {
            public VolumeProfile Profile;

            internal bool IsNearProfilePrice(PriceData data)
            {
                return Math.Abs(data.Price - Profile.Price) < 1e-07;
            }
        }

        private sealed class ThresholdState
        {
            public long Volume3;
            public long BidVolume;
            public long AskVolume;
            public MainForm Form;

            internal void PushVolumeTotals()
            {
                // Passes the three captured longs straight to ShowVolumeTotals in the order
                // Volume3, BidVolume, AskVolume, with no conversion, unlike SmoothingState.
                Form.ShowVolumeTotals(Volume3, BidVolume, AskVolume);
            }
        }

        /// <summary>
        /// Mutable record of an inside-market event, an index and a price. InsideMarketMatcher
        /// reads its price through GetPrice.
        /// </summary>
        private sealed class BidOfferUpdate
        {
            private InsideMarketEvent marketEvent;
            private int index;
            private double price;

            public InsideMarketEvent GetMarketEvent()
            {
                return marketEvent;
            }

            public void SetMarketEvent(InsideMarketEvent value)
            {
                marketEvent = value;
            }

            public int GetIndex()
            {
                return index;
            }

            public void SetIndex(int value)
            {
                index = value;
            }

            public double GetPrice()
            {
                return price;
            }

            public void SetPrice(double value)
            {
                price = value;
            }
        }

        private sealed class PriceLookup
        {
            public double Offset;

            internal bool MatchesOffset(PriceData data)
            {
                // A row matches when its Price lies within 1e-07 of Offset.
                return Math.Abs(data.Price - Offset) < 1e-07;
            }
        }

        private sealed class AlertPriceMatch
        {
            public double Offset;

            internal bool IsWithinValueOffset(double value)
            {
                // Tests a bare double against Offset with the 1e-07 window.
                return Math.Abs(value - Offset) < 1e-07;
            }
        }

        [Serializable]
        private sealed partial class PredicateCache
        {
            /// <summary>
            /// Static delegate slots, one per reusable stateless callback, shared by every MainForm
            /// instance.
            /// </summary>
            public static Func<ColumnOrderItem, int> SelectDisplayIndex;
            public static Func<PriceData, bool> IsTradedPrice;
            public static Func<PriceData, bool> HasTradeVolume;
            public static Func<PriceData, bool> HasPositiveVolume;
            public static Predicate<Alert> IsActiveAlert;
            public static Predicate<SettingsHandler.SettingsCollection> IsNamedSettings;
            public static Predicate<SettingsHandler.SettingsCollection> IsUnnamedSettings;
            public static Func<VolumeProfile, bool> HasVolumeProfile;
            public static Func<string, bool> IsNonEmptyText;
            public static Predicate<Alert> IsPriceAlert;
            public static Func<int, InsideMarketEvent> InsideMarketEventFromIndex;
            public static Func<AnimationCell, double> AnimationPriceSelector;
            public static Func<AnimationCell, AnimationCell, AnimationCell> MergeAnimationCells;
            public static Func<IGrouping<double, AnimationCell>, AnimationCell> FirstAnimationCellOfGroup;
            public static Func<AnimationCell, double> AnimationVolumeSelector;
            public static Func<IGrouping<double, AnimationCell>, bool> HasGroupedCells;
            public static Func<IGrouping<double, AnimationCell>, double> GroupPriceKey;
            public static Predicate<AnimationCell> IsAnimatedCell;
            public static Func<SoundCompleteEventArgs, double> SoundDurationSelector;
            public static Func<string, OutputDevice, string> DeviceNameSelector;
            public static Func<int, bool> IsValidIndex;
            public static Func<int, bool> IsVisibleIndex;
            public static Predicate<SettingsHandler.SettingsCollection> IsDefaultSettings;
            /// <summary>
            /// Created once when the type initializes. Its methods use no instance state, so this
            /// single object can be the target of delegates built from them.
            /// </summary>
            public static readonly PredicateCache Instance = new PredicateCache();

            internal int GetDisplayIndex(ColumnOrderItem item)
            {
                // Fits Func<ColumnOrderItem, int> and returns the item's DisplayIndex unchanged.
                return item.DisplayIndex;
            }

            internal bool IsPricedWithVolume(PriceData data)
            {
                // Only strictly positive volume passes: zero and negative volumes are rejected,
                // and NaN also fails the comparison.
                return data.Volume > 0d;
            }

            internal bool IsVolumeBearing(PriceData data)
            {
                // Applies the same strictly-positive volume test as IsPricedWithVolume.
                return data.Volume > 0d;
            }

            internal bool IsAlertWithinTolerance(Alert alert)
            {
                // Tests the threshold against zero: 0 and 5e-08 pass, while 0.5 and -1e-06 fail.
                return Math.Abs(alert.GetThreshold()) < 1e-07;
            }

            internal bool HasVolumeTotal(VolumeProfile profile)
            {
                // Vol is compared as a long, so only a total of at least 1 passes.
                return profile.Vol > 0L;
            }

            internal bool IsNonEmpty(string text)
            {
                // Both null and "" return false; whitespace such as " " returns true.
                return !string.IsNullOrEmpty(text);
            }

            internal double GetSoundDuration(SoundCompleteEventArgs args)
            {
                // Returns the pitch reported by the event arguments as the double result.
                return args.GetPitch();
            }
        }
    }
}
