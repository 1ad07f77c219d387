namespace DorvoLor.UI
{
    /// <summary>
    /// Message keys, settings element names and formats used by Host
    /// </summary>
    internal static class ResourceStringLoader
    {
        internal static string GetString(int id)
        {
            switch (id)
            {
                case 956719360: return "6";
                case 956719376: return "88";
                case 956719384: return "7";
                case 956719398: return "alertSubPort";
                case 956719436: return "settingsMetaPort";
                case 956719515: return "Unable to read saved settings; using defaults.";
                case 956719591: return "87";
                case 956719606: return "86";
                case 956720150: return "SETTINGS";
                case 956720263: return "{2}={1}{0}";
                case 956720278: return " ";
                case 956720313: return "|";
                case 956720391: return "ExpiryDate";
                case 956720436: return "Symbol";
                case 956720543: return "1";
                case 956720626: return "Remove";
                case 956720944: return "Ticker={0}|GenericSymbol={0}|ExpiryDate={1}";
                case 956720965: return "LoggingLevel";
                case 956720993: return "BaseIp";
                case 956721006: return "tcp://";
                case 956721012: return "BasePort";
                default: return string.Empty;
            }
        }
    }
}
