/*
 * Copies a stored settings snapshot onto the main form and exposes the form's state as properties
 * that a settings snapshot can be built from. ApplySettings drives the load: it assigns each
 * property (their setters clamp numbers and validate speaker names), sizes and places the window,
 * then restores grid columns, price alerts, hotkeys, control states and pro-mode limits in that
 * order. The form also opens the license and about dialogs, spreads a grid row-height change to
 * every row, and adds named settings to or removes them from a caller's settings list. Methods
 * catch their own exceptions and log them rather than rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    // Main panel for PriceSquawk
    public partial class MainForm : Form
    {
        /// <summary>
        /// Loads one settings snapshot into the form. Options is assigned before the null check,
        /// but its setter ignores null, so a snapshot without options keeps the current options and
        /// changes nothing else. An exception at any step is logged and the remaining steps are
        /// skipped, leaving earlier assignments in place.
        /// </summary>
        internal void ApplySettings(SettingsHandler.SettingsCollection setting)
        {
          
            try
            {
                Options = setting.Options;
                if (setting.Options == null) return; // no window settings given (a new launch): keep the window's own
                SettingsName = setting.SettingsName;
                // Each assignment goes through the property setter, so out-of-range stored values
                // are clamped here rather than rejected; for example a stored NoteDuration of 0
                // becomes 1.
                MinVol = setting.MinVol;
                MidVol = setting.MidVol;
                MaxVol = setting.MaxVol;
                MinSoundVol = setting.MinSoundVol;
                MidSoundVol = setting.MidSoundVol;
                MaxSoundVol = setting.MaxSoundVol;
                NoteDuration = setting.NoteDuration;
                AlertDuration = setting.AlertDuration;
                AggregateVolume = setting.AggregateVolume;
                TimeWindow = setting.TimeWindow;
                AutoCenter = setting.AutoCenter;
                LeftSpeaker = setting.LeftSpeaker;
                RightSpeaker = setting.RightSpeaker;
                TradeBidSound = setting.TradeBidSound;
                TradeAskSound = setting.TradeAskSound;
                AlertSound = setting.AlertSound;
                SoundInterval = setting.SoundInterval;
                TradeSoundsEnabled = setting.TradeSoundsEnabled;
                AlertSoundsEnabled = setting.AlertSoundsEnabled;
                VolumeControlEnabled = setting.VolumeControlEnabled;
                NewBidAskEnabled = setting.NewBidAskEnabled;
                NewPriceOnlyEnabled = setting.NewPriceOnlyEnabled;
                StereoSelected = setting.StereoSelected;
                MonoSelected = setting.MonoSelected;
                LeftSpeakerSelected = setting.LeftSpeakerSelected;
                AggregateVolumeEnabled = setting.AggregateVolumeEnabled;
                BidAskPitchEnabled = setting.BidAskPitchEnabled;
                AutoCenterEnabled = setting.AutoCenterEnabled;
                AlwaysOnTop = setting.AlwaysOnTop;

                Left = setting.Dimensions.Left;
                Top = setting.Dimensions.Top;
                // Stored dimensions are raised to minimums twice: first 40 high by 100 wide, then
                // 100 high by 200 wide through Size. A stored 30 by 50 window becomes Height 40
                // and Width 100, then Size 200 by 100.
                int prevHeight = setting.Dimensions.Height;
                int prevWidth = setting.Dimensions.Width;

                Height = Math.Max(prevHeight, 40);
                Width = Math.Max(prevWidth, 100);

                // Left and Top were set just above, so Location is rebuilt from those same stored
                // coordinates.
                Location = new Point(Left, Top);
                Size = new Size(Math.Max(200, Width),
                                Math.Max(100, Height));

                Symbol = setting.Symbol;
                ExpiryDate = setting.ExpiryDate;

                // The DataGridLayout setter stores the incoming list in ColumnOrder, so the
                // reorder runs only when the snapshot carried at least one column entry.
                DataGridLayout = setting.DataGridLayout;
                if (ColumnOrder.Count > 0)
                    ApplyColumnOrder(ColumnOrder);

                // Alerts are flagged against rows that already exist, so this must come after the
                // grid is set up.
                ApplyAlerts(setting);

                // The LocalHotkeys setter only stores the list; ReregisterHotkeys is called right
                // after so the stored sequences are registered again.
                LocalHotkeys = setting.LocalHotkeys;
                ReregisterHotkeys();

                // Controls are refreshed from Options before the parameterless ApplySettings
                // overload runs.
                UpdateControlsFromOptions();
                ApplySettings();

                // Pro-mode restrictions are applied only once the form is loaded and the appInfo
                // entry looked up by the resolved key differs from the resolved comparison value.
                if (isLoaded && appInfo[StringResolver.ResolveString(-1267787957)] != StringResolver.ResolveString(-1267778950))
                    ApplyProModeRestrictions();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Stores the alert prices and marks the matching price rows. With no rows yet, only the
        /// list is stored and no row is marked.
        /// </summary>
        private void ApplyAlerts(SettingsHandler.SettingsCollection setting)
        {
            try
            {
                AlertsList = setting.AlertsList;
                if (priceRows.Count == 0) return;
                foreach (double pc in AlertsList)
                {
                    // Matching uses exact double equality, so an alert at 100.25 marks a row only
                    // if its Price is exactly 100.25; prices with no row are skipped, and only the
                    // first matching row is marked.
                    PriceData p = priceRows.FirstOrDefault(x => x.Price == pc);
                    if(p == null) continue;

                    var i = priceRows.IndexOf(p);
                    priceRows[i].Alert = true;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Selects the stored bid, ask and alert sounds in their combo boxes, or a default item when a sound is not listed.
        /// </summary>
        private void SelectSoundItems()
        {
            try
            {
                // If any of the three boxes has no items the method returns before selecting
                // anything, so none of the three selections change.
                if (BidBox.Items.Count == 0 || AskBox.Items.Count == 0 || AlertBox.Items.Count == 0)
                    return;

                // A sound is matched first by its plain name, then by the name with the resolved
                // prefix in front, which the sound getters strip off.
                if (BidBox.Items.Contains(TradeBidSound))
                    BidBox.SelectedItem = TradeBidSound;
                else if (BidBox.Items.Contains(StringResolver.ResolveString(-1267782400) + TradeBidSound))
                    BidBox.SelectedItem = StringResolver.ResolveString(-1267782400) + TradeBidSound;
                else
                    BidBox.SelectedIndex = BidBox.Items.Count > 2 ? 2 : 0;

                if (AskBox.Items.Contains(TradeAskSound))
                    AskBox.SelectedItem = TradeAskSound;
                else if (AskBox.Items.Contains(StringResolver.ResolveString(-1267782400) + TradeAskSound))
                    AskBox.SelectedItem = StringResolver.ResolveString(-1267782400) + TradeAskSound;
                else
                    AskBox.SelectedIndex = AskBox.Items.Count > 3 ? 3 : 0;

                if (AlertBox.Items.Contains(AlertSound))
                    AlertBox.SelectedItem = AlertSound;
                else if (AlertBox.Items.Contains(StringResolver.ResolveString(-1267782400) + AlertSound))
                    AlertBox.SelectedItem = StringResolver.ResolveString(-1267782400) + AlertSound;
                else
                    AlertBox.SelectedIndex = AlertBox.Items.Count > 4 ? 4 : 0;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void OnLicenseClicked(object sender, EventArgs e)
        {
            try
            {
                ShowLicenseForm();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }
       
        public void ShowLicenseForm()
        {
            try
            {
                // The dialog is built with the active sound mode, shown modally over this form,
                // and disposed when the using block ends.
                using (var license = new LicenseForm(ActiveSoundMode))
                {
                    license.ShowIcon = false;
                    license.StartPosition = FormStartPosition.CenterScreen;
                    license.FormBorderStyle = FormBorderStyle.FixedDialog;
                    license.SizeGripStyle = SizeGripStyle.Hide;
                    // LicenseFormClosed is subscribed before ShowDialog so it is attached for the
                    // whole time the dialog is open.
                    license.LicenseFormClosed += LicenseFormClosed;
                    license.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Takes the height of the row the user resized and applies it to every row and to the row
        /// template, so rows added later get the same height too.
        /// </summary>
        void OnRowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            try
            {
                // Update core class UI settings with new row height
                Options.RowHeight = e.Row.Height;

                foreach (DataGridViewRow row in priceGrid.Rows)
                {
                    row.Height = Options.RowHeight;
                }

                this.priceGrid.RowTemplate.Height = Options.RowHeight;
                // Raising SettingsChanged lets subscribers see the new row height in Options; the
                // event carries an empty string.
                OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }
        
        /// <summary>
        /// Custom accessors keep subscribers in the settingsChangedHandler delegate field, which
        /// OnSettingsChanged invokes.
        /// </summary>
        public event EventHandler<SettingsChangedEventArgs> SettingsChanged
        {
            add { settingsChangedHandler += value; }
            remove { settingsChangedHandler -= value; }
        }

        protected virtual void OnSettingsChanged (SettingsChangedEventArgs e)
        {
            // With no subscribers the delegate is null and nothing is raised.
            if (settingsChangedHandler != null)
                settingsChangedHandler(this, e);
        }

        #region Properties
        public UserOptions Options
        {
            get { return options; }
            // A null value is ignored, so Options keeps its previous object instead of becoming
            // null.
            set { if (value != null) options = value; }
        }

        /// <summary> Outgoing list of datagrid column positions for serialization. </summary>
        public List<ColumnOrderItem> DataGridLayout
        {
            // The getter reads the current column order from the grid through GetColumnOrder,
            // while the setter only stores into ColumnOrder, so reading back does not return the
            // assigned list.
            get { return GetColumnOrder(); } 
            set { ColumnOrder = value; }
        }
        
        /// <summary>
        /// Outward-facing accessor for serializing hotkey sequences for storage in user settings.
        /// </summary>
        public List<HotkeySerializable> LocalHotkeys
        {
            // Builds a new list on each read from globalHotkeys, taking each entry's name and
            // current key sequence.
            get
            {
                var serializedHotkeys = new List<HotkeySerializable>();
                foreach (var hotkey in globalHotkeys)
                {
                    serializedHotkeys.Add(new HotkeySerializable()
                    {
                        Name = hotkey.Value.Name,
                        Sequence = hotkey.Value.GetKeySequence()
                    });
                }

                return serializedHotkeys;
            }
            set { hotkeySerializables = value; }
        }
        #region Settings properties

        public string SettingsName
        {
            get { return currentSettingsName; }
            set { currentSettingsName = value; }
        }
        public long MaxVol
        {
            get { return maxVolValue; }
            // Negative values are stored as 0, for example -5 becomes 0; there is no upper limit.
            set { maxVolValue = Math.Max(0, value); }
        }

        public long MidVol
        {
            get { return midVolValue; }
            set { midVolValue = Math.Max(0, value); }
        }

        public long MinVol
        {
            get { return minVolValue; }
            set { minVolValue = Math.Max(0, value); }
        }

        public string SoundInterval
        {
            get { return soundIntervalValue; }
            set { soundIntervalValue = value; }
        }

        public string AlertSound
        {
            // If the stored name starts with the resolved prefix, Replace removes each occurrence
            // of that prefix text, not only the leading one; otherwise the stored name is returned
            // as is.
            get { return alertSoundFile.StartsWith(StringResolver.ResolveString(-1267782400)) ? alertSoundFile.Replace(StringResolver.ResolveString(-1267782400), string.Empty) : alertSoundFile; }
            set
            {
                alertSoundFile = value;
            }
        }

        public string TradeBidSound
        {
            get { return alertSoundName.StartsWith(StringResolver.ResolveString(-1267782400)) ? alertSoundName.Replace(StringResolver.ResolveString(-1267782400), string.Empty) : alertSoundName; }
            set { alertSoundName = value; }
        }

        public string TradeAskSound
        {
            get { return symbolName.StartsWith(StringResolver.ResolveString(-1267782400)) ? symbolName.Replace(StringResolver.ResolveString(-1267782400), string.Empty) : symbolName; }
            set { symbolName = value; }
        }

        public int MaxSoundVol
        {
            get { return maxSoundVolValue; }
            // Clamped to 0 through 127, so 150 is stored as 127 and -3 as 0.
            set { maxSoundVolValue = Math.Min(Math.Max(0, value), 127); }
        }

        public int MidSoundVol
        {
            get { return midSoundVolValue; }
            set { midSoundVolValue = Math.Min(Math.Max(0, value), 127); }
        }

        public int MinSoundVol
        {
            get { return minSoundVolValue; }
            set { minSoundVolValue = Math.Min(Math.Max(0, value), 127); }
        }

        public int NoteDuration
        {
            get { return noteDuration; }
            // Clamped to 1 through 1000; 0 becomes 1 and 2000 becomes 1000.
            set { noteDuration = Math.Min(Math.Max(1, value), 1000); }
        }

        public int AlertDuration
        {
            get { return alertDurationValue; }
            set { alertDurationValue = Math.Min(Math.Max(1, value), 1000); }
        }

        public int AcknowledgeDuration
        {
            get { return acknowledgeDurationValue; }
            set { acknowledgeDurationValue = value; }
        }

        public int AutoCenter
        {
            get { return Multiplier; }
            // Stored in Multiplier and clamped to 1 through 63, so 0 becomes 1 and 100 becomes 63.
            set { Multiplier = Math.Min(Math.Max(1, value), 63); }
        }

        public int TimeWindow
        {
            get { return timeWindowValue; }
            // Clamped to 1 through 300, for example 500 becomes 300.
            set { timeWindowValue = Math.Min(Math.Max(1, value), 300); }
        }

        public bool IsInitialized
        {
            get { return isInitializedFlag; }
            set { isInitializedFlag = value; }
        }

        public string LeftSpeaker
        {
            get { return leftSpeakerChannel; }
            set
            {
                // Only the three resolved names are accepted; any other value, including null,
                // falls back to the first of them.
                if (string.Equals(value, StringResolver.ResolveString(-1267784375)) ||
                    string.Equals(value, StringResolver.ResolveString(-1267784381)) ||
                    string.Equals(value, StringResolver.ResolveString(-1267779750)))
                    leftSpeakerChannel = value;
                else leftSpeakerChannel = StringResolver.ResolveString(-1267784375);
            }
        }
        public string RightSpeaker
        {
            get { return rightSpeakerChannel; }
            set
            {
                // Accepts the same three names as LeftSpeaker but falls back to the second name,
                // so invalid values give the two channels different defaults.
                if (string.Equals(value, StringResolver.ResolveString(-1267784375)) ||
                    string.Equals(value, StringResolver.ResolveString(-1267784381)) ||
                    string.Equals(value, StringResolver.ResolveString(-1267779750)))
                    rightSpeakerChannel = value;
                else rightSpeakerChannel = StringResolver.ResolveString(-1267784381);
            }
        }

        public int AggregateVolume
        {
            get { return aggregateVolumeLimit; }
            // Clamped to 1 through 10000, so 0 becomes 1.
            set { aggregateVolumeLimit = Math.Min(Math.Max(1, value), 10000); }
        }

        public bool AggregateVolumeEnabled
        {
            get { return aggregateVolumeFlag; }
            set { aggregateVolumeFlag = value; }
        }

        public bool BidAskPitchEnabled
        {
            get { return bidAskPitchFlag; }
            set { bidAskPitchFlag = value; }
        }

        public bool TradeSoundsEnabled
        {
            get { return alertsAcknowledged; }
            set { alertsAcknowledged = value; }
        }

        public bool AlertSoundsEnabled
        {
            get { return alertSoundsFlag; }
            set { alertSoundsFlag = value; }
        }

        public bool VolumeControlEnabled
        {
            get { return alertTrackingEnabled; }
            set { alertTrackingEnabled = value; }
        }

        public bool NewBidAskEnabled
        {
            get { return newBidAskFlag; }
            set { newBidAskFlag = value; }
        }

        public bool NewPriceOnlyEnabled
        {
            get { return newPriceOnlyFlag; }
            set { newPriceOnlyFlag = value; }
        }

        public bool StereoSelected
        {
            get { return soundEnabled; }
            set { soundEnabled = value; }
        }

        public bool MonoSelected
        {
            get { return monoSelectedFlag; }
            set { monoSelectedFlag = value; }
        }

        public bool LeftSpeakerSelected
        {
            get { return leftSpeakerSelectedFlag; }
            set { leftSpeakerSelectedFlag = value; }
        }

        public bool VolumeAtPriceEnabled
        {
            get { return volumeAtPriceFlag; }
            set { volumeAtPriceFlag = value; }
        }

        public bool VolumeInTimeEnabled
        {
            get { return volumeInTimeFlag; }
            set { volumeInTimeFlag = value; }
        }

        public bool SmartVolumeEnabled
        {
            get { return smartVolumeFlag; }
            set { smartVolumeFlag = value; }
        }

        public bool AutoCenterEnabled
        {
            get { return autoCenterFlag; }
            set { autoCenterFlag = value; }
        }

        public bool AlwaysOnTop
        {
            get { return alwaysOnTopFlag; }
            set { alwaysOnTopFlag = value; }
        }
        
        public string Symbol
        {
            get { return contractSymbol; }
            // A null value is ignored and the previous symbol is kept; ExpiryDate below behaves
            // the same way.
            set { if (null != value) contractSymbol = value; }
        }
        public string ExpiryDate
        {
            get { return contractExpiry; }
            set { if (null != value) contractExpiry = value; }
        }

        /// <summary>
        /// Static, so the value is shared by every MainForm instance.
        /// </summary>
        static public string PsVersion
        {
            get { return psVersionValue; }
            set { psVersionValue = value; }
        }
        #endregion
        #endregion

        #region Miscellaneous Event Handlers

        /// <summary>
        /// Sets to true, through reflection, the non-public DataGridView instance property whose
        /// name the resolver returns, on priceGrid; a null grid is skipped.
        /// </summary>
        private void EnableGridDoubleBuffering(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (priceGrid != null)
                        typeof(DataGridView).InvokeMember(
                               StringResolver.ResolveString(-1267773326), BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null,
                               (Object)this.priceGrid, new object[] { true });
                }
                catch (Exception ex)
                {
                    // A reflection failure is logged as a warning by the inner catch, so only
                    // other failures reach the outer Error log.
                    logger.AddLog(LogEntryType.Warning, MethodBase.GetCurrentMethod(), ex);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

       
        /// <summary>
        /// Opens the details form.
        /// </summary>
        private void OnAboutClicked(object sender, EventArgs e)
        {
            try
            {
                // The about dialog receives appInfo, is shown modally over this form and is
                // disposed when the using block ends.
                using (var _aboutBox = new About(appInfo))
                {
                    _aboutBox.ShowIcon = false;
                    _aboutBox.StartPosition = FormStartPosition.CenterScreen;
                    _aboutBox.FormBorderStyle = FormBorderStyle.FixedDialog;
                    _aboutBox.SizeGripStyle = SizeGripStyle.Hide;
                    _aboutBox.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Stores the current settings under the given name unless a setting with that name exists.
        /// </summary>
        private bool SaveSettingsAs(string nameOfSettings, 
                                              ref SettingsHandler.PriceSquawkSettingsClass settingsClass)
        {
            SettingsHandler.SettingsCollection currentSetting;
            // Names are compared after trimming and case-sensitively, so saving " Day " stores
            // "Day" and is refused when "Day" already exists, while "day" is accepted.
            var func = new Predicate<SettingsHandler.SettingsCollection>(n => string.Equals(n.SettingsName, nameOfSettings.Trim()));

         
            try
            {
                // The snapshot is built from the form's current state through SettingsHandler and
                // renamed before the duplicate check.
                currentSetting = (SettingsHandler.GetSettingsCollection(this));
                currentSetting.SettingsName = nameOfSettings.Trim();
                if (settingsClass.SettingsList.FindIndex(func) == -1)
                {
                    // The caller's list is changed in place; true is returned only when a setting
                    // was added, while a duplicate name or an exception returns false.
                    settingsClass.SettingsList.Add(currentSetting);
                    return true;
                }
                
                MessageBox.Show(@"There is a stored setting with that name", @"Settings handeling", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return false;
        }

        /// <summary>
        /// Removes a setting from the settings collection.
        /// </summary>
        private bool RemoveSettings(ref SettingsHandler.PriceSquawkSettingsClass settingsClass, object selectedSetting)
        {
            SettingsHandler.SettingsCollection currentSetting;

            try
            {
                // selectedSetting is an object, so a name matches only when it is a string with
                // the same characters.
                Predicate<SettingsHandler.SettingsCollection> func = (n => string.Equals(n.SettingsName, selectedSetting));
                

                if (settingsClass.SettingsList.FindIndex(func) >= 0)
                {
                    // Only the first setting with the matching name is removed; false is returned
                    // when none matches or removal fails.
                    var settingToDelete = settingsClass.SettingsList.FirstOrDefault(x => string.Equals(x.SettingsName, selectedSetting));

                    currentSetting = settingToDelete;
                    if (settingsClass.SettingsList.Remove(currentSetting))
                        return true;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return false;
        }
        #endregion
    }
}
