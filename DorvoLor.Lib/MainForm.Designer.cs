using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Midi;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    public partial class MainForm : Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DorvoLor.Lib.MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.LabelStatusDisplay = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.helpTab = new System.Windows.Forms.TabPage();
            this.priceGrid = new System.Windows.Forms.DataGridView();
            this.ColumnSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnID = new DataGridViewProgressColumn();
            this.ColumnActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ExtraContextMenuStripGridView1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetVolumeProfilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsTab = new System.Windows.Forms.TabPage();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.comboBoxSettings = new System.Windows.Forms.ComboBox();
            this.settingsClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dorvoLorSettingsClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnSettingsDelete = new System.Windows.Forms.Button();
            this.deleteSettingsButton = new System.Windows.Forms.Button();
            this.hotkeyButton = new System.Windows.Forms.Button();
            this.saveSettingsButton = new System.Windows.Forms.Button();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.aggregateVolumeCheckBox = new System.Windows.Forms.CheckBox();
            this.BidAskPitchCheckBox = new System.Windows.Forms.CheckBox();
            this.labelAggregatePct = new System.Windows.Forms.Label();
            this.aggregateVolumeBox = new System.Windows.Forms.TextBox();
            this.actionButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rightSpeakerComboBox = new System.Windows.Forms.ComboBox();
            this.leftSpeakerComboBox = new System.Windows.Forms.ComboBox();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.stereoCheckBox = new System.Windows.Forms.CheckBox();
            this.leftSpeakerRadio = new System.Windows.Forms.RadioButton();
            this.monoCheckBox = new System.Windows.Forms.CheckBox();
            this.leftSpeakerRadio2 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelWindowSize = new System.Windows.Forms.Label();
            this.AskBox = new System.Windows.Forms.ComboBox();
            this.alertDurationUpDown = new System.Windows.Forms.NumericUpDown();
            this.labelAlertDuration = new System.Windows.Forms.Label();
            this.autoCenterUpDown = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAutoCenterActive = new System.Windows.Forms.CheckBox();
            this.noteDurationUpDown = new System.Windows.Forms.NumericUpDown();
            this.labelNoteDuration = new System.Windows.Forms.Label();
            this.labelSoundInterval = new System.Windows.Forms.Label();
            this.labelVolumeMode = new System.Windows.Forms.Label();
            this.labelNoteRange = new System.Windows.Forms.Label();
            this.IntervalBox = new System.Windows.Forms.ComboBox();
            this.BidBox = new System.Windows.Forms.ComboBox();
            this.AlertBox = new System.Windows.Forms.ComboBox();
            this.labelTimeWindow = new System.Windows.Forms.Label();
            this.labelAutoCenter = new System.Windows.Forms.Label();
            this.hotkeyGroupBox = new System.Windows.Forms.GroupBox();
            this.volumeAlertCheckBox = new System.Windows.Forms.CheckBox();
            this.tradeSoundsCheckBox = new System.Windows.Forms.CheckBox();
            this.volumeColorCombo = new System.Windows.Forms.ComboBox();
            this.sortButton = new System.Windows.Forms.Button();
            this.timeWindowUpDown = new System.Windows.Forms.NumericUpDown();
            this.resetVolumeButton = new System.Windows.Forms.Button();
            this.clearVolumeButton = new System.Windows.Forms.Button();
            this.minSoundTrackBar = new System.Windows.Forms.TrackBar();
            this.midSoundTrackBar = new System.Windows.Forms.TrackBar();
            this.maxSoundTrackBar = new System.Windows.Forms.TrackBar();
            this.labelMaxVol = new System.Windows.Forms.Label();
            this.labelMidVol = new System.Windows.Forms.Label();
            this.labelMinVol = new System.Windows.Forms.Label();
            this.alertVolumeBox = new System.Windows.Forms.TextBox();
            this.alertCountBox = new System.Windows.Forms.TextBox();
            this.alertIntervalBox = new System.Windows.Forms.TextBox();
            this.GlobalVolumeTrackBar = new System.Windows.Forms.TrackBar();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolbarPlayButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.volumeSliderPopupToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.resetVolumeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alertSoundsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.volumeAlertsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.volumeAlertsEnabledItem = new System.Windows.Forms.ToolStripMenuItem();
            this.squawkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newPriceOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.volumeJackerPercentSystemToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.alwaysOnTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.issuesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.howDoesThatWorkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.githubToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sslToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.rescanMidiDevicesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.hideToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.upgradeButton = new System.Windows.Forms.ToolStripButton();
            this.equalizerTimer = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.ColumnImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.columnSymbol = new DataGridViewProgressColumn();
            this.columnBidVolume = new DataGridViewProgressColumn();
            this.columnAskVolume = new DataGridViewProgressColumn();
            this.columnBidEvent = new DataGridViewProgressColumn();
            this.columnAskEvent = new DataGridViewProgressColumn();
            this.AlertTimer = new System.Windows.Forms.Timer(this.components);
            this.settingsClassBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.blinkTimer = new System.Windows.Forms.Timer(this.components);
            this.alertTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            this.helpTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.priceGrid)).BeginInit();
            this.ExtraContextMenuStripGridView1.SuspendLayout();
            this.settingsTab.SuspendLayout();
            this.groupBox13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsClassBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dorvoLorSettingsClassBindingSource)).BeginInit();
            this.groupBox11.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertDurationUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoCenterUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noteDurationUpDown)).BeginInit();
            this.hotkeyGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeWindowUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minSoundTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.midSoundTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSoundTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalVolumeTrackBar)).BeginInit();
            this.mainToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsClassBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer
            // 
            // 
            // toolStripContainer.BottomToolStripPanel
            // 
            this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
            // 
            // toolStripContainer.ContentPanel
            // 
            this.toolStripContainer.ContentPanel.Controls.Add(this.mainTabControl);
            this.toolStripContainer.ContentPanel.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(348, 806);
            this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer.Margin = new System.Windows.Forms.Padding(4);
            this.toolStripContainer.Name = "toolStripContainer1";
            this.toolStripContainer.Size = new System.Drawing.Size(348, 863);
            this.toolStripContainer.TabIndex = 0;
            this.toolStripContainer.Text = "toolStripContainer1";
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.mainToolStrip);
            // 
            // statusStrip
            // 
            this.statusStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.LabelStatusDisplay});
            this.statusStrip.Location = new System.Drawing.Point(0, 0);
            this.statusStrip.Name = "statusStrip1";
            this.statusStrip.Size = new System.Drawing.Size(348, 25);
            this.statusStrip.TabIndex = 1;
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.statusLabel.Name = "LabelStatus";
            this.statusLabel.Size = new System.Drawing.Size(170, 20);
            this.statusLabel.Text = "version: 20-Sep-2019 15:21";
            // 
            // LabelStatusDisplay
            // 
            this.LabelStatusDisplay.Name = "LabelStatusDisplay";
            this.LabelStatusDisplay.Size = new System.Drawing.Size(163, 20);
            this.LabelStatusDisplay.Spring = true;
            this.LabelStatusDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Alignment = System.Windows.Forms.TabAlignment.Right;
            this.mainTabControl.Controls.Add(this.helpTab);
            this.mainTabControl.Controls.Add(this.settingsTab);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.Margin = new System.Windows.Forms.Padding(4);
            this.mainTabControl.Multiline = true;
            this.mainTabControl.Name = "tabControl1";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(348, 806);
            this.mainTabControl.TabIndex = 61;
            this.mainTabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.OnTabSelecting);
            // 
            // helpTab
            // 
            this.helpTab.Controls.Add(this.priceGrid);
            this.helpTab.Location = new System.Drawing.Point(4, 4);
            this.helpTab.Margin = new System.Windows.Forms.Padding(4);
            this.helpTab.Name = "tabPage1";
            this.helpTab.Padding = new System.Windows.Forms.Padding(4);
            this.helpTab.Size = new System.Drawing.Size(319, 798);
            this.helpTab.TabIndex = 0;
            this.helpTab.Text = "Dashboard";
            this.helpTab.ToolTipText = "See main dashboard";
            this.helpTab.UseVisualStyleBackColor = true;
            // 
            // priceGrid
            // 
            this.priceGrid.AllowUserToAddRows = false;
            this.priceGrid.AllowUserToDeleteRows = false;
            this.priceGrid.AllowUserToOrderColumns = true;
            this.priceGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(47)))), ((int)(((byte)(55)))));
            this.priceGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.priceGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.priceGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.priceGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSymbol,
            this.ColumnID,
            this.ColumnActive});
            this.priceGrid.ContextMenuStrip = this.ExtraContextMenuStripGridView1;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(47)))), ((int)(((byte)(55)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.priceGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.priceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priceGrid.GridColor = System.Drawing.Color.DarkGray;
            this.priceGrid.Location = new System.Drawing.Point(4, 4);
            this.priceGrid.Margin = new System.Windows.Forms.Padding(4);
            this.priceGrid.Name = "dataGridView1";
            this.priceGrid.RowHeadersVisible = false;
            this.priceGrid.Size = new System.Drawing.Size(311, 790);
            this.priceGrid.TabIndex = 59;
            this.priceGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnGridCellFormatting);
            this.priceGrid.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler((object o, DataGridViewColumnEventArgs args) =>
            {
                OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            });
            this.priceGrid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler((object o, DataGridViewColumnEventArgs args) =>
            {
                OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
            });
            this.priceGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.CommitGridEdit);
            this.priceGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler((object o, DataGridViewDataErrorEventArgs args) =>
            {
                try
                {
                    logger.AddLog(LogEntryType.Debug, "DataError - Exception: " + args.Context);

                    if (args.Context == DataGridViewDataErrorContexts.Commit)
                    {
                        logger.AddLog(LogEntryType.Debug, "DataError - args.Context == DataGridViewDataErrorContexts.Commit");
                    }

                    if (args.Context == DataGridViewDataErrorContexts.CurrentCellChange)
                    {
                        logger.AddLog(LogEntryType.Debug, "DataError - args.Context == DataGridViewDataErrorContexts.CurrentCellChange");
                    }
                    if (args.Context == DataGridViewDataErrorContexts.Parsing)
                    {
                        logger.AddLog(LogEntryType.Debug, "DataError - args.Context == DataGridViewDataErrorContexts.Parsing");
                    }
                    if (args.Context == DataGridViewDataErrorContexts.LeaveControl)
                    {
                        logger.AddLog(LogEntryType.Debug, "DataError - args.Context == DataGridViewDataErrorContexts.LeaveControl");
                    }

                    if (args.Exception is ConstraintException)
                    {
                        DataGridView view = (DataGridView)o;
                        view.Rows[args.RowIndex].ErrorText = "an error";
                        view.Rows[args.RowIndex].Cells[args.ColumnIndex].ErrorText = "an error";

                        args.ThrowException = false;
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            this.priceGrid.RowHeightChanged += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnRowHeightChanged);
            this.priceGrid.SelectionChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                priceGrid.ClearSelection();
            });
            // 
            // ColumnSymbol
            // 
            this.ColumnSymbol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnSymbol.DataPropertyName = "Price";
            this.ColumnSymbol.HeaderText = "sym";
            this.ColumnSymbol.Name = "ColumnPrice";
            this.ColumnSymbol.ReadOnly = true;
            // 
            // ColumnID
            // 
            this.ColumnID.DataPropertyName = "Equalizer";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = null;
            this.ColumnID.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnID.HeaderText = "Top";
            this.ColumnID.Name = "ColumnID";
            this.ColumnID.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(168)))), ((int)(((byte)(255)))));
            this.ColumnID.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ColumnActive
            // 
            this.ColumnActive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.ColumnActive.DataPropertyName = "Alert";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.OrangeRed;
            this.ColumnActive.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnActive.HeaderText = "";
            this.ColumnActive.Name = "ColumnAlert";
            this.ColumnActive.ToolTipText = "Enable or disable alerts per column";
            this.ColumnActive.Width = 5;
            // 
            // ExtraContextMenuStripGridView1
            // 
            this.ExtraContextMenuStripGridView1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetVolumeProfilesToolStripMenuItem});
            this.ExtraContextMenuStripGridView1.Name = "ExtraContextMenuStripGridView1";
            this.ExtraContextMenuStripGridView1.Size = new System.Drawing.Size(160, 28);
            // 
            // resetVolumeProfilesToolStripMenuItem
            // 
            this.resetVolumeProfilesToolStripMenuItem.Name = "resetVolumeProfilesToolStripMenuItem";
            this.resetVolumeProfilesToolStripMenuItem.Size = new System.Drawing.Size(159, 24);
            this.resetVolumeProfilesToolStripMenuItem.Text = "Reset Profiles";
            this.resetVolumeProfilesToolStripMenuItem.Click += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    ResetVp();
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // settingsTab
            // 
            this.settingsTab.AutoScroll = true;
            this.settingsTab.BackColor = System.Drawing.Color.WhiteSmoke;
            this.settingsTab.Controls.Add(this.groupBox13);
            this.settingsTab.Controls.Add(this.groupBox11);
            this.settingsTab.Controls.Add(this.actionButton);
            this.settingsTab.Controls.Add(this.groupBox1);
            this.settingsTab.Controls.Add(this.groupBox2);
            this.settingsTab.Controls.Add(this.hotkeyGroupBox);
            this.settingsTab.Controls.Add(this.GlobalVolumeTrackBar);
            this.settingsTab.Location = new System.Drawing.Point(4, 4);
            this.settingsTab.Margin = new System.Windows.Forms.Padding(4);
            this.settingsTab.Name = "tabPage2";
            this.settingsTab.Padding = new System.Windows.Forms.Padding(4);
            this.settingsTab.Size = new System.Drawing.Size(319, 798);
            this.settingsTab.TabIndex = 1;
            this.settingsTab.Text = "Settings";
            this.settingsTab.ToolTipText = "Adjust settings for sound and alerts";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.comboBoxSettings);
            this.groupBox13.Controls.Add(this.btnSettingsDelete);
            this.groupBox13.Controls.Add(this.deleteSettingsButton);
            this.groupBox13.Controls.Add(this.hotkeyButton);
            this.groupBox13.Controls.Add(this.saveSettingsButton);
            this.groupBox13.Location = new System.Drawing.Point(11, 7);
            this.groupBox13.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox13.Size = new System.Drawing.Size(291, 92);
            this.groupBox13.TabIndex = 77;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Settings";
            // 
            // comboBoxSettings
            // 
            this.comboBoxSettings.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.settingsClassBindingSource, "SettingsName", true));
            this.comboBoxSettings.FormattingEnabled = true;
            this.comboBoxSettings.Location = new System.Drawing.Point(5, 23);
            this.comboBoxSettings.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxSettings.Name = "comboBoxSettings";
            this.comboBoxSettings.Size = new System.Drawing.Size(280, 24);
            this.comboBoxSettings.TabIndex = 20;
            this.comboBoxSettings.SelectedValueChanged += new System.EventHandler(this.NotifySettingsChanged);
            this.comboBoxSettings.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SettingsMouseClicked);
            // 
            // settingsClassBindingSource
            // 
            this.settingsClassBindingSource.DataMember = "SettingsList";
            this.settingsClassBindingSource.DataSource = this.dorvoLorSettingsClassBindingSource;
            // 
            // dorvoLorSettingsClassBindingSource
            // 
            this.dorvoLorSettingsClassBindingSource.DataSource = typeof(SettingsHandler.PriceSquawkSettingsClass);
            // 
            // btnSettingsDelete
            // 
            this.btnSettingsDelete.Font = new System.Drawing.Font("Courier New", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSettingsDelete.Location = new System.Drawing.Point(219, 54);
            this.btnSettingsDelete.Margin = new System.Windows.Forms.Padding(4);
            this.btnSettingsDelete.Name = "btnSettingsDelete";
            this.btnSettingsDelete.Size = new System.Drawing.Size(65, 28);
            this.btnSettingsDelete.TabIndex = 24;
            this.btnSettingsDelete.Text = "Import";
            this.btnSettingsDelete.UseVisualStyleBackColor = true;
            this.btnSettingsDelete.Click += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        if (SettingsHandler.OpenSettingsFromXml(openFileDialog.FileName))
                        {
                            int settingsIndex = SettingsHandler.XmlSettings.SettingsList.FindIndex(IsSettingsSelectionEqual);

                            SelectSettingsIndex(settingsIndex >= 0 ? settingsIndex : 0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // deleteSettingsButton
            // 
            this.deleteSettingsButton.Font = new System.Drawing.Font("Courier New", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteSettingsButton.Location = new System.Drawing.Point(151, 54);
            this.deleteSettingsButton.Margin = new System.Windows.Forms.Padding(4);
            this.deleteSettingsButton.Name = "btnSettingsAdd";
            this.deleteSettingsButton.Size = new System.Drawing.Size(68, 28);
            this.deleteSettingsButton.TabIndex = 23;
            this.deleteSettingsButton.Text = "RESET";
            this.deleteSettingsButton.UseVisualStyleBackColor = true;
            this.deleteSettingsButton.Click += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    SettingsHandler.PriceSquawkSettingsClass settings =
                        SettingsHandler.GetPriceSquawkSavedXmlSettings();
                    object selectedSettings = comboBoxSettings.SelectedItem;
                    if (RemoveSettings(ref settings, selectedSettings))
                    {
                        SettingsHandler.SaveSettingsToXml(settings);
                        SettingsHandler.PriceSquawkSettingsClass xmlSettings = SettingsHandler.XmlSettings;
                        if (RemoveSettings(ref xmlSettings, selectedSettings))
                        {
                            SettingsHandler.XmlSettings = xmlSettings;
                        }

                        int settingsIndex = xmlSettings.SettingsList.FindIndex((SettingsHandler.SettingsCollection i) => i.SettingsName ==
                            StringResolver.ResolveString(-1267783982));

                        SelectSettingsIndex(settingsIndex >= 0 ? settingsIndex : 0);
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // hotkeyButton
            // 
            this.hotkeyButton.Font = new System.Drawing.Font("Courier New", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hotkeyButton.Location = new System.Drawing.Point(73, 54);
            this.hotkeyButton.Margin = new System.Windows.Forms.Padding(4);
            this.hotkeyButton.Name = "btnSettingsUpdate";
            this.hotkeyButton.Size = new System.Drawing.Size(77, 28);
            this.hotkeyButton.TabIndex = 22;
            this.hotkeyButton.Text = "Update";
            this.hotkeyButton.UseVisualStyleBackColor = true;
            this.hotkeyButton.Click += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    SettingsHandler.PriceSquawkSettingsClass settings = SettingsHandler.GetPriceSquawkSavedXmlSettings();
                    string settingsName = Prompt.ShowDialog("Enter a name for these settings:", "Update", true);
                    if (string.IsNullOrEmpty(settingsName))
                    {
                        return;
                    }

                    if (SaveSettingsAs(settingsName, ref settings))
                    {
                        SettingsHandler.SaveSettingsToXml(settings);
                        SettingsHandler.XmlSettings = settings;
                        int settingsIndex = SettingsHandler.XmlSettings.SettingsList.FindIndex((SettingsHandler.SettingsCollection i) => i.SettingsName == settingsName);

                        SelectSettingsIndex(settingsIndex);
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // saveSettingsButton
            // 
            this.saveSettingsButton.Font = new System.Drawing.Font("Courier New", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveSettingsButton.Location = new System.Drawing.Point(5, 54);
            this.saveSettingsButton.Margin = new System.Windows.Forms.Padding(4);
            this.saveSettingsButton.Name = "btnSettingsDemo";
            this.saveSettingsButton.Size = new System.Drawing.Size(68, 28);
            this.saveSettingsButton.TabIndex = 21;
            this.saveSettingsButton.Text = "SAVE";
            this.saveSettingsButton.UseVisualStyleBackColor = true;
            this.saveSettingsButton.Click += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    SettingsHandler.PriceSquawkSettingsClass settings = SettingsHandler.GetPriceSquawkSavedXmlSettings();
                    SettingsHandler.SettingsCollection settingsCollection = SettingsHandler.GetSettingsCollection(this);
                    if (!UpdateSettingsEntry(ref settings, settingsCollection))
                    {
                        if (SaveSettingsAs(settingsCollection.SettingsName, ref settings))
                        {
                            SettingsHandler.SaveSettingsToXml(settings);
                        }

                        return;
                    }


                    SettingsHandler.SaveSettingsToXml(settings);
                    SettingsHandler.PriceSquawkSettingsClass xmlSettings = SettingsHandler.XmlSettings;
                    if (UpdateSettingsEntry(ref xmlSettings, settingsCollection))
                    {
                        SettingsHandler.XmlSettings = xmlSettings;
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.aggregateVolumeCheckBox);
            this.groupBox11.Controls.Add(this.BidAskPitchCheckBox);
            this.groupBox11.Controls.Add(this.labelAggregatePct);
            this.groupBox11.Controls.Add(this.aggregateVolumeBox);
            this.groupBox11.Location = new System.Drawing.Point(11, 514);
            this.groupBox11.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox11.Size = new System.Drawing.Size(291, 79);
            this.groupBox11.TabIndex = 71;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Help";
            // 
            // aggregateVolumeCheckBox
            // 
            this.aggregateVolumeCheckBox.AutoSize = true;
            this.aggregateVolumeCheckBox.Location = new System.Drawing.Point(8, 48);
            this.aggregateVolumeCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.aggregateVolumeCheckBox.Name = "checkBoxAggregateVolumeEnabled";
            this.aggregateVolumeCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.aggregateVolumeCheckBox.Size = new System.Drawing.Size(147, 21);
            this.aggregateVolumeCheckBox.TabIndex = 73;
            this.aggregateVolumeCheckBox.Text = "Aggregate Columns";
            this.aggregateVolumeCheckBox.UseVisualStyleBackColor = true;
            this.aggregateVolumeCheckBox.CheckStateChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    if (aggregateVolumeCheckBox.Checked)
                    {
                        AggregateVolumeEnabled = true;
                        aggregateVolumeBox.Enabled = true;
                    }
                    else
                    {
                        aggregateVolumeBox.Enabled = false;
                        AggregateVolumeEnabled = false;
                    }
                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // BidAskPitchCheckBox
            // 
            this.BidAskPitchCheckBox.AutoSize = true;
            this.BidAskPitchCheckBox.Location = new System.Drawing.Point(8, 25);
            this.BidAskPitchCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.BidAskPitchCheckBox.Name = "checkBoxAggregateVolumeShowGridIcon";
            this.BidAskPitchCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.BidAskPitchCheckBox.Size = new System.Drawing.Size(151, 21);
            this.BidAskPitchCheckBox.TabIndex = 69;
            this.BidAskPitchCheckBox.Text = "Show on Grid Icon";
            this.BidAskPitchCheckBox.UseVisualStyleBackColor = true;
            this.BidAskPitchCheckBox.CheckedChanged += new System.EventHandler(this.BidAskPitchChanged);
            // 
            // labelAggregatePct
            // 
            this.labelAggregatePct.AutoSize = true;
            this.labelAggregatePct.Location = new System.Drawing.Point(8, 87);
            this.labelAggregatePct.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAggregatePct.Name = "labelAggregatePct";
            this.labelAggregatePct.Size = new System.Drawing.Size(0, 17);
            this.labelAggregatePct.TabIndex = 69;
            // 
            // aggregateVolumeBox
            // 
            this.aggregateVolumeBox.Location = new System.Drawing.Point(177, 44);
            this.aggregateVolumeBox.Margin = new System.Windows.Forms.Padding(4);
            this.aggregateVolumeBox.Name = "textBoxAggregate";
            this.aggregateVolumeBox.Size = new System.Drawing.Size(80, 22);
            this.aggregateVolumeBox.TabIndex = 70;
            this.aggregateVolumeBox.Text = "50";
            this.aggregateVolumeBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericKeyPress);
            this.aggregateVolumeBox.Validated += new System.EventHandler(this.AggregateVolumeChanged);
            // 
            // actionButton
            // 
            this.actionButton.Image = MainFormResources.GetSoundOnBitmap();
            this.actionButton.Location = new System.Drawing.Point(257, 704);
            this.actionButton.Margin = new System.Windows.Forms.Padding(4);
            this.actionButton.Name = "btnForwardExecutionTest";
            this.actionButton.Size = new System.Drawing.Size(43, 38);
            this.actionButton.TabIndex = 34;
            this.actionButton.UseVisualStyleBackColor = true;
            this.actionButton.Click += new System.EventHandler(this.ToggleIcons);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rightSpeakerComboBox);
            this.groupBox1.Controls.Add(this.leftSpeakerComboBox);
            this.groupBox1.Controls.Add(this.labelRight);
            this.groupBox1.Controls.Add(this.labelLeft);
            this.groupBox1.Controls.Add(this.stereoCheckBox);
            this.groupBox1.Controls.Add(this.leftSpeakerRadio);
            this.groupBox1.Controls.Add(this.monoCheckBox);
            this.groupBox1.Controls.Add(this.leftSpeakerRadio2);
            this.groupBox1.Location = new System.Drawing.Point(11, 594);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(291, 101);
            this.groupBox1.TabIndex = 65;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alerts";
            // 
            // rightSpeakerComboBox
            // 
            this.rightSpeakerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rightSpeakerComboBox.FormattingEnabled = true;
            this.rightSpeakerComboBox.Location = new System.Drawing.Point(209, 33);
            this.rightSpeakerComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.rightSpeakerComboBox.Name = "comboBoxLeft";
            this.rightSpeakerComboBox.Size = new System.Drawing.Size(65, 24);
            this.rightSpeakerComboBox.TabIndex = 16;
            this.rightSpeakerComboBox.SelectedIndexChanged += new System.EventHandler(this.RightSpeakerChanged);
            // 
            // leftSpeakerComboBox
            // 
            this.leftSpeakerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.leftSpeakerComboBox.FormattingEnabled = true;
            this.leftSpeakerComboBox.Location = new System.Drawing.Point(139, 33);
            this.leftSpeakerComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.leftSpeakerComboBox.Name = "comboBoxRight";
            this.leftSpeakerComboBox.Size = new System.Drawing.Size(67, 24);
            this.leftSpeakerComboBox.TabIndex = 15;
            this.leftSpeakerComboBox.SelectedIndexChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    LeftSpeaker = (string)leftSpeakerComboBox.SelectedItem;

                    UpdateChannelLevels();

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // labelRight
            // 
            this.labelRight.AutoSize = true;
            this.labelRight.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRight.Location = new System.Drawing.Point(233, 14);
            this.labelRight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRight.Name = "labelRight";
            this.labelRight.Size = new System.Drawing.Size(19, 17);
            this.labelRight.TabIndex = 67;
            this.labelRight.Text = "R";
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLeft.Location = new System.Drawing.Point(164, 14);
            this.labelLeft.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new System.Drawing.Size(17, 17);
            this.labelLeft.TabIndex = 66;
            this.labelLeft.Text = "L";
            // 
            // stereoCheckBox
            // 
            this.stereoCheckBox.AutoSize = true;
            this.stereoCheckBox.Location = new System.Drawing.Point(9, 36);
            this.stereoCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.stereoCheckBox.Name = "checkBoxBaseName";
            this.stereoCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.stereoCheckBox.Size = new System.Drawing.Size(112, 21);
            this.stereoCheckBox.TabIndex = 59;
            this.stereoCheckBox.Text = "Base Name";
            this.stereoCheckBox.UseVisualStyleBackColor = true;
            this.stereoCheckBox.CheckStateChanged += new System.EventHandler(this.StereoChanged);
            // 
            // leftSpeakerRadio
            // 
            this.leftSpeakerRadio.AutoSize = true;
            this.leftSpeakerRadio.Enabled = false;
            this.leftSpeakerRadio.Location = new System.Drawing.Point(211, 64);
            this.leftSpeakerRadio.Margin = new System.Windows.Forms.Padding(4);
            this.leftSpeakerRadio.Name = "checkBoxAutoAligmentRight";
            this.leftSpeakerRadio.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.leftSpeakerRadio.Size = new System.Drawing.Size(39, 21);
            this.leftSpeakerRadio.TabIndex = 62;
            this.leftSpeakerRadio.TabStop = true;
            this.leftSpeakerRadio.Text = "R";
            this.leftSpeakerRadio.UseVisualStyleBackColor = true;
            this.leftSpeakerRadio.CheckedChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    ApplySpeakerBalance();

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // monoCheckBox
            // 
            this.monoCheckBox.AutoSize = true;
            this.monoCheckBox.Location = new System.Drawing.Point(12, 64);
            this.monoCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.monoCheckBox.Name = "checkBoxCustomBaseName";
            this.monoCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.monoCheckBox.Size = new System.Drawing.Size(108, 21);
            this.monoCheckBox.TabIndex = 60;
            this.monoCheckBox.Text = "Custom Name";
            this.monoCheckBox.UseVisualStyleBackColor = true;
            this.monoCheckBox.CheckStateChanged += new System.EventHandler(this.MonoChanged);
            // 
            // leftSpeakerRadio2
            // 
            this.leftSpeakerRadio2.AutoSize = true;
            this.leftSpeakerRadio2.Enabled = false;
            this.leftSpeakerRadio2.Location = new System.Drawing.Point(161, 64);
            this.leftSpeakerRadio2.Margin = new System.Windows.Forms.Padding(4);
            this.leftSpeakerRadio2.Name = "checkBoxAutoAligmentLeft";
            this.leftSpeakerRadio2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.leftSpeakerRadio2.Size = new System.Drawing.Size(37, 21);
            this.leftSpeakerRadio2.TabIndex = 61;
            this.leftSpeakerRadio2.TabStop = true;
            this.leftSpeakerRadio2.Text = "L";
            this.leftSpeakerRadio2.UseVisualStyleBackColor = true;
            this.leftSpeakerRadio2.CheckedChanged += new System.EventHandler(this.SpeakerModeChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelWindowSize);
            this.groupBox2.Controls.Add(this.AskBox);
            this.groupBox2.Controls.Add(this.alertDurationUpDown);
            this.groupBox2.Controls.Add(this.labelAlertDuration);
            this.groupBox2.Controls.Add(this.autoCenterUpDown);
            this.groupBox2.Controls.Add(this.checkBoxAutoCenterActive);
            this.groupBox2.Controls.Add(this.noteDurationUpDown);
            this.groupBox2.Controls.Add(this.labelNoteDuration);
            this.groupBox2.Controls.Add(this.labelSoundInterval);
            this.groupBox2.Controls.Add(this.labelVolumeMode);
            this.groupBox2.Controls.Add(this.labelNoteRange);
            this.groupBox2.Controls.Add(this.IntervalBox);
            this.groupBox2.Controls.Add(this.BidBox);
            this.groupBox2.Controls.Add(this.AlertBox);
            this.groupBox2.Controls.Add(this.labelTimeWindow);
            this.groupBox2.Controls.Add(this.labelAutoCenter);
            this.groupBox2.Location = new System.Drawing.Point(11, 102);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(291, 225);
            this.groupBox2.TabIndex = 66;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sound Configuration";
            // 
            // labelWindowSize
            // 
            this.labelWindowSize.AutoSize = true;
            this.labelWindowSize.Location = new System.Drawing.Point(181, 26);
            this.labelWindowSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelWindowSize.Name = "labelWindowSize";
            this.labelWindowSize.Size = new System.Drawing.Size(76, 17);
            this.labelWindowSize.TabIndex = 70;
            this.labelWindowSize.Text = "Grid Width";
            // 
            // AskBox
            // 
            this.AskBox.DropDownWidth = 104;
            this.AskBox.FormattingEnabled = true;
            this.AskBox.Location = new System.Drawing.Point(151, 47);
            this.AskBox.Margin = new System.Windows.Forms.Padding(4);
            this.AskBox.Name = "comboBoxWindowSize";
            this.AskBox.Size = new System.Drawing.Size(135, 24);
            this.AskBox.TabIndex = 2;
            this.AskBox.SelectedIndexChanged += new System.EventHandler(this.TradeAskSoundChanged);
            // 
            // alertDurationUpDown
            // 
            this.alertDurationUpDown.Location = new System.Drawing.Point(209, 160);
            this.alertDurationUpDown.Margin = new System.Windows.Forms.Padding(4);
            this.alertDurationUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.alertDurationUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.alertDurationUpDown.Name = "checkBoxAlertDuration";
            this.alertDurationUpDown.Size = new System.Drawing.Size(68, 22);
            this.alertDurationUpDown.TabIndex = 6;
            this.alertDurationUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.alertDurationUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.alertDurationUpDown.ValueChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    AlertDuration = (int)alertDurationUpDown.Value;

                    PlayNote(primaryChannel, Pitch.C4, options.GlobalVolume, true, 0);

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // labelAlertDuration
            // 
            this.labelAlertDuration.AutoSize = true;
            this.labelAlertDuration.Location = new System.Drawing.Point(159, 196);
            this.labelAlertDuration.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAlertDuration.Name = "labelAlertDuration";
            this.labelAlertDuration.Size = new System.Drawing.Size(41, 17);
            this.labelAlertDuration.TabIndex = 65;
            this.labelAlertDuration.Text = "Alert:";
            // 
            // autoCenterUpDown
            // 
            this.autoCenterUpDown.Location = new System.Drawing.Point(209, 191);
            this.autoCenterUpDown.Margin = new System.Windows.Forms.Padding(4);
            this.autoCenterUpDown.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.autoCenterUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.autoCenterUpDown.Name = "checkBoxAutoCenterNum";
            this.autoCenterUpDown.Size = new System.Drawing.Size(68, 22);
            this.autoCenterUpDown.TabIndex = 7;
            this.autoCenterUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.autoCenterUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.autoCenterUpDown.ValueChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    AutoCenter = (int)autoCenterUpDown.Value;

                    ClampNoteRange();

                    ScheduleEventTune(2);

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // checkBoxAutoCenterActive
            // 
            this.checkBoxAutoCenterActive.AutoSize = true;
            this.checkBoxAutoCenterActive.Location = new System.Drawing.Point(9, 194);
            this.checkBoxAutoCenterActive.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxAutoCenterActive.Name = "checkBoxAutoCenterActive";
            this.checkBoxAutoCenterActive.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxAutoCenterActive.Size = new System.Drawing.Size(138, 21);
            this.checkBoxAutoCenterActive.TabIndex = 63;
            this.checkBoxAutoCenterActive.Text = "Reset Column After";
            this.checkBoxAutoCenterActive.UseVisualStyleBackColor = true;
            this.checkBoxAutoCenterActive.CheckStateChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    AutoCenterEnabled = checkBoxAutoCenterActive.Checked;

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // noteDurationUpDown
            // 
            this.noteDurationUpDown.Location = new System.Drawing.Point(135, 160);
            this.noteDurationUpDown.Margin = new System.Windows.Forms.Padding(4);
            this.noteDurationUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.noteDurationUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.noteDurationUpDown.Name = "checkBoxNoteDuration";
            this.noteDurationUpDown.Size = new System.Drawing.Size(68, 22);
            this.noteDurationUpDown.TabIndex = 5;
            this.noteDurationUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.noteDurationUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.noteDurationUpDown.ValueChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    NoteDuration = (int)noteDurationUpDown.Value;

                    PlayNote(primaryChannel, Pitch.C4, options.GlobalVolume, false, 0);

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // labelNoteDuration
            // 
            this.labelNoteDuration.AutoSize = true;
            this.labelNoteDuration.Location = new System.Drawing.Point(5, 82);
            this.labelNoteDuration.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNoteDuration.Name = "labelNoteDuration";
            this.labelNoteDuration.Size = new System.Drawing.Size(82, 17);
            this.labelNoteDuration.TabIndex = 56;
            this.labelNoteDuration.Text = "Note Length";
            // 
            // labelSoundInterval
            // 
            this.labelSoundInterval.AutoSize = true;
            this.labelSoundInterval.Location = new System.Drawing.Point(40, 26);
            this.labelSoundInterval.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSoundInterval.Name = "labelSoundInterval";
            this.labelSoundInterval.Size = new System.Drawing.Size(73, 17);
            this.labelSoundInterval.TabIndex = 55;
            this.labelSoundInterval.Text = "Sound Gap";
            // 
            // labelVolumeMode
            // 
            this.labelVolumeMode.AutoSize = true;
            this.labelVolumeMode.Location = new System.Drawing.Point(5, 119);
            this.labelVolumeMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelVolumeMode.Name = "labelVolumeMode";
            this.labelVolumeMode.Size = new System.Drawing.Size(89, 17);
            this.labelVolumeMode.TabIndex = 54;
            this.labelVolumeMode.Text = "Volume Mode";
            // 
            // labelNoteRange
            // 
            this.labelNoteRange.AutoSize = true;
            this.labelNoteRange.Location = new System.Drawing.Point(5, 162);
            this.labelNoteRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNoteRange.Name = "labelNoteRange";
            this.labelNoteRange.Size = new System.Drawing.Size(125, 17);
            this.labelNoteRange.TabIndex = 49;
            this.labelNoteRange.Text = "Note Volume Range";
            // 
            // IntervalBox
            // 
            this.IntervalBox.FormattingEnabled = true;
            this.IntervalBox.Location = new System.Drawing.Point(125, 110);
            this.IntervalBox.Margin = new System.Windows.Forms.Padding(4);
            this.IntervalBox.Name = "comboIntervals";
            this.IntervalBox.Size = new System.Drawing.Size(160, 24);
            this.IntervalBox.TabIndex = 4;
            this.IntervalBox.SelectedIndexChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    if (IntervalBox != null)
                    {
                        SelectedInterval = (Interval)IntervalBox.SelectedIndex;
                        SoundInterval = IntervalBox.Text;
                        ScheduleEventTune(4);
                    }
                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // BidBox
            // 
            this.BidBox.DropDownWidth = 104;
            this.BidBox.FormattingEnabled = true;
            this.BidBox.Location = new System.Drawing.Point(5, 47);
            this.BidBox.Margin = new System.Windows.Forms.Padding(4);
            this.BidBox.Name = "comboNotes";
            this.BidBox.Size = new System.Drawing.Size(140, 24);
            this.BidBox.TabIndex = 1;
            this.BidBox.SelectedIndexChanged += new System.EventHandler(this.OnTradeSoundChanged);
            // 
            // AlertBox
            // 
            this.AlertBox.FormattingEnabled = true;
            this.AlertBox.Location = new System.Drawing.Point(125, 79);
            this.AlertBox.Margin = new System.Windows.Forms.Padding(4);
            this.AlertBox.Name = "comboVolume";
            this.AlertBox.Size = new System.Drawing.Size(160, 24);
            this.AlertBox.TabIndex = 3;
            this.AlertBox.SelectedIndexChanged += new System.EventHandler(this.AlertSoundChanged);
            // 
            // labelTimeWindow
            // 
            this.labelTimeWindow.AutoSize = true;
            this.labelTimeWindow.Location = new System.Drawing.Point(223, 140);
            this.labelTimeWindow.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTimeWindow.Name = "labelTimeWindow";
            this.labelTimeWindow.Size = new System.Drawing.Size(37, 17);
            this.labelTimeWindow.TabIndex = 68;
            this.labelTimeWindow.Text = "Active";
            // 
            // labelAutoCenter
            // 
            this.labelAutoCenter.AutoSize = true;
            this.labelAutoCenter.Location = new System.Drawing.Point(152, 140);
            this.labelAutoCenter.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAutoCenter.Name = "labelAutoCenter";
            this.labelAutoCenter.Size = new System.Drawing.Size(46, 17);
            this.labelAutoCenter.TabIndex = 67;
            this.labelAutoCenter.Text = "Cycle:";
            // 
            // hotkeyGroupBox
            // 
            this.hotkeyGroupBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.hotkeyGroupBox.Controls.Add(this.volumeAlertCheckBox);
            this.hotkeyGroupBox.Controls.Add(this.tradeSoundsCheckBox);
            this.hotkeyGroupBox.Controls.Add(this.volumeColorCombo);
            this.hotkeyGroupBox.Controls.Add(this.sortButton);
            this.hotkeyGroupBox.Controls.Add(this.timeWindowUpDown);
            this.hotkeyGroupBox.Controls.Add(this.resetVolumeButton);
            this.hotkeyGroupBox.Controls.Add(this.clearVolumeButton);
            this.hotkeyGroupBox.Controls.Add(this.minSoundTrackBar);
            this.hotkeyGroupBox.Controls.Add(this.midSoundTrackBar);
            this.hotkeyGroupBox.Controls.Add(this.maxSoundTrackBar);
            this.hotkeyGroupBox.Controls.Add(this.labelMaxVol);
            this.hotkeyGroupBox.Controls.Add(this.labelMidVol);
            this.hotkeyGroupBox.Controls.Add(this.labelMinVol);
            this.hotkeyGroupBox.Controls.Add(this.alertVolumeBox);
            this.hotkeyGroupBox.Controls.Add(this.alertCountBox);
            this.hotkeyGroupBox.Controls.Add(this.alertIntervalBox);
            this.hotkeyGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.hotkeyGroupBox.Location = new System.Drawing.Point(11, 329);
            this.hotkeyGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.hotkeyGroupBox.Name = "groupBox3";
            this.hotkeyGroupBox.Padding = new System.Windows.Forms.Padding(4);
            this.hotkeyGroupBox.Size = new System.Drawing.Size(291, 183);
            this.hotkeyGroupBox.TabIndex = 68;
            this.hotkeyGroupBox.TabStop = false;
            this.hotkeyGroupBox.Text = "Settings";
            // 
            // volumeAlertCheckBox
            // 
            this.volumeAlertCheckBox.Font = new System.Drawing.Font("Courier New", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.volumeAlertCheckBox.Location = new System.Drawing.Point(155, 54);
            this.volumeAlertCheckBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.volumeAlertCheckBox.Name = "checkBoxAutoSquawkMouseTrigger";
            this.volumeAlertCheckBox.Size = new System.Drawing.Size(129, 25);
            this.volumeAlertCheckBox.TabIndex = 76;
            this.volumeAlertCheckBox.Text = "Hover Mouse";
            this.volumeAlertCheckBox.UseVisualStyleBackColor = true;
            this.volumeAlertCheckBox.CheckStateChanged += new System.EventHandler(this.VolumeAlertModeChanged);
            // 
            // tradeSoundsCheckBox
            // 
            this.tradeSoundsCheckBox.Font = new System.Drawing.Font("Courier New", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tradeSoundsCheckBox.Location = new System.Drawing.Point(11, 54);
            this.tradeSoundsCheckBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tradeSoundsCheckBox.Name = "checkBoxQuickMode";
            this.tradeSoundsCheckBox.Size = new System.Drawing.Size(139, 25);
            this.tradeSoundsCheckBox.TabIndex = 76;
            this.tradeSoundsCheckBox.Text = "Dashboard Only";
            this.tradeSoundsCheckBox.UseVisualStyleBackColor = true;
            this.tradeSoundsCheckBox.CheckStateChanged += new System.EventHandler(this.TradeSoundsChanged);
            // 
            // volumeColorCombo
            // 
            this.volumeColorCombo.FormattingEnabled = true;
            this.volumeColorCombo.Location = new System.Drawing.Point(11, 23);
            this.volumeColorCombo.Margin = new System.Windows.Forms.Padding(4);
            this.volumeColorCombo.Name = "comboBoxPlatformMouse";
            this.volumeColorCombo.Size = new System.Drawing.Size(188, 24);
            this.volumeColorCombo.TabIndex = 11;
            this.volumeColorCombo.SelectedIndexChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    options.VolumeMode = (VolumeControlMode)volumeColorCombo.SelectedValue;

                    ApplyVolumeControlMode();
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // sortButton
            // 
            this.sortButton.FlatAppearance.BorderSize = 0;
            this.sortButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
            this.sortButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sortButton.Image = MainFormResources.GetToolButtonBitmap();
            this.sortButton.Location = new System.Drawing.Point(72, 148);
            this.sortButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.sortButton.Name = "button5";
            this.sortButton.Size = new System.Drawing.Size(21, 22);
            this.sortButton.TabIndex = 74;
            this.sortButton.UseVisualStyleBackColor = true;
            this.sortButton.Click += new System.EventHandler(this.SetMaximumAlerts);
            // 
            // timeWindowUpDown
            // 
            this.timeWindowUpDown.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeWindowUpDown.Location = new System.Drawing.Point(201, 23);
            this.timeWindowUpDown.Margin = new System.Windows.Forms.Padding(4);
            this.timeWindowUpDown.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.timeWindowUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.timeWindowUpDown.Name = "numericUpDownTimeWindow";
            this.timeWindowUpDown.Size = new System.Drawing.Size(59, 24);
            this.timeWindowUpDown.TabIndex = 11;
            this.timeWindowUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.timeWindowUpDown.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.timeWindowUpDown.ValueChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    TimeWindow = (int)timeWindowUpDown.Value;

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // resetVolumeButton
            // 
            this.resetVolumeButton.FlatAppearance.BorderSize = 0;
            this.resetVolumeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
            this.resetVolumeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.resetVolumeButton.Image = MainFormResources.GetToolButtonBitmap();
            this.resetVolumeButton.Location = new System.Drawing.Point(72, 116);
            this.resetVolumeButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.resetVolumeButton.Name = "button4";
            this.resetVolumeButton.Size = new System.Drawing.Size(21, 22);
            this.resetVolumeButton.TabIndex = 73;
            this.resetVolumeButton.UseVisualStyleBackColor = true;
            this.resetVolumeButton.Click += new System.EventHandler(this.SetMediumAlerts);
            // 
            // clearVolumeButton
            // 
            this.clearVolumeButton.FlatAppearance.BorderSize = 0;
            this.clearVolumeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
            this.clearVolumeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.clearVolumeButton.Image = MainFormResources.GetToolButtonBitmap();
            this.clearVolumeButton.Location = new System.Drawing.Point(72, 84);
            this.clearVolumeButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.clearVolumeButton.Name = "button2";
            this.clearVolumeButton.Size = new System.Drawing.Size(21, 22);
            this.clearVolumeButton.TabIndex = 72;
            this.clearVolumeButton.UseVisualStyleBackColor = true;
            this.clearVolumeButton.Click += new System.EventHandler(this.SetMinimumAlerts);
            // 
            // minSoundTrackBar
            // 
            this.minSoundTrackBar.AutoSize = false;
            this.minSoundTrackBar.LargeChange = 20;
            this.minSoundTrackBar.Location = new System.Drawing.Point(187, 84);
            this.minSoundTrackBar.Margin = new System.Windows.Forms.Padding(4);
            this.minSoundTrackBar.Maximum = 127;
            this.minSoundTrackBar.Name = "trackBarMaxSoundVol";
            this.minSoundTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.minSoundTrackBar.Size = new System.Drawing.Size(101, 25);
            this.minSoundTrackBar.TabIndex = 12;
            this.minSoundTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.minSoundTrackBar.Value = 127;
            this.minSoundTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler((object o, MouseEventArgs args) =>
            {
                try
                {
                    MaxSoundVol = maxSoundTrackBar.Value * options.GlobalVolume / 127;
                    MidSoundVol = midSoundTrackBar.Value * options.GlobalVolume / 127;
                    MinSoundVol = minSoundTrackBar.Value * options.GlobalVolume / 127;

                    SendNoteOn(primaryChannel, Pitch.C4, MinSoundVol);

                    ApplyVolumeSettings();

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // midSoundTrackBar
            // 
            this.midSoundTrackBar.AutoSize = false;
            this.midSoundTrackBar.LargeChange = 20;
            this.midSoundTrackBar.Location = new System.Drawing.Point(187, 116);
            this.midSoundTrackBar.Margin = new System.Windows.Forms.Padding(4);
            this.midSoundTrackBar.Maximum = 127;
            this.midSoundTrackBar.Name = "trackBarMidSoundVol";
            this.midSoundTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.midSoundTrackBar.Size = new System.Drawing.Size(101, 25);
            this.midSoundTrackBar.TabIndex = 13;
            this.midSoundTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.midSoundTrackBar.Value = 127;
            this.midSoundTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler((object o, MouseEventArgs args) =>
            {
                try
                {
                    MaxSoundVol = maxSoundTrackBar.Value * options.GlobalVolume / 127;
                    MidSoundVol = midSoundTrackBar.Value * options.GlobalVolume / 127;
                    MinSoundVol = minSoundTrackBar.Value * options.GlobalVolume / 127;

                    SendNoteOn(primaryChannel, Pitch.C4, MidSoundVol);

                    ApplyVolumeSettings();

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // maxSoundTrackBar
            // 
            this.maxSoundTrackBar.AutoSize = false;
            this.maxSoundTrackBar.LargeChange = 20;
            this.maxSoundTrackBar.Location = new System.Drawing.Point(187, 148);
            this.maxSoundTrackBar.Margin = new System.Windows.Forms.Padding(4);
            this.maxSoundTrackBar.Maximum = 127;
            this.maxSoundTrackBar.Name = "trackBarMinSoundVol";
            this.maxSoundTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.maxSoundTrackBar.Size = new System.Drawing.Size(101, 25);
            this.maxSoundTrackBar.TabIndex = 14;
            this.maxSoundTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.maxSoundTrackBar.Value = 127;
            this.maxSoundTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SoundVolumeChanged);
            // 
            // labelMaxVol
            // 
            this.labelMaxVol.AutoSize = true;
            this.labelMaxVol.Location = new System.Drawing.Point(8, 151);
            this.labelMaxVol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMaxVol.Name = "labelMaxVol";
            this.labelMaxVol.Size = new System.Drawing.Size(66, 17);
            this.labelMaxVol.TabIndex = 59;
            this.labelMaxVol.Text = "Sound Up";
            // 
            // labelMidVol
            // 
            this.labelMidVol.AutoSize = true;
            this.labelMidVol.Location = new System.Drawing.Point(8, 119);
            this.labelMidVol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMidVol.Name = "labelMidVol";
            this.labelMidVol.Size = new System.Drawing.Size(49, 17);
            this.labelMidVol.TabIndex = 59;
            this.labelMidVol.Text = "Sound";
            // 
            // labelMinVol
            // 
            this.labelMinVol.AutoSize = true;
            this.labelMinVol.Location = new System.Drawing.Point(8, 87);
            this.labelMinVol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMinVol.Name = "labelMinVol";
            this.labelMinVol.Size = new System.Drawing.Size(63, 17);
            this.labelMinVol.TabIndex = 59;
            this.labelMinVol.Text = "Sound Dn";
            // 
            // alertVolumeBox
            // 
            this.alertVolumeBox.Location = new System.Drawing.Point(101, 148);
            this.alertVolumeBox.Margin = new System.Windows.Forms.Padding(4);
            this.alertVolumeBox.Name = "textBoxMaxVol";
            this.alertVolumeBox.Size = new System.Drawing.Size(80, 22);
            this.alertVolumeBox.TabIndex = 10;
            this.alertVolumeBox.Text = "50";
            this.alertVolumeBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericKeyPress);
            this.alertVolumeBox.Validated += new System.EventHandler(this.MaxVolumeChanged);
            // 
            // alertCountBox
            // 
            this.alertCountBox.Location = new System.Drawing.Point(101, 116);
            this.alertCountBox.Margin = new System.Windows.Forms.Padding(4);
            this.alertCountBox.Name = "textBoxMidVol";
            this.alertCountBox.Size = new System.Drawing.Size(80, 22);
            this.alertCountBox.TabIndex = 9;
            this.alertCountBox.Text = "2300";
            this.alertCountBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericKeyPress);
            this.alertCountBox.Validated += new System.EventHandler(this.MidVolumeChanged);
            // 
            // alertIntervalBox
            // 
            this.alertIntervalBox.Location = new System.Drawing.Point(101, 84);
            this.alertIntervalBox.Margin = new System.Windows.Forms.Padding(4);
            this.alertIntervalBox.Name = "textBoxMinVol";
            this.alertIntervalBox.Size = new System.Drawing.Size(80, 22);
            this.alertIntervalBox.TabIndex = 8;
            this.alertIntervalBox.Text = "BAD!";
            this.alertIntervalBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericKeyPress);
            this.alertIntervalBox.Validated += new System.EventHandler(this.MinVolValidated);
            // 
            // GlobalVolumeTrackBar
            // 
            this.GlobalVolumeTrackBar.AutoSize = false;
            this.GlobalVolumeTrackBar.LargeChange = 20;
            this.GlobalVolumeTrackBar.Location = new System.Drawing.Point(11, 704);
            this.GlobalVolumeTrackBar.Margin = new System.Windows.Forms.Padding(4);
            this.GlobalVolumeTrackBar.Maximum = 127;
            this.GlobalVolumeTrackBar.Minimum = 1;
            this.GlobalVolumeTrackBar.Name = "trackBarMasterSoundVol";
            this.GlobalVolumeTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GlobalVolumeTrackBar.Size = new System.Drawing.Size(241, 38);
            this.GlobalVolumeTrackBar.TabIndex = 14;
            this.GlobalVolumeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.GlobalVolumeTrackBar.Value = 127;
            this.GlobalVolumeTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler((object o, MouseEventArgs args) =>
            {
                try
                {
                    double lastVal = options.GlobalVolume;
                    options.GlobalVolume = GlobalVolumeTrackBar.Value;

                    SendNoteOn(primaryChannel, Pitch.C4, options.GlobalVolume);

                    ScaleVolumeSettings(lastVal);

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbarPlayButton,
            this.toolStripSeparator8,
            this.volumeSliderPopupToolStripDropDownButton,
            this.toolStripSeparator1,
            this.volumeJackerPercentSystemToolStripDropDownButton,
            this.toolStripSeparator7,
            this.rescanMidiDevicesToolStripButton,
            this.hideToolStripButton,
            this.upgradeButton});
            this.mainToolStrip.Location = new System.Drawing.Point(3, 0);
            this.mainToolStrip.Name = "sToolStrip";
            this.mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mainToolStrip.Size = new System.Drawing.Size(345, 32);
            this.mainToolStrip.TabIndex = 0;
            // 
            // toolbarPlayButton
            // 
            this.toolbarPlayButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolbarPlayButton.Image = MainFormResources.GetSoundOnBitmap();
            this.toolbarPlayButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarPlayButton.Name = "tsbinfo";
            this.toolbarPlayButton.Size = new System.Drawing.Size(23, 29);
            this.toolbarPlayButton.Text = "tsbinfo";
            this.toolbarPlayButton.ToolTipText = "Tickertone Website";
            this.toolbarPlayButton.Click += new System.EventHandler(this.HandleMuteClick);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 32);
            // 
            // volumeSliderPopupToolStripDropDownButton
            // 
            this.volumeSliderPopupToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.volumeSliderPopupToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetVolumeMenuItem,
            this.alertSoundsMenuItem,
            this.volumeAlertsMenuItem,
            this.volumeAlertsEnabledItem,
            this.squawkMenuItem,
            this.newPriceOnlyMenuItem});
            this.volumeSliderPopupToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("volumeSliderPopupToolStripDropDownButton.Image")));
            this.volumeSliderPopupToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.volumeSliderPopupToolStripDropDownButton.Name = "volumeSliderPopupToolStripDropDownButton";
            this.volumeSliderPopupToolStripDropDownButton.Size = new System.Drawing.Size(64, 29);
            this.volumeSliderPopupToolStripDropDownButton.Text = "Options";
            // 
            // resetVolumeMenuItem
            // 
            this.resetVolumeMenuItem.Checked = true;
            this.resetVolumeMenuItem.CheckOnClick = true;
            this.resetVolumeMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.resetVolumeMenuItem.Name = "boundsAreSystemVolumeJackerPercentageMinMaxToolStripMenuItem";
            this.resetVolumeMenuItem.Size = new System.Drawing.Size(200, 24);
            this.resetVolumeMenuItem.Text = "Dashboard Only";
            this.resetVolumeMenuItem.ToolTipText = "Normalize Bid-Ask Spread with Highest-Lowest Aggregate Volume instead of Highest-L" +
    "owest Price";
            this.resetVolumeMenuItem.CheckStateChanged += new System.EventHandler(this.ClearPriceVolumes);
            // 
            // alertSoundsMenuItem
            // 
            this.alertSoundsMenuItem.Checked = true;
            this.alertSoundsMenuItem.CheckOnClick = true;
            this.alertSoundsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.alertSoundsMenuItem.Name = "boundsAreOtherMinMaxValuesMinMaxToolStripMenuItem";
            this.alertSoundsMenuItem.Size = new System.Drawing.Size(200, 24);
            this.alertSoundsMenuItem.Text = "Aggregate Mode";
            this.alertSoundsMenuItem.ToolTipText = "Change the minimum and maximum values of the Alert Destops into minimum = 0 and m" +
    "aximum = your Max Volume or Volume Jacking Threshold";
            this.alertSoundsMenuItem.CheckStateChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    if (!alertSoundsMenuItem.Checked)
                    {
                        if (priceGrid.Columns["ColumnAlert"] != null)
                        {
                            DataGridViewColumn alertColumn = priceGrid.Columns["ColumnAlert"];
                            if (alertColumn != null)
                            {
                                alertColumn.DefaultCellStyle.BackColor = alertColumn.DefaultCellStyle.SelectionBackColor;
                            }
                            alertSoundsFlag = false;
                        }
                    }
                    else if (priceGrid.Columns["ColumnAlert"] != null)
                    {
                        DataGridViewColumn alertColumn = priceGrid.Columns["ColumnAlert"];
                        if (alertColumn != null)
                        {
                            alertColumn.DefaultCellStyle.BackColor = priceGrid.DefaultCellStyle.BackColor;
                        }
                        alertSoundsFlag = true;
                    }
                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // volumeAlertsMenuItem
            // 
            this.volumeAlertsMenuItem.CheckOnClick = true;
            this.volumeAlertsMenuItem.Name = "aggregateModeToolStripMenuItem";
            this.volumeAlertsMenuItem.Size = new System.Drawing.Size(200, 24);
            this.volumeAlertsMenuItem.Text = "Settings";
            this.volumeAlertsMenuItem.ToolTipText = "Enable secure SSL connection (vs standard connection)";
            this.volumeAlertsMenuItem.CheckStateChanged += new System.EventHandler(this.HandleVolumeOptionChanged);
            // 
            // volumeAlertsEnabledItem
            // 
            this.volumeAlertsEnabledItem.Checked = true;
            this.volumeAlertsEnabledItem.CheckOnClick = true;
            this.volumeAlertsEnabledItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.volumeAlertsEnabledItem.Name = "relativeGridModeToolStripMenuItem";
            this.volumeAlertsEnabledItem.Size = new System.Drawing.Size(200, 24);
            this.volumeAlertsEnabledItem.Text = "Hover Mouse";
            this.volumeAlertsEnabledItem.ToolTipText = "Turn volume alerts on or off";
            this.volumeAlertsEnabledItem.CheckStateChanged += new System.EventHandler(this.HandleVolumeAlertsChanged);
            // 
            // squawkMenuItem
            // 
            this.squawkMenuItem.CheckOnClick = true;
            this.squawkMenuItem.Name = "testSettingsToolStripMenuItem";
            this.squawkMenuItem.Size = new System.Drawing.Size(200, 24);
            this.squawkMenuItem.Text = "Auto Squawk";
            this.squawkMenuItem.ToolTipText = "Auto Squawk when there\'s an <inside> markets and\r\naker-taker volume is imbalanced" +
    "\r\n\r\nBehaviour:\r\n1. Alert when >= Soundboard (#5)" +
    "\r\n2. Alert again only if new interest >= highest previous alert";
            this.squawkMenuItem.CheckStateChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    if (squawkMenuItem.Checked)
                    {
                        if (options.Squawk == SquawkMode.Off)
                        {
                            if (squawkMode != SquawkMode.Off)
                            {
                                options.Squawk = squawkMode;
                            }
                            else
                            {
                                options.Squawk = SquawkMode.Both;
                                options.InsideMarketEnabled = true;
                            }
                        }
                    }
                    else
                    {
                        SquawkMode last = options.Squawk;
                        squawkMode = last;
                        options.Squawk = SquawkMode.Off;
                    }

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // newPriceOnlyMenuItem
            // 
            this.newPriceOnlyMenuItem.CheckOnClick = true;
            this.newPriceOnlyMenuItem.Name = "alwaysStateOnTopToolStripMenuItem";
            this.newPriceOnlyMenuItem.Size = new System.Drawing.Size(200, 24);
            this.newPriceOnlyMenuItem.Text = "Code Cowboy";
            this.newPriceOnlyMenuItem.ToolTipText = "Alert on Open, Bubble, Mid and Ask Price only";
            this.newPriceOnlyMenuItem.CheckStateChanged += new System.EventHandler(this.HandleNewPriceOnlyChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 32);
            // 
            // volumeJackerPercentSystemToolStripDropDownButton
            // 
            this.volumeJackerPercentSystemToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.volumeJackerPercentSystemToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.alwaysOnTopMenuItem,
            this.issuesToolStripMenuItem1,
            this.howDoesThatWorkToolStripMenuItem,
            this.githubToolStripMenuItem,
            this.sslToolStripMenuItem,
            this.licenseMenuItem,
            this.aboutToolStripMenuItem});
            this.volumeJackerPercentSystemToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("volumeJackerPercentSystemToolStripDropDownButton.Image")));
            this.volumeJackerPercentSystemToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.volumeJackerPercentSystemToolStripDropDownButton.Name = "volumeJackerPercentSystemToolStripDropDownButton";
            this.volumeJackerPercentSystemToolStripDropDownButton.Size = new System.Drawing.Size(52, 29);
            this.volumeJackerPercentSystemToolStripDropDownButton.Text = "Help";
            // 
            // alwaysOnTopMenuItem
            // 
            this.alwaysOnTopMenuItem.CheckOnClick = true;
            this.alwaysOnTopMenuItem.Name = "openDorvoLorSiteToolStripMenuItem";
            this.alwaysOnTopMenuItem.Size = new System.Drawing.Size(219, 24);
            this.alwaysOnTopMenuItem.Text = "Always On Top";
            this.alwaysOnTopMenuItem.ToolTipText = "Keep the Squawk Box always on top - turn this on or off as required";
            this.alwaysOnTopMenuItem.CheckedChanged += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    AlwaysOnTop = alwaysOnTopMenuItem.Checked;

                    TopMost = AlwaysOnTop;

                    OnSettingsChanged(new SettingsChangedEventArgs(string.Empty));
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // issuesToolStripMenuItem1
            // 
            this.issuesToolStripMenuItem1.Name = "issuesToolStripMenuItem1";
            this.issuesToolStripMenuItem1.Size = new System.Drawing.Size(219, 24);
            this.issuesToolStripMenuItem1.Text = "Agent Access Solutions";
            this.issuesToolStripMenuItem1.ToolTipText = "Set up global hotkeys";
            this.issuesToolStripMenuItem1.Click += new System.EventHandler(this.ShowHotkeyForm);
            // 
            // howDoesThatWorkToolStripMenuItem
            // 
            this.howDoesThatWorkToolStripMenuItem.Name = "howDoesThatWorkToolStripMenuItem";
            this.howDoesThatWorkToolStripMenuItem.Size = new System.Drawing.Size(219, 24);
            this.howDoesThatWorkToolStripMenuItem.Text = "Automatic Algorithm Squawk";
            this.howDoesThatWorkToolStripMenuItem.ToolTipText = "A bit of information about how to use the Squawk Box - please see main website for" +
    " more details";
            this.howDoesThatWorkToolStripMenuItem.Click += new System.EventHandler(this.ShowOptions);
            // 
            // githubToolStripMenuItem
            // 
            this.githubToolStripMenuItem.Name = "githubToolStripMenuItem";
            this.githubToolStripMenuItem.Size = new System.Drawing.Size(219, 24);
            this.githubToolStripMenuItem.Text = "Help";
            this.githubToolStripMenuItem.Click += new System.EventHandler(this.OpenWizard);
            // 
            // sslToolStripMenuItem
            // 
            this.sslToolStripMenuItem.Name = "sslToolStripMenuItem";
            this.sslToolStripMenuItem.Size = new System.Drawing.Size(219, 24);
            this.sslToolStripMenuItem.Text = "SSL";
            this.sslToolStripMenuItem.ToolTipText = "Open the license window";
            this.sslToolStripMenuItem.Click += new System.EventHandler(this.OnLicenseClicked);
            // 
            // licenseMenuItem
            // 
            this.licenseMenuItem.Enabled = false;
            this.licenseMenuItem.Name = "licenseToolStripMenuItem";
            this.licenseMenuItem.Size = new System.Drawing.Size(219, 24);
            this.licenseMenuItem.Text = "Go To www.tickertone.example";
            this.licenseMenuItem.Click += new System.EventHandler(this.OpenHelpLink);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(219, 24);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.ToolTipText = "About this application";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.OnAboutClicked);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 32);
            // 
            // rescanMidiDevicesToolStripButton
            // 
            this.rescanMidiDevicesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.rescanMidiDevicesToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("rescanMidiDevicesToolStripButton.Image")));
            this.rescanMidiDevicesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rescanMidiDevicesToolStripButton.Name = "rescanMidiDevicesToolStripButton";
            this.rescanMidiDevicesToolStripButton.Size = new System.Drawing.Size(56, 29);
            this.rescanMidiDevicesToolStripButton.Text = "Reset";
            this.rescanMidiDevicesToolStripButton.ToolTipText = "Force refreshing the UI";
            this.rescanMidiDevicesToolStripButton.Click += new System.EventHandler((object o, EventArgs args) =>
            {
                try
                {
                    CenterButtonClick();
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // hideToolStripButton
            // 
            this.hideToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.hideToolStripButton.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold);
            this.hideToolStripButton.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.hideToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("hideToolStripButton.Image")));
            this.hideToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hideToolStripButton.Name = "hideToolStripButton";
            this.hideToolStripButton.Size = new System.Drawing.Size(28, 29);
            this.hideToolStripButton.Text = "X";
            this.hideToolStripButton.ToolTipText = "Quick Help";
            this.hideToolStripButton.Click += new System.EventHandler(this.LabelQuickHelpClick);
            // 
            // upgradeButton
            // 
            this.upgradeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.upgradeButton.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold);
            this.upgradeButton.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.upgradeButton.Image = ((System.Drawing.Image)(resources.GetObject("LabelEnableHelpTooltips.Image")));
            this.upgradeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.upgradeButton.Name = "LabelEnableHelpTooltips";
            this.upgradeButton.Size = new System.Drawing.Size(71, 29);
            this.upgradeButton.Text = "View Log";
            this.upgradeButton.Visible = false;
            this.upgradeButton.Click += new System.EventHandler(this.OpenHelpLink);
            // 
            // equalizerTimer
            // 
            this.equalizerTimer.Interval = 10;
            this.equalizerTimer.Tick += new System.EventHandler(this.UpdateAnimationCells);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.TradeWorkerDoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler((object o, ProgressChangedEventArgs args) =>
            {
                try
                {
                    SoundCompleteEventArgs es = (SoundCompleteEventArgs)args.UserState;
                    double pitch = es.GetPitch();

                    soundCompleteStack.Push(es);

                    pendingReset = true;

                    if (es.GetIsLooping())
                    {
                        if (options.EqualizerEnabled)
                        {
                            AddAnimationCell(es, pitch);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            // 
            // ColumnImage
            // 
            this.ColumnImage.DataPropertyName = "key";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = null;
            this.ColumnImage.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnImage.HeaderText = "Top";
            this.ColumnImage.Name = "ColumnImage";
            this.ColumnImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // columnSymbol
            // 
            this.columnSymbol.DataPropertyName = "SendVol";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.NullValue = null;
            this.columnSymbol.DefaultCellStyle = dataGridViewCellStyle5;
            this.columnSymbol.HeaderText = "Top";
            this.columnSymbol.Name = "columnSymbol";
            this.columnSymbol.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(168)))), ((int)(((byte)(255)))));
            // 
            // columnBidVolume
            // 
            this.columnBidVolume.DataPropertyName = "SendVol";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.NullValue = null;
            this.columnBidVolume.DefaultCellStyle = dataGridViewCellStyle6;
            this.columnBidVolume.HeaderText = "Top";
            this.columnBidVolume.Name = "columnBidVolume";
            this.columnBidVolume.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(168)))), ((int)(((byte)(255)))));
            // 
            // columnAskVolume
            // 
            this.columnAskVolume.DataPropertyName = "SendVol";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.NullValue = null;
            this.columnAskVolume.DefaultCellStyle = dataGridViewCellStyle7;
            this.columnAskVolume.HeaderText = "Top";
            this.columnAskVolume.Name = "columnAskVolume";
            this.columnAskVolume.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(168)))), ((int)(((byte)(255)))));
            // 
            // columnBidEvent
            // 
            this.columnBidEvent.DataPropertyName = "SendVol";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.NullValue = null;
            this.columnBidEvent.DefaultCellStyle = dataGridViewCellStyle8;
            this.columnBidEvent.HeaderText = "Top";
            this.columnBidEvent.Name = "columnBidEvent";
            this.columnBidEvent.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(168)))), ((int)(((byte)(255)))));
            // 
            // columnAskEvent
            // 
            this.columnAskEvent.DataPropertyName = "SendVol";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.NullValue = null;
            this.columnAskEvent.DefaultCellStyle = dataGridViewCellStyle9;
            this.columnAskEvent.HeaderText = "Top";
            this.columnAskEvent.Name = "columnAskEvent";
            this.columnAskEvent.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(168)))), ((int)(((byte)(255)))));
            // 
            // AlertTimer
            // 
            this.AlertTimer.Tick += new System.EventHandler(this.ProcessBidOfferQueue);
            // 
            // settingsClassBindingSource1
            // 
            this.settingsClassBindingSource1.DataMember = "SettingsList";
            this.settingsClassBindingSource1.DataSource = this.dorvoLorSettingsClassBindingSource;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "XML files (*.xml)|*.xml";
            this.openFileDialog.InitialDirectory = "c:\\";
            // 
            // blinkTimer
            // 
            this.blinkTimer.Enabled = true;
            this.blinkTimer.Tick += new System.EventHandler(this.ProcessSquawkQueue);
            // 
            // alertTimer
            // 
            this.alertTimer.Enabled = true;
            this.alertTimer.Interval = 500;
            this.alertTimer.Tick += new System.EventHandler(this.FlushPendingReset);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(348, 863);
            this.Controls.Add(this.toolStripContainer);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MainForm";
            this.Text = "tickertone.example - OPEN SOURCE SQUAWKBOX (v2.9.4)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler((object o, FormClosingEventArgs args) =>
            {
                try
                {
                    if (globalHotkeys.Count > 0 && globalHotkeys != null)
                    {
                        foreach (var hotkey in globalHotkeys.ToList())
                        {
                            hotkey.Value.Unregister();
                            globalHotkeys.Remove(hotkey.Key);
                            logger.AddLog(LogEntryType.Production, String.Format("Unregistered Hotkey: {0}", hotkey.Value.GetKeySequence()));
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.AddLog(LogEntryType.Debug, MethodInfo.GetCurrentMethod(), ex);
                }
            });
            this.Load += new System.EventHandler(this.EnableGridDoubleBuffering);
            this.ResizeEnd += new System.EventHandler(this.RaiseSettingsChanged);
            this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainTabControl.ResumeLayout(false);
            this.helpTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.priceGrid)).EndInit();
            this.ExtraContextMenuStripGridView1.ResumeLayout(false);
            this.settingsTab.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.settingsClassBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dorvoLorSettingsClassBindingSource)).EndInit();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertDurationUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoCenterUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noteDurationUpDown)).EndInit();
            this.hotkeyGroupBox.ResumeLayout(false);
            this.hotkeyGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeWindowUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minSoundTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.midSoundTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSoundTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalVolumeTrackBar)).EndInit();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.settingsClassBindingSource1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
