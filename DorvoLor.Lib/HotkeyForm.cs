using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    /// <summary>
    /// Dialog listing the window's hotkeys (HotkeyRegister); adds and removes hotkeys and tells listeners through HotkeyChanged.
    /// Shown modally by its constructor; HotkeyRegister holds the result when it returns.
    /// </summary>
    public class HotkeyForm : Form
    {
        public class HotkeyChangedEventArgs : EventArgs
        {
            public HotkeyChangedEventArgs(string hotkey)
            {
                Hotkey = hotkey;
            }

            /// <summary> Name of the added hotkey, or [Name]:Remove for a removed one. </summary>
            public string Hotkey { get; private set; }
        }

        private readonly SimpleLogger logger = new SimpleLogger();

        private readonly IntPtr ownerHandle;

        private System.ComponentModel.IContainer components = null;
        private ListView hotkeyList;
        private ColumnHeader nameColumn;
        private ColumnHeader sequenceColumn;
        private Label actionLabel;
        private ComboBox actionBox;
        private Label sequenceLabel;
        private TextBox sequenceBox;
        private Button addButton;
        private Button removeButton;
        private Button closeButton;
        private Label statusLabel;

        public static event EventHandler<HotkeyChangedEventArgs> HotkeyChanged;

        public static Dictionary<int, GlobalHotkey> HotkeyRegister { get; private set; }

        public HotkeyForm(Form owner, Dictionary<int, GlobalHotkey> hotkeys)
        {
            InitializeComponent();

            ownerHandle = owner.Handle;
            HotkeyRegister = hotkeys ?? new Dictionary<int, GlobalHotkey>();

            actionBox.Items.AddRange(new object[]
                {
                    StringResolver.ResolveString(-1267779608),
                    StringResolver.ResolveString(-1267779764),
                    StringResolver.ResolveString(-1267791656),
                    StringResolver.ResolveString(-1267780050)
                });
            actionBox.SelectedIndex = 0;

            RefreshHotkeyList();
            ShowDialog(owner);
        }

        private void OnHotkeyChanged(HotkeyChangedEventArgs e)
        {
            var handler = HotkeyChanged;
            if (handler != null)
                handler(this, e);
        }

        private void RefreshHotkeyList()
        {
            try
            {
                hotkeyList.Items.Clear();
                foreach (var hotkey in HotkeyRegister.Values)
                {
                    hotkeyList.Items.Add(new ListViewItem(new[] { hotkey.Name, hotkey.GetKeySequence() }) { Tag = hotkey });
                }
                removeButton.Enabled = hotkeyList.Items.Count > 0;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Holding a modifier while pressing a key writes the sequence (e.g. Ctrl+Alt+C) into the box.
        /// </summary>
        private void SequenceBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.None || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Menu)
                return;

            sequenceBox.Text = new KeysConverter().ConvertToInvariantString(e.KeyData);
            e.SuppressKeyPress = true;
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            try
            {
                var name = Convert.ToString(actionBox.SelectedItem);
                var hotkey = new GlobalHotkey(sequenceBox.Text.Trim(), ownerHandle, name);

                if (hotkey.Key == 0)
                {
                    statusLabel.Text = string.Format("'{0}' is not a key sequence (hold Ctrl, Alt or Shift and press a key).", sequenceBox.Text.Trim());
                    return;
                }

                if (HotkeyRegister.ContainsKey(hotkey.ID))
                {
                    statusLabel.Text = string.Format("{0} is already used for {1}.", hotkey.GetKeySequence(), HotkeyRegister[hotkey.ID].Name);
                    return;
                }

                if (hotkey.Register())
                {
                    statusLabel.Text = string.Format("{0} added for {1}.", hotkey.GetKeySequence(), name);
                }
                else
                {
                    statusLabel.Text = string.Format("{0} added for {1}, but the system did not register it.", hotkey.GetKeySequence(), name);
                    logger.AddLog(LogEntryType.Warning, string.Format("Hotkey {0} ({1}) could not be registered with the system.", hotkey.GetKeySequence(), name));
                }

                HotkeyRegister.Add(hotkey.ID, hotkey);
                RefreshHotkeyList();
                OnHotkeyChanged(new HotkeyChangedEventArgs(name));
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            try
            {
                foreach (var hotkey in hotkeyList.SelectedItems.Cast<ListViewItem>().Select(item => (GlobalHotkey)item.Tag).ToList())
                {
                    if (!hotkey.Unregister())
                        logger.AddLog(LogEntryType.Warning, string.Format("Hotkey {0} ({1}) was not registered with the system.", hotkey.GetKeySequence(), hotkey.Name));

                    HotkeyRegister.Remove(hotkey.ID);
                    statusLabel.Text = string.Format("{0} removed from {1}.", hotkey.GetKeySequence(), hotkey.Name);
                    OnHotkeyChanged(new HotkeyChangedEventArgs(hotkey.Name + ":Remove"));
                }

                RefreshHotkeyList();
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void CloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.hotkeyList = new System.Windows.Forms.ListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.sequenceColumn = new System.Windows.Forms.ColumnHeader();
            this.actionLabel = new System.Windows.Forms.Label();
            this.actionBox = new System.Windows.Forms.ComboBox();
            this.sequenceLabel = new System.Windows.Forms.Label();
            this.sequenceBox = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // hotkeyList
            // 
            this.hotkeyList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.sequenceColumn});
            this.hotkeyList.FullRowSelect = true;
            this.hotkeyList.HideSelection = false;
            this.hotkeyList.Location = new System.Drawing.Point(12, 12);
            this.hotkeyList.Name = "hotkeyList";
            this.hotkeyList.Size = new System.Drawing.Size(360, 150);
            this.hotkeyList.TabIndex = 0;
            this.hotkeyList.View = System.Windows.Forms.View.Details;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Action";
            this.nameColumn.Width = 150;
            // 
            // sequenceColumn
            // 
            this.sequenceColumn.Text = "Key sequence";
            this.sequenceColumn.Width = 200;
            // 
            // actionLabel
            // 
            this.actionLabel.AutoSize = true;
            this.actionLabel.Location = new System.Drawing.Point(12, 175);
            this.actionLabel.Name = "actionLabel";
            this.actionLabel.Size = new System.Drawing.Size(40, 13);
            this.actionLabel.TabIndex = 1;
            this.actionLabel.Text = "Action:";
            // 
            // actionBox
            // 
            this.actionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.actionBox.Location = new System.Drawing.Point(100, 172);
            this.actionBox.Name = "actionBox";
            this.actionBox.Size = new System.Drawing.Size(160, 21);
            this.actionBox.TabIndex = 2;
            // 
            // sequenceLabel
            // 
            this.sequenceLabel.AutoSize = true;
            this.sequenceLabel.Location = new System.Drawing.Point(12, 204);
            this.sequenceLabel.Name = "sequenceLabel";
            this.sequenceLabel.Size = new System.Drawing.Size(80, 13);
            this.sequenceLabel.TabIndex = 3;
            this.sequenceLabel.Text = "Key sequence:";
            // 
            // sequenceBox
            // 
            this.sequenceBox.Location = new System.Drawing.Point(100, 201);
            this.sequenceBox.Name = "sequenceBox";
            this.sequenceBox.Size = new System.Drawing.Size(160, 20);
            this.sequenceBox.TabIndex = 4;
            this.sequenceBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SequenceBoxKeyDown);
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(272, 199);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(100, 23);
            this.addButton.TabIndex = 5;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.AddButtonClick);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(272, 170);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(100, 23);
            this.removeButton.TabIndex = 6;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.RemoveButtonClick);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(272, 257);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(100, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 230);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(360, 24);
            this.statusLabel.TabIndex = 8;
            // 
            // HotkeyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(384, 292);
            this.Controls.Add(this.hotkeyList);
            this.Controls.Add(this.actionLabel);
            this.Controls.Add(this.actionBox);
            this.Controls.Add(this.sequenceLabel);
            this.Controls.Add(this.sequenceBox);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HotkeyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Global Hotkeys";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
