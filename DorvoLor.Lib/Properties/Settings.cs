namespace DorvoLor.Lib.Properties
{
    /// <summary>
    /// Application settings of the library (the settings designer's class, written out by hand).
    /// The licence keyset values are neutral placeholders: no licence key is made here. LicenseUrl points at this
    /// machine, where no licence service answers, so a trial licence request is refused.
    /// An applicationSettings section "DorvoLor.Lib.Properties.Settings" in the program's .config overrides them.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("none")]
        public string Password
        {
            get { return ((string)(this["Password"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("none")]
        public string KeysetName
        {
            get { return ((string)(this["KeysetName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("none")]
        public string ValidationCode
        {
            get { return ((string)(this["ValidationCode"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("none")]
        public string FactorCode
        {
            get { return ((string)(this["FactorCode"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731/PSDemoService.asmx")]
        public string LicenseUrl
        {
            get { return ((string)(this["LicenseUrl"])); }
        }
    }
}
