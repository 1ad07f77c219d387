/*
 * Keeps one process-wide table of system hotkeys, keyed by hotkey ID and bound to the first of a
 * list of window handles, and forwards each press to every listed window. The first handle added
 * loads the saved hotkey settings and registers them against itself, switching to that window's UI
 * thread when needed. Removing that handle unregisters its hotkeys and registers the saved set
 * again on the next handle in the list. Lookups, runtime additions and removals all work on the
 * shared dictionary. A press is mapped by hotkey name to a MainForm method, which is queued with
 * BeginInvoke on each window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Logging = DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
	public sealed class GlobalHotkeyRegister
	{
		/// <summary>
		/// Two hotkeys are equal when name, modifier and key all match; the hash XORs modifier, key
		/// and the name's hash, so equal hotkeys hash alike.
		/// </summary>
		public class GHKNameSequenceComparer : IEqualityComparer<GlobalHotkey>
		{
			public bool Equals(GlobalHotkey x, GlobalHotkey y)
			{
				if (x.Name == y.Name && x.Modifier == y.Modifier)
				{
					return x.Key == y.Key;
				}
				return false;
			}

			public int GetHashCode(GlobalHotkey obj)
			{
				return obj.Modifier ^ obj.Key ^ obj.Name.GetHashCode();
			}
		}

		private static readonly Logging.SimpleLogger _logger;

		private static readonly GlobalHotkeyRegister _instance;

		/// <summary>
		/// Handles in the order they were added; index 0 takes over the hotkeys when the current
		/// owner is removed.
		/// </summary>
		private static List<IntPtr> _forms;

		/// <summary>
		/// Handle the current hotkeys are registered against; RegisterNewHotkey also binds new
		/// hotkeys to it.
		/// </summary>
		private static IntPtr _firstForm;

		/// <summary>
		/// Keyed by GlobalHotkey.ID, the same value GlobalHotkeyPressed receives.
		/// </summary>
		private static Dictionary<int, GlobalHotkey> _hotkeyRegister;

		private static object _syncRoot;

		public static GlobalHotkeyRegister Instance => _instance;

		static GlobalHotkeyRegister()
		{
			_logger = new Logging.SimpleLogger();
			_instance = new GlobalHotkeyRegister();
			_forms = new List<IntPtr>();
			_firstForm = IntPtr.Zero;
			_hotkeyRegister = new Dictionary<int, GlobalHotkey>();
			_syncRoot = new object();
		}

		/// <summary>
		/// The owner is recorded before anything else, so later RegisterNewHotkey calls target this
		/// handle even while registration waits on BeginInvoke. Settings are read on the caller's
		/// thread and passed along. If the handle maps to no Control, nothing is registered, but
		/// _firstForm is still updated.
		/// </summary>
		private void RegisterHotkeyExtracted(IntPtr formHandle)
		{
			try
			{
				_firstForm = formHandle;
				SettingsHandler.PriceSquawkSettingsClass dorvoLorSavedXmlSettings = SettingsHandler.GetPriceSquawkSavedXmlSettings();
				Control control = Control.FromHandle(formHandle);
				if (control != null)
				{
					if (control.InvokeRequired)
					{
						control.BeginInvoke((MethodInvoker)delegate
						{
							RegisterHotkeyExtracted(formHandle, dorvoLorSavedXmlSettings);
						});
					}
					else
					{
						RegisterHotkeyExtracted(formHandle, dorvoLorSavedXmlSettings);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// A hotkey whose Register returns false is skipped without logging; registered ones are
		/// added by ID. An exception ends the loop and keeps the hotkeys already added.
		/// </summary>
		private static void RegisterHotkeyExtracted(IntPtr sourcePtr, SettingsHandler.PriceSquawkSettingsClass settings)
		{
			try
			{
				foreach (HotkeySerializable current in settings.GlobalHotkeys)
				{
					GlobalHotkey globalHotkey = new GlobalHotkey(current.Sequence, sourcePtr, current.Name);
					if (globalHotkey.Register())
					{
						_logger.AddLog(Logging.LogEntryType.Debug, string.Format(StringResolver.ResolveString(-1267786163), current.Sequence, sourcePtr));
						_hotkeyRegister.Add(globalHotkey.ID, globalHotkey);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
		}

		public void RegisterNewForm(IntPtr formHandle)
		{
			try
			{
				lock (_syncRoot)
				{
					_forms.Add(formHandle);
					// Only the first handle triggers registration; later windows get presses
					// through the loop in GlobalHotkeyPressed without registrations of their own.
					if (_forms.Count == 1)
					{
						RegisterHotkeyExtracted(formHandle);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
		}

		public void DeregisterForm(IntPtr formHandle)
		{
			try
			{
				lock (_syncRoot)
				{
					_forms.Remove(formHandle);
					UnregisterSingleForm(formHandle);
					// Example with handles A then B: removing A unregisters A's hotkeys and
					// registers the saved set on B; removing B while A still owns the hotkeys only
					// removes B from the list.
					if (formHandle == _firstForm && _forms.Count > 0)
					{
						RegisterHotkeyExtracted(_forms[0]);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void UnregisterSingleForm(IntPtr formHandle)
		{
			try
			{
				// ToList takes a snapshot, because UnregisterHotkey removes entries from the
				// dictionary being enumerated.
				foreach (GlobalHotkey item in _hotkeyRegister.Values.Where(delegate(GlobalHotkey e)
				{
					IntPtr form = e.GetForm();
					return form == formHandle;
				}).ToList())
				{
					UnregisterHotkey(item);
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// Returns the key sequence of the first hotkey whose name matches exactly; on no match or
		/// an error, sequence stays empty and the result is false.
		/// </summary>
		public bool Lookup(string hotkey, out string sequence)
		{
			sequence = string.Empty;
			try
			{
				GlobalHotkey globalHotkey = _hotkeyRegister.Values.FirstOrDefault((GlobalHotkey e) => e.Name.Equals(hotkey));
				if (globalHotkey != null)
				{
					sequence = globalHotkey.GetKeySequence();
					return true;
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
			return false;
		}

		public bool RegisterNewHotkey(string sequence, string name)
		{
			try
			{
				// The new hotkey is bound to _firstForm, which is IntPtr.Zero until a form has
				// been registered.
				GlobalHotkey hk = new GlobalHotkey(sequence, _firstForm, name);
				if (hk.Register())
				{
					_hotkeyRegister.Add(hk.ID, hk);
					_logger.AddLog(Logging.LogEntryType.Debug, string.Format(StringResolver.ResolveString(-1267786052), sequence, _firstForm));
					// Only after the new hotkey registers are other hotkeys with the same name
					// unregistered, so it replaces them; if Register fails, the old bindings stay.
					foreach (GlobalHotkey item in _hotkeyRegister.Values.Where((GlobalHotkey e) => e.Name == name && e.ID != hk.ID).ToList())
					{
						UnregisterHotkey(item);
					}
					return true;
				}
				_logger.AddLog(Logging.LogEntryType.Error_Critical, string.Format(StringResolver.ResolveString(-1267786001), sequence, _firstForm));
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
			return false;
		}

		public bool UnregisterHotkey(string sequence, string name)
		{
			try
			{
				// Each pair is cast to a nullable, so FirstOrDefault yields null rather than a
				// default pair when nothing matches both sequence and name.
				KeyValuePair<int, GlobalHotkey>? keyValuePair = Enumerable.Where(_hotkeyRegister, delegate(KeyValuePair<int, GlobalHotkey> e)
				{
					if (e.Value.GetKeySequence().Equals(sequence))
					{
						return e.Value.Name.Equals(name);
					}
					return false;
				}).Select((KeyValuePair<int, GlobalHotkey> e) => (KeyValuePair<int, GlobalHotkey>?)e).FirstOrDefault();
				if (keyValuePair.HasValue)
				{
					KeyValuePair<int, GlobalHotkey> valueOrDefault = keyValuePair.GetValueOrDefault();
					return UnregisterHotkey(valueOrDefault.Value);
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
			return false;
		}

		private bool UnregisterHotkey(GlobalHotkey hk)
		{
			try
			{
				// If Unregister fails, the entry stays in the table and false is returned.
				if (hk.Unregister())
				{
					_hotkeyRegister.Remove(hk.ID);
					_logger.AddLog(Logging.LogEntryType.Debug, string.Format(StringResolver.ResolveString(-1267786026), hk.GetKeySequence(), hk.GetForm()));
					return true;
				}
				_logger.AddLog(Logging.LogEntryType.Error_Critical, string.Format(StringResolver.ResolveString(-1267786493), hk.GetKeySequence(), hk.GetForm()));
				return false;
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
				return false;
			}
		}

		public void GlobalHotkeyPressed(int hotkeyID)
		{
			try
			{
				// An unknown ID leaves value null and the press is ignored.
				_hotkeyRegister.TryGetValue(hotkeyID, out var value);
				if (value != null)
				{
					_logger.AddLog(Logging.LogEntryType.Debug, string.Format(StringResolver.ResolveString(-1267786428), value.Name));
					foreach (IntPtr formHandle in _forms)
					{
						// Each action is queued with BeginInvoke, so it runs on that form's UI
						// thread without blocking the caller; names other than the four cases do
						// nothing.
						MainForm form = (MainForm)Control.FromHandle(formHandle);
						switch (value.Name)
						{
						case "Center":
							form.BeginInvoke(new MethodInvoker(form.CenterButtonClick));
							break;
						case "Mute":
							form.BeginInvoke(new MethodInvoker(form.GlobalMute));
							break;
						case "Acknowledge":
							form.BeginInvoke(new MethodInvoker(form.AcknowledgeAlerts));
							break;
						case "Reset VP":
							form.BeginInvoke(new MethodInvoker(form.ResetVp));
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// Removes only the first hotkey found with this name.
		/// </summary>
		public bool UnregisterHotkey(string name)
		{
			try
			{
				KeyValuePair<int, GlobalHotkey>? keyValuePair = (from e in _hotkeyRegister
					where e.Value.Name.Equals(name)
					select e).Select((KeyValuePair<int, GlobalHotkey> e) => (KeyValuePair<int, GlobalHotkey>?)e).FirstOrDefault();
				if (keyValuePair.HasValue)
				{
					KeyValuePair<int, GlobalHotkey> valueOrDefault = keyValuePair.GetValueOrDefault();
					return UnregisterHotkey(valueOrDefault.Value);
				}
			}
			catch (Exception ex)
			{
				_logger.AddLog(Logging.LogEntryType.Error_Critical, MethodBase.GetCurrentMethod(), ex);
			}
			return false;
		}
	}
}
