/*
 * Drives the form's sound output and its price ladder. InitializeSound is the entry point: it
 * stops both clocks, opens the output device, assigns the three MIDI channels, fills the sound
 * pickers, and then calls ScheduleSound to queue notes on midiClock. Scheduled callbacks and
 * repeat calls set CallbackFlag, and PlayPending records that a sequence is already queued. The
 * alertLookups table is filled by ParseLookupEntry and read by the schedulers, ResolveProgram and
 * SelectDefaultItems. The price grid is filled by FillPriceRows, either through ShowPrices (first
 * display) or RebuildPriceGrid (price change).
 */
namespace DorvoLor.Lib
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Threading;
	using System.Diagnostics;

	using DorvoLor.Logger.Logging;

	using Midi;

	public partial class MainForm : Form
	{
		private void ScheduleSound()
		{
			try
			{
				// While a sequence is already pending, nothing new is queued: the flag is raised
				// and the clock restarted if it was stopped, so repeated calls cannot stack up
				// duplicate notes.
				if (this.PlayPending)
				{
					this.CallbackFlag = true;
					if (!this.midiClock.IsRunning)
						this.midiClock.Start();
					return;
				}

				if (!SoundOutputDevice.Instance.MidiOutputDevice.IsOpen)
				{
					logger.AddLog(LogEntryType.Error, "Midi Output Device is not found. Check External Speakers, Soudfont Driver, Third Party Device settings, etc...");
					return;
				}

				// Only one of three sequences is queued. A loot-item sound is used only when
				// ActiveSoundMode is 11 and that lookup exists. Otherwise a party-horn sound is
				// used if present, or else a six-note phrase. Each branch ends with a callback
				// just after its last note.
				if (this.ActiveSoundMode == 11 && alertLookups.ContainsKey("LootItem"))
				{
					this.midiClock.Schedule(new Midi.ProgramChangeMessage(this.midiOutput, this.alertChannel, (Instrument)alertLookups["LootItem"].Program, 0f));
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.alertChannel, (Pitch)alertLookups["LootItem"].Note, options.GlobalVolume, 5f, this.midiClock, 100f));
					this.midiClock.Schedule(new Midi.CallbackMessage(this.OnScheduledCallback, 105f));
				}
				else if (alertLookups.ContainsKey("PartyHorn"))
				{
					this.midiClock.Schedule(new Midi.ProgramChangeMessage(this.midiOutput, this.alertChannel, (Instrument)alertLookups["PartyHorn"].Program, 0f));
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.alertChannel, (Pitch)alertLookups["PartyHorn"].Note, options.GlobalVolume, 5f, this.midiClock, 200f));
					this.midiClock.Schedule(new Midi.CallbackMessage(this.OnScheduledCallback, 205f));
				}
				else
				{
					// CNeg1 acts as the unset pitch here, so the phrase falls back to C4.
					if (this.currentPitch == Pitch.CNeg1)
						this.currentPitch = Pitch.C4;
					// The phrase goes root, +7, +14 semitones on the secondary channel, then +14,
					// +7, root on the primary channel. With NoteDuration 100, the notes start at
					// 0, 110, 210, 350, 460 and 560, and the callback fires at 660.
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.secondaryChannel, this.ToPitch((int)this.currentPitch), options.GlobalVolume, 0f, this.midiClock, this.NoteDuration));
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.secondaryChannel, this.ToPitch((int)this.currentPitch + 7), options.GlobalVolume, this.NoteDuration + 10, this.midiClock, this.NoteDuration));
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.secondaryChannel, this.ToPitch((int)this.currentPitch + 7 + 7), options.GlobalVolume, this.NoteDuration + this.NoteDuration + 10, this.midiClock, this.NoteDuration));
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.primaryChannel, this.ToPitch((int)this.currentPitch + 7 + 7), options.GlobalVolume, this.NoteDuration + this.NoteDuration + this.NoteDuration + 50, this.midiClock, this.NoteDuration));
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.primaryChannel, this.ToPitch((int)this.currentPitch + 7), options.GlobalVolume, this.NoteDuration + this.NoteDuration + this.NoteDuration + this.NoteDuration + 60, this.midiClock, this.NoteDuration));
					this.midiClock.Schedule(new Midi.NoteOnOffMessage(this.midiOutput, this.primaryChannel, this.ToPitch((int)this.currentPitch), options.GlobalVolume, this.NoteDuration + this.NoteDuration + this.NoteDuration + this.NoteDuration + this.NoteDuration + 60, this.midiClock, this.NoteDuration));
					this.midiClock.Schedule(new Midi.CallbackMessage(this.OnScheduledCallback, this.NoteDuration * 6 + 60));
				}
				// A second callback at time 0 raises CallbackFlag as soon as the clock runs, in
				// addition to the one queued at the end of the branch.
				midiClock.Schedule(new CallbackMessage(OnScheduledCallback, 0));

				if (!this.midiClock.IsRunning)
					this.midiClock.Start();
				this.PlayPending = true;
				return;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
				return;
			}
		}

		/// <summary>
		/// Both clocks are stopped and also reset, so the next Start begins from time zero. A null
		/// clock or one that is not running is skipped.
		/// </summary>
		private void StopClocks()
		{
			try
			{
				if (this.SyncClock != null && this.SyncClock.IsRunning)
				{
					logger.AddLog(LogEntryType.Debug, "Stopping midiClock");
					this.SyncClock.Stop();
					this.SyncClock.Reset();
				}
				if (this.midiClock != null && this.midiClock.IsRunning)
				{
					logger.AddLog(LogEntryType.Debug, "Stopping audioClock");
					this.midiClock.Stop();
					this.midiClock.Reset();
				}
				return;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
				return;
			}
		}

		private void SendPreviewNote()
		{
			try
			{
				// The sound is sent only when the device is open, the mode is PriceSquawk and the
				// lookup entry exists. Otherwise the call does nothing.
				if (this.midiOutput.IsOpen && this.options.SoundMode == Soundfont.PriceSquawk && alertLookups.ContainsKey("SpecialLoopCall"))
				{
					// SendNow sends at once instead of queuing on the clock. The program change
					// goes first so that the note plays with the looked-up instrument.
					new Midi.ProgramChangeMessage(this.midiOutput, this.alertChannel, (Instrument)alertLookups["SpecialLoopCall"].Program, this.SyncClock.Time).SendNow();
					new Midi.NoteOnMessage(this.midiOutput, this.alertChannel, (Midi.Pitch)alertLookups["SpecialLoopCall"].Note, options.GlobalVolume, this.SyncClock.Time).SendNow();
				}
				return;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
				return;
			}
		}

		private void ShowPrices(double currentPrice, double minBuySellIncrement)
		{
			try
			{
				// A NaN price, or one within 1E-07 of zero, yields a single placeholder row with
				// zero values instead of a ladder of levels.
				if (!double.IsNaN(currentPrice) && Math.Abs(currentPrice) > 1E-07)
				{
					FillPriceRows(currentPrice, minBuySellIncrement);
				}
				else
				{
					priceRows.Add(new MainForm.PriceData(0.0, 0.0, false));
				}
				
				if (this.ColumnOrder.Count > 0)
				{
					ApplyColumnOrder(this.ColumnOrder);
				}

				this.EnsureSelectAllCheckBox();

				// These handlers are attached on each call. RebuildPriceGrid detaches them before
				// changing rows and reattaches them afterwards.
				this.priceGrid.CellValueChanged += new DataGridViewCellEventHandler(this.OnGridCellClick);
				this.priceGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.CommitGridEdit);
				this.priceGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.OnGridCellPainting);
				
				// Each vertical scroll bar hosted inside the grid gets the scroll handler, so
				// scrolling the grid can be tracked.
				foreach (VScrollBar scrollBar in this.priceGrid.Controls.OfType<VScrollBar>())
					scrollBar.Scroll += new ScrollEventHandler(this.OnGridScroll);

				// These counts are kept so later checks can compare them against the current grid
				// and alert list.
				this.LastRowCount = this.priceGrid.RowCount;
				this.LastAlertCount = AlertsList.Count;
				if (!this.AlertTimer.Enabled)
					this.AlertTimer.Enabled = true;
			} 
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void RebuildPriceGrid(double currentPrice, double minBuySellIncrement)
		{
			try
			{
				logger.AddLog(LogEntryType.Debug, string.Format("Price Modified Event Triggered: {0}|{1}", currentPrice, minBuySellIncrement));
				// IsRebuilding stays true while rows are replaced, and is cleared only after the
				// grid has been rebound.
				IsRebuilding = true;
				priceGrid.SuspendLayout();
				// Unbinding first stops the grid from reading priceRows while the list is cleared
				// and refilled.
				priceGrid.DataSource = null;
				// Removing the handlers before filling keeps cell events from firing during the
				// rebuild. Because delegates compare by target and method, the new instances
				// remove the existing subscriptions.
				priceGrid.CellValueChanged -= new DataGridViewCellEventHandler(OnGridCellClick);
				priceGrid.CurrentCellDirtyStateChanged -= new EventHandler(CommitGridEdit);
				priceGrid.CellPainting -= new DataGridViewCellPaintingEventHandler(OnGridCellPainting);
				
				priceRows.Clear();
				FillPriceRows(currentPrice, minBuySellIncrement);

				priceGrid.CellValueChanged += new DataGridViewCellEventHandler(OnGridCellClick);
				priceGrid.CurrentCellDirtyStateChanged += new EventHandler(CommitGridEdit);
				priceGrid.CellPainting += new DataGridViewCellPaintingEventHandler(OnGridCellPainting);
				
				// Rebind the data source to refresh the grid.
				priceGrid.DataSource = priceRows;
				priceGrid.ResumeLayout();

				LastRowCount = priceGrid.RowCount;
				LastAlertCount = AlertsList.Count;
				IsRebuilding = false;
			} 
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void FillPriceRows(double newPriceFromFeed, double minBuySellIncrement)
		{
			// The ladder is the current price plus 99 levels below it (the first loop) and 99
			// levels above it (the second loop, which starts at 1), giving 199 rows in total.
			double numberOfPricesToCalculate = 100.0;
			double numberOfPricesToCalculateHalf = 100.0;
			int index = 0;
			try
			{
				for (; index < numberOfPricesToCalculate; ++index)
				{
					MainForm.BelowPriceLevel below = new MainForm.BelowPriceLevel();
					// Each level is rounded to 7 decimals so that repeated increments compare
					// cleanly. Example: price 10, increment 0.5, index 3 gives 8.5.
					below.Value = Math.Round(newPriceFromFeed - (double)index * minBuySellIncrement, 7);
					// A row is flagged as an alert when any entry in AlertsList satisfies this
					// level's predicate.
					bool isAlert = this.AlertsList.FindIndex(new Predicate<double>(below.IsWithinValue)) >= 0;
					priceRows.Add(new MainForm.PriceData(below.Value, 0.0, isAlert));
				}
				for (int index2 = 1; (double)index2 < numberOfPricesToCalculateHalf; ++index2)
				{
					MainForm.AbovePriceLevel above = new MainForm.AbovePriceLevel();
					above.Reference = Math.Round((double)newPriceFromFeed + (double)index2 * minBuySellIncrement, 7);
					bool isAlert = this.AlertsList.FindIndex(new Predicate<double>(above.IsNearReference)) >= 0;
					// Inserting each higher level at position 0 leaves the list in descending
					// order. With 10 and 0.5, the rows run 59.5 … 10.5, 10, 9.5 … -39.5.
					priceRows.Insert(0, new MainForm.PriceData(above.Reference, 0.0, isAlert));
				}
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void InitializeSound()
		{
			try
			{
				// The flag and loop state are cleared and the clocks stopped before the device is
				// reopened, so that no queued event plays against the old output.
				this.CallbackFlag = false;
				// Stop clock synchronization
				this.StopClocks();
				this.autoLoopState = AutoLoopState.NoLoop;
				// Open Audio Device
				SoundOutputDevice.Instance.Initialize(this.options.SoundMode, this.options.SoundDevice, this.options.SoundFont);
				this.midiOutput = SoundOutputDevice.Instance.MidiOutputDevice;
				this.AssignChannels();

				// AssignChannels leaves primaryChannel at -1 when no channel could be assigned.
				// Setup stops here in that case, before anything is scheduled.
				if ((int)this.primaryChannel == -1) { return; }

				// Set the selected music interval from the combo box
				this.SelectedInterval = (Midi.Interval)this.IntervalBox.SelectedIndex;
				// The note range depends on SelectedInterval, so it must be set just above.
				this.ClampNoteRange();
				// The combo boxes belong to the UI thread, so when called from another thread the
				// list and selection work is marshalled through Invoke.
				if (InvokeRequired) 
				{
					this.Invoke((Delegate)new MethodInvoker(() => {
					this.InitializeSoundEffectOptions(this.midiOutput.GetSoundfontPresets());
					this.SelectSoundItems();
					this.OnTradeSoundChanged((object)null, (EventArgs)null);
					this.TradeAskSoundChanged((object)null, (EventArgs)null);
					this.AlertSoundChanged((object)null, (EventArgs)null);
				}));
				}
				else 
				{
					this.InitializeSoundEffectOptions(this.midiOutput.GetSoundfontPresets());
					this.SelectSoundItems();
					this.OnTradeSoundChanged((object)null, (EventArgs)null);
					this.TradeAskSoundChanged((object)null, (EventArgs)null);
					this.AlertSoundChanged((object)null, (EventArgs)null);
				}
				

				this.ApplySpeakerBalance();
				this.LoadSoundDevice();
				this.ConfigureAudio();
				this.ScheduleSound();
				// The device name is recorded so that the next AssignChannels can tell whether the
				// device has changed.
				this.LastDeviceName = ((DeviceBase)this.midiOutput).Name;
				return;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
				return;
			}
		}

		/// <summary>
		/// The program comes from alertLookups when the selected text resolves to a preset name.
		/// Otherwise the combo's SelectedIndex is used. On an exception, 0 is returned.
		/// </summary>
		private int ResolveProgram(ComboBox soundOption)
		{
			try
			{
				string presetName;
				return this.TryResolveSound(soundOption.SelectedItem.ToString(), out presetName) ? alertLookups[presetName].Program : soundOption.SelectedIndex;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
			return 0;
		}

		private void ClampNoteRange()
		{
			try
			{
				// An interval of 0 is treated as 1. Example: interval 1 with Multiplier 12 gives
				// the range 48–72. With a result of 100, the raw range -40–160 is clamped to
				// 0–127, the MIDI note range.
				int interval = ((int)this.SelectedInterval > 0 ? (int)this.SelectedInterval : 1) * this.Multiplier;
				this.UpperNote = interval + 60;
				this.LowerNote = 60 - interval;
				if (this.UpperNote > 127)
					this.UpperNote = 127;
				if (this.LowerNote < 0)
					this.LowerNote = 0;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void AssignChannels()
		{
			try
			{
				// channel2 feeds slot 0 (primary), channel1 feeds slot 1 (secondary) and channel3
				// feeds slot 2 (alert). A value of 0 means "leave that slot as it is".
				int channel1 = 0;
				int channel2 = 0;
				int channel3 = 0;
				// Set configuration should a device be changed
				if (!((DeviceBase)this.midiOutput).Name.Equals(this.LastDeviceName))
				{
					this.CloseChannels(this.LastDeviceName);
				}
				// Determine and set channel settings
				if ((int)this.primaryChannel == -1)
				{
					// A channel is requested only for slots that are still -1. In mode 11, fixed
					// channels 1, 2 and 3 are used instead of asking the device.
					channel2 = this.ActiveSoundMode != 11 ? SoundOutputDevice.Instance.GetChannel(((DeviceBase)this.midiOutput).Name) : 1;
				}
				if ((int)this.secondaryChannel == -1)
				{
					channel1 = this.ActiveSoundMode != 11 ? SoundOutputDevice.Instance.GetChannel(((DeviceBase)this.midiOutput).Name) : 2;
				}
				if ((int)this.alertChannel == -1)
				{
					channel3 = this.ActiveSoundMode != 11 ? SoundOutputDevice.Instance.GetChannel(((DeviceBase)this.midiOutput).Name) : 3;
				}

				// A negative primary value is fatal: the user is told and the other slots are left
				// unset.
				if (channel2 > 0)
				{
					this.SetChannel(0, channel2);
				}
				else if (channel2 < 0)
				{
					MessageBox.Show("Unable to set volume channel within available settings.", "Volume Channel Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				if (channel1 > 0)
				{
					this.SetChannel(1, channel1);
				}
				else if (channel1 < 0)
				{
					MessageBox.Show("Unable to set midiMusicBidChannel channel within available settings.", "Volume Channel Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					// When the secondary channel fails but a primary value was obtained, that
					// value is reused for both the secondary and alert slots.
					if (channel2 > 0)
					{
						channel1 = channel2;
						this.SetChannel(1, channel1);
						this.SetChannel(2, channel1);
						return;
					}
				}
				if (channel3 > 0)
				{
					this.SetChannel(2, channel3);
					return;
				}
				if (channel3 >= 0)
					return;
				MessageBox.Show("Unable to set midiMusicAskChannel channel within available settings.", "Volume Channel Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// When the alert channel fails, it reuses the primary value obtained above.
				channel3 = channel2;
				this.SetChannel(2, channel3);
				return;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
				return;
			}
		}

		/// <summary>
		/// The time argument is ignored; only the flag matters to ScheduleSound.
		/// </summary>
		private void OnScheduledCallback(float time)
		{
			this.CallbackFlag = true;
		}

		private void SetChannel(int channel, int selectedValue)
		{
			try
			{
				// selectedValue is 1-based and Channel is 0-based, so a value of 1 maps to the
				// first Channel member. Slot numbers other than 0–2 are ignored.
				Channel channel1 = (Channel)(selectedValue - 1);
				switch (channel)
				{
					case 0:
						this.primaryChannel = channel1;
						logger.AddLog(LogEntryType.Debug, string.Format("Channel {0} has been set for Global Volume Channel on Device {1}.", (object)this.primaryChannel, (object)((DeviceBase)this.midiOutput).Name));
						break;
					case 1:
						this.secondaryChannel = channel1;
						logger.AddLog(LogEntryType.Debug, string.Format("Channel {0} has been set for Music Bid Channel on Device {1}.", (object)this.secondaryChannel, (object)((DeviceBase)this.midiOutput).Name));
						break;
					case 2:
						this.alertChannel = channel1;
						logger.AddLog(LogEntryType.Debug, string.Format("Channel {0} has been set for Music Ask Channel on Device {1}.", (object)this.alertChannel, (object)((DeviceBase)this.midiOutput).Name));
						break;
				}
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		public void InitializeSoundEffectOptions(string[] sounds)
		{
			bool firstDevice = false;
			try
			{
				// The lookup table is rebuilt from scratch on each call, since ParseLookupEntry
				// adds entries to it.
				alertLookups.Clear();
				// Unless the device is that synth and its first preset is not the express entry,
				// the boxes are filled from the Instrument enum instead of the preset list. An
				// empty preset array throws here, and the exception is logged.
				if (!((DeviceBase)this.midiOutput).Name.Equals("Microsoft GS Wavetable Synth") || sounds[0].ToString().ToLower().Equals("microsoft express synth"))
				{
					this.SelectBidInstrument(TradeBidSound);
					this.SelectAskInstrument(TradeAskSound);
					this.PopulateInstruments(AlertSound);
				}
				else
				{
					List<string> soundsList = sounds.ToList();
					if (this.BidBox.Items.Count > 0)
						this.BidBox.Items.Clear();
					if (this.AskBox.Items.Count > 0)
						this.AskBox.Items.Clear();
					if (this.AlertBox.Items.Count > 0)
						this.AlertBox.Items.Clear();

					firstDevice = false;
					foreach (string item in soundsList)
					{
						string str1 = item;
						// Entries starting with "---" are lookup records: they are parsed into
						// alertLookups and shown with a " - " prefix. Other entries are added as
						// plain presets.
						if (str1.StartsWith("---"))
						{
							string name = ParseLookupEntry(str1, soundsList);
							// Once this separator is seen, firstDevice stays true, so every later
							// lookup record is still registered but left out of the boxes.
							if (name.Equals("-------------"))
							{
								firstDevice = true;
							}
							if (string.IsNullOrEmpty(name) || firstDevice)
								continue;
							this.BidBox.Items.Add((object)(" - " + name));
							this.AskBox.Items.Add((object)(" - " + name));
							this.AlertBox.Items.Add((object)(" - " + name));
						}
						else
						{
							// Add preset
							this.BidBox.Items.Add((object)str1);
							this.AskBox.Items.Add((object)str1);
							this.AlertBox.Items.Add((object)str1);
						}
					}
					// Defaults are chosen after all three boxes are filled, using indexes into the
					// full preset list.
					this.SelectDefaultItems(soundsList);
				}
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void SelectDefaultItems(List<string> listeners)
		{
			try
			{
				int effectIndex = listeners.FindIndex(new Predicate<string>(this.MatchesBidSound));
				// When a match is found, it is selected. When none is found (-1), the fallback is
				// index 0 for bid, 1 for ask and 2 for alert. An index at or beyond the item count
				// leaves the selection unchanged.
				if (effectIndex < this.BidBox.Items.Count)
					this.BidBox.SelectedIndex = effectIndex > -1 ? effectIndex : 0;

				int priceHighIndex = listeners.FindIndex(new Predicate<string>(this.MatchesAskSound));
				if (priceHighIndex < this.AskBox.Items.Count)
					this.AskBox.SelectedIndex = priceHighIndex > -1 ? priceHighIndex : 1;

				int priceLowIndex = listeners.FindIndex(name =>
				{
					// For a known alert sound, the match looks for it after a "Bell1: " tag.
					// Otherwise the whole name is compared, ignoring case.
					if(!IsKnownSound(AlertSound))
					{
						return name.ToLower().Equals(AlertSound.ToLower());
					} 
					else
					{
						return name.Contains("Bell1: " + AlertSound + "");
					}
				});

				if (priceLowIndex < this.AlertBox.Items.Count)
					this.AlertBox.SelectedIndex = priceLowIndex > -1 ? priceLowIndex : 2;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private static string ParseLookupEntry(string loadItem, List<string> listeners)
		{
			try
			{
				MainForm.LookupEntryBuilder assemblyItem = new MainForm.LookupEntryBuilder();
				// A record is split on '|'. Field 2 becomes the key and field 3 the note number.
				// Program is the index of the first list entry matching the record, or -1 if there
				// is none.
				assemblyItem.Fields = loadItem.Split('|');
				string key = assemblyItem.Fields[2];
				MainForm.alertLookups.Add(key, new MainForm.AlertLookup()
				{
					Name = key,
					Note = System.Convert.ToInt32(assemblyItem.Fields[3]),
					Program = listeners.FindIndex(new Predicate<string>(assemblyItem.MatchesSecondField))
				});
				return key;
			}
			catch (Exception ex)
			{
				// Too few fields, a non-numeric note or a rejected duplicate key all end here, and
				// the empty string returned makes the caller skip the entry.
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
			return string.Empty;
		}

		private void SelectBidInstrument(string defaultMidiInstrument)
		{
			try
			{
				// Remove items to refresh combo box selection
				if (this.BidBox.Items.Count > 0)
					this.BidBox.Items.Clear();
				foreach (int instrument in Enum.GetValues(typeof(Instrument)))
					this.BidBox.Items.Add(((Instrument)instrument).Name());
				// The default name is normalised to an enum name: "Proxy_" is dropped, and the
				// part after '(' has its first letter raised and "_0" removed. Example:
				// "Proxy_Bright(acoustic_0" becomes "BrightAcoustic".
				string name = defaultMidiInstrument.Replace("Proxy_", string.Empty);
				if (name.Contains<char>('('))
				{
					string[] strArray = name.Split('(');
					char[] charArray = strArray[1].ToCharArray();
					charArray[0] = char.ToUpper(charArray[0]);
					name = strArray[0] + new string(charArray).Replace("_0", string.Empty);
				}
				if (Enum.IsDefined(typeof(Instrument), (object)name))
				{
					object obj = Enum.Parse(typeof(Instrument), name);
					this.BidInstrument = (int)obj;
					// The box index is set to the enum's integer value, which relies on the items
					// having been added in enum order just above.
					this.BidBox.SelectedIndex = (int)obj;
				}
				else
				{
					// An unrecognised name falls back to value 4 for both the field and the box
					// selection.
					this.BidInstrument = 4;
					this.BidBox.SelectedIndex = 4;
				}
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void SelectAskInstrument(string defaultMidiInstrument)
		{
			try
			{
				// Remove items to refresh combo box selection
				if (this.AskBox.Items.Count > 0)
					this.AskBox.Items.Clear();
				foreach (int instrument in Enum.GetValues(typeof(Instrument)))
					this.AskBox.Items.Add((object)((Instrument)instrument).Name());
				string name = defaultMidiInstrument.Replace("Proxy_", string.Empty);
				if (name.Contains<char>('('))
				{
					string[] strArray = name.Split('(');
					char[] charArray = strArray[1].ToCharArray();
					charArray[0] = char.ToUpper(charArray[0]);
					name = strArray[0] + new string(charArray).Replace("_0", string.Empty);
				}
				if (Enum.IsDefined(typeof(Instrument), (object)name))
				{
					object obj = Enum.Parse(typeof(Instrument), name);
					this.AskInstrument = (int)obj;
					this.AskBox.SelectedIndex = (int)obj;
				}
				else
				{
					// An unrecognised name falls back to value 56 for both the field and the box
					// selection.
					this.AskInstrument = 56;
					this.AskBox.SelectedIndex = 56;
				}
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		private void SelectInterval(string defaultMidiInstrument)
		{
			try
			{
				foreach (int index in Enum.GetValues(typeof(Midi.Interval)))
					this.IntervalBox.Items.Add((object)((Midi.Interval)index).Name());
				// The name is title-cased for the current culture and stripped of "Proxy_" before
				// being matched against the Interval enum. An unrecognised name selects index 1.
				string name = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(defaultMidiInstrument);
				string mostMusicallyRelatedName = name.Replace("Proxy_", string.Empty);
				if (Enum.IsDefined(typeof(Midi.Interval), (object)mostMusicallyRelatedName))
				{
					object obj = Enum.Parse(typeof(Midi.Interval), mostMusicallyRelatedName);
					this.IntervalBox.SelectedIndex = (int)obj;
				}
				else
					this.IntervalBox.SelectedIndex = 1;
				return;
			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, global::System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}
	}
}
