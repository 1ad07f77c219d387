/*
 * Windows hotkey modifier flags and the hotkey message id.
 */
namespace DorvoLor.Lib
{
    public static class Constants 
    {
        public const int NOMOD = 0x0000;
        /// <summary>
        /// Distinct bits combine with OR, e.g. CTRL | SHIFT is 0x0006.
        /// </summary>
        public const int ALT = 0x0001;
        public const int CTRL = 0x0002;
        public const int SHIFT = 0x0004;
        public const int WIN = 0x0008;

        // windows message id for hotkey
        public const int WM_HOTKEY_MSG_ID = 0x0312;
    }
}
