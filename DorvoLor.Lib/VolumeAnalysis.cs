/*
 * Keeps a sliding time window of numeric readings, sorted by value, and derives median, quartiles,
 * interquartile range and mean from it. AddValue inserts each reading at its sorted position with
 * the nested comparer, then drops readings older than WindowMinutes. Statistics are recalculated
 * only once more than ten readings remain, and they index straight into the sorted list.
 * CalculateInterquartileMean runs separately and uses the quartiles already stored. Exceptions in
 * each step are logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    internal sealed class VolumeAnalysis
    {
        #region Fields

        private static readonly SimpleLogger logger = new SimpleLogger();
        private readonly List<DataSeriesItem> dataSeries = new List<DataSeriesItem>();
        /// <summary>
        /// The comparer orders by Value alone, so the list is sorted by value, not by time.
        /// </summary>
        private readonly IComparer<DataSeriesItem> comparer = new DataSeriesItemComparer();
        /// <summary>
        /// The default window is ten minutes.
        /// </summary>
        private int maxMinutes = 10;

        #endregion

        #region PROPERTIES

        public double InterquartileMean { get; set; }

        public double Median { get; set; }
        public double UpperQuartile { get; set; }
        public double LowerQuartile { get; set; }

        public double InterquartileRange { get; set; }

        public double Mean { get; set; }

        public MainForm.VolumeControlMode ControlMode { get; set; }
        public DataSeriesItem CurrentItem { get; set; }
        public string SeriesName { get; set; }
        public int GetItemCount() => dataSeries.Count;

        public int WindowMinutes
        {
            get { return maxMinutes; }
            set { maxMinutes = value; }
        }

        #endregion

        public void AddValue(double data)
        {
            try
            {
                var item = new DataSeriesItem
                {
                    Timestamp = DateTime.Now,
                    Value = data
                };

                // When no equal value exists, BinarySearch returns the bitwise complement of the
                // insertion point, and ~index recovers it. When an equal value exists, the new
                // item goes in front of it, which keeps the order because equal values are
                // interchangeable for these statistics.
                var index = dataSeries.BinarySearch(item, comparer);
                if (index < 0)
                {
                    dataSeries.Insert(~index, item);
                }
                else
                {
                    dataSeries.Insert(index, item);
                }

                // Expired items can sit anywhere in the value order, so expiry is checked after
                // each insert rather than by trimming one end.
                RemoveExpired();

                // This needs at least 11 items; with fewer, the statistic properties keep whatever
                // values they last had.
                if (GetItemCount() > 10)
                    CalculateStatistics();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Removes items that are not newer than WindowMinutes ago
        /// </summary>
        public void RemoveExpired()
        {
            try
            {
                var now = DateTime.Now;
                var startTime = now.Subtract(TimeSpan.FromMinutes(maxMinutes));
                // The comparison uses <= 0, so an item stamped exactly WindowMinutes ago is
                // removed too.
                dataSeries.RemoveAll(e => e.Timestamp.CompareTo(startTime) <= 0);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        public void Reset()
        {
            try
            {
                dataSeries.Clear();
                InterquartileRange = 0.0;
                UpperQuartile = 0.0;
                LowerQuartile = 0.0;
                Median = 0.0;
                InterquartileMean = 0.0;
                Mean = 0.0;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void CalculateMean()
        {
            try
            {
                Mean = dataSeries.Average(e => e.Value);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void CalculateStatistics()
        {
            try
            {
                // For example, 12 items give 6.0, and the median averages indexes 5 and 6. With 11
                // items, index 5 is used directly.
                var median = GetItemCount() / 2.0;

                if (GetItemCount() % 2 == 0)
                {
                    var lowerMedian = dataSeries[(int)median - 1].Value;
                    var upperMedian = dataSeries[(int)median].Value;

                    Median = (lowerMedian + upperMedian) / 2;
                }
                else
                {
                    Median = dataSeries[GetItemCount() / 2].Value;
                }

                // Each quartile is a single element, not an interpolation. With 12 items the lower
                // quartile is index floor(3)=3 and the upper is ceil(9)=9. With 11 items they are
                // floor(2.75)=2 and ceil(8.25)=9.
                LowerQuartile = dataSeries[(int)Math.Floor((GetItemCount() / 4.0))].Value;
                UpperQuartile = dataSeries[(int)Math.Ceiling((GetItemCount() * 3.0 / 4))].Value;

                InterquartileRange = UpperQuartile - LowerQuartile;
                // The mean covers every item in the window, not only those between the quartiles.
                CalculateMean();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Sound levels (minimum, middle, maximum) for volume thresholds topping out at totalVolume:
        /// three even steps up to full MIDI velocity; a range under three cannot be split, so all play at full level.
        /// </summary>
        public static int[] GetSoundLevels(long totalVolume)
        {
            if (totalVolume < 3)
            {
                return new[] { 127, 127, 127 };
            }
            // Integer division gives 42, 84 and 127. Beyond the check above, totalVolume does not
            // change the levels.
            return new[] { 127 / 3, 127 * 2 / 3, 127 };
        }

        public void CalculateInterquartileMean()
        {
            try
            {
                // Only values between the stored quartiles, inclusive, are averaged. If none
                // qualify, Average throws on the empty sequence; the exception is logged and
                // InterquartileMean keeps its previous value.
                InterquartileMean = dataSeries.Select(e => e.Value).Where(e => e >= LowerQuartile && e <= UpperQuartile).Average();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        public sealed class DataSeriesItemComparer : IComparer<DataSeriesItem>
        {
            /// <summary>
            /// A null x sorts first, and a null y sorts after x. Otherwise the result is the sign
            /// of the value difference, and a NaN difference falls through to 0.
            /// </summary>
            public int Compare(DataSeriesItem x, DataSeriesItem y)
            {
                try
                {
                    if (x == null)
                    {
                        return -1;
                    }

                    if (y == null)
                    {
                        return 1;
                    }

                    var retval = x.Value - y.Value;

                    if (retval > 0)
                    {
                        return 1;
                    }

                    return retval < 0 ? -1 : 0;
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }

                return 0;
            }
        }

        public sealed class DataSeriesItem
        {
            public DateTime Timestamp { get; set; }
            public double Value { get; set; }
        }
    }
}
