/*
 * Provides a Windows Forms editor for instrument contracts under the current connection mapping.
 * The constructor builds the controls, then Init loads settings, pulls the instrument list through
 * InstrumentManager, and fills the combo boxes and autocomplete lists. When the user leaves the
 * symbol or name box, the form looks up the last matching contract and either copies it into the
 * controls or resets them; choosing an expiry date fills in the matching expiry code. Add, Update
 * and Remove first check CountFilledSections, then build a fresh contract from the controls,
 * change the configuration through the shared loader, save it, and reload the instrument list so
 * later lookups see the change. Every handler catches its own exceptions and logs them through the
 * static logger, so they do not reach the UI.
 */
namespace DorvoLor.UI {
    using System;
    using System.Windows.Forms;
    using Logger.Logging;
    using Core;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using System.Linq;
    using System.Configuration;
    using System.Globalization;
    using System.Drawing;

    /// <summary>
    /// Holds no contract model of its own: the controls are the working copy, and they are read
    /// back through ContractFromForm whenever a button needs a contract.
    /// </summary>
    public sealed class SymbolForm : Form {
        /// <summary>
        /// Static but assigned in each constructor, so all instances share the logger resolved most
        /// recently.
        /// </summary>
        private static ILogger logger;
        /// <summary>
        /// Instruments of the current mapping. Null until LoadData finds a connection setting, and
        /// replaced by the reload after each Add, Update or Remove.
        /// </summary>
        private List<IContract> instruments;
        /// <summary>
        /// Owns the configuration that Add, Update and Remove change and save; LoadData reads
        /// through a separate loader built from the file path.
        /// </summary>
        private readonly InstrumentLoader loader;
        /// <summary>
        /// True once ClearFields has run for a failed lookup; set back to false when a contract is
        /// loaded.
        /// </summary>
        private bool fieldsCleared;
        private System.ComponentModel.IContainer components;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Label expiryCodeLabel;
        private TextBox mapExpiryTextBox;
        private Label expiryDateLabel;
        private Label mapLabel;
        private TextBox mapTextBox;
        private ComboBox classComboBox;
        private Label settingsClassLabel;
        private ComboBox incrementComboBox;
        private Label incrementLabel;
        private Label multiplierLabel;
        private TextBox multiplierTextBox;
        private Label decimalLabel;
        private TextBox decimalTextBox;
        private Label openLabel;
        private TextBox openTextBox;
        private Label closeLabel;
        private TextBox closeTextBox;
        private GroupBox settingsGroupBox;
        private GroupBox contractGroupBox;
        private GroupBox detailsGroupBox;
        private DataGridView detailsGridView;
        private Button addButton;
        private Button removeButton;
        private Button updateButton;
        private Label classLabel;
        private DataGridViewTextBoxColumn mappingColumn;
        private DataGridViewTextBoxColumn symbolColumn;
        private DataGridViewTextBoxColumn exchangeColumn;
        private DataGridViewTextBoxColumn multiplierColumn;
        private ComboBox dateComboBox;
        /// <summary>
        /// Suggestion lists that only grow: LoadAutoCompleteDataSource adds distinct values, and
        /// nothing in this form clears them.
        /// </summary>
        private readonly AutoCompleteStringCollection nameCompleteTextCollection = new AutoCompleteStringCollection();
        private readonly AutoCompleteStringCollection symbolCompleteTextCollection = new AutoCompleteStringCollection();
        /// <summary>
        /// Uppercased mapping name from the connection setting; empty until LoadData succeeds.
        /// </summary>
        private string currentMapping = string.Empty;

        /// <summary>
        /// The controls must exist before Init runs, because Init fills the combo boxes and
        /// attaches handlers to them.
        /// </summary>
        public SymbolForm() {
            InitializeComponent();
            try {
                logger = StructureMap.ObjectFactory.GetInstance<ILogger>();
                loader = new InstrumentLoader();
                // Init runs only when the loader found a configuration. Otherwise the user sees a
                // message and instruments stays null, so the lookups in later handlers throw and
                // are logged.
                if (loader.Config != null) {
                    Init();
                } else {
                    MessageBox.Show(ResourceLoader.LookupString(1585403594));
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Adds each distinct GenericSymbol and Name to the two suggestion collections; the
        /// Contains checks keep duplicates out, so repeated calls only append new values. If
        /// instruments is null, the loop throws and the error is logged.
        /// </summary>
        private void LoadAutoCompleteDataSource() {
            try {
                foreach (IContract contract in instruments) {
                    if (!symbolCompleteTextCollection.Contains(contract.GenericSymbol)) {
                        symbolCompleteTextCollection.Add(contract.GenericSymbol);
                    }
                }
                foreach (IContract contract in instruments) {
                    if (!nameCompleteTextCollection.Contains(contract.Name)) {
                        nameCompleteTextCollection.Add(contract.Name);
                    }
                }
                // Names feed the mapping box and generic symbols feed the symbol box, which
                // matches the properties that GetDetails copies into each box.
                mapTextBox.AutoCompleteCustomSource = nameCompleteTextCollection;
                nameTextBox.AutoCompleteCustomSource = symbolCompleteTextCollection;
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Loads the instrument XML from the path derived from the settings. On a missing or
        /// unreadable file, the error is logged and null is returned.
        /// </summary>
        private XDocument LoadConfigFile(SettingsBag settingsBag) {
            try {
                return XDocument.Load(Utils.GetInstrumentFilePath(settingsBag));
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return null;
        }

        /// <summary>
        /// Order matters here. Defaults must exist before LoadData reads the path and connection
        /// setting, and LoadData must fill instruments before the autocomplete lists and the
        /// Validated handlers use it.
        /// </summary>
        private void Init() {
            try {
                var settingsBag = StructureMap.ObjectFactory.GetInstance<SettingsBag>();
                // An empty bag holds no stored settings yet, so the port and folder path are
                // seeded from the app settings.
                if (settingsBag.Count == 0) {
                    SetDefaultSettings(settingsBag);
                }

                LoadData(settingsBag);

                LoadAutoCompleteDataSource();

                // Increment choices are kept as looked-up strings. GetDetails selects one by the
                // text of the instrument's Increment, so only an exactly equal string is selected.
                var increments = new[] {
                    ResourceLoader.LookupString(1585403542), ResourceLoader.LookupString(1585403526), ResourceLoader.LookupString(1585403255),
                    ResourceLoader.LookupString(1585403257), ResourceLoader.LookupString(1585403242), ResourceLoader.LookupString(1585403228),
                    ResourceLoader.LookupString(1585403215), ResourceLoader.LookupString(1585403185), ResourceLoader.LookupString(1585403172),
                    ResourceLoader.LookupString(1585403176), ResourceLoader.LookupString(1585403162), ResourceLoader.LookupString(1585403149),
                    ResourceLoader.LookupString(1585403376), ResourceLoader.LookupString(1585403364), ResourceLoader.LookupString(1585403348),
                    ResourceLoader.LookupString(1585403353), ResourceLoader.LookupString(1585403340), ResourceLoader.LookupString(1585403325),
                    ResourceLoader.LookupString(1585403297), ResourceLoader.LookupString(1585403285), ResourceLoader.LookupString(1585403271),
                    ResourceLoader.LookupString(1585403276), ResourceLoader.LookupString(1585402994), ResourceLoader.LookupString(1585402982),
                    ResourceLoader.LookupString(1585402988), ResourceLoader.LookupString(1585402961), ResourceLoader.LookupString(1585402951),
                    ResourceLoader.LookupString(1585405447), ResourceLoader.LookupString(1585402959), ResourceLoader.LookupString(1585402934),
                    ResourceLoader.LookupString(1585402941), ResourceLoader.LookupString(1585402915), ResourceLoader.LookupString(1585402920),
                    ResourceLoader.LookupString(1585402908), ResourceLoader.LookupString(1585402895)
                };
                // The entry added second is the class that ClearFields selects and that
                // CountFilledSections treats as needing an expiry date and code.
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403121));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403109));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403112));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403077));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403082));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403056));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403043));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403031));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403035));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585403009));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585400692));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585400679));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585400680));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585400669));
                classComboBox.Items.Add(ResourceLoader.LookupString(1585400655));
                classComboBox.SelectedIndex = 0;
                for (int i = 0; i < increments.Length; i++) {
                    var increment = increments[i];
                    incrementComboBox.Items.Add(increment);
                }

                // Leaving the symbol box finds the last instrument whose generic symbol matches,
                // ignoring case, and then loads it or clears the form. This runs after the
                // Validated handler attached in InitializeComponent.
                nameTextBox.Validated += (sender, e) => {
                    try {
                        int index = instruments.FindLastIndex(LocateContract);
                        EditContractForm(index);
                    } catch (Exception ex) {
                        logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                    }
                };

                mapTextBox.Validated += LoadOnAutoComplete;
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Builds its own InstrumentLoader on the instrument file and pushes the instruments for
        /// the connection's mapping into the shared InstrumentManager before reading the list back.
        /// Without a ConnectionSetting nothing changes: instruments and currentMapping keep their
        /// previous values.
        /// </summary>
        private void LoadData(SettingsBag settingsBag) {
            try {
                var config = new InstrumentLoader(Utils.GetInstrumentFilePath(settingsBag));
                // The as cast yields null when the key holds another type, and that skips the
                // load.
                var setting = settingsBag.GetObject(SettingsKeys.ConnectionSetting) as ConnectionSetting;
                if (setting != null) {
                    StructureMap.ObjectFactory.GetInstance<InstrumentManager>()
                                                    .SetInstruments(config.GetInstruments(setting.Mapping,
                                                                                          setting.Mapping));
                    instruments = StructureMap.ObjectFactory.GetInstance<InstrumentManager>().GetInstruments();
                    // Stored uppercased. ClearFields and GetDetails put it in grid column 0,
                    // Remove compares it to the parent element's name, and the result messages
                    // show it.
                    currentMapping = setting.Mapping.ToUpper();
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Writes only to the passed bag. A ConfigPath that is not an empty string is used as is;
        /// an empty one falls back to a DorvoLor subfolder of the user's personal folder.
        /// </summary>
        private static void SetDefaultSettings(SettingsBag settingsBag) {
            try {
                settingsBag.SetValue(SettingsKeys.PortNumber, ConfigurationManager.AppSettings["PortNumber"]);
                settingsBag.SetValue(SettingsKeys.PsFolderPath, ConfigurationManager.AppSettings["ConfigPath"] != string.Empty
                                                                ? ConfigurationManager.AppSettings["ConfigPath"]
                                                                : Environment.GetFolderPath(
                                                                    System.Environment.SpecialFolder.Personal) +
                                                                    "\\DorvoLor\\");
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// An index of -1 means no match. fieldsCleared lets a run of failed lookups reset the form
        /// only once. For example: a miss clears the form, a second miss leaves the user's edits, a
        /// hit loads a contract, and the next miss clears again.
        /// </summary>
        private void EditContractForm(int currentIdx) {
            try {
                if (currentIdx > -1) {
                    GetDetails(currentIdx);
                    fieldsCleared = false;
                } else {
                    if (!fieldsCleared) {
                        ClearFields();
                        fieldsCleared = true;
                    }    
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Resets to defaults: increment and grid multiplier 1.0, 5 digits, a 09:00 to 17:00
        /// session, the second class, and an empty grid symbol and exchange. The symbol and name
        /// boxes keep their text. Grid row 0 must exist; InitializeComponent adds it.
        /// </summary>
        private void ClearFields() {
            try {
                mapExpiryTextBox.Text = string.Empty;
                // Selects only an entry whose text equals "1.0".
                incrementComboBox.SelectedItem = "1.0";
                multiplierTextBox.Text = "1.0";
                decimalTextBox.Text = "5";
                openTextBox.Text = "09:00";
                closeTextBox.Text = "17:00";
                classComboBox.SelectedItem = ResourceLoader.LookupString(1585403109);
                detailsGridView.Rows[0].Cells[0].Value = currentMapping;
                detailsGridView.Rows[0].Cells[1].Value = string.Empty;
                detailsGridView.Rows[0].Cells[2].Value = string.Empty;
                detailsGridView.Rows[0].Cells[3].Value = "1.0";
                dateComboBox.Text = string.Empty;
                mapExpiryTextBox.Text = string.Empty;
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Copies the instrument at currentIdx into the controls, then lists every expiry date of
        /// the same generic symbol in the date box.
        /// </summary>
        private void GetDetails(int currentIdx) {
            try {
                nameTextBox.Text = instruments[currentIdx].GenericSymbol;
                mapTextBox.Text = instruments[currentIdx].Name;
                mapExpiryTextBox.Text = instruments[currentIdx].ExpiryCode;
                // Decimal keeps its scale, so an Increment of 1.00 prints as "1.00" and does not
                // select a "1.0" entry.
                incrementComboBox.SelectedItem = instruments[currentIdx].Increment.ToString(CultureInfo.InvariantCulture);
                multiplierTextBox.Text = instruments[currentIdx].Multiplier.ToString(CultureInfo.InvariantCulture);
                decimalTextBox.Text = instruments[currentIdx].Digits.ToString();
                openTextBox.Text = instruments[currentIdx].RthOpen;
                closeTextBox.Text = instruments[currentIdx].RthClose;
                // FindString matches a case-insensitive prefix and returns -1 when nothing
                // matches, which clears the class selection.
                classComboBox.SelectedIndex = classComboBox.FindString(instruments[currentIdx].Class);
                detailsGridView.Rows[0].Cells[0].Value = currentMapping;
                detailsGridView.Rows[0].Cells[1].Value = instruments[currentIdx].Symbol;
                detailsGridView.Rows[0].Cells[2].Value = instruments[currentIdx].Exchange;
                detailsGridView.Rows[0].Cells[3].Value = instruments[currentIdx].Multiplier.ToString(CultureInfo.InvariantCulture);
                // ExpiryDate is a string, so the order is by text; dates sort by time only if
                // their text format allows it.
                var expiryDates = instruments
                                .Where(x => x.GenericSymbol.ToUpper().Equals(nameTextBox.Text.ToUpper()))
                                .OrderBy(x => x.ExpiryDate)
                                .Select(x => x.ExpiryDate);


                // Materialised once, so Any and AddRange do not each rerun the query.
                var enumerable = expiryDates as string[] ?? expiryDates.ToArray();
                if (enumerable.Any()) {
                    if (dateComboBox.Items.Count > 0) {
                        dateComboBox.Items.Clear();
                    }
                    dateComboBox.Items.AddRange(enumerable.ToArray());
                    // Setting index 0 after the clear raises SelectedIndexChanged. Its handler
                    // overwrites the expiry code set above with the code of the first instrument
                    // on the first listed date.
                    dateComboBox.SelectedIndex = 0;
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Scores how far the form is filled, from 0 to 3; each stage counts only if every earlier
        /// one passed. Stage 1 needs the symbol, plus date and expiry code when the second class is
        /// selected. Stage 2 needs the name, an increment and grid cells 0 to 2. Stage 3 needs
        /// multiplier, digits, open and close. Example: expiry class, symbol and date filled but no
        /// code returns 0. Add and Update need 2; Remove needs 1.
        /// </summary>
        private int CountFilledSections() {
            try {
                var counter = 0;
                var requiresExpiry = classComboBox.SelectedItem.Equals(ResourceLoader.LookupString(1585403109));
                if (requiresExpiry) {
                    if (nameTextBox.Text.Trim().Equals(string.Empty) || dateComboBox.Text.Trim().Equals(string.Empty) ||
                        mapExpiryTextBox.Text.Trim().Equals(string.Empty)) {
                        return counter;
                    }
                } else if (nameTextBox.Text.Trim().Equals(string.Empty)) {
                    return counter;
                }
                counter++;
                if (!mapTextBox.Text.Trim().Equals(string.Empty)) {
                    if (!(incrementComboBox.SelectedItem.ToString().Equals(string.Empty)) &&
                        !(detailsGridView.Rows[0].Cells[0].Value.ToString().Trim().Equals(string.Empty)) &&
                        !(detailsGridView.Rows[0].Cells[1].Value.ToString().Trim().Equals(string.Empty)) &&
                        !(detailsGridView.Rows[0].Cells[2].Value.ToString().Trim().Equals(string.Empty))) {
                        counter++;
                        if (!(multiplierTextBox.Text.Trim().Equals(string.Empty))) {
                            if (!(decimalTextBox.Text.Trim().Equals(string.Empty)) && !(openTextBox.Text.Trim().Equals(string.Empty)) &&
                                !(closeTextBox.Text.Trim().Equals(string.Empty))) {
                                counter++;
                            }
                        }
                    }
                }
                return counter;
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            // Reached only after an exception, such as a null SelectedItem or grid cell value, so
            // a partly built form scores 0.
            return 0;
        }

        /// <summary>
        /// Reports whether a loaded instrument has the same generic symbol, expiry date and expiry
        /// code as the form, compared case-sensitively. Each ContractFromForm access builds a new
        /// contract, and any failure is logged and reported as false.
        /// </summary>
        private bool IsDuplicateMap() {
            try {
                var found = instruments.FirstOrDefault(x => x.GenericSymbol == ContractFromForm.GenericSymbol &&
                                                     x.ExpiryDate == ContractFromForm.ExpiryDate &&
                                                     x.ExpiryCode == ContractFromForm.ExpiryCode);
                return found != null;
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
            return false;
        }

        /// <summary>
        /// Builds a new Future from the controls on every access. Empty inputs fall back to
        /// increment 1 and digits 5, and a null grid cell 3 gives multiplier 1. The multiplier
        /// comes from the grid, not from multiplierTextBox. Numbers parse with invariant culture,
        /// so "0.25" gives 0.25 and non-numeric text throws. Any failure is logged and null is
        /// returned.
        /// </summary>
        private IContract ContractFromForm {
            get {
                IContract reval = null;
                try {
                    reval = new Future {
                        GenericSymbol = nameTextBox.Text,
                        Name = mapTextBox.Text,
                        ExpiryDate = dateComboBox.Text,
                        ExpiryCode = mapExpiryTextBox.Text.ToUpper(),
                        Increment = incrementComboBox.SelectedItem.ToString() != string.Empty ? decimal.Parse(incrementComboBox.SelectedItem.ToString(), CultureInfo.InvariantCulture) : 1,
                        Multiplier = detailsGridView.Rows[0].Cells[3].Value != null ? decimal.Parse(detailsGridView.Rows[0].Cells[3].Value.ToString(), CultureInfo.InvariantCulture) : 1,
                        Digits = decimalTextBox.Text != string.Empty ? Convert.ToInt32(decimalTextBox.Text) : 5,
                        RthOpen = openTextBox.Text,
                        RthClose = closeTextBox.Text,
                        Class = classComboBox.SelectedItem.ToString(),
                        Symbol = detailsGridView.Rows[0].Cells[1].Value.ToString(),
                        Exchange = detailsGridView.Rows[0].Cells[2].Value.ToString(),
                        PriceCorrection = 1
                    };

                } catch (Exception ex) {
                    logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }
                return reval;
            }
        }

        /// <summary>
        /// Looks up the last instrument whose Name equals the name box, ignoring case, and hands
        /// the index to EditContractForm.
        /// </summary>
        private void LoadOnAutoComplete(object sender, EventArgs e) {
            try {
                var index = instruments.FindLastIndex(x => x.Name.ToUpper().Equals(mapTextBox.Text.ToUpper()));

                EditContractForm(index);
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }  
        }

        /// <summary>
        /// Predicate for FindLastIndex that compares generic symbols with the symbol box, ignoring
        /// case.
        /// </summary>
        private bool LocateContract(IContract x) {
            return x.GenericSymbol.ToUpper().Equals(nameTextBox.Text.ToUpper());
        }

        /// <summary>
        /// Add handler; it runs only when stages 1 and 2 of CountFilledSections pass. Both entries
        /// are added and saved, then LoadData refreshes instruments. The autocomplete lists are not
        /// rebuilt here.
        /// </summary>
        private void Button1Click(object sender, EventArgs e) {
            try {
                if (CountFilledSections() >= 2) {
                    var contract = ContractFromForm;
                    var contractAdded = loader.AddNewContract(contract);
                    var instrumentSaveStatus = loader.AddNewInstrument(contract);
                    loader.SaveInstruments();
                    var settingsBag = StructureMap.ObjectFactory.GetInstance<SettingsBag>();
                    LoadData(settingsBag);
                    // Combines both results into one code: the instrument status plus 3 when the
                    // contract was added, so status 2 with a new contract gives 5. Codes 0 to 5
                    // each pick a message; any other value shows nothing.
                    var statusCode = instrumentSaveStatus;
                    if (contractAdded) {
                        statusCode += 3;
                    }
                    switch (statusCode) {

                        case 0:
                            MessageBox.Show(string.Format("Instrument/Symbol already exist '{0}', '{1}', '{2}'", contract.GenericSymbol.ToUpper(), contract.ExpiryDate, currentMapping.ToUpper()), "Add Symbol");
                            break;
                        case 1:
                            MessageBox.Show(string.Format("Symbol '{0}' was added to '{1}'", contract.GenericSymbol.ToUpper(), currentMapping.ToUpper(), contract.ExpiryDate), "Symbol has been added");
                            break;
                        case 2:
                            MessageBox.Show(string.Format("Expiry date '{0}' was added to '{1}', '{2}'", contract.ExpiryDate, contract.GenericSymbol.ToUpper(), currentMapping.ToUpper()), "Symbol has been added");
                            break;
                        case 3:
                            MessageBox.Show(string.Format("Symbol '{0}' and expiry date '{1}' has been added to '{2}'", contract.GenericSymbol.ToUpper(), contract.ExpiryDate, currentMapping.ToUpper()), "Symbol has been added");
                            break;
                        case 4:
                            MessageBox.Show(string.Format(ResourceLoader.LookupString(1585400448), contract.GenericSymbol.ToUpper(), currentMapping.ToUpper(), contract.ExpiryDate), ResourceLoader.LookupString(1585400114));
                            break;
                        case 5:
                            MessageBox.Show(string.Format(ResourceLoader.LookupString(1585400093), contract.ExpiryDate, contract.GenericSymbol.ToUpper(), currentMapping.ToUpper()), ResourceLoader.LookupString(1585400240));
                            break;
                    }
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Update handler with the same fill threshold as Add. Both entries are updated before one
        /// save and a reload of instruments.
        /// </summary>
        private void Button2Click(object sender, EventArgs e) {
            try {
                if (CountFilledSections() >= 2) {
                    var contract = ContractFromForm;
                    var instrumentUpdated = loader.UpdateInstrument(contract);
                    var contractUpdated = loader.UpdateContract(contract);
                    loader.SaveInstruments();
                    var settingsBag = StructureMap.ObjectFactory.GetInstance<SettingsBag>();
                    LoadData(settingsBag);
                    // Packs the instrument flag into bit 1 and the contract flag into bit 0. If
                    // ToInt maps true to 1, an instrument-only update gives 2 and both give 3.
                    var statusCode = (Core.Extensions.ToInt(instrumentUpdated) << 1) | Core.Extensions.ToInt(contractUpdated);
                    switch (statusCode) {
                        case 0:
                            MessageBox.Show(string.Format(ResourceLoader.LookupString(1585400220), contract.GenericSymbol.ToUpper(), contract.ExpiryDate, currentMapping.ToUpper()), ResourceLoader.LookupString(1585399865));
                            break;
                        case 1:
                            MessageBox.Show(string.Format(ResourceLoader.LookupString(1585399825), contract.GenericSymbol.ToUpper(), currentMapping.ToUpper(), contract.ExpiryDate), ResourceLoader.LookupString(1585400019));
                            break;
                        case 2:
                            MessageBox.Show(string.Format(ResourceLoader.LookupString(1585399988), contract.GenericSymbol.ToUpper(), currentMapping.ToUpper(), contract.ExpiryDate), ResourceLoader.LookupString(1585401701));
                            break;
                        case 3:
                            MessageBox.Show(string.Format(ResourceLoader.LookupString(1585401690), contract.GenericSymbol.ToUpper(), currentMapping.ToUpper(), contract.ExpiryDate), ResourceLoader.LookupString(1585400019));
                            break;
                    }
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Remove handler; only stage 1 of CountFilledSections is required.
        /// </summary>
        private void Button3Click(object sender, EventArgs e) {
            try {
                if (CountFilledSections() >= 1) {
                    var contract = ContractFromForm;
                    // Matches dom elements whose parent name equals the current mapping, ignoring
                    // case. Symbol is compared ignoring case, and expiry code and date exactly;
                    // "*" in any field matches all values. For example, symbol ES with "*" date
                    // and code removes every ES entry in that mapping. ContractFromForm uppercases
                    // the code, so a stored lowercase code matches only through "*". A dom element
                    // missing one of these attributes throws, and nothing is removed.
                    var matching = loader.Config.Descendants("dom")
                                        .Where(x => (x.Attribute("genericSymbol").Value.ToUpper().Equals(contract.GenericSymbol.ToUpper()) ||
                                                     contract.GenericSymbol.Equals("*")) &&
                                                    (x.Attribute("expiryCode").Value.Equals(contract.ExpiryCode) || contract.ExpiryCode.Equals("*")) &&
                                                    (x.Attribute("expiryDate").Value.Equals(contract.ExpiryDate) || contract.ExpiryDate.Equals("*")) &&
                                                    x.Parent.Attribute("name").Value.ToUpper().Equals(currentMapping.ToUpper()));
                    // The query is lazy: Count runs it once, and ToList runs it again into a list
                    // before removing, so elements are not detached while Descendants is still
                    // being enumerated.
                    var removedCount = matching.Count();
                    matching.ToList().ForEach(x => x.Remove());
                    loader.SaveInstruments();
                    var settingsBag = StructureMap.ObjectFactory.GetInstance<SettingsBag>();
                    LoadData(settingsBag);
                    if (removedCount > 0) {
                        MessageBox.Show(string.Format("Removed\n\n{0}\nsymbol: '{1}' expiry: '{2}', expiry code: '{3}' import it!",
                                                      removedCount, contract.GenericSymbol.ToUpper(), contract.ExpiryDate, contract.ExpiryCode), "Remove Symbol");
                    } else {
                        MessageBox.Show(string.Format("Symbol '{0}' Expiry date '{1}' and code '{2}' could not be removed!",
                                                                 contract.GenericSymbol.ToUpper(), contract.ExpiryDate, contract.ExpiryCode),
                                                      ResourceLoader.LookupString(1585401395));
                    }
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Shows the expiry code of the first instrument with the typed symbol (ignoring case) and
        /// the selected date, or clears the box when none matches.
        /// </summary>
        private void DateComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            try {
                var expiryCodes = instruments
                                .Where(x => x.GenericSymbol.ToUpper().Equals(nameTextBox.Text.ToUpper()) &&
                                            x.ExpiryDate.Equals(dateComboBox.Text))
                                .Select(x => x.ExpiryCode);
                var codes = expiryCodes as string[] ?? expiryCodes.ToArray();
                if (ArrayHelpers.HasElements(codes)) {
                    mapExpiryTextBox.Text = codes[0];
                } else {
                    mapExpiryTextBox.Text = string.Empty;
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets Form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls while layout is suspended. The settings group box is
        /// hidden, yet CountFilledSections still reads its multiplier, digits, open and close
        /// boxes, so stage 3 depends on what ClearFields or GetDetails wrote. The grid gets one row
        /// here because the handlers address row 0 directly. AcceptButton makes Enter trigger
        /// Update, and the symbol box's Validated handler here runs CountFilledSections and
        /// discards the result.
        /// </summary>
        private void InitializeComponent() {
            nameTextBox = new TextBox();
            nameLabel = new Label();
            expiryCodeLabel = new Label();
            mapExpiryTextBox = new TextBox();
            expiryDateLabel = new Label();
            mapLabel = new Label();
            mapTextBox = new TextBox();
            classComboBox = new ComboBox();
            settingsClassLabel = new Label();
            incrementComboBox = new ComboBox();
            incrementLabel = new Label();
            multiplierLabel = new Label();
            multiplierTextBox = new TextBox();
            decimalLabel = new Label();
            decimalTextBox = new TextBox();
            openLabel = new Label();
            openTextBox = new TextBox();
            closeLabel = new Label();
            closeTextBox = new TextBox();
            settingsGroupBox = new GroupBox();
            contractGroupBox = new GroupBox();
            classLabel = new Label();
            detailsGroupBox = new GroupBox();
            detailsGridView = new DataGridView();
            mappingColumn = new DataGridViewTextBoxColumn();
            symbolColumn = new DataGridViewTextBoxColumn();
            exchangeColumn = new DataGridViewTextBoxColumn();
            multiplierColumn = new DataGridViewTextBoxColumn();
            addButton = new Button();
            removeButton = new Button();
            updateButton = new Button();
            dateComboBox = new ComboBox();
            settingsGroupBox.SuspendLayout();
            contractGroupBox.SuspendLayout();
            detailsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)detailsGridView).BeginInit();
            SuspendLayout();

            nameTextBox.AcceptsReturn = true;
            nameTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            nameTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            nameTextBox.Location = new Point(127, 23);
            nameTextBox.Margin = new Padding(4);
            nameTextBox.Name = ResourceLoader.LookupString(1585401995);
            nameTextBox.Size = new Size(335, 22);
            nameTextBox.TabIndex = 0;
            nameTextBox.Validated += (sender, e) => {
                try {
                    CountFilledSections();
                } catch (Exception ex) {
                    logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }
            };

            nameLabel.AutoSize = true;
            nameLabel.Location = new Point(12, 27);
            nameLabel.Margin = new Padding(4, 0, 4, 0);
            nameLabel.Name = ResourceLoader.LookupString(1585401388);
            nameLabel.Size = new Size(54, 17);
            nameLabel.TabIndex = 1;
            nameLabel.Text = ResourceLoader.LookupString(1585401349);

            expiryCodeLabel.AutoSize = true;
            expiryCodeLabel.Location = new Point(239, 98);
            expiryCodeLabel.Margin = new Padding(4, 0, 4, 0);
            expiryCodeLabel.Name = ResourceLoader.LookupString(1585403680);
            expiryCodeLabel.Size = new Size(83, 17);
            expiryCodeLabel.TabIndex = 5;
            expiryCodeLabel.Text = ResourceLoader.LookupString(1585401352);

            mapExpiryTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            mapExpiryTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            mapExpiryTextBox.Location = new Point(243, 118);
            mapExpiryTextBox.Margin = new Padding(4);
            mapExpiryTextBox.Name = ResourceLoader.LookupString(1585401574);
            mapExpiryTextBox.Size = new Size(103, 22);
            mapExpiryTextBox.TabIndex = 4;

            expiryDateLabel.AutoSize = true;
            expiryDateLabel.Location = new Point(127, 98);
            expiryDateLabel.Margin = new Padding(4, 0, 4, 0);
            expiryDateLabel.Name = ResourceLoader.LookupString(1585401566);
            expiryDateLabel.Size = new Size(46, 17);
            expiryDateLabel.TabIndex = 7;
            expiryDateLabel.Text = ResourceLoader.LookupString(1585401537);

            mapLabel.AutoSize = true;
            mapLabel.Location = new Point(12, 57);
            mapLabel.Margin = new Padding(4, 0, 4, 0);
            mapLabel.Name = ResourceLoader.LookupString(1585401524);
            mapLabel.Size = new Size(79, 17);
            mapLabel.TabIndex = 9;
            mapLabel.Text = ResourceLoader.LookupString(1585401511);

            mapTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            mapTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            mapTextBox.Location = new Point(127, 53);
            mapTextBox.Margin = new Padding(4);
            mapTextBox.Name = ResourceLoader.LookupString(1585401493);
            mapTextBox.Size = new Size(335, 22);
            mapTextBox.TabIndex = 1;
            mapTextBox.Validated += LoadOnAutoComplete;

            classComboBox.FormattingEnabled = true;
            classComboBox.Location = new Point(16, 117);
            classComboBox.Margin = new Padding(4);
            classComboBox.Name = ResourceLoader.LookupString(1585401484);
            classComboBox.Size = new Size(107, 24);
            classComboBox.TabIndex = 2;

            settingsClassLabel.AutoSize = true;
            settingsClassLabel.Location = new Point(232, 21);
            settingsClassLabel.Margin = new Padding(4, 0, 4, 0);
            settingsClassLabel.Name = ResourceLoader.LookupString(1585401209);
            settingsClassLabel.Size = new Size(40, 17);
            settingsClassLabel.TabIndex = 11;
            settingsClassLabel.Text = ResourceLoader.LookupString(1585401196);

            incrementComboBox.FormattingEnabled = true;
            incrementComboBox.Location = new Point(355, 117);
            incrementComboBox.Margin = new Padding(4);
            incrementComboBox.Name = ResourceLoader.LookupString(1585401169);
            incrementComboBox.Size = new Size(107, 24);
            incrementComboBox.TabIndex = 5;

            incrementLabel.AutoSize = true;
            incrementLabel.Location = new Point(351, 98);
            incrementLabel.Margin = new Padding(4, 0, 4, 0);
            incrementLabel.Name = ResourceLoader.LookupString(1585401162);
            incrementLabel.Size = new Size(65, 17);
            incrementLabel.TabIndex = 13;
            incrementLabel.Text = ResourceLoader.LookupString(1585401149);

            multiplierLabel.AutoSize = true;
            multiplierLabel.Location = new Point(8, 20);
            multiplierLabel.Margin = new Padding(4, 0, 4, 0);
            multiplierLabel.Name = ResourceLoader.LookupString(1585401133);
            multiplierLabel.Size = new Size(64, 17);
            multiplierLabel.TabIndex = 17;
            multiplierLabel.Text = ResourceLoader.LookupString(1585401104);

            multiplierTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            multiplierTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            multiplierTextBox.Location = new Point(12, 39);
            multiplierTextBox.Margin = new Padding(4);
            multiplierTextBox.Name = ResourceLoader.LookupString(1585401103);
            multiplierTextBox.Size = new Size(103, 22);
            multiplierTextBox.TabIndex = 16;

            decimalLabel.AutoSize = true;
            decimalLabel.Location = new Point(120, 20);
            decimalLabel.Margin = new Padding(4, 0, 4, 0);
            decimalLabel.Name = ResourceLoader.LookupString(1585401319);
            decimalLabel.Size = new Size(93, 17);
            decimalLabel.TabIndex = 15;
            decimalLabel.Text = ResourceLoader.LookupString(1585401322);

            decimalTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            decimalTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            decimalTextBox.Location = new Point(124, 39);
            decimalTextBox.Margin = new Padding(4);
            decimalTextBox.Name = ResourceLoader.LookupString(1585401285);
            decimalTextBox.Size = new Size(103, 22);
            decimalTextBox.TabIndex = 14;

            openLabel.AutoSize = true;
            openLabel.Location = new Point(8, 63);
            openLabel.Margin = new Padding(4, 0, 4, 0);
            openLabel.Name = ResourceLoader.LookupString(1585401265);
            openLabel.Size = new Size(43, 17);
            openLabel.TabIndex = 21;
            openLabel.Text = ResourceLoader.LookupString(1585402654);

            openTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            openTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            openTextBox.Location = new Point(12, 82);
            openTextBox.Margin = new Padding(4);
            openTextBox.Name = ResourceLoader.LookupString(1585401252);
            openTextBox.Size = new Size(103, 22);
            openTextBox.TabIndex = 20;

            closeLabel.AutoSize = true;
            closeLabel.Location = new Point(120, 63);
            closeLabel.Margin = new Padding(4, 0, 4, 0);
            closeLabel.Name = ResourceLoader.LookupString(1585401234);
            closeLabel.Size = new Size(43, 17);
            closeLabel.TabIndex = 19;
            closeLabel.Text = ResourceLoader.LookupString(1585401220);

            closeTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            closeTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            closeTextBox.Location = new Point(124, 82);
            closeTextBox.Margin = new Padding(4);
            closeTextBox.Name = ResourceLoader.LookupString(1585401224);
            closeTextBox.Size = new Size(103, 22);
            closeTextBox.TabIndex = 18;

            settingsGroupBox.Controls.Add(multiplierLabel);
            settingsGroupBox.Controls.Add(openLabel);
            settingsGroupBox.Controls.Add(decimalTextBox);
            settingsGroupBox.Controls.Add(openTextBox);
            settingsGroupBox.Controls.Add(decimalLabel);
            settingsGroupBox.Controls.Add(settingsClassLabel);
            settingsGroupBox.Controls.Add(closeLabel);
            settingsGroupBox.Controls.Add(multiplierTextBox);
            settingsGroupBox.Controls.Add(closeTextBox);
            settingsGroupBox.Location = new Point(31, 377);
            settingsGroupBox.Margin = new Padding(4);
            settingsGroupBox.Name = ResourceLoader.LookupString(1585402598);
            settingsGroupBox.Padding = new Padding(4);
            settingsGroupBox.Size = new Size(413, 123);
            settingsGroupBox.TabIndex = 22;
            settingsGroupBox.TabStop = false;
            settingsGroupBox.Text = ResourceLoader.LookupString(1585400933);
            settingsGroupBox.Visible = false;

            contractGroupBox.Controls.Add(dateComboBox);
            contractGroupBox.Controls.Add(classComboBox);
            contractGroupBox.Controls.Add(incrementLabel);
            contractGroupBox.Controls.Add(nameLabel);
            contractGroupBox.Controls.Add(nameTextBox);
            contractGroupBox.Controls.Add(incrementComboBox);
            contractGroupBox.Controls.Add(mapExpiryTextBox);
            contractGroupBox.Controls.Add(expiryCodeLabel);
            contractGroupBox.Controls.Add(mapLabel);
            contractGroupBox.Controls.Add(classLabel);
            contractGroupBox.Controls.Add(expiryDateLabel);
            contractGroupBox.Controls.Add(mapTextBox);
            contractGroupBox.Location = new Point(3, 15);
            contractGroupBox.Margin = new Padding(4);
            contractGroupBox.Name = ResourceLoader.LookupString(1585400937);
            contractGroupBox.Padding = new Padding(4);
            contractGroupBox.Size = new Size(480, 151);
            contractGroupBox.TabIndex = 23;
            contractGroupBox.TabStop = false;
            contractGroupBox.Text = ResourceLoader.LookupString(1585400921);

            classLabel.AutoSize = true;
            classLabel.Location = new Point(12, 97);
            classLabel.Margin = new Padding(4, 0, 4, 0);
            classLabel.Name = ResourceLoader.LookupString(1585400884);
            classLabel.Size = new Size(40, 17);
            classLabel.TabIndex = 7;
            classLabel.Text = ResourceLoader.LookupString(1585401196);

            detailsGroupBox.Controls.Add(detailsGridView);
            detailsGroupBox.Location = new Point(3, 174);
            detailsGroupBox.Margin = new Padding(4);
            detailsGroupBox.Name = ResourceLoader.LookupString(1585400868);
            detailsGroupBox.Padding = new Padding(4);
            detailsGroupBox.Size = new Size(480, 137);
            detailsGroupBox.TabIndex = 24;
            detailsGroupBox.TabStop = false;
            detailsGroupBox.Text = ResourceLoader.LookupString(1585400852);

            detailsGridView.AllowUserToDeleteRows = false;
            detailsGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            detailsGridView.Columns.AddRange(new DataGridViewColumn[] { mappingColumn, symbolColumn, exchangeColumn, multiplierColumn });
            detailsGridView.Rows.Add();
            detailsGridView.Location = new Point(15, 25);
            detailsGridView.Margin = new Padding(4);
            detailsGridView.Name = ResourceLoader.LookupString(1585400846);
            detailsGridView.RowHeadersVisible = false;
            detailsGridView.Size = new Size(448, 105);
            detailsGridView.TabIndex = 6;

            mappingColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            mappingColumn.DataPropertyName = ResourceLoader.LookupString(1585401058);
            mappingColumn.HeaderText = ResourceLoader.LookupString(1585401058);
            mappingColumn.Name = ResourceLoader.LookupString(1585401058);
            mappingColumn.Width = 104;

            symbolColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            symbolColumn.DataPropertyName = ResourceLoader.LookupString(1585401349);
            symbolColumn.HeaderText = ResourceLoader.LookupString(1585401349);
            symbolColumn.Name = ResourceLoader.LookupString(1585401349);
            symbolColumn.Width = 79;

            exchangeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            exchangeColumn.DataPropertyName = ResourceLoader.LookupString(1585401041);
            exchangeColumn.HeaderText = ResourceLoader.LookupString(1585401041);
            exchangeColumn.Name = ResourceLoader.LookupString(1585401041);
            exchangeColumn.Width = 95;

            multiplierColumn.DataPropertyName = ResourceLoader.LookupString(1585401104);
            multiplierColumn.HeaderText = ResourceLoader.LookupString(1585401104);
            multiplierColumn.Name = ResourceLoader.LookupString(1585401104);

            addButton.Location = new Point(16, 319);
            addButton.Margin = new Padding(4);
            addButton.Name = ResourceLoader.LookupString(1585402864);
            addButton.Size = new Size(100, 50);
            addButton.TabIndex = 7;
            addButton.Text = ResourceLoader.LookupString(1585401026);
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += Button1Click;

            removeButton.Location = new Point(365, 318);
            removeButton.Margin = new Padding(4);
            removeButton.Name = ResourceLoader.LookupString(1585402627);
            removeButton.Size = new Size(100, 50);
            removeButton.TabIndex = 9;
            removeButton.Text = ResourceLoader.LookupString(1585401009);
            removeButton.UseVisualStyleBackColor = true;
            removeButton.Click += Button3Click;

            updateButton.Location = new Point(191, 319);
            updateButton.Margin = new Padding(4);
            updateButton.Name = ResourceLoader.LookupString(1585401005);
            updateButton.Size = new Size(100, 50);
            updateButton.TabIndex = 8;
            updateButton.Text = ResourceLoader.LookupString(1585400986);
            updateButton.UseVisualStyleBackColor = true;
            updateButton.Click += Button2Click;

            dateComboBox.FormattingEnabled = true;
            dateComboBox.Location = new Point(127, 117);
            dateComboBox.Name = ResourceLoader.LookupString(1585403892);
            dateComboBox.Size = new Size(109, 24);
            dateComboBox.TabIndex = 14;
            dateComboBox.SelectedIndexChanged += DateComboBoxSelectedIndexChanged;

            AcceptButton = updateButton;
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(491, 377);
            Controls.Add(updateButton);
            Controls.Add(removeButton);
            Controls.Add(addButton);
            Controls.Add(detailsGroupBox);
            Controls.Add(contractGroupBox);
            Controls.Add(settingsGroupBox);
            Margin = new Padding(4);
            Name = ResourceLoader.LookupString(1585398646);
            ShowIcon = false;
            Text = ResourceLoader.LookupString(1585398629);
            settingsGroupBox.ResumeLayout(false);
            settingsGroupBox.PerformLayout();
            contractGroupBox.ResumeLayout(false);
            contractGroupBox.PerformLayout();
            detailsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)detailsGridView).EndInit();
            ResumeLayout(false);
        }
    }
}
