/*
 * Shows a fixed tool-window dialog for picking an instrument by generic symbol and expiry date. On
 * load it fetches the instruments from the container's InstrumentManager, fills the text box's
 * autocomplete list with distinct symbols, wires the text box's Validated event to the expiry
 * refresh, and runs that refresh once. The refresh rebuilds the combo box only when the
 * upper-cased text differs from listedSymbol. OK stores the upper-cased symbol and the combo box
 * text, which callers read through the getters, and closes with DialogResult.OK. Errors during
 * load and refresh are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoLor.Core;
using DorvoLor.Logger.Logging;
using StructureMap;

namespace DorvoLor.UI
{
  public sealed class InstrumentLookUp : Form
  {
     #region Constructors and Destructors

    public InstrumentLookUp()
    {
      this.InitializeComponent();
      // Logger is static, so each new dialog replaces it with the container's current instance.
      InstrumentLookUp.Logger = ObjectFactory.GetInstance<ILogger>();
    }
    #endregion

    #region Fields

    private static ILogger Logger;

    /// <summary>
    /// Filled by PopulateLookup and filtered by symbol in NameTextBoxChanged.
    /// </summary>
    private List<IContract> instruments;

    private string selectedSymbol;

    private string selectedExpiry;

    private System.ComponentModel.IContainer components;

    private TextBox Name_TextBox;

    private Button ok_Button;

    private Label name_Label;

    private Label expiryDate_Label;

    private ComboBox expiryDate_ComboBox;

    /// <summary>
    /// Holds the upper-cased symbol the combo box was last built for. Because it starts empty, an
    /// empty text box causes no rebuild.
    /// </summary>
    private string listedSymbol = string.Empty;

    private AutoCompleteStringCollection source = new AutoCompleteStringCollection();
    #endregion
    #region Public Methods

    public string GetSelectedSymbol()
    {
      return this.selectedSymbol;
    }

    public void SetSelectedSymbol(string value)
    {
      this.selectedSymbol = value;
    }

    public string GetSelectedExpiry()
    {
      return this.selectedExpiry;
    }

    public void SetSelectedExpiry(string value)
    {
      this.selectedExpiry = value;
    }
    #endregion

    #region Methods

    private void Form1_Load(object sender, EventArgs e)
    {
      try
      {
        this.PopulateLookup();
        this.Name_TextBox.Validated += this.NameTextBoxChanged;
        // Runs the refresh at once so the combo box matches the text box's initial text.
        this.NameTextBoxChanged(null, null);
      }
      catch (Exception ex)
      {
        Logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
      }
    }

    private void NameTextBoxChanged(object sender, EventArgs e)
    {
      try
      {
        // Only change our expiry dates if the value has changed
        if (!listedSymbol.Equals(this.Name_TextBox.Text.ToUpper()))
        {
          // Both sides are upper-cased, so the match ignores case: the text "es" matches the
          // symbol "ES".
          var contracts =
            this.instruments.Where(x => x.GenericSymbol.ToUpper().Equals(this.Name_TextBox.Text.ToUpper()));
          // Expiry dates are strings here, so they sort as text, not as calendar dates.
          var sorted = contracts.OrderBy(a => a.ExpiryDate).Select(x => x.ExpiryDate);
          IList<string> enumerable = sorted as IList<string> ?? sorted.ToList();
          if (enumerable.Any())
          {
            if (this.expiryDate_ComboBox.Items.Count > 0)
            {
              this.expiryDate_ComboBox.Items.Clear();
            }

            this.expiryDate_ComboBox.Items.AddRange(enumerable.ToArray());
            // Preselects the first sorted expiry, so OK has an expiry whenever the symbol matches.
            this.expiryDate_ComboBox.SelectedIndex = 0;
          }
          else
          {
            this.expiryDate_ComboBox.Items.Clear();
            // With no match, OK returns an empty expiry.
            this.expiryDate_ComboBox.Text = string.Empty;
          }

          // Update our trigger value
          this.listedSymbol = this.Name_TextBox.Text.ToUpper();
        }
      }
      catch (Exception exception)
      {
        Logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
      }
    }

    private void PopulateLookup()
    {
      try
      {
        this.instruments = ObjectFactory.GetInstance<InstrumentManager>().GetInstruments();

        foreach (var item in this.instruments)
        {
          // Skips repeats, so each generic symbol appears once in the autocomplete list.
          if (this.source.Contains(item.GenericSymbol.ToString()))
          {
            continue;
          }

          this.source.Add(item.GenericSymbol.ToString());
        }

        this.Name_TextBox.AutoCompleteCustomSource = this.source;
      }
      catch (Exception ex)
      {
        Logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
      }
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
      // An empty symbol leaves the dialog open and the selection unchanged.
      if (string.IsNullOrEmpty(this.Name_TextBox.Text))
      {
        return;
      }

      this.SetSelectedSymbol(this.Name_TextBox.Text.ToUpper());
      this.SetSelectedExpiry(this.expiryDate_ComboBox.Text);
      // The button's own DialogResult is None, so this is the only path that closes the dialog
      // with OK.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void InitializeComponent()
    {
      this.Name_TextBox = new TextBox();
      this.ok_Button = new Button();
      this.name_Label = new Label();
      this.expiryDate_Label = new Label();
      this.expiryDate_ComboBox = new ComboBox();
      this.SuspendLayout();

      this.Name_TextBox.AcceptsReturn = true;
      this.Name_TextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
      this.Name_TextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
      this.Name_TextBox.Location = new Point(16, 31);
      this.Name_TextBox.Margin = new Padding(4);
      this.Name_TextBox.Name = ResourceLoader.LookupString(1585401995);
      this.Name_TextBox.Size = new Size(84, 22);
      this.Name_TextBox.TabIndex = 0;
      this.Name_TextBox.Text = ResourceLoader.LookupString(1585403751);

      this.ok_Button.DialogResult = DialogResult.None;
      this.ok_Button.Location = new Point(16, 132);
      this.ok_Button.Margin = new Padding(4);
      this.ok_Button.Name = ResourceLoader.LookupString(1585403758);
      this.ok_Button.Size = new Size(100, 28);
      this.ok_Button.TabIndex = 2;
      this.ok_Button.Text = ResourceLoader.LookupString(1585403736);
      this.ok_Button.UseVisualStyleBackColor = true;
      this.ok_Button.Click += this.OkButtonClick;

      this.name_Label.AutoSize = true;
      this.name_Label.Location = new Point(16, 11);
      this.name_Label.Margin = new Padding(4, 0, 4, 0);
      this.name_Label.Name = ResourceLoader.LookupString(1585402392);
      this.name_Label.Size = new Size(115, 17);
      this.name_Label.TabIndex = 3;
      this.name_Label.Text = ResourceLoader.LookupString(1585403703);

      this.expiryDate_Label.AutoSize = true;
      this.expiryDate_Label.Location = new Point(16, 80);
      this.expiryDate_Label.Margin = new Padding(4, 0, 4, 0);
      this.expiryDate_Label.Name = ResourceLoader.LookupString(1585403680);
      this.expiryDate_Label.Size = new Size(174, 17);
      this.expiryDate_Label.TabIndex = 4;
      this.expiryDate_Label.Text = ResourceLoader.LookupString(1585403667);

      this.expiryDate_ComboBox.FormattingEnabled = true;
      this.expiryDate_ComboBox.Location = new Point(16, 101);
      this.expiryDate_ComboBox.Name = ResourceLoader.LookupString(1585403892);
      this.expiryDate_ComboBox.Size = new Size(92, 24);
      this.expiryDate_ComboBox.TabIndex = 5;

      this.AutoScaleDimensions = new SizeF(8f, 16f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(199, 175);
      this.Controls.Add(this.expiryDate_ComboBox);
      this.Controls.Add(this.expiryDate_Label);
      this.Controls.Add(this.name_Label);
      this.Controls.Add(this.ok_Button);
      this.Controls.Add(this.Name_TextBox);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Margin = new Padding(4);
      this.Name = ResourceLoader.LookupString(1585403887);
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = ResourceLoader.LookupString(1585403864);
      this.Load += this.Form1_Load;
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #region protected overload members

    /// <summary>
    /// Frees the container only on an explicit Dispose, then lets Form release its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #endregion
  }
}
