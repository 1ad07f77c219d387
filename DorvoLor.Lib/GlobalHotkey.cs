using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    /// <summary>
    /// A system-wide hotkey (user32 RegisterHotKey); Windows sends WM_HOTKEY with its ID to the form it is registered for.
    /// </summary>
    public class GlobalHotkey
    {
        private const int MOD_ALT = 0x0001;
        private const int MOD_CONTROL = 0x0002;
        private const int MOD_SHIFT = 0x0004;

        private static readonly SimpleLogger logger = new SimpleLogger();

        private readonly IntPtr hWnd;
        private readonly string sequence;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Creates the hotkey for a key sequence such as "Ctrl+Alt+C"; a sequence that cannot be read leaves Key 0 and the hotkey never registers.
        /// </summary>
        public GlobalHotkey(string sequence, IntPtr form, string name)
        {
            hWnd = form;
            Name = name;
            this.sequence = sequence;

            try
            {
                var keys = (Keys)(new KeysConverter().ConvertFromInvariantString(sequence) ?? Keys.None);
                var keyCode = keys & Keys.KeyCode;

                if (keyCode != Keys.ControlKey && keyCode != Keys.ShiftKey && keyCode != Keys.Menu)
                {
                    Key = (int)keyCode;
                    Modifier = ((keys & Keys.Alt) == Keys.Alt ? MOD_ALT : 0)
                               | ((keys & Keys.Control) == Keys.Control ? MOD_CONTROL : 0)
                               | ((keys & Keys.Shift) == Keys.Shift ? MOD_SHIFT : 0);
                    this.sequence = new KeysConverter().ConvertToInvariantString(keys);
                }
            }
            catch (Exception)
            {
                logger.AddLog(LogEntryType.Warning, string.Format("Hotkey sequence '{0}' ({1}) could not be read.", sequence, name));
            }

            ID = (Modifier << 8) | Key;
        }

        public string Name { get; private set; }

        public int Modifier { get; private set; }

        public int Key { get; private set; }

        public int ID { get; private set; }

        public IntPtr GetForm()
        {
            return hWnd;
        }

        public string GetKeySequence()
        {
            return sequence;
        }

        /// <summary>
        /// Registers the hotkey with the system; false when the sequence was not read, the key is taken, or the OS has no global hotkeys.
        /// </summary>
        public bool Register()
        {
            try
            {
                if (Key == 0)
                {
                    return false;
                }

                return RegisterHotKey(hWnd, ID, Modifier, Key);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                return false;
            }
        }

        public bool Unregister()
        {
            try
            {
                return UnregisterHotKey(hWnd, ID);
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                return false;
            }
        }
    }
}
