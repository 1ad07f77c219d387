/*
 * Holds the library's fixed texts as compile-time string constants, with no state and nothing to
 * initialise, so they can be read in any order. The licensing group has property names, user
 * prompts, platform names and status labels. The settings group has the settings entry name, the
 * default version and messages about loading or upgrading a settings file. A few values are
 * composite format strings whose {0} and {1} are filled with string.Format.
 */
namespace DorvoLor.Lib.Properties
{
    /// <summary>
    /// String resources of the library: licensing messages and property names, and the settings file texts.
    /// </summary>
    internal static class Resources
    {
        #region Licensing

        /// <summary>
        /// Three fixed failure labels with no placeholders, so they are used as they stand.
        /// </summary>
        internal const string Thread_Abort_Exception_ID = "Thread Abort Exception";
        internal const string Get_License_Instance_Exception_ID = "Get License Instance Exception";
        internal const string Get_License_Key_Web_Exception_ID = "Get License Key Web Exception";

        // Names of the licence property bag entries (PsLicense reads "Platform").
        internal const string Platform_ID = "Platform";
        /// <summary>
        /// These values act as keys, so changing one means any entry written or looked up under the
        /// old text no longer matches.
        /// </summary>
        internal const string PS_Version_ID = "PSVersion";
        internal const string Product_Name_ID = "ProductName";
        internal const string Pro_Registration_Expiry_ID = "ProRegistrationExpiry";
        internal const string First_Time_Check_ID = "FirstTimeCheck";
        internal const string Professional_ID = "Professional";

        /// <summary>
        /// A single space is kept as a named constant next to the fallback word for an unknown
        /// value.
        /// </summary>
        internal const string Unknown_ID = "Unknown";
        internal const string Space_ID = " ";

        // Order page; the machine id is appended.
        internal const string Base_DorvoLor_Website_ID = "https://www.tickertone.example/order?id=";

        internal const string Get_License_Key_Pro_Registration_Millenium_Cleared_ID = "Pro registration expiry cleared.";
        /// <summary>
        /// Needs two arguments, the current time and the expiry; string.Format throws
        /// FormatException if it gets fewer, and with both it gives "...grace period. Now:
        /// &lt;now&gt; Expiry: &lt;expiry&gt;".
        /// </summary>
        internal const string Get_License_Key_Pro_Registration_In_Grace_Period_ID = "Pro registration in grace period. Now: {0} Expiry: {1}";
        internal const string Get_License_Key_First_Time_Pro_Registration_ID = "First time pro registration. Now: {0} Expiry: {1}";
        /// <summary>
        /// Only {0} is filled here, so one argument is enough.
        /// </summary>
        internal const string Get_License_Key_First_Time_Pro_Registration_Successful_ID = "First time pro registration successful: {0}";

        internal const string You_have_been_converted_back_to_a_trial_user_ID = "You have been converted back to a trial user.";
        internal const string Do_you_wish_to_re_register_ID = "Do you wish to re-register?";
        internal const string Your_license_has_expired_ID = "Your license has expired";
        internal const string Unable_to_open_the_order_page_ID = "Unable to open the order page.";
        /// <summary>
        /// Ends with a colon because the machine id is shown after it.
        /// </summary>
        internal const string Your_machine_ID = "Your machine ID (copied to the clipboard):";
        internal const string Please_contact_support_for_assistance = "Please contact support for assistance.";
        internal const string ERROR_ID = "ERROR";

        // Platform names sent with a trial licence request.
        internal const string X64_Platofrm_ID = "X64";
        /// <summary>
        /// These names are matched as exact text, so a change in case or spacing makes them
        /// different values.
        /// </summary>
        internal const string X86_Platofrm_ID = "X86";
        internal const string IIS_APP_Platofrm_ID = "IIS APP";
        internal const string IIS_API_Platofrm_ID = "IIS API";
        internal const string IIS_WCF_Platofrm_ID = "IIS WCF";
        /// <summary>
        /// Filling {0} with a platform name such as "X86" appends it after a space to the fixed
        /// prefix.
        /// </summary>
        internal const string AppName_Platform_Format_ID = "PriceSquawk {0}";

        /// <summary>
        /// {0} takes the retry count; with 2 the text reads "License validation failed, retry 2".
        /// </summary>
        internal const string Validation_Failed_Retry_ID = "License validation failed, retry {0}";
        /// <summary>
        /// A heading, followed by the possible outcome labels for a validation.
        /// </summary>
        internal const string Validation_Status_ID = "Validation Status";
        internal const string Successful_ID = "Successful";
        internal const string License_Expired_ID = "License Expired";
        internal const string Wrong_Product_ID = "Wrong Product";
        internal const string Not_Activated_ID = "Not Activated";
        internal const string Invalid_ID = "Invalid";
        internal const string Unknown_Error_ID = "Unknown Error";
        internal const string PS_License_Authentication_ID = "PS License Authentication";
        /// <summary>
        /// Outcomes of an update; "Already Current" pairs with the longer up-to-date message.
        /// </summary>
        internal const string PS_License_Update_Successful_ID = "PS License Update Successful";
        internal const string PS_License_Update_Failed_ID = "PS License Update Failed";
        internal const string License_information_already_up_to_date_ID = "License information already up to date";
        internal const string Already_Current_ID = "Already Current";

        #endregion

        #region Settings file

        // Name of the protected settings entry; StringResolver gives the same name to the form.
        internal const string PriceSquawkSettings_BuildXmlSettings_DefaultSettings = "Default Settings";

        // Version of a settings file that has none; versions containing "5.0." are upgraded on load.
        internal const string PriceSquawkSettings_PriceSquawkSettings_5_0_0 = "5.0.0";

        /// <summary>
        /// Messages shown while an older settings file is brought to the current format.
        /// </summary>
        internal const string SettingsHandler_UpgradeToCurrentVersion_Upgrading_Settings_to_Latest_Version = "Upgrading Settings to Latest Version";
        internal const string SettingsHandler_UpgradeSettings_Updating_Configuration_Settings_to_Newer_Soundfont = "Updating Configuration Settings to Newer Soundfont";
        internal const string SettingsHandler_UpgradeToNewSoundOptions_Updated_Sound_Options_for_New_Volume_Sound_Systems = "Updated Sound Options for New Volume Sound Systems";
        /// <summary>
        /// Two parts of the same failure: the first is the message, the second a short title.
        /// </summary>
        internal const string SettingsHandler_OpenSettingsFromXml_File_Format_Invalid__No_Settings_Loaded = "File Format Invalid. No Settings Loaded";
        internal const string SettingsHandler_OpenSettingsFromXml_Invalid_File = "Invalid File";

        #endregion
    }
}
