using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using Midi;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    #region Public Form Objects and Delegates

    public partial class MainForm : Form
    {
        #region Private Methods

        /// <summary>
        /// Updates the formatting of the form according to user settings.
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                if (isLoaded)
                {
                    ApplyProModeRestrictions();
                }

                priceGrid.BackgroundColor = options.BackgroundColor;
                priceGrid.DefaultCellStyle.BackColor = options.BackgroundColor;
                priceGrid.DefaultCellStyle.ForeColor = options.PriceColor;
                priceGrid.DefaultCellStyle.SelectionBackColor = options.PriceTradedBackgroundColor;
                priceGrid.DefaultCellStyle.SelectionForeColor = options.PriceTradedTextColor;

                var newFont = new Font(StringResolver.ResolveString(-1267772187), options.TextSize, FontStyle.Bold);

                priceGrid.DefaultCellStyle.Font = newFont;
                priceGrid.RowTemplate.Height = options.RowHeight;

                for (var i = 0; i < priceGrid.Rows.Count; i++)
                {
                    priceGrid.Rows[i].Cells[StringResolver.ResolveString(-1267782445)].Style.BackColor = options.BackgroundColor;
                    priceGrid.Rows[i].Cells[StringResolver.ResolveString(-1267782445)].Style.ForeColor = options.PriceColor;
                    priceGrid.Rows[i].Height = options.RowHeight;
                }

                priceGrid.Refresh();


                UpdateEqualizerMode();

                if (priceRows != null && priceRows.Count > 0)
                {
                    RefreshVolumeProfile();

                    //Only trigger when EqualizerEnabled is
                    //changed on the fly, because otherwise
                    //old values will animate.
                    if (!options.EqualizerEnabled)
                    {
                        lock (syncRoot)
                        {
                            animationCells.Clear();
                        }
                        equalizerTimer.Enabled = false;
                    }
                    else
                    {
                        equalizerTimer.Enabled = true;
                    }
                }

                //Alerts Options
                ConfigureAudio();
                ParseTimes(options.SessionTimes, ref sessionTimes, ref lastBidTime);
                UpdateAlertState();
                ApplyVolumeControlMode();
                volumeAnalysis.WindowMinutes = options.VolumeAnalysisLookback;

                hasAboveOfferSound =
                    !string.IsNullOrEmpty(options.AboveOfferTradeSound);
                hasBelowBidSound =
                    !string.IsNullOrEmpty(options.BelowBidTradeSound);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void ConfigureAudio()
        {
            try
            {
                if (midiOutput == null || !midiOutput.IsOpen)
                {
                    return;
                }

                var count = equalizerValues.Values.Count(x => x >= 0);
                
                equalizerValues[StringResolver.ResolveString(-1267772167)] =
                    options.AudioBufferSize;
                equalizerValues[StringResolver.ResolveString(-1267772218)] =
                    options.AudioUpdatePeriod;
                equalizerValues[StringResolver.ResolveString(-1267772635)] =
                    options.CpuThrottle;

                var count2 = equalizerValues.Values.Count(x => x >= 0);

                if (count > 0 | count2 > 0)
                {
                    if (midiOutput.Configure(equalizerValues))
                    {
                        logger.AddLog(LogEntryType.Notify,
                                      StringResolver.ResolveString(-1267772659));
                    }
                    else
                    {
                        logger.AddLog(LogEntryType.Error,
                                      StringResolver.ResolveString(-1267772575));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// When any user options they affect sound playback,
        /// call this method to cache the next sound event.
        /// </summary>
        internal void UpdateAlertState()
        {
            try
            {
                ParseTimes
                    (options.AlertTimes,
                     ref alertTimes, ref nextAlertTime);

                //Alert pre-warning event.
                if (nextAlertTime.CompareTo(DateTime.MaxValue) < 0)
                {
                    if (options.AlertPreWarning > 0)
                    {
                        preWarningTime =
                            nextAlertTime.AddMinutes(
                            -(options.AlertPreWarning));
                    }
                }

                checkPriceAlerts = alertTimes.Count > 0;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Updates the equalizer mode according to user options.
        /// </summary>
        internal void UpdateEqualizerMode()
        {
            try
            {
                equalizerMode = EqualizerMode.Disabled;

                if (options.VolumeProfileTextEnabled)
                {
                    equalizerMode =
                        (EqualizerMode) (equalizerMode |
                                         EqualizerMode.VpText);
                }
                if (options.VolumeProfileEnabled)
                {
                    equalizerMode =
                        (EqualizerMode) (equalizerMode |
                                         EqualizerMode.VpBar);
                }
                if (options.EqualizerEnabled)
                {
                    equalizerMode =
                        (EqualizerMode) (equalizerMode
                                         | EqualizerMode.Equalizer);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// User timespans are a comma separated list of full date and
        /// time values, and a date and time value.
        /// </summary>
        /// <param name="times">Comma separated list of full date and
        /// time values</param>
        /// <param name="timesList">List of full data and time values.</param>
        /// <param name="nextEvent"></param>
        private void ParseTimes(string times, ref List<DateTime> timesList,
                                  ref DateTime nextEvent)
        {
            try
            {
                if (times.Equals(string.Empty))
                {
                    timesList.Clear();
                    nextEvent = DateTime.MaxValue;
                    return;
                }

                var timespans = times.Split(',');

                timesList.Clear();

                foreach (var timespan in timespans)
                {
                    var entry = timespan;
                    DateTime dt;
                    if (!DateTime.TryParse(entry, out dt))
                    {
                        MessageBox.Show(
                            String.Format(StringResolver.ResolveString(-1267772577),
                                          entry), StringResolver.ResolveString(-1267772485));

                        logger.AddLog(LogEntryType.Error, String.Format(
                            StringResolver.ResolveString(-1267772577),
                            entry));

                        timesList.Clear();
                        break;
                    }
                    //Only accept future date times
                    if (dt.CompareTo(DateTime.Now) >= 0)
                    {
                        timesList.Add(dt);
                    }
                }

                if (timesList.Count > 0)
                {
                    timesList.Sort();

                    nextEvent = DateTime.MaxValue;

                    foreach (var t in timesList)
                    {
                        if (DateTime.Now.CompareTo(t) < 0)
                        {
                            nextEvent = t;
                            return;
                        }
                    }
                }
                else
                {
                    nextEvent = DateTime.MaxValue;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion

        #region Event Handlers

        //Private methods for events that aren't of much interest.
        #region Private Methods

        private void CommitGridEdit(object sender, EventArgs e)
        {
            try
            {
                if (priceGrid.IsCurrentCellDirty)
	            {
		            priceGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
	            }

                if (priceGrid.CurrentCell is DataGridViewCheckBoxCell)
	            {
		            priceGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
	            }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void OnGridScroll(object sender, ScrollEventArgs e)
        {
            try
            {
                var firstIndex = priceGrid.FirstDisplayedScrollingRowIndex;
                var displayedRows = priceGrid.DisplayedRowCount(true);
                var lastIndex = firstIndex + displayedRows - 1;
                var lastRowIndex = priceGrid.RowCount - 1;
                
                if (e.Type == ScrollEventType.EndScroll)
                {
                    #region User has scrolled to the last visible price data
                    if (lastIndex == lastRowIndex)
                    {
                        SuspendLayout();

                        var topRow = priceRows[
                            priceRows.Count - 1]
                            .Price;
                        if (topRow > 0)
                        {
                            //Add rows of data to the bottom
                            for (var i = 1; i <= 100; i++)
                            {
                                var newPrice = Math.Round(topRow - tickSize*i, 8);

                                var isAlert = AlertsList.FindIndex(a => Math.Abs(a - newPrice) < 0.00000001) >= 0;
                                priceRows.Add(
                                    new PriceData(newPrice, 0, isAlert));

                                //Reached zero
                                if (Math.Abs(
                                    Math.Round(topRow - tickSize*i, 7)
                                    - 0.0000000) < 0.0000001)
                                {
                                    //We've reached zero
                                    break;
                                }
                            }
                        }
                        ResumeLayout();
                    }
                    #endregion
                    #region User has scrolled to the first visible price data
                    else if (firstIndex == 0)
                    {
                        //We are at the first visible row to the top

                        SuspendLayout();

                        var topRow = priceRows[0].Price;

                        for (var i = 1; i <= 100; i++)
                        {
                            var newPrice = Math.Round(topRow + tickSize*i, 8);
                            var isAlert = AlertsList.FindIndex(a => Math.Abs(a - newPrice) < 0.00000001) >= 0;
                            priceRows.Insert(0,
                                                          new PriceData(
                                                              newPrice,
                                                              0, isAlert));
                        }

                        priceGrid.FirstDisplayedScrollingRowIndex = 100;

                        ResumeLayout();
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void OnSelectAllMouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                ToggleAllRows((CheckBox) sender);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void OnSelectAllKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Space)
                {
                    ToggleAllRows((CheckBox)sender);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (!isBulkToggling && priceGrid.Columns[e.ColumnIndex].Name ==
                    StringResolver.ResolveString(-1267772753))
                {
                    var priceCell =
                        priceGrid[e.ColumnIndex,
                                      e.RowIndex];

                    UpdateSelectAllState(priceCell);

                    var price = priceRows[
                                    e.RowIndex].Price;

                    if (priceRows[
                            e.RowIndex].Alert)
                    {
                        AlertsList.Add(price);
                        OnSettingsChanged(
                            new SettingsChangedEventArgs(
                                StringResolver.ResolveString(-1267772815)));
                    }
                    else
                    {
                        AlertsList.Remove(price);
                        alerts.RemoveAll(a => a.GetThreshold() == price);
                        OnSettingsChanged
                            (new SettingsChangedEventArgs(
                            StringResolver.ResolveString(-1267772861)));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void OnGridCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1 && priceGrid.Columns[e.ColumnIndex].Name ==
                    StringResolver.ResolveString(-1267772753))
                {
                    PositionSelectAllCheckBox(e.ColumnIndex, e.RowIndex);
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void EnsureSelectAllCheckBox()
        {
            try
            {
                if (alertCheckBox == null)
                {
                    alertCheckBox = new CheckBox {Size = new Size(15, 15)};
                    alertCheckBox.KeyUp += OnSelectAllKeyUp;
                    alertCheckBox.MouseClick += OnSelectAllMouseClick;
                }
                if (priceGrid.InvokeRequired)
                {
                    BeginInvoke(
                        new MethodInvoker(
                            EnsureAlertCheckBoxAdded));
                }
                else
                {
                    if (!priceGrid.Controls.Contains(alertCheckBox))
                    {
                        priceGrid.Controls.Add(
                            alertCheckBox);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void PositionSelectAllCheckBox(
            int columnIndex, int rowIndex)
        {
            try
            {
                //find the current Cell Rectangle
                var rectangle =
                    priceGrid.GetCellDisplayRectangle
                        (columnIndex, rowIndex, true);

                if (alertCheckBox != null)
                {
                    var headerPosition = rectangle.Location;
                    var newLocation =
                        new Point(
                            headerPosition.X + ((rectangle.Width -
                                                 alertCheckBox.Width) / 2) + 1,
                            headerPosition.Y +
                            ((rectangle.Height - alertCheckBox.Height)/
                             2) + 1);

                    alertCheckBox.Location = newLocation;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Marks/Unmarks all columns in the DataGridView.
        /// </summary>
        /// <param name="sender"></param>
        private void ToggleAllRows(CheckBox sender)
        {
            try
            {
                isBulkToggling = true;

                //Either mark all checkboxes on the Price column or unmark all.

                foreach (DataGridViewRow row in priceGrid.Rows)
                {
                    if (sender.Checked)
                    {
                        //Add only to the alerts list is the checkbox was
                        //unchecked, i.e. if checked is false, we know the document
                        //was checked by the click, so we need to add these elements
                        if (!(bool) row.Cells[StringResolver.ResolveString(-1267772753)].Value)
                            AlertsList.Add(
                                (double)
                                row.Cells[StringResolver.ResolveString(-1267782445)].Value);
                    }

                    //Now set the checkbox field
                    row.Cells[StringResolver.ResolveString(-1267772753)].
                        Value = sender.Checked;
                }

                if (!sender.Checked)
                {
                    AlertsList.Clear();
                    alerts.Clear();
                }

                priceGrid.RefreshEdit();

                LastAlertCount = sender.Checked ? 
                                      LastRowCount : 0;

                isBulkToggling = false;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void UpdateSelectAllState(DataGridViewCell selectedCell)
        {
            try
            {
                if (selectedCell != null)
                {
                    if ((bool) selectedCell.Value && LastAlertCount < LastRowCount)
                    {
                        LastAlertCount++;
                    }
                    else if (LastAlertCount > 0)
                    {
                        LastAlertCount--;
                    }

                    if (LastAlertCount < LastRowCount) 
                    {
                        if (alertCheckBox != null)
                        {
                            alertCheckBox.Checked = false;
                        }
                    }
                    else if (LastAlertCount == LastRowCount)
                    {
                        if (alertCheckBox != null)
                        {
                            alertCheckBox.Checked = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void OnGridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0
                    && e.Value != null
                    &&
                    priceGrid.Columns[e.ColumnIndex].Name ==
                    StringResolver.ResolveString(-1267782445))
                {
                    double priceNum;
                    if (
                        double.TryParse(e.Value.ToString(), out priceNum))
                    {
                        var sb = new StringBuilder();

                        var whole = Math.Truncate(priceNum);

                        var fraction =
                            Convert.ToInt64(
                                ((320d*(Math.Abs(priceNum - whole)))) - 0.0001);

                        if (Math.Abs(tickSize - 1.0/32.0) < 0.0000001)
                        {
                            fraction = fraction/10;

                            if (fraction < 10)
                            {
                                sb.Append(whole.ToString());
                                sb.Append(StringResolver.ResolveString(-1267772740));
                                sb.Append(fraction.ToString());
                            }
                            else
                            {
                                sb.Append(whole.ToString());
                                sb.Append('\'');
                                sb.Append(fraction.ToString());
                            }
                        }
                        else if (Math.Abs(tickSize - 1.0/64.0) < 0.0000001
                                 || Math.Abs(tickSize - 1.0/128.0) < 0.0000001)
                        {
                            if (fraction < 10)
                            {
                                sb.Append(whole.ToString());
                                sb.Append(StringResolver.ResolveString(-1267772745));
                                sb.Append(fraction.ToString());
                            }
                            else if (fraction < 100)
                            {
                                sb.Append(whole.ToString());
                                sb.Append(StringResolver.ResolveString(-1267772740));
                                sb.Append(fraction.ToString());
                            }
                            else
                            {
                                sb.Append(whole.ToString());
                                sb.Append('\'');
                                sb.Append(fraction.ToString());
                            }

                        }
                        else
                        {
                            sb.Append(
                                priceNum.ToString(
                                    CultureInfo.InvariantCulture));

                            if (decimalSeparatorKind == 1)
                            {
                                if (!sb.ToString().Contains('.'))
                                {
                                    sb.Append(StringResolver.ResolveString(-1267772791));
                                }
                                while (sb.ToString().Split('.')[1].Length < decimalDigits)
                                {
                                    sb.Append('0');
                                }
                            }
                            else if (decimalSeparatorKind == 2)
                            {
                                sb.Replace('.', ',');
                                if (!sb.ToString().Contains(','))
                                {
                                    sb.Append(StringResolver.ResolveString(-1267772800));
                                }
                                while (sb.ToString().Split(',')[1].Length < decimalDigits)
                                {
                                    sb.Append('0');
                                }
                            }
                        }

                        var value = sb.Length > options.PriceDigits
                                        ? sb.ToString().Substring(sb.Length - options.PriceDigits)
                                        : sb.ToString();

                        if (!isTradeHighlighted)
                        {
                            var tempStyle = priceGrid.DefaultCellStyle.Clone();
                            e.CellStyle = tempStyle;
                        }

                        e.Value = value;
                        e.FormattingApplied = true;

                        if (isTradeHighlighted)
                        {
                            if (e.RowIndex == highlightedRow)
                            {
                                e.CellStyle.BackColor = options.PriceTradedBackgroundColor;
                                e.CellStyle.ForeColor = options.PriceTradedTextColor;

                                previousRow = highlightedRow;
                                highlightedRow = -1;
                            }
                        }

                        lastPriceText = value;
                    }
                }
            }
            catch (FormatException)
            {
                e.FormattingApplied = false;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Changes the MIDI instrument and note for the selected trade sound.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTradeSoundChanged(object sender, EventArgs e)
        {
            try
            {
                //Ensure that side effect methods are only ran if the MidiDevice is open
                if (primaryChannel >= Channel.Channel1 && midiOutput.IsOpen)
                {

                    string tempTune;
                    var isInList = TryResolveSound(
                        BidBox.SelectedItem.ToString(), out tempTune);

                    BidInstrument = ResolveProgram(BidBox);
                    midiOutput.SendNoteOff(primaryChannel, currentPitch, 0);

                    //Change instrument
                    if (BidInstrument <= 127)
                    {
                        midiOutput.SendProgramChange(primaryChannel, (Instrument) BidInstrument);
                    }

                    if (sender != null)
                    {
                        TradeBidSound = (string) BidBox.SelectedItem;

                        if (isInList)
                        {
                            //Change note
                            activeNote = alertLookups[tempTune].Note;

                            if (CallbackFlag)
                            {
                                var noteOn = new NoteOnOffMessage(midiOutput, primaryChannel, (Pitch)alertLookups[tempTune].Note, options.GlobalVolume, SyncClock.Time, SyncClock, noteDuration);
                                noteOn.SendNow();
                            }
                        }
                        else
                        {
                            activeNote = -1;
                            ScheduleEventTune(3);
                        }
                    }
                }

                ApplyRightBidAskMode();

                //Save selection.
                OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private bool TryResolveSound(string str, out string fixedKey)
        {
            fixedKey = string.Empty;

            try
            {
                if (!str.StartsWith(StringResolver.ResolveString(-1267782400)))
                {
                    return false;
                }

                fixedKey =
                    str.Replace(StringResolver.ResolveString(-1267782400), string.Empty);

                if (IsKnownSound(fixedKey))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, str);

                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

            fixedKey = string.Empty;

            return false;
        }

        private static bool IsKnownSound(string key)
        {
            try
            {
                if (alertLookups.ContainsKey(key))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error,
                              System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

            return false;
        }

        #endregion

        #endregion
    }

    #endregion
}
