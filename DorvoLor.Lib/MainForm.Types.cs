/*
 * Declares the types MainForm uses for its market-data and sound features. The enums cover
 * equalizer display modes, volume control modes, numbered volume and size alerts, inside-market
 * events, bid/ask modes and platforms. PriceData rows raise PropertyChanged from every setter and
 * copy their volume into an AnimationCell each time that cell is read. VolumeProfileList adds
 * volume at a price under a lock, either to a matching row or to a new one, and logs and swallows
 * any exception. Prompt builds a small modal form in code and returns the typed text on OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Logging = DorvoLor.Logger.Logging;
using System.Reflection;
using System.Linq;
using Timer = System.Windows.Forms.Timer;
using System.Management;

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        #region "Enumerations"

        /// <summary>
        /// Values are powers of two, so modes can be combined with | and tested with &amp;, and
        /// Disabled (0) is the default of an unset field.
        /// </summary>
        public enum EqualizerMode
        {
            Disabled = 0,
            VpText = 1,
            VpBar = 2,
            Equalizer = 4,
            /// <summary>
            /// PlaySparse is 1 | 2 = 3, so (mode &amp; VpBar) != 0 and (mode &amp; VpText) != 0 are
            /// both true for it; Equalizer (4) is not part of it.
            /// </summary>
            PlaySparse = VpText | VpBar
        }

        /// <summary>
        /// Members have no explicit values, so they are numbered 0 to 7 in order (Auto 0,
        /// BidOfferVolume 7). Inserting a member in the middle renumbers every member after it.
        /// </summary>
        public enum VolumeControlMode
        {
            Auto,
            SmartVolume,
            TimeAndSales,
            VolumeAtPrice,
            VolumeInTime,
            VolumeProfileFixed,
            VolumeProfileRelative,
            BidOfferVolume
        }

        // Decreasing: 3 - alert = level left (0..2); increasing: alert - 9 = level reached (1..3);
        // size alerts away from the inside market (below bid / above offer) are 40 and up.
        public enum VolumeAlert
        {
            None = 0,
            MaximumDecreasing = 1,
            MiddleDecreasing = 2,
            MinimumDecreasing = 3,
            /// <summary>
            /// Under the formulas above, MiddleDecreasing (2) gives 3 - 2 = 1 level left, and
            /// MiddleIncreasing (11) gives 11 - 9 = 2 levels reached.
            /// </summary>
            MinimumIncreasing = 10,
            MiddleIncreasing = 11,
            MaximumIncreasing = 12,
            /// <summary>
            /// Volume alerts use 20 to 23 on the bid side and 24 to 27 on the offer side, so the
            /// offer alert is the bid alert plus 4 at the same level: MediumVolAtBid 22 + 4 =
            /// MediumVolAtOffer 26.
            /// </summary>
            BelowMinimumVolAtBid = 20,
            MinimumVolAtBid = 21,
            MediumVolAtBid = 22,
            MaximumVolAtBid = 23,
            BelowMinimumVolAtOffer = 24,
            MinimumVolAtOffer = 25,
            MediumVolAtOffer = 26,
            MaximumVolAtOffer = 27,
            // Bid/offer size level reached (RaiseDirectionalVolumeAlert): the same alerts by level.
            MinimumBid = BelowMinimumVolAtBid,
            /// <summary>
            /// These aliases share values with the members above, so a switch cannot list both
            /// MinimumVolAtBid and LowBid as case labels. ToString on such a value may print either
            /// name.
            /// </summary>
            LowBid = MinimumVolAtBid,
            HighBid = MediumVolAtBid,
            MaximumBid = MaximumVolAtBid,
            MinimumAsk = BelowMinimumVolAtOffer,
            LowAsk = MinimumVolAtOffer,
            HighAsk = MediumVolAtOffer,
            MaximumAsk = MaximumVolAtOffer,
            /// <summary>
            /// Size alerts keep the volume-alert layout shifted by 10: bid 30 to 33, offer 34 to
            /// 37, with the low digit going from below-minimum up to maximum, e.g.
            /// MaximumSizeAtOffer 37 = 34 + 3.
            /// </summary>
            BelowMinimumSizeAtBid = 30,
            MinimumSizeAtBid = 31,
            MediumSizeAtBid = 32,
            MaximumSizeAtBid = 33,
            BelowMinimumSizeAtOffer = 34,
            MinimumSizeAtOffer = 35,
            MediumSizeAtOffer = 36,
            MaximumSizeAtOffer = 37,
            /// <summary>
            /// The same layout again at 40: MediumSizeBelowBid 42 + 4 = MediumSizeAboveOffer 46.
            /// </summary>
            BelowMinimumSizeBelowBid = 40,
            MinimumSizeBelowBid = 41,
            MediumSizeBelowBid = 42,
            MaximumSizeBelowBid = 43,
            BelowMinimumSizeAboveOffer = 44,
            MinimumSizeAboveOffer = 45,
            MediumSizeAboveOffer = 46,
            MaximumSizeAboveOffer = 47
        }

        // Values sent by Host.GetMoveOffset: bid 1 up / 2 down / 30 same, offer 3 down / 4 up / 31 same.
        public enum InsideMarketEvent
        {
            None = 0,
            NewHigherBid = 1,
            NewLowerBid = 2,
            NewLowerOffer = 3,
            NewHigherOffer = 4,
            /// <summary>
            /// These four aliases equal 1 to 4, so Bid compares equal to NewLowerBid (2) and Offer
            /// to NewHigherOffer (4). Duplicate case labels for them will not compile.
            /// </summary>
            LevelOneBid = NewHigherBid,
            Bid = NewLowerBid,
            LevelOneOffer = NewLowerOffer,
            Offer = NewHigherOffer,
            Unknown = 5,
            /// <summary>
            /// Book events use 10 to 12 for the bid and 15 to 17 for the offer, with the offer
            /// event being the bid event plus 5: BidTaken 12 becomes OfferLifted 17.
            /// </summary>
            NewBid = 10,
            BidPulled = 11,
            BidTaken = 12,
            NewOffer = 15,
            OfferPulled = 16,
            OfferLifted = 17,
            /// <summary>
            /// 30 and 31 are the unchanged-bid and unchanged-offer codes named in the comment above
            /// the enum.
            /// </summary>
            BidUpdate = 30,
            OfferUpdate = 31,
            BidPriceAnnounce = 32,
            AskPriceAnnounce = 33
        }

        /// <summary>
        /// Implicitly numbered 0 to 8, so None (0) is what a newly created field holds.
        /// </summary>
        public enum BidAskMode
        {
            None,
            PitchOff,
            BidPitch,
            AskPitch,
            BidAsk,
            Fractional,
            Chromatic,
            Journalist,
            MajorKey
        }

        /// <summary>
        /// Both values are explicit, so default(Platform) is 0, which names neither member; code
        /// reading an unset field gets 0.
        /// </summary>
        public enum Platform
        {
            Shrew = 10,
            SierraChart = 11
        }

        #endregion

        #region "Structures"

        /// <summary>
        /// Holds one grid column's layout; [Serializable] lets serializers that require the
        /// attribute persist a list of these.
        /// </summary>
        [Serializable]
        public class ColumnOrderItem
        {
            public int DisplayIndex { get; set; }
            public int Width { get; set; }
            public bool Visible { get; set; }
            public int ColumnIndex { get; set; }
        }

        #endregion

        #region "Classes"

        /// <summary>
        /// One row per price for a bound view. Each setter stores the value and then raises
        /// PropertyChanged with its property name, even when the value is unchanged, so bound cells
        /// repaint on every assignment.
        /// </summary>
        public class PriceData : INotifyPropertyChanged
        {
            /// <summary>
            /// Assigns through the public setters, but no handler can be attached yet, so
            /// PropertyChanged is null and no event fires during construction.
            /// </summary>
            public PriceData(double dPrice, double dVolume, bool bAlert)
            {
                Price = dPrice;
                Volume = dVolume;
                Alert = bAlert;
            }
            private double priceValue;
            public double Price
            {
                get
                {
                    return priceValue;
                }
                set
                {
                    priceValue = value;
                    // Listeners match on this string, so it must stay identical to the property
                    // name or the column stops refreshing.
                    NotifyPropertyChanged("Price");
                }
            }

            private double volumeValue;
            public double Volume
            {
                get
                {
                    return volumeValue;
                }
                set
                {
                    volumeValue = value;
                    NotifyPropertyChanged("Volume");
                }
            }

            private bool alertFlag;
            public bool Alert
            {
                get
                {
                    return alertFlag;
                }
                set
                {
                    alertFlag = value;
                    NotifyPropertyChanged("Alert");
                }
            }

            /// <summary>
            /// Created with the row, so Equalizer has a cell to return before anything is assigned
            /// to it.
            /// </summary>
            private AnimationCell animationCell = new AnimationCell();
            /// <summary>
            /// Reading this property writes the current volume into the cell first. A row whose
            /// Volume was set to 250 therefore returns a cell with AnimationValue 250, even though
            /// only "Volume" was raised. Assigning null makes later reads throw
            /// NullReferenceException.
            /// </summary>
            public AnimationCell Equalizer
            {
                get
                {
                    animationCell.AnimationValue = volumeValue;
                    return animationCell;
                }
                set
                {
                    animationCell = value;
                    NotifyPropertyChanged("Equalizer");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Invokes the handlers only when at least one is attached. Because it is public, code
            /// outside the row can raise a change for any name, such as "Equalizer".
            /// </summary>
            public void NotifyPropertyChanged(String name)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        /// <summary>
        /// Plain value holder for drawing a cell. In this file only AnimationValue is written, by
        /// the PriceData.Equalizer getter.
        /// </summary>
        public class AnimationCell
        {
            public double AnimationPrice { get; set; }
            public double AnimationValue { get; set; }
            public int AnimationVolume { get; set; }
            public long VolumeText { get; set; }
            public long TradeText { get; set; }
            public EqualizerMode Mode { get; set; }
            public float VpMultiplier { get; set; }
            public Color AnimationBarColor { get; set; }
            public Color VpBarColor { get; set; }
            public Color VpTextColor { get; set; }
        }

        /// <summary>
        /// Carries the name of the setting that changed; the field is readonly and set once by the
        /// constructor.
        /// </summary>
        public class SettingsChangedEventArgs : EventArgs
        {
            public readonly string SettingName;
            public SettingsChangedEventArgs(string settingName)
            {
                SettingName = settingName;
            }
        }

        /// <summary>
        /// Mutable alert record reached through Get/Set pairs. The constructor sets only the
        /// threshold and the enabled flag, so isTriggered starts false and both times stay
        /// DateTime.MinValue until they are set.
        /// </summary>
        private sealed class Alert
        {
            private double threshold;
            private bool isEnabled;
            private bool isTriggered;
            private DateTime createdTime;
            private DateTime triggeredTime;

            public Alert(double threshold, bool isEnabled)
            {
                this.threshold = threshold;
                this.isEnabled = isEnabled;
            }

            public double GetThreshold()
            {
                return threshold;
            }

            public void SetThreshold(double value)
            {
                threshold = value;
            }

            public bool GetIsEnabled()
            {
                return isEnabled;
            }

            public void SetIsEnabled(bool value)
            {
                isEnabled = value;
            }

            public bool GetIsTriggered()
            {
                return isTriggered;
            }

            public void SetIsTriggered(bool value)
            {
                isTriggered = value;
            }

            public DateTime GetCreatedTime()
            {
                return createdTime;
            }

            public void SetCreatedTime(DateTime value)
            {
                createdTime = value;
            }

            public DateTime GetTriggeredTime()
            {
                return triggeredTime;
            }

            public void SetTriggeredTime(DateTime value)
            {
                triggeredTime = value;
            }
        }

        /// <summary>
        /// Pairs a name with two integers, Note and Program; a new instance has a null Name and 0
        /// for both.
        /// </summary>
        public class AlertLookup
        {
            private string lookupName;
            public string Name
            {
                get
                {
                    return lookupName;
                }
                set
                {
                    lookupName = value;
                }
            }

            private int noteValue;
            public int Note
            {
                get
                {
                    return noteValue;
                }
                set
                {
                    noteValue = value;
                }
            }

            private int programValue;
            public int Program
            {
                get
                {
                    return programValue;
                }
                set
                {
                    programValue = value;
                }
            }
        }

        /// <summary>
        /// One trade record; none of the properties are checked or converted here.
        /// </summary>
        public class TimeAndSales
        {
            public DateTime Time { get; set; }
            public long Vol { get; set; }
            public double Price { get; set; }
            public double Bid { get; set; }
            public double Ask { get; set; }
            public int BidOrAsk { get; set; }
        }

        /// <summary>
        /// Accumulated volume at one price. FixedState and RelativeState are not written in this
        /// file and start at 0.
        /// </summary>
        public class VolumeProfile
        {
            public long Vol { get; set; }
            public double Price { get; set; }

            public int FixedState { get; set; }
            public int RelativeState { get; set; }
        }

        /// <summary>
        /// Per-price volume totals. Add takes VpLock around its search and update, while Max and
        /// Reset do not. Code that reads VP while Add may run on another thread has to lock VpLock
        /// itself.
        /// </summary>
        public class VolumeProfileList
        {
            public object VpLock = new object();

            public VolumeProfileList()
            {
                SetProfiles(new List<VolumeProfile>());
            }

            private List<VolumeProfile> profiles;
            /// <summary>
            /// Returns the list instance itself, not a copy, so changes made through VP skip Add's
            /// merging and locking.
            /// </summary>
            public List<VolumeProfile> VP
            {
                get
                {
                    return profiles;
                }
            }

            private void SetProfiles(List<VolumeProfile> value)
            {
                profiles = value;
            }

            /// <summary>
            /// Enumerable.Max throws on an empty sequence, so the count check makes an empty list
            /// report 0; rows with Vol 5, 12 and 7 give 12.
            /// </summary>
            public long Max
            {
                get
                {
                    if (VP.Count > 0)
                    {
                        return VP.Max(n => n.Vol);
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            private int selectedIndex;
            /// <summary>
            /// After Add returns, this holds the position of the row it touched; before any Add it
            /// is 0 even though the list is empty.
            /// </summary>
            public int Index
            {
                get
                {
                    return selectedIndex;
                }
                set
                {
                    selectedIndex = value;
                }
            }

            /// <summary>
            /// Merges volume by price and returns the row's new total. With a row at 100.25 holding
            /// 300, Add(100.25, 50) returns 350 with Index 0. Add(100.5, 20) then appends a row,
            /// sets Index to 1 and returns 20. On an exception it returns 0, the same value a
            /// zero-volume add can produce.
            /// </summary>
            public long Add(double price, long volume)
            {
                try
                {
                    long RVal = 0;

                    // do locking
                    lock (VpLock)
                    {
                        // Prices are matched within 1e-7 instead of with ==, so doubles that
                        // differ only by rounding land on one row; FindIndex takes the first match
                        // and returns -1 when none exists.
                        Index = VP.FindIndex(n => (Math.Abs(n.Price - price) < 0.0000001));
                        if (Index > -1)
                        {
                            VP[Index].Vol = VP[Index].Vol + volume;
                            RVal = VP[Index].Vol;
                        }
                        else
                        {
                            VP.Add(new VolumeProfile { Price = price, Vol = volume });
                            // New rows go at the end, so VP keeps insertion order, not price
                            // order.
                            Index = VP.Count - 1;
                            RVal = volume;
                        }
                    }

                    return RVal;
                }
                catch (Exception ex)
                {
                    // Logs the exception with the current method and falls through to return 0.
                    logger.AddLog(Logging.LogEntryType.Exception, System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                }

                return 0;
            }

            /// <summary>
            /// Clears the same List instance, so references already taken from VP see it empty.
            /// Index is left unchanged and can point past the end.
            /// </summary>
            public void Reset()
            {
                try
                {
                    if (VP.Count > 0)
                    {
                        VP.Clear();
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(Logging.LogEntryType.Exception, System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                }
            }
        }

        #endregion
        #region "Methods"

        public static class Prompt
        {
            /// <summary>
            /// With input true it shows a short label, a text box and OK and Cancel; with input
            /// false it shows a wide label and OK only. It returns the box's text only when the
            /// result is OK, so message mode returns an empty string on OK, because the box is
            /// never added or typed into.
            /// </summary>
            public static string ShowDialog(string text, string caption, bool input)
            {
                using (Form prompt = new Form()
                {
                    Width = 250,
                    Height = 120,
                    Text = caption
                })
                {
                    Label lbl = default(Label);
                    if (input)
                    {
                        lbl = new Label()
                        {
                            Left = 5,
                            Top = 10,
                            Width = 70,
                            Text = text
                        };
                    }
                    else
                    {
                        lbl = new Label()
                        {
                            Left = 10,
                            Top = 10,
                            Width = 210,
                            Text = text
                        };
                    }
                    TextBox textBox = new TextBox() { Left = 80, Top = 10, Width = 140 };
                    // DialogResult.OK on the button makes ShowDialog return OK. Cancel has no
                    // DialogResult, so closing through it returns Cancel and the method returns an
                    // empty string.
                    Button confirmation = new Button() { Text = "Ok", Left = 10, Width = 50, Top = 40, DialogResult = DialogResult.OK };
                    confirmation.Click += (sender, e) =>
                    {
                        if (prompt != null)
                        {
                            prompt.Close();
                        }
                    };
                    Button cancel = new Button() { Text = "Cancel", Left = 160, Width = 50, Top = 40 };
                    cancel.Click += (sender, e) =>
                    {
                        if (prompt != null)
                        {
                            prompt.Close();
                        }
                    };
                    prompt.Controls.Add(confirmation);
                    // Enter presses OK, so typing and pressing Enter returns the text.
                    prompt.AcceptButton = confirmation;
                    prompt.Controls.Add(lbl);
                    if (input)
                    {
                        prompt.Controls.Add(textBox);
                        prompt.Controls.Add(cancel);
                    }
                    prompt.ShowIcon = false;
                    prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
                    prompt.SizeGripStyle = SizeGripStyle.Hide;
                    prompt.StartPosition = FormStartPosition.CenterScreen;
                    // The text is read inside the using block, before the form and its controls
                    // are disposed.
                    return prompt.ShowDialog() == DialogResult.OK ? textBox.Text : string.Empty;
                }
            }
        }
        #endregion
        #region "Sound Events"

        /// <summary>
        /// Sound Complete Event Handler Class
        /// </summary>
        private sealed class SoundCompleteEventArgs : EventArgs
        {
            /// <summary>
            /// There is no constructor, so every field keeps its default (0, false or
            /// DateTime.MinValue) until its setter is called; all access goes through the Get/Set
            /// pairs below.
            /// </summary>
            private double pitch;
            private long duration;
            private double speed;

            private double gain;

            private int channel;

            private double pan;

            private int priority;
            private bool isLooping;

            private bool isMuted;

            private bool isPaused;
            private long position;

            private int repeat;
            private int loops;

            /// <summary>
            /// Stays DateTime.MinValue unless SetStartTime is called.
            /// </summary>
            private DateTime startTime;

            public double GetPitch()
            {
                return pitch;
            }

            public void SetPitch(double value)
            {
                pitch = value;
            }

            public long GetDuration()
            {
                return duration;
            }

            public void SetDuration(long value)
            {
                duration = value;
            }

            public double GetSpeed()
            {
                return speed;
            }

            public void SetSpeed(double value)
            {
                speed = value;
            }

            public double GetGain()
            {
                return gain;
            }

            public void SetGain(double value)
            {
                gain = value;
            }

            public int GetChannel()
            {
                return channel;
            }

            public void SetChannel(int value)
            {
                channel = value;
            }

            public double GetPan()
            {
                return pan;
            }

            public void SetPan(double value)
            {
                pan = value;
            }

            public int GetPriority()
            {
                return priority;
            }

            public void SetPriority(int value)
            {
                priority = value;
            }

            public bool GetIsLooping()
            {
                return isLooping;
            }

            public void SetIsLooping(bool value)
            {
                isLooping = value;
            }

            public bool GetIsMuted()
            {
                return isMuted;
            }

            public void SetIsMuted(bool value)
            {
                isMuted = value;
            }

            public bool GetIsPaused()
            {
                return isPaused;
            }

            public void SetIsPaused(bool value)
            {
                isPaused = value;
            }

            public long GetPosition()
            {
                return position;
            }

            public void SetPosition(long value)
            {
                position = value;
            }

            public int GetRepeat()
            {
                return repeat;
            }

            public void SetRepeat(int value)
            {
                repeat = value;
            }

            public int GetLoops()
            {
                return loops;
            }

            public void SetLoops(int value)
            {
                loops = value;
            }

            public DateTime GetStartTime()
            {
                return startTime;
            }

            public void SetStartTime(DateTime value)
            {
                startTime = value;
            }
        }
        #endregion
    }
}
