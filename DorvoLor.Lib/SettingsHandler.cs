/*
 * Loads, upgrades, merges and saves the application's settings, which are stored as XML in
 * ApplicationSettings.XML under Squawkbox\PriceSquawk in the user's Documents folder.
 * GetPriceSquawkSavedXmlSettings reads that file, first writing the bundled default XML if none
 * exists. It then runs up to three upgrade passes and saves the file back if any pass ran.
 * InitializeSettingsXml merges the loaded result into the shared static XmlSettings through
 * BuildXmlSettings, and OpenSettingsFromXml merges a user-chosen file into that same object,
 * renaming entries whose names clash. SaveSettingsToXml writes a settings object back with the
 * current version stamped on it, and most methods log their exceptions instead of passing them to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using LomaCons.InstallKey.ClientSide;
using DorvoLor.Logger.Logging;
using DorvoLor.Lib.Properties;

namespace DorvoLor.Lib
{
    /// <summary>
    /// Static entry point for settings persistence; all state lives in the static fields below, so
    /// every form sharing this class sees one merged settings object.
    /// </summary>
    public class SettingsHandler
    {
        private static readonly SimpleLogger _log = new SimpleLogger();
        /// <summary>
        /// Shared settings object that every merge writes into and callers read through
        /// XmlSettings; it starts with empty lists from the constructor, which is what
        /// InitializeSettingsXml checks before merging.
        /// </summary>
        static PriceSquawkSettingsClass _xmlSettings = new PriceSquawkSettingsClass();
        /// <summary>
        /// Guards the folder creation, default-file write and file read in loading, and the file
        /// write in saving, so a save cannot truncate the file while that read is open; the later
        /// text re-read for "MidSoundVol" and the read in OpenSettingsFromXml do not take it.
        /// </summary>
        private static readonly object xmlLock = new object();
        
        /// <summary>
        /// The setter swaps the whole shared object, so later merges and saves target whatever was
        /// assigned last.
        /// </summary>
        public static PriceSquawkSettingsClass XmlSettings { get { return _xmlSettings; } set { _xmlSettings = value; } }
        public static PriceSquawkSettingsClass InitializeSettingsXml()
        {
            try
            {
                var temp = GetPriceSquawkSavedXmlSettings();

                // Merging happens only while the shared list is empty, so a second call returns a
                // freshly loaded object without appending renamed duplicates such as "Main2".
                if (_xmlSettings.SettingsList.Count == 0)
                    BuildXmlSettings(temp);

                // Returns the loaded object rather than the shared one; after a merge both lists
                // hold the same entry objects, so edits through one show in the other.
                return (temp);
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
            // Reached only after an exception; an empty object with non-null lists is returned so
            // callers can still enumerate.
            return new PriceSquawkSettingsClass();

        }

        public static PriceSquawkSettingsClass GetPriceSquawkSavedXmlSettings()
        {
            try
            {
                // Personal resolves to the Documents folder; the same path is rebuilt in
                // OpenSettingsFromXml and SaveSettingsToXml, so all three must change together.
                var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Squawkbox\PriceSquawk\";
                var fullPath = folderPath + "ApplicationSettings.XML";
                XmlSerializer serializer = new XmlSerializer(typeof(PriceSquawkSettingsClass));
                PriceSquawkSettingsClass xmlSettings;

                lock (xmlLock)
                {
                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);

                    // On first run the bundled default XML is written out, so the deserialize
                    // below always has a file to read.
                    if (!File.Exists(fullPath))
                        File.WriteAllText(fullPath, MainFormResources.GetDefaultSettingsXml());

                    using (Stream reader = File.OpenRead(folderPath + @"ApplicationSettings.XML"))
                        xmlSettings = (PriceSquawkSettingsClass)serializer.Deserialize(reader);
                }

                // The passes run in a fixed order: the first two edit entries in place, while the
                // third may replace whole entries with template ones, overwriting values the
                // earlier passes set on those entries.
                var updated = false;
                // A substring test, so any version text containing "5.0.", such as "5.0.3",
                // triggers the soundfont reset.
                if (xmlSettings.Version.Contains("5.0."))
                {
                    UpgradeSettings(ref xmlSettings, serializer);
                    updated = true;
                }
                // Checks the raw file text, not the object; the serializer writes a MidSoundVol
                // element for every entry, so once a file with entries is saved by this code this
                // pass does not run again.
                if (!File.ReadAllText(fullPath).Contains("MidSoundVol"))
                {
                    UpgradeToNewSoundOptions(ref xmlSettings);
                    updated = true;
                }
                // Exact comparison, so any difference from the running version, older or newer,
                // triggers the template merge.
                if (!xmlSettings.Version.Equals(MainForm.PsVersion))
                {
                    UpgradeToCurrentVersion(serializer, xmlSettings);
                    updated = true;
                }
                // SaveSettingsToXml stamps the running version, so on the next load the version
                // pass is skipped.
                if (updated)
                    SaveSettingsToXml(xmlSettings);

                return xmlSettings;
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
            // Null on any failure; InitializeSettingsXml passes this straight on to
            // BuildXmlSettings and to its caller.
            return null;
        }

        /// <summary>
        /// Matches the bundled template to the user's entries by SettingsName: a matching user
        /// entry is replaced wholesale by the template entry, and unmatched template entries are
        /// appended unless named as the default settings. Example: user [A, B] and template [A, C]
        /// give [A from template, B, C].
        /// </summary>
        private static void UpgradeToCurrentVersion(XmlSerializer serializer, PriceSquawkSettingsClass xmlSettings)
        {
            try
            {
                // The template is the same bundled XML that is written to disk on first run.
                using (StringReader textReader = new StringReader(MainFormResources.GetDefaultSettingsXml()))
                {
                    var templateSettings = (PriceSquawkSettingsClass)serializer.Deserialize(textReader);

                    foreach (var setting in templateSettings.SettingsList)
                    {
                        var temp = setting;
                        var index = xmlSettings.SettingsList.FindIndex(m => m.SettingsName.Equals(temp.SettingsName));
                        if (index >= 0)
                            xmlSettings.SettingsList[index] = temp;
                        else if (!setting.SettingsName.Equals(Resources.PriceSquawkSettings_BuildXmlSettings_DefaultSettings))
                            xmlSettings.SettingsList.Add(setting);
                    }
                }
                // Logged after every run, whether or not any entry changed.
                _log.AddLog(LogEntryType.Event, Resources.SettingsHandler_UpgradeToCurrentVersion_Upgrading_Settings_to_Latest_Version);
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Resets SoundMode to Soundfont.Default on every entry; newSettings is the same reference,
        /// so the caller's object is edited in place, and the ref parameter is never reassigned.
        /// </summary>
        private static void UpgradeSettings(ref PriceSquawkSettingsClass xmlSettings, XmlSerializer serializer)
        {
            try
            {
                _log.AddLog(LogEntryType.Event, Resources.SettingsHandler_UpgradeSettings_Updating_Configuration_Settings_to_Newer_Soundfont);
                var newSettings = xmlSettings;
                foreach (var setting in newSettings.SettingsList)
                {
                    setting.Options.SoundMode = Soundfont.Default;
                }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Moves the older flat per-entry volume values (MinVol, MidVol and MaxVol, their sound
        /// levels, and TradeSoundsEnabled) into the per-mode block chosen by each entry's
        /// VolumeMode.
        /// </summary>
        private static void UpgradeToNewSoundOptions(ref PriceSquawkSettingsClass xmlSettings)
        {
            try
            {
                foreach (var settings in xmlSettings.SettingsList)
                {
                    // Entries that used the older bid/ask option are switched to inside-market
                    // squawk, with the bid/ask voice and the shared trade-sound volume turned off.
                    if (settings.NewBidAskEnabled)
                    {
                        settings.Options.Squawk = SquawkMode.InsideMarket;
                        settings.Options.EnableBidAskVoice = false;
                        settings.Options.SquawkUseTradeSoundVolume = false;
                        settings.Options.InsideMarketEnabled = true;
                    }
                    // Time-and-sales and auto blocks are reset before the switch, which may turn
                    // one back on. Example: VolumeMode Auto with TradeSoundsEnabled true leaves
                    // Auto trade sounds on and time-and-sales off.
                    settings.Options.TimeSalesVolumeSettings.EnableTradeSounds = false;
                    settings.Options.TimeSalesVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;

                    settings.Options.AutoVolumeSettings.EnableTradeSounds = false;
                    settings.Options.AutoVolumeSettings.VolumeAlertMode = VolumeAlertMode.Off;

                    // A VolumeMode not listed here copies nothing, so its entry keeps only the
                    // resets above.
                    switch (settings.Options.VolumeMode)
                    {
                        case MainForm.VolumeControlMode.Auto:
                            settings.Options.AutoVolumeSettings.MinimumThreshold = settings.MinVol;
                            settings.Options.AutoVolumeSettings.MiddleThreshold = settings.MidVol;
                            settings.Options.AutoVolumeSettings.MaximumThreshold = settings.MaxVol;
                            settings.Options.AutoVolumeSettings.MinimumSoundLevel = settings.MinSoundVol;
                            settings.Options.AutoVolumeSettings.MiddleSoundLevel = settings.MidSoundVol;
                            settings.Options.AutoVolumeSettings.MaximumSoundLevel = settings.MaxSoundVol;
                            settings.Options.AutoVolumeSettings.EnableTradeSounds = settings.TradeSoundsEnabled; break;
                        case MainForm.VolumeControlMode.SmartVolume:
                            settings.Options.SmartVolumeSettings.MinimumThreshold = settings.MinVol;
                            settings.Options.SmartVolumeSettings.MiddleThreshold = settings.MidVol;
                            settings.Options.SmartVolumeSettings.MaximumThreshold = settings.MaxVol;
                            settings.Options.SmartVolumeSettings.MinimumSoundLevel = settings.MinSoundVol;
                            settings.Options.SmartVolumeSettings.MiddleSoundLevel = settings.MidSoundVol;
                            settings.Options.SmartVolumeSettings.MaximumSoundLevel = settings.MaxSoundVol;
                            settings.Options.SmartVolumeSettings.EnableTradeSounds = settings.TradeSoundsEnabled; break;
                        case MainForm.VolumeControlMode.TimeAndSales:
                            settings.Options.TimeSalesVolumeSettings.MinimumThreshold = settings.MinVol;
                            settings.Options.TimeSalesVolumeSettings.MiddleThreshold = settings.MidVol;
                            settings.Options.TimeSalesVolumeSettings.MaximumThreshold = settings.MaxVol;
                            settings.Options.TimeSalesVolumeSettings.MinimumSoundLevel = settings.MinSoundVol;
                            settings.Options.TimeSalesVolumeSettings.MiddleSoundLevel = settings.MidSoundVol;
                            settings.Options.TimeSalesVolumeSettings.MaximumSoundLevel = settings.MaxSoundVol;
                            settings.Options.TimeSalesVolumeSettings.EnableTradeSounds = settings.TradeSoundsEnabled; break;
                        case MainForm.VolumeControlMode.VolumeAtPrice:
                            settings.Options.VolAtPriceVolumeSettings.MinimumThreshold = settings.MinVol;
                            settings.Options.VolAtPriceVolumeSettings.MiddleThreshold = settings.MidVol;
                            settings.Options.VolAtPriceVolumeSettings.MaximumThreshold = settings.MaxVol;
                            settings.Options.VolAtPriceVolumeSettings.MinimumSoundLevel = settings.MinSoundVol;
                            settings.Options.VolAtPriceVolumeSettings.MiddleSoundLevel = settings.MidSoundVol;
                            settings.Options.VolAtPriceVolumeSettings.MaximumSoundLevel = settings.MaxSoundVol;
                            settings.Options.VolAtPriceVolumeSettings.EnableTradeSounds = settings.TradeSoundsEnabled; break;
                        case MainForm.VolumeControlMode.VolumeInTime:
                            settings.Options.VolInTimeVolumeSettings.MinimumThreshold = settings.MinVol;
                            settings.Options.VolInTimeVolumeSettings.MiddleThreshold = settings.MidVol;
                            settings.Options.VolInTimeVolumeSettings.MaximumThreshold = settings.MaxVol;
                            settings.Options.VolInTimeVolumeSettings.MinimumSoundLevel = settings.MinSoundVol;
                            settings.Options.VolInTimeVolumeSettings.MiddleSoundLevel = settings.MidSoundVol;
                            settings.Options.VolInTimeVolumeSettings.MaximumSoundLevel = settings.MaxSoundVol;
                            settings.Options.VolInTimeVolumeSettings.EnableTradeSounds = settings.TradeSoundsEnabled; break;
                        case MainForm.VolumeControlMode.VolumeProfileFixed:
                            settings.Options.VpVolumeSettings.MinimumThreshold = settings.MinVol;
                            settings.Options.VpVolumeSettings.MiddleThreshold = settings.MidVol;
                            settings.Options.VpVolumeSettings.MaximumThreshold = settings.MaxVol;
                            settings.Options.VpVolumeSettings.MinimumSoundLevel = settings.MinSoundVol;
                            settings.Options.VpVolumeSettings.MiddleSoundLevel = settings.MidSoundVol;
                            settings.Options.VpVolumeSettings.MaximumSoundLevel = settings.MaxSoundVol;
                            settings.Options.VpVolumeSettings.EnableTradeSounds = settings.TradeSoundsEnabled; break;
                        case MainForm.VolumeControlMode.VolumeProfileRelative:
                            settings.Options.RelativeVpVolumeSettings.MinimumThreshold = settings.MinVol;
                            settings.Options.RelativeVpVolumeSettings.MiddleThreshold = settings.MidVol;
                            settings.Options.RelativeVpVolumeSettings.MaximumThreshold = settings.MaxVol;
                            settings.Options.RelativeVpVolumeSettings.MinimumSoundLevel = settings.MinSoundVol;
                            settings.Options.RelativeVpVolumeSettings.MiddleSoundLevel = settings.MidSoundVol;
                            settings.Options.RelativeVpVolumeSettings.MaximumSoundLevel = settings.MaxSoundVol;
                            settings.Options.RelativeVpVolumeSettings.EnableTradeSounds = settings.TradeSoundsEnabled; break;
                    }
                }
                _log.AddLog(LogEntryType.Event, Resources.SettingsHandler_UpgradeToNewSoundOptions_Updated_Sound_Options_for_New_Volume_Sound_Systems);
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Root of the saved file: a Version element, a UserSettings list of Settings elements, and
        /// a GlobalHotkeys list of Hotkey elements.
        /// </summary>
        [Serializable()]
        [XmlRoot("ApplicationSettings")]
        public class PriceSquawkSettingsClass
        {
            private List<SettingsCollection> _settingsList;
            private List<HotkeySerializable> _globalHotkeys;
            /// <summary>
            /// A new instance carries this resource version until SaveSettingsToXml overwrites it
            /// with the running version.
            /// </summary>
            private string _version = Resources.PriceSquawkSettings_PriceSquawkSettings_5_0_0;

            /// <summary>
            /// Both lists start null, so both checks always succeed on a fresh instance, and
            /// callers can use Count and Add without null checks.
            /// </summary>
            public PriceSquawkSettingsClass()
            {
                try
                {
                    if (SettingsList == null)
                        SettingsList = new List<SettingsCollection>();

                    if (GlobalHotkeys == null)
                        GlobalHotkeys = new List<HotkeySerializable>();
                }
                catch (Exception ex)
                {
                    _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
                }
            }

            public string Version { get { return _version; } set { _version = value; } }

            [XmlArray("UserSettings"), XmlArrayItem(typeof(SettingsCollection), ElementName = "Settings")]
            public List<SettingsCollection> SettingsList { get { return _settingsList; } set { _settingsList = value; } }

            [XmlArray("GlobalHotkeys"), XmlArrayItem(typeof(HotkeySerializable), ElementName = "Hotkey")]
            public List<HotkeySerializable> GlobalHotkeys { get { return _globalHotkeys; } set { _globalHotkeys = value; } }
        }

        /// <summary>
        /// Appends each incoming entry to the shared list, renaming it while its name is taken.
        /// Example: shared holds "Main" and "Main2", so incoming "Main" tries "Main2" and becomes
        /// "Main3". The counter is always appended to the original name, and the entry object
        /// itself is added and renamed.
        /// </summary>
        private static void BuildXmlSettings(PriceSquawkSettingsClass settings)
        {
            try
            {
                foreach (var setting in settings.SettingsList)
                {
                    var temp = setting;
                    var counter = 2;
                    var name = temp.SettingsName;
                    while (_xmlSettings.SettingsList.Exists(m => m.SettingsName.Equals(temp.SettingsName)))
                        temp.SettingsName = name + counter++;
                    _xmlSettings.SettingsList.Add(temp);
                }
                // A global hotkey is added only if no shared hotkey has an equal Sequence; on a
                // clash the existing one is kept.
                foreach (var key in settings.GlobalHotkeys)
                {
                    var temp = key;
                    if (!_xmlSettings.GlobalHotkeys.Exists(m => m.Sequence.Equals(temp.Sequence)))
                        _xmlSettings.GlobalHotkeys.Add(temp);
                }
                // The shared version takes the incoming object's version even when entries were
                // merged into existing ones.
                _xmlSettings.Version = settings.Version;
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Loads a user-chosen settings file and merges it into the shared object; returns true on
        /// success and false on invalid XML or any other failure, such as a missing file.
        /// </summary>
        public static bool OpenSettingsFromXml(string fullPath)
        {
            try
            {
                var temp = new PriceSquawkSettingsClass();
                XmlSerializer serializer = new XmlSerializer(typeof(PriceSquawkSettingsClass));
                using (Stream reader = File.OpenRead(fullPath))
                {
                    try
                    {
                        // A deserialize failure shows a message box and returns false before any
                        // shared state changes.
                        temp = (PriceSquawkSettingsClass)serializer.Deserialize(reader);
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show(
                            Resources.SettingsHandler_OpenSettingsFromXml_File_Format_Invalid__No_Settings_Loaded,
                            Resources.SettingsHandler_OpenSettingsFromXml_Invalid_File, MessageBoxButtons.OK);
                        return false;
                    }
                }

                // Only the soundfont reset is applied here; the sound-option and version passes
                // used when loading the main file are not.
                if (temp.Version.Contains("5.0."))
                {
                    _log.AddLog(LogEntryType.Event, Resources.SettingsHandler_UpgradeSettings_Updating_Configuration_Settings_to_Newer_Soundfont);
                    foreach (var setting in temp.SettingsList)
                    {
                        setting.Options.SoundMode = Soundfont.Default;
                    }
                }

                // Built with a lowercase extension, but the comparison below ignores case, so it
                // still matches the main file; a differently written path to the same file does
                // not match.
                var defaultSettings = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Squawkbox\PriceSquawk\ApplicationSettings.xml";

                if (fullPath.Equals(defaultSettings, StringComparison.OrdinalIgnoreCase))
                {
                    // Reopening the main file replaces the current entries instead of appending
                    // renamed copies; global hotkeys are not cleared, so incoming duplicates by
                    // Sequence are skipped.
                    _xmlSettings.SettingsList.Clear();
                }

                BuildXmlSettings(temp);
                return true;
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
            return false;
        }

        /// <summary>
        /// Writes the given object, not necessarily the shared one, to the main settings file,
        /// creating the folder if needed; failures are logged and not rethrown.
        /// </summary>
        public static void SaveSettingsToXml(PriceSquawkSettingsClass settings)
        {
            try
            {
                lock (xmlLock)
                {
                    var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Squawkbox\PriceSquawk\";

                    if (!Directory.Exists(folderPath))
                        Directory.CreateDirectory(folderPath);
                    // Stamps the running version onto the caller's object before writing, which is
                    // what stops the version pass from repeating on the next load.
                    settings.Version = MainForm.PsVersion;

                    XmlSerializer serializer = new XmlSerializer(typeof(PriceSquawkSettingsClass));
                    // File.Create replaces any existing file, so the previous contents are gone
                    // once this opens.
                    using (Stream writer = System.IO.File.Create(folderPath + @"ApplicationSettings.XML"))
                    {
                        serializer.Serialize(writer, settings);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.AddLog(LogEntryType.Event, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Snapshots one form into a saved entry: network, log, heartbeat, symbol and expiry fields
        /// are set to empty strings, and position and size come from the form's bounds. The legacy
        /// volume fields and the NewBidAsk, VolumeAtPrice, VolumeInTime and SmartVolume flags are
        /// not set, so they keep 0 and false.
        /// </summary>
        public static SettingsCollection GetSettingsCollection(MainForm ps)
        {
            return new SettingsCollection
            {
                Options = ps.Options,
                SettingsName = ps.SettingsName,
                Name = ps.Text,
                BaseIp = string.Empty,
                BasePort = string.Empty,
                LogPath = string.Empty,
                HeartBeat = string.Empty,
                Symbol = string.Empty,
                ExpiryDate = string.Empty,
                Dimensions = new Dimensions
                {
                    Top = ps.Top,
                    Left = ps.Left,
                    Height = ps.Height,
                    Width = ps.Width
                },
                DataGridLayout = ps.DataGridLayout,
                NoteDuration = ps.NoteDuration,
                AlertDuration = ps.AlertDuration,
                TimeWindow = ps.TimeWindow,
                AutoCenter = ps.AutoCenter,
                AggregateVolume = ps.AggregateVolume,
                LeftSpeaker = ps.LeftSpeaker,
                RightSpeaker = ps.RightSpeaker,
                TradeBidSound = ps.TradeBidSound,
                TradeAskSound = ps.TradeAskSound,
                AlertSound = ps.AlertSound,
                SoundInterval = ps.SoundInterval,
                TradeSoundsEnabled = ps.TradeSoundsEnabled,
                AlertSoundsEnabled = ps.AlertSoundsEnabled,
                VolumeControlEnabled = ps.VolumeControlEnabled,
                NewPriceOnlyEnabled = ps.NewPriceOnlyEnabled,
                StereoSelected = ps.StereoSelected,
                MonoSelected = ps.MonoSelected,
                LeftSpeakerSelected = ps.LeftSpeakerSelected,
                AggregateVolumeEnabled = ps.AggregateVolumeEnabled,
                BidAskPitchEnabled = ps.BidAskPitchEnabled,
                AutoCenterEnabled = ps.AutoCenterEnabled,
                AlwaysOnTop = ps.AlwaysOnTop,
                AlertsList = ps.AlertsList,
                LocalHotkeys = ps.LocalHotkeys
            };
        }

        /// <summary>
        /// One saved window configuration, written as a Settings element inside UserSettings; the
        /// public fields BaseIp, BasePort, LogPath and HeartBeat are serialized as child elements
        /// like the properties.
        /// </summary>
        [Serializable()]
        public class SettingsCollection
        {

            #region SerializableProperties

            #region Program Settings

            [XmlElement]
            public UserOptions Options { get; set; }

            #region Network Settings

            public string BaseIp;
            public string BasePort;

            #endregion

            #region Setting Settings

            /// <summary>
            /// Written as an attribute on the Settings element; merging, renaming and the template
            /// upgrade all match entries by this name.
            /// </summary>
            [XmlAttribute]
            public string SettingsName { get; set; }

            public string LogPath;

            public string HeartBeat;

            #endregion

            #region Option Series Settings
            [XmlElement]
            public string ExpiryDate { get; set; }
            #endregion

            #region Sound Settings
            [XmlElement]
            public string LeftSpeaker { get; set; }
            [XmlElement]
            public string RightSpeaker { get; set; }
            [XmlElement]
            public string TradeBidSound { get; set; }
            [XmlElement]
            public string TradeAskSound { get; set; }
            [XmlElement]
            public string AlertSound { get; set; }
            [XmlElement]
            public string SoundInterval { get; set; }

            /// <summary>
            /// Legacy flat volume values; UpgradeToNewSoundOptions copies them into the per-mode
            /// block, and GetSettingsCollection leaves them at 0.
            /// </summary>
            [XmlElement]
            public int MaxSoundVol { get; set; }
            [XmlElement]
            public long MaxVol { get; set; }
            [XmlElement]
            public int MidSoundVol { get; set; }
            [XmlElement]
            public long MidVol { get; set; }
            [XmlElement]
            public int MinSoundVol { get; set; }
            [XmlElement]
            public long MinVol { get; set; }
            #endregion

            #region Screen Settings
            [XmlElement]
            public int NoteDuration { get; set; }
            [XmlElement]
            public int AlertDuration { get; set; }
            [XmlElement]
            public int TimeWindow { get; set; }
            [XmlElement]
            public int AutoCenter { get; set; }
            [XmlElement]
            public int AggregateVolume { get; set; }
            #endregion
            #endregion

            #region BooleanSettings

            [XmlElement]
            public bool TradeSoundsEnabled { get; set; }
            [XmlElement]
            public bool AlertSoundsEnabled { get; set; }
            [XmlElement]
            public bool VolumeControlEnabled { get; set; }
            
            /// <summary>
            /// In this file it is read only by UpgradeToNewSoundOptions, to switch older entries to
            /// inside-market squawk.
            /// </summary>
            [XmlElement]
            public bool NewBidAskEnabled { get; set; }
            [XmlElement]
            public bool NewPriceOnlyEnabled { get; set; }
            [XmlElement]
            public bool StereoSelected { get; set; }
            [XmlElement]
            public bool MonoSelected { get; set; }
            [XmlElement]
            public bool LeftSpeakerSelected { get; set; }
            [XmlElement]
            public bool VolumeAtPriceEnabled { get; set; }
            [XmlElement]
            public bool VolumeInTimeEnabled { get; set; }
            [XmlElement]
            public bool SmartVolumeEnabled { get; set; }
            [XmlElement]
            public bool AggregateVolumeEnabled { get; set; }
            [XmlElement]
            public bool BidAskPitchEnabled { get; set; }
            [XmlElement]
            public bool AutoCenterEnabled { get; set; }
            [XmlElement]
            public bool AlwaysOnTop { get; set; }
            #endregion

            #region Window Settings
            [XmlElement]
            public string Name { get; set; }
            [XmlElement]
            public string Symbol { get; set; }
            [XmlElement]
            public Dimensions Dimensions { get; set; }
            #endregion

            #region Collections
            /// <summary>
            /// Alert prices are serialized as AlertPrice elements inside UserAlerts.
            /// </summary>
            [XmlArray("UserAlerts"), XmlArrayItem(typeof(double), ElementName = "AlertPrice")]
            public List<double> AlertsList { get; set; }
            [XmlArray("GridLayout"), XmlArrayItem(typeof(MainForm.ColumnOrderItem), ElementName = "Column")]
            public List<MainForm.ColumnOrderItem> DataGridLayout { get; set; }
            [XmlArray("LocalHotkeys"), XmlArrayItem(typeof(HotkeySerializable), ElementName = "Hotkey")]
            public List<HotkeySerializable> LocalHotkeys { get; set; }
            #endregion

            #endregion

        }

        /// <summary>
        /// Window position and size, copied from the form's Top, Left, Height and Width by
        /// GetSettingsCollection.
        /// </summary>
        [Serializable]
        public class Dimensions
        {
            public int Top { get; set; }
            public int Left { get; set; }
            public int Height { get; set; }
            public int Width { get; set; }
        }
    }
}
