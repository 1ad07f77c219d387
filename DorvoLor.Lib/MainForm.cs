/*
 * Hosts the main window: a price grid bound to a list of rows, sound controls that send MIDI,
 * timed alerts, volume-profile resets, and grid column layout capture and restore. The constructor
 * builds the controls and binds the grid, and then one of the Initialize overloads starts a
 * session through InitializeSession. The mute methods, the alert timer and the grid helpers share
 * instance state such as priceRows, alerts, the three MIDI channels and the muted flags. Every
 * method shown catches its exceptions and writes them to the static logger.
 * BuildSettingsDictionary rethrows after logging, GetColumnOrder returns null, and the rest carry
 * on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using Midi;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{

	public partial class MainForm : Form
	{
		/// <summary>
		/// MIDI output that receives All Notes Off on the primary, secondary and alert channels
		/// when either mute method silences sound; the mute methods call it with no null check, so
		/// it must be assigned before they run.
		/// </summary>
		private OutputDevice midiOutput;
		private bool hasAboveOfferSound;
		private bool hasBelowBidSound;
		private System.Timers.Timer alertTimer2;
		private long aggregateVolume;
		private int alertInstrument;
		private ToolTip balloonToolTip;
		private volatile int centerScheduled;
		private int activeNote;
		private int askPitch;
		private int alertNote;
		private bool recenterPending;
		private Clock SyncClock;
		private Clock midiClock;
		private bool visibilityWatched;
		private bool isTradeHighlighted;
		private bool CallbackFlag;
		private EqualizerMode equalizerMode;
		private bool isGloballyMuted;
		private CheckBox alertCheckBox;
		private Interval SelectedInterval;
		private bool isBulkToggling;
		private double _pricePan;
		private long _timestampPan;
		private int _panSpeed;
		private SquawkMode squawkMode;
		private double basePrice;
		private InsideMarketEvent lastInsideMarketEvent;
		private int insertedRowCount;
		private string LastDeviceName;
		private double askPrice;
		private double bidPrice;
		private int bidVolume;
		private int askVolume;
		private double centerPrice;
		private int lastTradeSide;
		private bool isLoaded;
		private int UpperNote;
		private int LowerNote;
		private long minVolValue;
		private bool sessionStarted;
		private DateTime lastBidTime;
		private Pitch currentPitch;
		private BidAskMode alertBidAskMode;
		private BidAskMode offerPitchMode;
		private int pitchOffset;
		private double smoothedVolume;
		private bool bidPending;
		private bool askPending;
		private bool soundMuted;
		private long maxVolume;
		private int decimalSeparatorKind;
		private int priceDecimals;
		private double tickSize;
		private int LastRowCount;
		private int LastAlertCount;
		private long lastUpdateTicks;
		private int AskInstrument;
		private int BidInstrument;
		private AbortableBackgroundWorker calculationWorker;
		private bool PlayPending;
		private bool isPlaying;
		private long timeAndSalesVolume;
		private long volumeAtPrice;
		private long volumeInTime;
		private long lastTradeVolume;
		private long lastVolumeTotal;
		private long autoVolume;
		private int lastAlertLevel;
		private int bidCount;
		private int askCount;
		private int lastBidIndex;
		private int lastAskIndex;
		private int lastBidLevel;
		private int lastOfferLevel;
		private bool pendingReset;
		private VolumeAlert increasingAlert;
		private VolumeAlert dropAlert;
		private AutoLoopState autoLoopState;
		private VolumeAlert lastVolumeAlert;
		private bool squawkPending;
		private int lastSpokenCents;
		private volatile bool alertPending;
		private InsideMarketEvent insideMarketEvent;
		private bool minuteAlertFired;
		private bool checkPriceAlerts;
		private bool IsRebuilding;
		private Wizard setupWizard;
		private Splash splashPanel;
		private int bidRowIndex;
		private int lastMarkedRow;
		private EventHandler<SettingsChangedEventArgs> settingsChangedHandler;
		private bool isInitializedFlag;
		private bool aggregateVolumeFlag;
		private bool bidAskPitchFlag;
		private bool newBidAskFlag;
		private bool newPriceOnlyFlag;
		private bool monoSelectedFlag;
		private bool leftSpeakerSelectedFlag;
		private bool volumeAtPriceFlag;
		private bool volumeInTimeFlag;
		private bool smartVolumeFlag;
		private bool autoCenterFlag;
		private bool alwaysOnTopFlag;
		private int autoVolumeLevel;
		/// <summary>
		/// Read-only alias that returns autoVolumeLevel unchanged.
		/// </summary>
		private int currentVolumeLevel { get { return autoVolumeLevel; } }
		private int decimalDigits;
		private long TotalVolume;
		private long m_TradeEventVolume;
		private long m_LastTradeSeconds;
		private bool m_AboveOfferSoundRan;
		private bool m_BelowBidSoundRan;
		private const string VpLowTradeName = "VpLowTrade";
		private IContainer components;
		private ToolStripContainer toolStripContainer;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel statusLabel;
		private ToolStrip mainToolStrip;
		private ToolStripButton toolbarPlayButton;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem resetVolumeMenuItem;
		private ToolStripMenuItem alertSoundsMenuItem;
		private ToolStripButton rescanMidiDevicesToolStripButton;
		private ToolStripSeparator toolStripSeparator7;
		private DataGridViewProgressColumn ColumnID;
		private ToolStripStatusLabel LabelStatusDisplay;
		private System.Windows.Forms.Timer equalizerTimer;
		private DataGridViewProgressColumn columnSymbol;
		private DataGridView priceGrid;
		private Button actionButton;
		private TrackBar maxSoundTrackBar;
		private Label labelAggregatePct;
		private ComboBox IntervalBox;
		private ComboBox AlertBox;
		private Label labelRight;
		private Label labelLeft;
		private RadioButton leftSpeakerRadio;
		private RadioButton leftSpeakerRadio2;
		private CheckBox monoCheckBox;
		private CheckBox stereoCheckBox;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private TabPage helpTab;
		private TabPage settingsTab;
		private NumericUpDown noteDurationUpDown;
		private Label labelWindowSize;
		private Label labelAlertDuration;
		private Label labelNoteDuration;
		private Label labelSoundInterval;
		private TextBox alertVolumeBox;
		private TextBox alertCountBox;
		private TextBox alertIntervalBox;
		private ToolStripMenuItem volumeAlertsMenuItem;
		private ToolStripMenuItem newPriceOnlyMenuItem;
		private DataGridViewProgressColumn columnBidVolume;
		private DataGridViewProgressColumn columnAskVolume;
		private DataGridViewProgressColumn columnBidEvent;
		private ToolStripMenuItem squawkMenuItem;
		private Label labelVolumeMode;
		private NumericUpDown autoCenterUpDown;
		private CheckBox checkBoxAutoCenterActive;
		private NumericUpDown timeWindowUpDown;
		private TrackBar minSoundTrackBar;
		private TrackBar midSoundTrackBar;
		private Label labelNoteRange;
		private Label labelTimeWindow;
		private NumericUpDown alertDurationUpDown;
		private ComboBox rightSpeakerComboBox;
		private ComboBox leftSpeakerComboBox;
		private Label labelAutoCenter;
		private Label labelMaxVol;
		private Label labelMidVol;
		private TextBox aggregateVolumeBox;
		private GroupBox groupBox13;
		private CheckBox aggregateVolumeCheckBox;
		private BindingSource settingsClassBindingSource;
		private BindingSource dorvoLorSettingsClassBindingSource;
		private BindingSource settingsClassBindingSource1;
		private GroupBox groupBox11;
		private Button deleteSettingsButton;
		private Button saveSettingsButton;
		private BackgroundWorker backgroundWorker;
		private ToolStripDropDownButton volumeSliderPopupToolStripDropDownButton;
		private ToolStripMenuItem alwaysOnTopMenuItem;
		private ToolStripMenuItem resetVolumeProfilesToolStripMenuItem;
		private Label labelMinVol;
		private ComboBox AskBox;
		private ToolStripMenuItem issuesToolStripMenuItem1;
		private ToolStripMenuItem howDoesThatWorkToolStripMenuItem;
		private ToolStripMenuItem githubToolStripMenuItem;
		private ContextMenuStrip ExtraContextMenuStripGridView1;
		private ToolStripMenuItem sslToolStripMenuItem;
		private DataGridViewImageColumn ColumnImage;
		private ComboBox volumeColorCombo;
		private System.Windows.Forms.Timer AlertTimer;
		private ToolStripMenuItem volumeAlertsEnabledItem;
		private Button sortButton;
		private Button resetVolumeButton;
		private Button clearVolumeButton;
		private Button btnSettingsDelete;
		private OpenFileDialog openFileDialog;
		private DataGridViewTextBoxColumn ColumnSymbol;
		private DataGridViewProgressColumn columnAskEvent;
		private DataGridViewCheckBoxColumn ColumnActive;
		private System.Windows.Forms.Timer blinkTimer;
		private CheckBox volumeAlertCheckBox;
		private CheckBox tradeSoundsCheckBox;
		private System.Windows.Forms.Timer alertTimer;
		private ToolStripButton hideToolStripButton;
		private ToolStripMenuItem aboutToolStripMenuItem;
		internal TabControl mainTabControl;
		private ToolStripDropDownButton volumeJackerPercentSystemToolStripDropDownButton;
		public ToolStripSeparator toolStripSeparator1;
		public ComboBox comboBoxSettings;
		internal GroupBox hotkeyGroupBox;
		internal Button hotkeyButton;
		internal CheckBox BidAskPitchCheckBox;
		private ToolStripButton upgradeButton;
		internal TrackBar GlobalVolumeTrackBar;
		internal ComboBox BidBox;
		private ToolStripMenuItem licenseMenuItem;
		/// <summary>
		/// Alerts that AcknowledgeAlerts re-enables, and that OnAlertTimerElapsed times out and
		/// prunes.
		/// </summary>
		private readonly List<Alert> alerts = new List<Alert>();
		private readonly List<int> alertIndexes = new List<int>();
		private readonly Queue<TimeAndSales> pendingTrades = new Queue<TimeAndSales>();
		private List<DateTime> sessionTimes = new List<DateTime>();
		private List<DateTime> alertTimes =  new List<DateTime>();
		private readonly Stack<SoundCompleteEventArgs> soundCompleteStack = new Stack<SoundCompleteEventArgs>();
		private readonly object updateLock = new object();
		/// <summary>
		/// Row collection that the constructor sets as the grid's DataSource, so row changes made
		/// through the BindingList show up in the grid.
		/// </summary>
		private readonly BindingList<PriceData> priceRows = new BindingList<PriceData>();
		private readonly List<TimeAndSales> timeAndSalesList = new List<TimeAndSales>();
		private readonly VolumeAnalysis volumeAnalysis = new VolumeAnalysis();
		private int acknowledgeDurationValue = 300;
		private int aggregateVolumeLimit = 50;
		private int alertDurationValue = 50;
		private string alertSoundFile = "Fast Highs & Lows";
		private bool alertSoundsFlag = true;
		private List<AnimationCell> animationCells = new List<AnimationCell>();
		private int offerLockCount = 2;
		private int Multiplier = 50;
		private int bidLockCount = 1;
		private List<ColumnOrderItem> ColumnOrder = new List<ColumnOrderItem>();
		private string contractExpiry = string.Empty;
		private bool needsRefresh = true;
		private int tradeVolume = 127;
		private Dictionary<int, GlobalHotkey> globalHotkeys = new Dictionary<int, GlobalHotkey>();
		private Dictionary<string, int> equalizerValues = new Dictionary<string, int>();
		private List<HotkeySerializable> hotkeySerializables = new List<HotkeySerializable>();
		/// <summary>
		/// -1 here and in the two fields below means no row index has been recorded.
		/// </summary>
		private int currentRow = -1;
		private int highlightedRow = -1;
		private int previousRow = -1;
		/// <summary>
		/// DateTime ticks are 100 ns each, so dividing by 100000 counts in 10 ms units; for
		/// example, 1 second is 10,000,000 ticks, which becomes 100.
		/// </summary>
		private long _ticksWhenScreenWasLastUpdate = DateTime.Now.Ticks / 100000;
		private string leftSpeakerChannel = "[Default System Player]";
		private string loadedSoundFile = string.Empty;
		private int maxSoundVolValue = 127;
		private long maxVolValue = 1000;
		private int midSoundVolValue = 70;
		private long midVolValue = 500;
		private int minSoundVolValue = 40;
		/// <summary>
		/// Starts at DateTime.MaxValue, the latest representable time, so any real time compared
		/// against it starts out earlier; preWarningTime below starts the same way.
		/// </summary>
		private DateTime nextAlertTime = DateTime.MaxValue;
		private DateTime preWarningTime = DateTime.MaxValue;
		/// <summary>
		/// Holds -1, which matches none of the sixteen MIDI channels, until it is assigned; the
		/// other two channel fields start the same way.
		/// </summary>
		private Channel alertChannel = (Channel)(-1);
		private Channel secondaryChannel = (Channel)(-1);
		private Channel primaryChannel = (Channel)(-1);
		private int noteDuration = 50;
		private UserOptions options = new UserOptions();
		/// <summary>
		/// Sound mode that the settings-collection Initialize overload replaces with its platform
		/// argument; the other overloads pass 10 straight to InitializeSession.
		/// </summary>
		private int ActiveSoundMode = 10;
		private string rightSpeakerChannel = string.Empty;
		private string currentSettingsName = string.Empty;
		private List<VolumeProfile> volumeProfiles = new List<VolumeProfile>();
		private object profileLock = new object();
		private string soundIntervalValue = "PriceSquawk.Lib.Images.alert.png";
		private bool soundEnabled = true;
		private string contractSymbol = string.Empty;
		private double inversePrice = 1d;
		private int timeWindowValue = 30;
		private string symbolName = StringResolver.ResolveString(-1267784278);
		private string alertSoundName = StringResolver.ResolveString(-1267784263);
		private bool alertsAcknowledged = true;
		private bool alertTrackingEnabled = true;
		private readonly VolumeProfileList volumeProfileList = new VolumeProfileList();
		private readonly object alertLock = new object();
		private BidOfferUpdate lastBidUpdate = new BidOfferUpdate();
		private BidOfferUpdate lastOfferUpdate = new BidOfferUpdate();
		private string lastPriceText = string.Empty;
		private object bidOfferLock = new object();
		private readonly Queue<PendingAlert> callbackQueue = new Queue<PendingAlert>();
		public List<double> AlertsList = new List<double>();
		private object stateLock = new object();
		private readonly Queue<BidOfferUpdate> bidOfferQueue = new Queue<BidOfferUpdate>();
		/// <summary>
		/// Creates the controls, enables double buffering, binds the grid and the volume-mode list,
		/// then shows the window.
		/// </summary>
		public MainForm()
		{
			try
			{
				InitializeComponent();
				InitializeStyles();
				// Must be set before DataSource is assigned, or the grid would add a column for
				// each public PriceData property on top of the designer columns.
				priceGrid.AutoGenerateColumns = false;
				priceGrid.DataSource = priceRows;
				// Enum.GetValues fills the combo with every VolumeControlMode member, in the order
				// of their underlying values.
				volumeColorCombo.DataSource = Enum.GetValues(typeof(VolumeControlMode));
				Show();
			}
			catch (Exception e)
			{
				// The exception is logged and not rethrown, so a caller can still get a form that
				// was only partly set up.
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		private static string psVersionValue = StringResolver.ResolveString(-1267784270);
		private static readonly object workerLock = new object();
		/// <summary>
		/// One logger shared by every MainForm instance; every catch block shown writes to it.
		/// </summary>
		private static readonly SimpleLogger logger = new SimpleLogger();
		private static Dictionary<string, string> appInfo = new Dictionary<string, string>();
		private static readonly Dictionary<string, AlertLookup> alertLookups = new Dictionary<string, AlertLookup>();
		private static readonly object syncLock = new object();
		private static readonly object syncRoot = new object();
		public int RetryCount { get; set; }
		private void InitializeStyles()
		{
			try
			{
				// UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer draws the form
				// through an off-screen buffer in WM_PAINT, which cuts flicker; UpdateStyles
				// applies the new flags to the existing window.
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
				UpdateStyles();
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		/// Builds a name-to-text map of licence details from LicenseManager; unlike most methods
		/// here, it rethrows after logging, so callers see the failure.
		/// </summary>
		private Dictionary<string, string> BuildSettingsDictionary()
		{
			try
			{
				// A collection initializer calls Add for each entry, so two resolved keys that are
				// equal would throw ArgumentException.
				Dictionary<string, string> info = new Dictionary<string, string>
				{
					{ StringResolver.ResolveString(-1267788002), LicenseManager.Key },
					{ StringResolver.ResolveString(-1267788027), LicenseManager.LicenseName },
					{ StringResolver.ResolveString(-1267788016), LicenseManager.Expires },
					{ StringResolver.ResolveString(-1267787929), LicenseManager.TrialActive }
				};
				// Three-way choice: Professional and Licensed both true gives the first text,
				// Licensed alone gives the second, and anything else gives the third; for example,
				// Professional true with Licensed false falls through to the third.
				info.Add(StringResolver.ResolveString(-1267787957),
					LicenseManager.Professional && LicenseManager.Licensed
						? StringResolver.ResolveString(-1267778950)
						: LicenseManager.Licensed
							? StringResolver.ResolveString(-1267787940)
							: StringResolver.ResolveString(-1267784313));
				info.Add(StringResolver.ResolveString(-1267790453), LicenseManager.ContactEmail);
				// bool.ToString yields "True" or "False".
				info.Add(StringResolver.ResolveString(-1267784296), LicenseManager.IsRegistered.ToString());
				return info;
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
				throw;
			}
		}
		/// <summary>
		/// Snapshots each grid column by its index in the Columns collection: display position,
		/// visibility and width; on failure it returns null, which ApplyColumnOrder ignores.
		/// </summary>
		private List<ColumnOrderItem> GetColumnOrder()
		{
			try
			{
				List<ColumnOrderItem> order = new List<ColumnOrderItem>();
				DataGridViewColumnCollection columns = priceGrid.Columns;
				for (int i = 0; i < columns.Count; i++)
				{
					order.Add(new ColumnOrderItem
					{
						ColumnIndex = i,
						DisplayIndex = columns[i].DisplayIndex,
						Visible = columns[i].Visible,
						Width = columns[i].Width
					});
				}
				return order;
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
				return null;
			}
		}
		private void ApplyColumnOrder(List<ColumnOrderItem> columnOrder)
		{
			try
			{
				// Skips the restore when there is no saved order or the grid shows no fully
				// displayed row (false excludes partly visible rows).
				if (columnOrder != null && priceGrid.DisplayedRowCount(false) > 0)
				{
					// Applies the items sorted by the PredicateCache key; setting one column's
					// DisplayIndex shifts the others, so applying them lowest position first
					// leaves each column where it was saved.
					foreach (ColumnOrderItem item in columnOrder.OrderBy(PredicateCache.Instance.GetDisplayIndex))
					{
						// An index outside the grid's columns throws, and the catch logs it and
						// stops applying the remaining items.
						priceGrid.Columns[item.ColumnIndex].DisplayIndex = item.DisplayIndex;
						priceGrid.Columns[item.ColumnIndex].Visible = item.Visible;
						priceGrid.Columns[item.ColumnIndex].Width = item.Width;
					}
				}
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		public void CenterButtonClick()
		{
			try
			{
				// Delegates to ResetCenter; any exception is logged here instead of reaching the
				// click handler.
				ResetCenter();
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		/// Toggles soundMuted and keeps the toolbar button and action button images in step with
		/// it.
		/// </summary>
		public void MuteButtonClick()
		{
			try
			{
				// Unmuting only flips the flag and images; the row volumes zeroed on mute are not
				// restored here.
				if (soundMuted)
				{
					toolbarPlayButton.Image = MainFormResources.GetSoundOnBitmap();
					actionButton.Image = MainFormResources.GetSoundOnBitmap();
					soundMuted = false;
				}
				else
				{
					toolbarPlayButton.Image = MainFormResources.GetMutedBitmap();
					actionButton.Image = MainFormResources.GetMutedBitmap();
					soundMuted = true;
					// Zeroes Volume on each row that the PriceData filter selects; setting
					// properties does not change the list, so the Where enumeration stays valid.
					foreach (PriceData data in priceRows.Where(PredicateCache.Instance.IsPricedWithVolume))
					{
						data.Volume = 0;
					}
					// Control Change 123 (All Notes Off) stops notes already sounding on each
					// channel without waiting for their note-off messages.
					midiOutput.SendControlChange(primaryChannel, Midi.Control.AllNotesOff, 0);
					midiOutput.SendControlChange(secondaryChannel, Midi.Control.AllNotesOff, 0);
					midiOutput.SendControlChange(alertChannel, Midi.Control.AllNotesOff, 0);
				}
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		/// Works like MuteButtonClick but is driven by isGloballyMuted and sets both flags
		/// together, so its unmute also clears a mute set by MuteButtonClick.
		/// </summary>
		public void GlobalMute()
		{
			try
			{
				if (isGloballyMuted)
				{
					toolbarPlayButton.Image = MainFormResources.GetSoundOnBitmap();
					actionButton.Image = MainFormResources.GetSoundOnBitmap();
					soundMuted = false;
					isGloballyMuted = false;
				}
				else
				{
					toolbarPlayButton.Image = MainFormResources.GetMutedBitmap();
					actionButton.Image = MainFormResources.GetMutedBitmap();
					soundMuted = true;
					isGloballyMuted = true;
					// Uses a different row filter from MuteButtonClick, so the set of rows zeroed
					// can differ.
					foreach (PriceData data in priceRows.Where(PredicateCache.Instance.IsVolumeBearing))
					{
						data.Volume = 0;
					}
					midiOutput.SendControlChange(primaryChannel, Midi.Control.AllNotesOff, 0);
					midiOutput.SendControlChange(secondaryChannel, Midi.Control.AllNotesOff, 0);
					midiOutput.SendControlChange(alertChannel, Midi.Control.AllNotesOff, 0);
					// Control Change 121 (Reset All Controllers) also returns controllers on the
					// alert channel, such as pitch bend and modulation, to their defaults.
					midiOutput.SendControlChange(alertChannel, Midi.Control.AllControllersOff, 0);
				}
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		/// Re-enables every disabled alert and stamps it with the current time; alerts already
		/// enabled keep their old created time.
		/// </summary>
		public void AcknowledgeAlerts()
		{
			try
			{
				foreach (Alert alert in alerts)
				{
					if (alert.GetIsEnabled())
					{
						continue;
					}
					alert.SetIsEnabled(true);
					// This timestamp starts the AcknowledgeTimeout countdown that
					// OnAlertTimerElapsed checks.
					alert.SetCreatedTime(DateTime.Now);
				}
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		/// Clears the volume profile list and the grid's equalizer cells, and also zeroes the
		/// smart-volume profiles when that display is on.
		/// </summary>
		public void ResetVp()
		{
			try
			{
				// VpLock is held for both the list reset and the equalizer clear; profileLock is
				// taken only after it is released, so the two are never held together here.
				lock (volumeProfileList.VpLock)
				{
					volumeProfileList.Reset();
					ClearEqualizerVolumes();
				}
				if (options.DisplaySmartVolume)
				{
					lock (profileLock)
					{
						foreach (VolumeProfile item in volumeProfiles)
						{
							item.Vol = 0;
						}
					}
				}
				// Redraws the grid so the zeroed values show at once.
				priceGrid.Refresh();
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		/// Replaces the equalizer cell of each row whose VolumeText is above zero with a fresh zero
		/// cell and zeroes its Volume; rows at zero or below are left alone.
		/// </summary>
		private void ClearEqualizerVolumes()
		{
			try
			{
				// SuspendLayout and ResumeLayout bracket the updates so the grid's layout logic
				// does not run again for each row.
				priceGrid.SuspendLayout();
				// ReSharper disable once LoopCanBeConvertedToQuery
				foreach (PriceData data in priceRows.Where(e => e.Equalizer.VolumeText > 0))
				{
					data.Equalizer = new AnimationCell { VolumeText = 0 };
					data.Volume = 0;
				}
				priceGrid.ResumeLayout();
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		/// Elapsed handler with the System.Timers.Timer signature; it zeroes the threshold of
		/// alerts whose timeout has passed, then removes the alerts that match the PredicateCache
		/// predicate.
		/// </summary>
		private void OnAlertTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				if (alerts.Count > 0)
				{
					foreach (Alert alert in alerts)
					{
						DateTime buttonTimeStamp;
						if (alert.GetIsEnabled())
						{
							buttonTimeStamp = alert.GetCreatedTime();
							// Compares against AcknowledgeTimeout seconds; for example, with 300
							// seconds, an alert created at 10:00:00 has its threshold set to 0 on
							// the first tick after 10:05:00.
							if (buttonTimeStamp.AddSeconds(options.AcknowledgeTimeout) < DateTime.Now)
							{
								alert.SetThreshold(0);
							}
						}
						// Triggered-time expiry runs only while alertsAcknowledged is false;
						// otherwise, and for untriggered alerts, the loop moves on.
						if (alertsAcknowledged || !alert.GetIsTriggered())
						{
							continue;
						}
						buttonTimeStamp = alert.GetTriggeredTime();
						if (buttonTimeStamp.AddSeconds(options.AcknowledgeTimeout) < DateTime.Now)
						{
							alert.SetThreshold(0);
						}
					}

					// Runs after both checks, so thresholds zeroed in this pass are already set
					// when the predicate tests each alert.
					alerts.RemoveAll(PredicateCache.Instance.IsAlertWithinTolerance);
				}
			}
			catch (Exception exception)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
			}
		}
		private void ShowPanel(int x, int y, Size size, string text, string msg)
		{
			try
			{
				// Each call creates a new Splash and keeps it in splashPanel, which is what the
				// settings-collection Initialize closes once the session has started.
				splashPanel = new Splash();
				splashPanel.ShowSplashScreen(x, y, size, text, msg);
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		internal void ShowTooltip(string text, Point location)
		{
			try
			{
				// The balloon tooltip is created on first use and reused after that; the location
				// is in this form's client coordinates.
				var toolTip = balloonToolTip ?? (balloonToolTip = new ToolTip { IsBalloon = true, ToolTipIcon = ToolTipIcon.None, ShowAlways = true });
				Focus();
				// The empty-text Show call comes before the real text at the same point, after
				// Focus brings the form forward.
				toolTip.Show(string.Empty, this, location);
				toolTip.Show(text, this, location);
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		internal void ShowTooltip(string text, System.Windows.Forms.Control control)
		{
			try
			{
				// A control's Location is relative to its parent, so it is converted to screen
				// coordinates through the parent and then to this form's client coordinates; a
				// control with no parent throws here and is logged.
				ShowTooltip(text, PointToClient(control.Parent.PointToScreen(control.Location)));
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		private void UpdateUIVolumeSettings()
		{
			try
			{
				// Wrapper that logs any exception from ApplyVolumeControlMode instead of letting
				// it reach the caller.
				ApplyVolumeControlMode();
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		///     Initilize the Main Squawk Window.
		/// </summary>
		public void Initialize(double tickSize, double initialPrice, bool isPro, string name)
		{
			try
			{
				// Starts the session with sound mode 10; isPro is not passed on.
				InitializeSession(tickSize, initialPrice, name, 10);
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
		/// <summary>
		///     Initialize the Main Squawk Window from a settings collection.
		/// </summary>
		/// <param name="settingCollection">Settings to apply.</param>
		/// <param name="platform">Sound mode used for the session.</param>
		public void Initialize(double tickSize, double initialPrice, bool isPro, string name, SettingsHandler.SettingsCollection settingCollection, int platform)
		{
			try
			{
				// The platform argument is stored first, and then the steps run in this order:
				// apply settings, show the splash over the form's current bounds, load settings
				// collections, start the session, close the splash.
				ActiveSoundMode = platform;
				logger.AddLog(LogEntryType.Info, string.Format("Initialize({0},{1},{2},'{3}',{4})", tickSize, initialPrice, isPro, name, platform));
				ApplySettings(settingCollection);
				ShowPanel(Location.X, Location.Y, Size, Text, "MainForm_splitContainer1_SplitterDistance");
				LoadSettingsCollections();
				InitializeSession(tickSize, initialPrice, name, platform);

				// splashPanel stays null if ShowPanel failed before assigning it, so the close is
				// skipped.
				if (splashPanel != null)
				{
					splashPanel.CloseForm();
				}

			}
			catch (Exception ex)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
			}
		}
		/// <summary>
		///     Initialize the Main Squawk Window with the named settings.
		/// </summary>
		/// <param name="xmlSettings">Name of the settings to select.</param>
		public void Initialize(double tickSize, double initialPrice, bool isPro, string name, string xmlSettings)
		{
			try
			{
				// The named settings are selected before the session starts with sound mode 10.
				SelectSettingsByName(xmlSettings);
				InitializeSession(tickSize, initialPrice, name, 10);
			}
			catch (Exception e)
			{
				logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
			}
		}
	}


}
