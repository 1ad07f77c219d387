using System;

namespace DorvoLor.Lib
{
    /// <summary>
    /// Storable form of a GlobalHotkey, kept in the user settings.
    /// </summary>
    [Serializable]
    public class HotkeySerializable
    {
        /// <summary> Action the hotkey runs (Center, Mute, Acknowledge, Reset VP). </summary>
        public string Name { get; set; }

        /// <summary> Key sequence, e.g. Ctrl+Alt+C. </summary>
        public string Sequence { get; set; }
    }
}
