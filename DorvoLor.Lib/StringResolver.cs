using System.Collections.Generic;

using DorvoLor.Lib.Properties;

namespace DorvoLor.Lib
{
    /// <summary>
    /// String table of the library: texts, names and keys the code looks up by id.
    /// Where the same text is also a constant elsewhere (tune names, default settings name) the constant is used.
    /// </summary>
    internal static class StringResolver
    {
        private static readonly Dictionary<int, string> Strings = new Dictionary<int, string>
        {
            #region Hotkey actions (names of GlobalHotkey; GlobalHotkeyRegister switches on the same names)

            { -1267779608, "Center" },
            { -1267779764, "Mute" },
            { -1267791656, "Acknowledge" },
            { -1267780050, "Reset VP" },
            { -1267784703, "Hotkey pressed: {0}" },

            #endregion

            #region GlobalHotkeyRegister log

            { -1267786163, "Hotkey registered: {0} {1}" },
            { -1267786052, "Hotkey new hotkey registered: {0} {1}" },
            { -1267786001, "Hotkey registration failed: {0} {1}" },
            { -1267786026, "Hotkey unregistered: {0} {1}" },
            { -1267786493, "Hotkey unregister failed: {0} {1}" },
            { -1267786428, "Global hotkey pressed: {0}" },

            #endregion

            #region Licence (application info keys and levels)

            // Keys of the application info; About reads Major, Release_, RemainingDays_, LicenseType_; OpenHelpLink reads Major (the install key).
            { -1267788002, "Major" },
            { -1267788027, "Release_" },
            { -1267788016, "RemainingDays_" },
            { -1267787929, "LicenseType_" },
            { -1267787957, "LicenseLevel" },
            { -1267790453, "ContactEmail" },
            { -1267784296, "AccessProLevelData" },

            // Licence levels (distinct; "Trial" turns the sound features off).
            { -1267778950, "Professional" },
            { -1267787940, "Licensed" },
            { -1267784313, "Trial" },

            { -1267781398, "License check aborted" },

            #endregion

            #region Settings

            { -1267783982, Resources.PriceSquawkSettings_BuildXmlSettings_DefaultSettings },
            // Version of the settings written by this build; must not contain "5.0." (those are upgraded on load).
            { -1267784270, "5.1.0" },
            { -1267772707, "Settings" },
            { -1267783475, "VolumeSettings" },
            { -1267772815, "AlertAdded" },
            { -1267772861, "AlertRemoved" },

            #endregion

            #region Price grid

            // Column names of the price grid (price, alert check box).
            { -1267782445, "ColumnPrice" },
            { -1267772753, "ColumnAlert" },
            { -1267772187, "Courier New" },
            { -1267773326, "DoubleBuffered" },

            // Price formatting: 32nds/64ths zero padding and decimal separators.
            { -1267772740, "'0" },
            { -1267772745, "'00" },
            { -1267772791, "." },
            { -1267772800, "," },

            #endregion

            #region Sounds

            // Default trade sounds (ask, bid).
            { -1267784278, "Buy Female" },
            { -1267784263, "Sell Female" },

            // Prefix of the soundfont preset items in the sound boxes; the rest is the alertLookups key.
            { -1267782400, " - " },
            // Field separator of the soundfont preset lines.
            { -1267777033, "|" },

            // Speaker values; left + right speaker gives the channel levels.
            { -1267784375, "Bid" },
            { -1267784381, "Ask" },
            { -1267779750, "Off" },
            { -1267773013, "BidBid" },
            { -1267772994, "BidOff" },
            { -1267773044, "AskBid" },
            { -1267773053, "AskAsk" },
            { -1267773034, "AskOff" },
            { -1267772956, "OffBid" },
            { -1267772934, "OffAsk" },
            { -1267772984, "OffOff" },

            // Tunes of ScheduleTradeEvent.
            { -1267782212, TuneBitmapConstants.BufferTuneFileD4 },
            { -1267782246, TuneBitmapConstants.BufferTuneFileClock1 },
            { -1267782218, TuneBitmapConstants.BufferTuneFileClock2 },
            { -1267782265, TuneBitmapConstants.BufferTuneFileB3 },

            // Audio configuration keys and log.
            { -1267772167, "AudioBufferSize" },
            { -1267772218, "AudioUpdatePeriod" },
            { -1267772635, "CpuThrottle" },
            { -1267772659, "Audio device configured." },
            { -1267772575, "Audio device configuration failed." },

            { -1267773133, "Channel {0} for Global Volume Channel on Device {1} has been closed." },
            { -1267773075, "Channel {0} for Music Bid Channel on Device {1} has been closed." },
            { -1267773105, "Channel {0} for Music Ask Channel on Device {1} has been closed." },

            // Scheduled and session times.
            { -1267772577, "Invalid time '{0}'. Use 24 hour time HH:mm, separated by commas." },
            { -1267772485, "Invalid Time" },

            #endregion

            #region Speech (names of the voice sounds of the soundfont)

            // Suffix of the male voice sounds; number format of spoken numbers.
            { -1267791308, " Male" },
            { -1267782415, "0" },

            // Words after a spoken price.
            { -1267782164, "Offer" },
            { -1267782456, "Figure" },
            { -1267782436, "Figure Male" },
            { -1267782420, "Handle Female" },
            { -1267782429, "Handle Male" },
            { -1267782880, "" },
            { -1267782856, "00" },
            { -1267782862, "50" },
            { -1267782908, "25" },

            // Inside market events (female, male).
            { -1267782176, "NewBid Female" },
            { -1267782153, "NewBid Male" },
            { -1267782202, "NewOffer Female" },
            { -1267782185, "NewOffer Male" },
            { -1267782624, "BidPulled Female" },
            { -1267782608, "BidPulled Male" },
            { -1267782628, "OfferPulled Female" },
            { -1267782546, "OfferPulled Male" },
            { -1267782540, "BidTaken Female" },
            { -1267782587, "BidTaken Male" },
            { -1267782570, "OfferLifted Female" },
            { -1267782496, "OfferLifted Male" },
            // The 'Bid/Ask' announcement: PlaySquawk skips names starting "EBA" unless Enable 'Bid/Ask' Alert is on.
            { -1267782514, "EBA Female" },
            { -1267782499, "EBA Male" },

            #endregion

            #region Options (property grid labels, messages)

            { -1267771528, "Device Name" },
            { -1267771574, "Sound Mode" },
            { -1267771563, "Soundfont Path" },
            { -1267771488, "Inside View" },
            { -1267771507, "Global Volume Level" },
            { -1267771497, "Squawk Mode" },
            { -1267771423, "Minimum Multiplier" },
            { -1267771448, "Middle Multiplier" },
            { -1267771440, "Maximum Multiplier" },
            { -1267772238, "Auto Volume Settings" },

            // Sound name options, checked against the sound list.
            { -1267771826, "Hit Alert Sound" },
            { -1267771823, "Above Ask Sound" },
            { -1267771713, "Below Bid Sound" },
            { -1267771769, "Bid Alert Sound" },
            { -1267771667, "Price Alert Sound" },
            { -1267771649, "Alert Sound" },
            { -1267771701, "Warning Sound" },
            { -1267771695, "Volume Alert Sound" },
            { -1267771946, "'{0}' is not in your sound effect list, so it cannot be used for {1}." },

            // Bid and ask sounds chosen when Inside View is turned on.
            { -1267771934, " - Sell Female" },
            { -1267771960, " - Buy Female" },

            { -1267784414, "; " },
            { -1267772097, "MIDI output device '{0}' not found. Installed devices: {1}" },
            { -1267772034, "MIDI output device selected: " },
            // A device name "stream:<file>" plays that file as a stream.
            { -1267772073, "stream" },
            { -1267772265, "stream:" },
            { -1267771996, "Device Name is a stream while Sound Mode is not External: the stream is loaded instead." },
            { -1267772021, "Soundfont changed to: " },

            #endregion

            #region Help window

            { -1267787951, "https://support.example/" },
            { -1267787892, "https://support.example/" },

            // HelpConfig: control names.
            { -1267792670, "HelpConfig" },
            { -1267787368, "spacerLabel" },
            { -1267792451, "sectionLabel1" },
            { -1267792573, "sectionLabel2" },
            { -1267787002, "sectionLabel4" },
            { -1267787282, "sectionLabel5" },
            { -1267786602, "sectionLabel6" },
            { -1267787330, "sectionLabel7" },
            { -1267792346, "keyLabel1" },
            { -1267792105, "keyLabel3" },
            { -1267787522, "keyLabel4" },
            { -1267787652, "keyLabel7" },
            { -1267786880, "keyLabel6" },
            { -1267792582, "descriptionLabel1" },
            { -1267792212, "descriptionLabel2" },
            { -1267792240, "descriptionLabel3" },
            { -1267792376, "descriptionLabel4" },
            { -1267792885, "descriptionLabel5" },
            { -1267792723, "descriptionLabel6" },
            { -1267792016, "descriptionLabel7" },
            { -1267791979, "descriptionLabel8" },
            { -1267788599, "descriptionLabel10" },
            { -1267787686, "descriptionLabel11" },
            { -1267787324, "descriptionLabel12" },
            { -1267786882, "descriptionLabel14" },
            { -1267787744, "descriptionLabel15" },
            { -1267786547, "descriptionLabel16" },
            { -1267787497, "descriptionLabel17" },
            { -1267787052, "descriptionLabel18" },
            { -1267786646, "descriptionLabel19" },
            { -1267786275, "descriptionLabel20" },
            { -1267787088, "descriptionLabel21" },
            { -1267787159, "descriptionLabel22" },

            // HelpConfig: texts, top to bottom.
            { -1267792461, "Named Settings" },
            { -1267792632, "Pick a name in the settings list to load its saved window and sounds." },
            { -1267792222, "Save, Save As, Update, Delete and Import manage the saved settings." },
            { -1267792559, "Options" },
            { -1267792154, "The Options window holds every setting, grouped by category; the setting" },
            { -1267792354, "selected is described at the bottom of the window." },
            { -1267792835, "Global Hotkeys" },
            { -1267792871, "Hotkeys set in the Hotkeys window act on the PriceSquawk windows even" },
            { -1267792733, "when another program has the focus. Each runs one of these actions:" },
            { -1267792332, "Center" },
            { -1267792058, "Centre the price ladder on the current price." },
            { -1267791893, "The ladder also centres itself when Auto Center is on." },
            { -1267792428, "Mute" },
            { -1267792509, "Turn all the sounds of the window off, or on again." },
            { -1267792022, "Acknowledge" },
            { -1267787562, "Quiet the price alerts for the Acknowledge Timeout (seconds)." },
            { -1267787572, "Reset VP" },
            { -1267787607, "Reset the volume profile: volume is counted again from now." },
            { -1267787302, "Session Times in Options reset it at set times (HH:mm, comma separated)." },
            { -1267787259, "Alert column" },
            { -1267786761, "Tick the alert box of a price row to sound an alert at that price." },
            { -1267786858, "Speakers L / R" },
            { -1267786931, "Play the bid, the ask or nothing (Off) on each speaker in stereo." },
            { -1267787662, "Volume alerts" },
            { -1267787722, "Sound when the volume reaches the minimum, middle or maximum level." },
            { -1267786988, "Volume Mode" },
            { -1267786557, "How volume is measured for the volume alerts and sound levels." },
            { -1267787268, "Squawk" },
            { -1267787419, "Announce the inside market (bid taken, offer lifted...) or the price," },
            { -1267787478, "in speech or in tones, as set under Squawk Settings in Options." },
            { -1267786524, "Scheduled Alerts" },
            { -1267786632, "Alert Times in Options play the alert sound at those times (HH:mm)," },
            { -1267786285, "with a warning sound the set number of minutes before." },
            { -1267787380, "Sound Device" },
            { -1267787130, "Sound Mode and Device Name in Options choose the MIDI output" },
            { -1267787137, "that the notes and alerts are played on." },

            #endregion

            #region Designer (fonts, control names shared by LicensedControl and HelpConfig)

            { -1267786611, "Microsoft Sans Serif" },
            { -1267788430, "label430" },
            { -1267788747, "label747" },
            { -1267788292, "label292" },
            { -1267788680, "label680" },
            { -1267788563, "label563" },

            #endregion

            #region LicensedControl

            { -1267779219, "LicensedControl" },
            { -1267779001, "Authorized" },
            { -1267788301, "Install Key:" },
            { -1267778897, "lbInstallKey" },
            { -1267778881, "" },
            { -1267778939, "Customer Name:" },
            { -1267778922, "lbCustomerName" },
            { -1267778823, "" },
            { -1267778880, "Trial Expires:" },
            { -1267779282, "lbTrialExpires" },
            { -1267779269, "" },
            { -1267788479, "License Type:" },
            { -1267779323, "lbLicenseType" },
            { -1267788358, "" },
            { -1267789039, "button1" },
            { -1267788957, "OK" },
            { -1267788937, "button2" },
            { -1267788986, "Copy" },

            #endregion
        };

        public static string ResolveString(int id)
        {
            return Strings[id];
        }
    }
}
