using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;

namespace DorvoLor.Lib.Tests
{
    public class ResourceTests
    {
        // The default ApplicationSettings.XML (written by SettingsHandler when the file is missing) must load as the
        // settings class and carry this build's version: an older version is upgraded on every load, and a version
        // containing "5.0." resets the sound mode of every saved setting.
        [Fact]
        public void DefaultSettingsXmlLoadsAsCurrentVersion()
        {
            var xml = (string)typeof(SettingsHandler).Assembly.GetType("DorvoLor.Lib.MainFormResources")
                .GetMethod("GetDefaultSettingsXml", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

            var settings = (SettingsHandler.PriceSquawkSettingsClass)new XmlSerializer(typeof(SettingsHandler.PriceSquawkSettingsClass))
                .Deserialize(new StringReader(xml));

            Assert.Equal(MainForm.PsVersion, settings.Version);
            Assert.DoesNotContain("5.0.", settings.Version);
            Assert.Empty(settings.SettingsList);
        }
    }
}
