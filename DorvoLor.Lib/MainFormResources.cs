using System.Drawing;

namespace DorvoLor.Lib
{
    /// <summary>
    /// Image and text resources of the main window. The images are blank placeholders (the original art is not here).
    /// </summary>
    internal static class MainFormResources
    {
        /// <summary>Image of the sort, reset volume and clear volume buttons.</summary>
        internal static Bitmap GetToolButtonBitmap()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>Image of the play/action buttons while the sound is muted.</summary>
        internal static Bitmap GetMutedBitmap()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>Image of the play/action buttons while the sound is on.</summary>
        internal static Bitmap GetSoundOnBitmap()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Default ApplicationSettings.XML (SettingsHandler.PriceSquawkSettingsClass): written when the file is missing
        /// and used as the template on a version upgrade. It has no settings entry: the form adds its
        /// "Default Settings" entry from its own state on first load.
        /// </summary>
        internal static string GetDefaultSettingsXml()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                   "<ApplicationSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n" +
                   "  <Version>" + StringResolver.ResolveString(-1267784270) + "</Version>\r\n" +
                   "  <UserSettings />\r\n" +
                   "  <GlobalHotkeys />\r\n" +
                   "</ApplicationSettings>\r\n";
        }
    }
}
