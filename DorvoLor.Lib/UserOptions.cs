#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

#endregion

namespace DorvoLor.Lib
{
    /// <summary>
    /// UserOptions class.
    /// </summary>
    [Serializable]
    public class UserOptions
    {
        private bool _belowMinimumSizeAlert;
        private TradeSoundMode _combinedTradeSoundMode;
        private bool _displaySmartVolume;
        private bool _enableBidAskAlert;
        private bool _enableMaleVoice;
        private bool _enableVolumeProfile;
        private bool _enableVolumeProfileText;
        private bool _insideMarketEnabled;
        private bool _inversePitch;
        private bool _onSizeChange;
        private SquawkMode _squawk;
        private bool _squawkUseTradeSoundVolume;
        private bool _volumeIntensity;
        private double _volumeProfileMinMultipler;
        private int _vPIncrements;
        private string _aboveOfferTradeSound;
        private string _belowBidTradeSound;
        private bool bgb;
        private int _acknowledgeTimeout = 300;
        private int _alertPreWarning = 1;
        private string _alertSound = string.Empty;
        private string _alertTimes = string.Empty;
        private Color _askBarColor = Color.LimeGreen;
        private int _autoBelowMinVolume = 25;

        private VolumeAlerts _autoVolumeAlerts = new VolumeAlerts
                                                     {
                                                         MinimumVolumeIncreasingAlert = false,
                                                         MiddleVolumeIncreasingAlert = false,
                                                         MaximumVolumeIncreasingAlert = true
                                                     };

        private VolumeSettings _autoVolumeSettings = new VolumeSettings
                                                         {
                                                             EnableTradeSounds = true,
                                                             VolumeAlertMode = VolumeAlertMode.OneOff,
                                                             VolumeAlertSound = "TradeSquawk",
                                                             MinimumSoundLevel = 40,
                                                             MiddleSoundLevel = 60,
                                                             MaximumSoundLevel = 127
                                                         };

        private int _audioBufferSize = -1;
        private int _audioUpdatePeriod = -1;
        private int _cpuThrottle = -1;
        private Color _backgroundColor = Color.FromArgb(45, 47, 55);
        private string _bidAlertSound = string.Empty;
        private Color _bidBarColor = Color.Red;
        private VolumeSettings _bidOfferAlertSettings = new VolumeSettings();
        private VolumeAlerts _bidOfferVolumeAlerts = new VolumeAlerts();
        private Color _defaultBarColor = Color.White;
        private bool _enableBidAskVoice = true;
        private bool _enableEqualizer = true;
        private bool _enableSessionAlerts = true;
        private bool _enableVolumeAlerts = true;
        private int _globalVolume = 127;
        private string _hitAlertSound = string.Empty;
        private bool _maximumSizeAlert = true;
        private bool _middleSizeAlert = true;
        private bool _minimumSizeAlert = true;
        private int _pitInterval = 10;
        private string _priceAlertSound = string.Empty;
        private Color _priceColor = Color.White;
        private int _priceDigits = 8;
        private Color _priceTradedBackColor = Color.White;
        private Color _priceTradedTextColor = Color.Black;
        private VolumeAlerts _relativeVpVolumeAlerts = new VolumeAlerts();
        private VolumeSettings _relativeVpVolumeSettings = new VolumeSettings();
        private int _rowHeight = 20;
        private string _sessions = string.Empty;
        private VolumeAlerts _smartVolumeAlerts = new VolumeAlerts();
        private VolumeSettings _smartVolumeSettings = new VolumeSettings();
        private string _soundDevice = string.Empty;
        private Soundfont _soundMode = Soundfont.PriceSquawk;
        private string _soundPath = string.Empty;
        private int _textSize = 12;

        private VolumeSettings _timeSalesVolumeSettings = new VolumeSettings
                                                              {
                                                                  EnableTradeSounds = false,
                                                                  VolumeAlertMode = VolumeAlertMode.FullSpeech,
                                                                  MinimumThreshold = 50,
                                                                  MiddleThreshold = 100,
                                                                  MaximumThreshold = 500
                                                              };

        private VolumeAlerts _volAtPriceVolumeAlerts = new VolumeAlerts();
        private VolumeSettings _volAtPriceVolumeSettings = new VolumeSettings();
        private VolumeAlerts _volInTimeVolumeAlerts = new VolumeAlerts();
        private VolumeSettings _volInTimeVolumeSettings = new VolumeSettings();
        private int _volumeAnalysisLookback = 10;
        private double _volumeAnalysisSensitivity = 1.5;
        private double _volumeAnalysisSmoothing = 0.9;
        private MainForm.VolumeControlMode _volumeMode = MainForm.VolumeControlMode.Auto;
        private Color _volumeProfileBarColor = Color.Navy;
        private double _volumeProfileMaxMultipler = 1.0;
        private Color _volumeProfileTextColor = Color.White;
        private double _volumeProflieMidMultiplier = 0.5;
        private VolumeAlerts _vPVolumeAlerts = new VolumeAlerts();
        private VolumeSettings _vPVolumeSettings = new VolumeSettings();
        private string _warningSound = string.Empty;
        private int _smartVolumeRange = 2;

        /// <summary>
        /// Gets or sets a value indicating whether the pro version is active.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool IsPro { get; set; }

        /// <summary>
        /// Gets or sets the acknowledge timeout.
        /// </summary>
        /// <value>The acknowledge timeout.</value>
        [ReadOnly(false), Category("User Control Settings"),
         Description("Time in seconds that alert is acknowledged for."),
         DisplayName("Acknowledge Timeout")]
        public int AcknowledgeTimeout
        {
            get { return _acknowledgeTimeout; }
            set { _acknowledgeTimeout = value; }
        }

        /// <summary>
        /// Enable volume alerts for currently active volume mode.
        /// </summary>
        /// <value><c>true</c> if volume alerts are enabled; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public bool EnableVolumeAlerts
        {
            get { return _enableVolumeAlerts; }
            set { _enableVolumeAlerts = value; }
        }

        /// <summary>
        /// When enabled, pitch will decrease when price increases and vice versa using the current Interval configuration.
        /// </summary>
        /// <value><c>true</c> if [inverse pitch]; otherwise, <c>false</c>.</value>
        [ReadOnly(false), Category("Sound Settings"), DisplayName("Inverse Pitch"),
         Description(
             "When enabled, pitch will decrease when price increases and vice versa using the current Interval configuration.")]
        public bool InversePitch
        {
            get { return _inversePitch; }
            set { _inversePitch = value; }
        }

        /// <summary>
        /// Gets or sets the sound mode.
        /// </summary>
        /// <value>The sound mode.</value>
        [ReadOnly(false), Category("Audio Settings"), Description("Default (windows), DorvoLor, Custom (load your own soundfont), External (use external midi driver)"), DisplayName("\t\tSound Mode")]
        public Soundfont SoundMode
        {
            get { return _soundMode; }
            set { _soundMode = value; }
        }

        /// <summary>
        /// Gets or sets the sound font.
        /// </summary>
        /// <value>The sound font.</value>
        [ReadOnly(false),
         Editor("System.Windows.Forms.Design.FileNameEditor, System.Design", typeof (UITypeEditor)),
         DisplayName("\tSoundfont Path"),
         Description("If using custom sound mode, select soundfont to use (default DorvoLor.sf2)."),
         Category("Audio Settings")]
        public string SoundFont
        {
            get { return _soundPath; }
            set { _soundPath = value; }
        }

        /// <summary>
        /// Gets or sets the name of the sound device.
        /// </summary>
        /// <value>The name of the sound device.</value>
        [ReadOnly(false), Category("Audio Settings"), DisplayName("Device Name"), Description(
             "If using external sound mode enter name of device (e.g. 'BassMidi Driver'"
             )]
        public string SoundDevice
        {
            get { return _soundDevice; }
            set { _soundDevice = value; }
        }

        /// <summary>
        /// Gets or sets the global volume.
        /// </summary>
        /// <value>The global volume.</value>
        [DisplayName("Global Volume Level"), ReadOnly(false), Category("Audio Settings"), Description(
             "This is the maximum sound level for this DorvoLor window. All other sound control is relative to this value. This setting can be used to make one DorvoLor louder than another DorvoLor. Range (1-127)"
             )]
        public int GlobalVolume
        {
            get { return _globalVolume; }
            set { _globalVolume = Math.Max(1, Math.Min(127, value)); }
        }

        /// <summary>
        /// Gets or sets the text size.
        /// </summary>
        /// <value>The text size.</value>
        [Category("Display Settings"), ReadOnly(false), DisplayName("Text Size"),
         Description("Size for all text displayed. Minimum = 5.")]
        public int TextSize
        {
            get { return _textSize; }
            set { _textSize = Math.Max(5, value); }
        }

        /// <summary>
        /// Gets or sets the height of the row.
        /// </summary>
        /// <value>The height of the row.</value>
        [Category("Display Settings"), DisplayName("Row Height"), Description("Height for all rows. Minimum = 8."),
         ReadOnly(false)]
        public int RowHeight
        {
            get { return _rowHeight; }
            set { _rowHeight = Math.Max(8, value); }
        }

        /// <summary>
        /// Gets or sets the price digits.
        /// </summary>
        /// <value>The price digits.</value>
        [DisplayName("Price Digits"), Category("Display Settings"), Description(
             "Displayed number of digits for prices (right hande side). Minimum = 2. Default = 5."
             ), ReadOnly(false)]
        public int PriceDigits
        {
            get { return _priceDigits; }
            set { _priceDigits = Math.Max(2, value); }
        }

        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>The color of the back.</value>
        [DisplayName("Background Color"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Display Settings"), ReadOnly(false), Description(
             "Sets the overall background color."
             )]
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The back color.</value>
        [XmlElement("BackgroundColorSerializable"), Browsable(false)]
        public string BackgroundColorSerializable
        {
            get { return ColorTranslator.ToHtml(_backgroundColor); }
            set { BackgroundColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets the color of the price text.
        /// </summary>
        /// <value>The color of the price text.</value>
        [DisplayName("Price Default"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Display Settings"), ReadOnly(false), Description(
             "Sets the color for the Price column text."
             )]
        public Color PriceColor
        {
            get { return _priceColor; }
            set { _priceColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The price color.</value>
        [XmlElement("PriceColorSerializable"), Browsable(false)]
        public string PriceColorSerializable
        {
            get { return ColorTranslator.ToHtml(_priceColor); }
            set { PriceColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets the color of the price traded text.
        /// </summary>
        /// <value>The color of the price traded text.</value>
        [DisplayName("Trade Text"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Display Settings"), ReadOnly(false), Description(
             "Sets the color for the last price traded text."
             )]
        public Color PriceTradedTextColor
        {
            get { return _priceTradedTextColor; }
            set { _priceTradedTextColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The color of the price traded text.</value>
        [XmlElement("PriceTradedTextColorSerializable"), Browsable(false)]
        public string PriceTradedTextColorSerializable
        {
            get { return ColorTranslator.ToHtml(_priceTradedTextColor); }
            set { PriceTradedTextColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets the color of the price traded background.
        /// </summary>
        /// <value>The color of the price traded background.</value>
        [DisplayName("Trade Background"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Display Settings"), ReadOnly(false), Description(
             "Sets the color for the last price traded background."
             )]
        public Color PriceTradedBackgroundColor
        {
            get { return _priceTradedBackColor; }
            set { _priceTradedBackColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The color of the price traded back.</value>
        [XmlElement("PriceTradedBackgroundColorSerializable"), Browsable(false)]
        public string PriceTradedBackgroundColorSerializable
        {
            get { return ColorTranslator.ToHtml(_priceTradedBackColor); }
            set { PriceTradedBackgroundColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [equalizer enabled].
        /// </summary>
        /// <value><c>true</c> if [equalizer enabled]; otherwise, <c>false</c>.</value>
        [DisplayName("Enable Equalizer"), ReadOnly(false), Category("Equalizer Settings"),
         Description("Enable disable the equalizer effect (may improve performance)")]
        public bool EqualizerEnabled
        {
            get { return _enableEqualizer; }
            set
            {
                _enableEqualizer = value;
                if (_enableEqualizer) _insideMarketEnabled = false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [volume intensity].
        /// </summary>
        /// <value><c>true</c> if [volume intensity]; otherwise, <c>false</c>.</value>
        [DisplayName("Volume Intensity"), ReadOnly(false), Category("Equalizer Settings"),
         Description("Map audio volume to bar color intensity.")]
        public bool VolumeIntensity
        {
            get { return _volumeIntensity; }
            set { _volumeIntensity = value; }
        }

        /// <summary>
        /// Gets or sets the color of the default bar.
        /// </summary>
        /// <value>The color of the default bar.</value>
        [ReadOnly(false), DisplayName("Default Bar Color"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Equalizer Settings"), Description(
             "Default bar color for trades that occur inside or outside bir or ask price."
             )]
        public Color DefaultBarColor
        {
            get { return _defaultBarColor; }
            set { _defaultBarColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The color of the default bar.</value>
        [XmlElement("DefaultBarColorSerializable"), Browsable(false)]
        public string DefaultBarColorSerializable
        {
            get { return ColorTranslator.ToHtml(_defaultBarColor); }
            set { DefaultBarColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets the color of the bid bar.
        /// </summary>
        /// <value>The color of the bid bar.</value>
        [ReadOnly(false), DisplayName("Bid Bar Color"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Equalizer Settings"), Description(
             "Bar color for trades that occur at bid price."
             )]
        public Color BidBarColor
        {
            get { return _bidBarColor; }
            set { _bidBarColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The color of the bid bar.</value>
        [XmlElement("BidBarColorSerializable"), Browsable(false)]
        public string BidBarColorSerializable
        {
            get { return ColorTranslator.ToHtml(_bidBarColor); }
            set { BidBarColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets the color of the ask bar.
        /// </summary>
        /// <value>The color of the ask bar.</value>
        [ReadOnly(false), DisplayName("Ask Bar Color"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Equalizer Settings"), Description(
             "Bar color for trades that occur at ask price."
             )]
        public Color AskBarColor
        {
            get { return _askBarColor; }
            set { _askBarColor = value; }
        }

        /// <summary>
        /// used for serialization only
        /// </summary>
        [XmlElement("AskBarColorSerializable"), Browsable(false)]
        public string AskBarColorSerializable
        {
            get { return ColorTranslator.ToHtml(_askBarColor); }
            set { AskBarColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [volume profile enabled].
        /// </summary>
        /// <value><c>true</c> if [volume profile enabled]; otherwise, <c>false</c>.</value>
        [DisplayName("\tEnable VP"), ReadOnly(false), Category("Volume Profile Settings (Pro Version)"), Description("Enable disable the resettable volume profile")]
        public bool VolumeProfileEnabled
        {
            get { return _enableVolumeProfile; }
            set { _enableVolumeProfile = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable volume profile text].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable volume profile text]; otherwise, <c>false</c>.
        /// </value>
        [DisplayName("\tEnable VP Text"), ReadOnly(false), Category("Volume Profile Settings (Pro Version)"), Description("Enable disable the resettable volume profile text")]
        public bool VolumeProfileTextEnabled
        {
            get { return _enableVolumeProfileText; }
            set { _enableVolumeProfileText = value; }
        }

        /// <summary>
        /// Gets or sets the volume profile bar color.
        /// </summary>
        /// <value>The volume profile bar color.</value>
        [ReadOnly(false), DisplayName("VP Bar Color"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Volume Profile Settings (Pro Version)"), Description(
             "Resettable volume profile bar color."
             )]
        public Color VPBarColor
        {
            get { return _volumeProfileBarColor; }
            set { _volumeProfileBarColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The volume profile bar color.</value>
        [XmlElement("VPBarColorSerializable"), Browsable(false)]
        public string VPBarColorSerializable
        {
            get { return ColorTranslator.ToHtml(_volumeProfileBarColor); }
            set { VPBarColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets the volume profile text color.
        /// </summary>
        /// <value>The volume profile text color.</value>
        [ReadOnly(false), DisplayName("VP Text Color"), TypeConverter(typeof (NoStandardValuesColorConverter)),
         Editor(typeof (ColorPickerEditor), typeof(UITypeEditor)), XmlIgnore, Category("Volume Profile Settings (Pro Version)"), Description(
             "Resettable volume profile text color."
             )]
        public Color VPTextColor
        {
            get { return _volumeProfileTextColor; }
            set { _volumeProfileTextColor = value; }
        }

        /// <summary>
        /// Used for serialization only.
        /// </summary>
        /// <value>The volume profile text.</value>
        [XmlElement("VPTextColorSerializable"), Browsable(false)]
        public string VPTextColorSerializable
        {
            get { return ColorTranslator.ToHtml(_volumeProfileTextColor); }
            set { VPTextColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Gets or sets the session times.
        /// </summary>
        /// <value>The session times.</value>
        [DisplayName("Session Times"), ReadOnly(false), Category("Volume Profile Settings (Pro Version)"),
         Description(
             "Enter times to reset the volume profile. Format in 24 hour time: HH:mm [,HH:mm, HH:mm etc]. Separate times with a comma."
             )]
        public string SessionTimes
        {
            get { return _sessions; }
            set { _sessions = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable session alerts].
        /// </summary>
        /// <value><c>true</c> if [enable session alerts]; otherwise, <c>false</c>.</value>
        [DisplayName("Session Alerts"), ReadOnly(false), Category("Volume Profile Settings (Pro Version)"),
         Description("Enable session alerts.")]
        public bool EnableSessionAlerts
        {
            get { return _enableSessionAlerts; }
            set { _enableSessionAlerts = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [display smart volume].
        /// </summary>
        /// <value><c>true</c> if [display smart volume]; otherwise, <c>false</c>.</value>
        [DisplayName("\tUse Smart Volume"), ReadOnly(false), Category("Volume Profile Settings (Pro Version)"),
         Description(
             "Displays the profile for the current Smart Volume prices instead of the full volume profile. See 'Smart Volume' settings to configure.")]
        public bool DisplaySmartVolume
        {
            get { return _displaySmartVolume; }
            set { _displaySmartVolume = value; }
        }

        /// <summary>
        /// Gets or sets the volume profile increments.
        /// </summary>
        /// <value>The volume profile increments.</value>
        [DisplayName("\tVP Increments"), ReadOnly(false), Category("Volume Profile Settings (Pro Version)"),
         Description("Set the increments for volume profile bar (X units traded)")]
        public int VPIncrements
        {
            get { return _vPIncrements; }
            set { _vPIncrements = value; }
        }

        /// <summary>
        /// Gets or sets the auto volume settings.
        /// </summary>
        /// <value>The auto volume settings.</value>
        [DisplayName("\tAuto Volume Settings"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)")]
        public VolumeSettings AutoVolumeSettings
        {
            get { return _autoVolumeSettings; }
            set { _autoVolumeSettings = value; }
        }

        /// <summary>
        /// Gets or sets the auto volume alerts.
        /// </summary>
        /// <value>The auto volume alerts.</value>
        [DisplayName("\tAuto Volume Alerts"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)")]
        public VolumeAlerts AutoVolumeAlerts
        {
            get { return _autoVolumeAlerts; }
            set { _autoVolumeAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the volume analysis lookback.
        /// </summary>
        /// <value>The volume analysis lookback.</value>
        [DisplayName("\tAnalysis Lookback"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)"),
         Description(
             "Analysis occurs over this lookback period (in minutes) for auto volume control.")]
        public int VolumeAnalysisLookback
        {
            get { return _volumeAnalysisLookback; }
            set { _volumeAnalysisLookback = value; }
        }

        /// <summary>
        /// Gets or sets the volume analysis sensitivity.
        /// </summary>
        /// <value>The volume analysis sensitivity.</value>
        [DisplayName("\t\tSensitivity Factor"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)"),
         Description(
             "How much more volume than 'normal volume' is needed to reach maximum volume threshold (0 - Minimum, 2.0 Maximum (0 - 200% of normal)"
             )]
        public double Sensitivity
        {
            get { return _volumeAnalysisSensitivity; }
            set { _volumeAnalysisSensitivity = Math.Max(0.0, Math.Min(2.0, value)); }
        }

        /// <summary>
        /// Gets or sets the volume analysis smoothing.
        /// </summary>
        /// <value>The volume analysis smoothing.</value>
        [DisplayName("\t\tSmoothing Factor"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)"),
         Description(
             "Smooths out spikes in volumes and effects how fast volume thresholds will change(0.0 - No smoothing to 0.99 - Maximum smoothing)")

        ]
        public double Smoothing
        {
            get { return _volumeAnalysisSmoothing; }
            set { _volumeAnalysisSmoothing = Math.Max(0.0, Math.Min(0.99, value)); }
        }

        /// <summary>
        /// Gets or sets the auto below min volume sound level.
        /// </summary>
        /// <value>The below minimum volume sound level.</value>
        [DisplayName("\tBelow Minimum Sound Level"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)"),
         Description(
             "Sets the loudness of trade sounds and volume alerts when auto volume is below Minimum.A value of 0 means trade sounds are muted for below minumum volume if purely in auto mode.")
        ]
        public int AutoBelowMinVolume
        {
            get { return _autoBelowMinVolume; }
            set { _autoBelowMinVolume = System.Math.Max(0, System.Math.Min(127, value)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pit back ground].
        /// </summary>
        /// <value><c>true</c> if [pit back ground]; otherwise, <c>false</c>.</value>
        [DisplayName("Pit Background Sound"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)"),
         Description(
             "Used for creating a 'virtual trading pit' using the 'Pit' sound effects. The Auto volume alert sound is replayed at the 'Pit Background Interval' to create a pulse that represents the current auto volume state, which can be used for constant volume feedback for a market. Volume Alert mode must be 'OneOff'.")
        ]
        public bool PitBackGround
        {
            get { return bgb; }
            set { bgb = value; }
        }

        /// <summary>
        /// Gets or sets the pit interval.
        /// </summary>
        /// <value>The pit interval.</value>
        [DisplayName("Pit Background Interval"), ReadOnly(false), Category("Volume Mode - Auto (Pro Version)"),
         Description(
             "The auto volume alert sound will play at this interval to represent the current auto volume state (for enabled volume alerts). Interval period is in seconds. Default 10 seconds (for Virtual Trading Pit)."
             )]
        public int PitInterval
        {
            get { return _pitInterval; }
            set { _pitInterval = value; }
        }

        /// <summary>
        /// Gets or sets the combined trade sound mode.
        /// </summary>
        /// <value>The combined trade sound mode.</value>
        [DisplayName("Trade Sound Mode"), Browsable(true), Category("Volume Control"),
         Description(
             "This option controls how trade sounds are effected by combined volume modes.")]
        public TradeSoundMode CombinedTradeSoundMode
        {
            get { return _combinedTradeSoundMode; }
            set { _combinedTradeSoundMode = value; }
        }

        /// <summary>
        /// Gets or sets the volume mode.
        /// </summary>
        /// <value>The volume mode.</value>
        [DisplayName("Volume Mode"), Browsable(false), Category("Volume Control"), Description(
             "Current volume measurement mode. Change from config tab.")]
        public MainForm.VolumeControlMode VolumeMode
        {
            get { return _volumeMode; }
            set { _volumeMode = value; }
        }

        /// <summary>
        /// Gets or sets the relative VP vol alerts.
        /// </summary>
        /// <value>The relative VP vol alerts.</value>
        [DisplayName("\tRelative VP Alerts"), ReadOnly(false), Category("Volume Mode - VP Relative (Pro Version)")]
        public VolumeAlerts RelativeVpVolumeAlerts
        {
            get { return _relativeVpVolumeAlerts; }
            set { _relativeVpVolumeAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the VP mode volume settings.
        /// </summary>
        /// <value>The VP mode volume settings.</value>
        [DisplayName("\tRelative VP Settings"), ReadOnly(false), Category("Volume Mode - VP Relative (Pro Version)")]
        public VolumeSettings RelativeVpVolumeSettings
        {
            get { return _relativeVpVolumeSettings; }
            set { _relativeVpVolumeSettings = value; }
        }

        /// <summary>
        /// Gets or sets the minimum multipler.
        /// </summary>
        /// <value>The minimum multipler.</value>
        [DisplayName("Minimum Multiplier"), ReadOnly(false), Category("Volume Mode - VP Relative (Pro Version)"),
         Description(
             "Minimum volume control is equal to this multiplier value X current POC value (max VP value). Default is 0.0")
        ]
        public double VolumeProfileMinMultipler
        {
            get { return _volumeProfileMinMultipler; }
            set { _volumeProfileMinMultipler = System.Math.Max(0.0, System.Math.Min(1.0, value)); }
        }

        /// <summary>
        /// Gets or sets the middle multipler.
        /// </summary>
        /// <value>The middle multipler.</value>
        [DisplayName("Middle Multiplier"), ReadOnly(false), Category("Volume Mode - VP Relative (Pro Version)"),
         Description(
             "Middle volume control is equal to this multiplier value X current POC value (max VP value). Default is 0.5")
        ]
        public double VolumeProflieMidMultiplier
        {
            get { return _volumeProflieMidMultiplier; }
            set { _volumeProflieMidMultiplier = System.Math.Max(0.0, System.Math.Min(1.0, value)); }
        }

        /// <summary>
        /// Gets or sets the maximum multipler.
        /// </summary>
        /// <value>The maximum multipler.</value>
        [DisplayName("Maximum Multiplier"), ReadOnly(false), Category("Volume Mode - VP Relative (Pro Version)"),
         Description(
             "Maximum volume control is equal to this multiplier value X current POC value (max VP value). Default is 1.0")
        ]
        public double VolumeProfileMaxMultipler
        {
            get { return _volumeProfileMaxMultipler; }
            set { _volumeProfileMaxMultipler = System.Math.Max(0.0, System.Math.Min(1.0, value)); }
        }

        /// <summary>
        /// Gets or sets the vol profile vol alerts.
        /// </summary>
        /// <value>The vol profile vol alerts.</value>
        [DisplayName("Volume Profile Alerts"), ReadOnly(false), Category("Volume Mode - VP (Pro Version)")]
        public VolumeAlerts VPVolumeAlerts
        {
            get { return _vPVolumeAlerts; }
            set { _vPVolumeAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the vol profile vol settings.
        /// </summary>
        /// <value>The vol profile vol settings.</value>
        [DisplayName("Volume Profile Settings"), ReadOnly(false), Category("Volume Mode - VP (Pro Version)")]
        public VolumeSettings VpVolumeSettings
        {
            get { return _vPVolumeSettings; }
            set { _vPVolumeSettings = value; }
        }

        /// <summary>
        /// Gets or sets the smart volume alerts.
        /// </summary>
        /// <value>The smart volume alerts.</value>
        [DisplayName("Smart Volume Alerts"), ReadOnly(false), Category("Volume Mode - Smart (Pro Version)")]
        public VolumeAlerts SmartVolumeAlerts
        {
            get { return _smartVolumeAlerts; }
            set { _smartVolumeAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the smart volume settings.
        /// </summary>
        /// <value>The smart volume settings.</value>
        [DisplayName("Smart Volume Settings"), ReadOnly(false), Category("Volume Mode - Smart (Pro Version)")]
        public VolumeSettings SmartVolumeSettings
        {
            get { return _smartVolumeSettings; }
            set { _smartVolumeSettings = value; }
        }

        /// <summary>
        /// Gets or sets the smart volume range.
        /// </summary>
        /// <value>The smart volume range.</value>
        [ReadOnly(false), Category("Volume Mode - Smart (Pro Version)"),
         DisplayName("\tSmart Volume Range"),
         Description(
             "Accumulate volume at price for the last X traded prices to control trade sounds and raise volume alerts. Default = 2.")]
        public int SmartVolumeRange
        {
            get { return _smartVolumeRange; }
            set { _smartVolumeRange = System.Math.Max(1, value); }
        }

        /// <summary>
        /// Gets or sets the vol at price vol alerts.
        /// </summary>
        /// <value>The vol at price vol alerts.</value>
        [DisplayName("Volume at Price Alerts"), ReadOnly(false), Category("Volume Mode - Volume At Price (Pro Version)")]
        public VolumeAlerts VolAtPriceVolumeAlerts
        {
            get { return _volAtPriceVolumeAlerts; }
            set { _volAtPriceVolumeAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the vol at price vol settings.
        /// </summary>
        /// <value>The vol at price vol settings.</value>
        [DisplayName("Volume at Price Settings"), ReadOnly(false), Category("Volume Mode - Volume At Price (Pro Version)")]
        public VolumeSettings VolAtPriceVolumeSettings
        {
            get { return _volAtPriceVolumeSettings; }
            set { _volAtPriceVolumeSettings = value; }
        }

        /// <summary>
        /// Gets or sets the vol in time vol alerts.
        /// </summary>
        /// <value>The vol in time vol alerts.</value>
        [DisplayName("Volume in Time Alerts"), ReadOnly(false), Category("Volume Mode - Volume in Time (Pro Version)")]
        public VolumeAlerts VolInTimeVolumeAlerts
        {
            get { return _volInTimeVolumeAlerts; }
            set { _volInTimeVolumeAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the vol in time vol settings.
        /// </summary>
        /// <value>The vol in time vol settings.</value>
        [DisplayName("Volume in Time Settings"), ReadOnly(false), Category("Volume Mode - Volume in Time (Pro Version)")]
        public VolumeSettings VolInTimeVolumeSettings
        {
            get { return _volInTimeVolumeSettings; }
            set { _volInTimeVolumeSettings = value; }
        }

        /// <summary>
        /// Gets or sets the time sales vol settings.
        /// </summary>
        /// <value>The time sales vol settings.</value>
        [DisplayName("Time and Sales Settings"), ReadOnly(false), Category("Volume Mode - Time and Sales")]
        public VolumeSettings TimeSalesVolumeSettings
        {
            get { return _timeSalesVolumeSettings; }
            set { _timeSalesVolumeSettings = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [time sales vol settings below minimum alert].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [time sales vol settings below minimum alert]; otherwise, <c>false</c>.
        /// </value>
        [ReadOnly(false), Category("Volume Mode - Time and Sales"), DisplayName("\t\tEnable Below Minimum Size Alert"), Description(
             "Alert when trade size is below minimum setting.")]
        public bool BelowMinimumSizeAlertAlert
        {
            get { return _belowMinimumSizeAlert; }
            set { _belowMinimumSizeAlert = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [time sales vol settings minimum alert].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [time sales vol settings minimum alert]; otherwise, <c>false</c>.
        /// </value>
        [ReadOnly(false), Category("Volume Mode - Time and Sales"), DisplayName("\t\t\tEnable Minimum Size Alert"),
         Description("Alert when trade size is above minimum setting (and below middle).")]
        public bool MinimumSizeAlertAlert
        {
            get { return _minimumSizeAlert; }
            set { _minimumSizeAlert = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [time sales vol settings middle alert].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [time sales vol settings middle alert]; otherwise, <c>false</c>.
        /// </value>
        [ReadOnly(false), Category("Volume Mode - Time and Sales"),
         DisplayName("\t\t\tEnable Middle Size Alert"),
         Description("Alert when trade size is above middle setting (and below maximum).")]
        public bool MiddleSizeAlertAlert
        {
            get { return _middleSizeAlert; }
            set { _middleSizeAlert = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [time sales vol settings maximum alert].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [time sales vol settings maximum alert]; otherwise, <c>false</c>.
        /// </value>
        [ReadOnly(false), Category("Volume Mode - Time and Sales"), DisplayName("\t\t\tEnable Maximum Size Alert"),
         Description("Alert when trade size is above maximum setting.")]
        public bool MaximumSizeAlert
        {
            get { return _maximumSizeAlert; }
            set { _maximumSizeAlert = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [time sales vol settings alert on each change of degree].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [time sales vol settings alert on each change of degree]; otherwise, <c>false</c>.
        /// </value>
        [DisplayName("\t\t\t\t\tAlert Size Change Only"), ReadOnly(false), Category("Volume Mode - Time and Sales"),
         Description(
             "In Time and Sales mode, play trade size alerts only when size changes between minimum, middle and maximum thresholds.An alert will be played once for each step in trade size.")
        ]
        public bool OnSizeChange
        {
            get { return _onSizeChange; }
            set { _onSizeChange = value; }
        }

        /// <summary>
        /// Gets or sets the hit alert sound.
        /// </summary>
        /// <value>The hit alert sound.</value>
        [DisplayName("\t\t\t\t\t\tHit Alert Sound"), ReadOnly(false), Category("Volume Mode - Time and Sales"),
         Description(
             "Override the Hit word used for Time and Sales size alerts e.g. 100 'Hit'. Default is 'Hit2'. This sound must be present in your sound effect list to work. Lift word is configured as 'Volume Alert Sound' under 'Time and Sales Settings'.")
        ]
        public string HitAlertSound
        {
            get { return _hitAlertSound; }
            set { _hitAlertSound = value; }
        }

        /// <summary>
        /// Gets or sets the above ask trade sound.
        /// </summary>
        /// <value>The above ask trade sound.</value>
        [DisplayName("\t\t\t\t\t\tAbove Ask Sound"), ReadOnly(false), Category("Volume Mode - Time and Sales"),
         Description(
             "Use this sound instead of the normal Ask sound effect for trade sounds and alerts above the inside Ask/Offer price.")

        ]
        public string AboveOfferTradeSound
        {
            get { return _aboveOfferTradeSound; }
            set { _aboveOfferTradeSound = value; }
        }

        /// <summary>
        /// Gets or sets the below bid trade sound.
        /// </summary>
        /// <value>The below bid trade sound.</value>
        [DisplayName("\t\t\t\t\t\tBelow Bid Sound"), ReadOnly(false), Category("Volume Mode - Time and Sales"),
         Description(
             "Use this sound instead of the normal Bid sound effect for trade sounds and alerts below the inside Bid price.")
        ]
        public string BelowBidTradeSound
        {
            get { return _belowBidTradeSound; }
            set { _belowBidTradeSound = value; }
        }

        /// <summary>
        /// Gets or sets the bid ask vol alerts.
        /// </summary>
        /// <value>The bid ask vol alerts.</value>
        [DisplayName("Bid Offer Volume Alerts"), ReadOnly(false), Category("Volume Mode - Bid / Offer (Pro Version)")]
        public VolumeAlerts BidOfferAlerts
        {
            get { return _bidOfferVolumeAlerts; }
            set { _bidOfferVolumeAlerts = value; }
        }

        /// <summary>
        /// Gets or sets the bid ask vol settings.
        /// </summary>
        /// <value>The bid ask vol settings.</value>
        [DisplayName("Bid Offer Volume Settings"), ReadOnly(false), Category("Volume Mode - Bid / Offer (Pro Version)")]
        public VolumeSettings BidOfferAlertSettings
        {
            get { return _bidOfferAlertSettings; }
            set { _bidOfferAlertSettings = value; }
        }

        /// <summary>
        /// Gets or sets the bid alert sound.
        /// </summary>
        /// <value>The bid alert sound.</value>
        [DisplayName("Bid Alert Sound"), ReadOnly(false), Category("Volume Mode - Bid / Offer (Pro Version)"),
         Description(
             "Bid specific alert sound effect for full speech announcement - e.g. 100 'Bid'. Default is 'AtBid'. This sound must be present in your sound effect list to work. Offer specific alert is configured as 'Volume Alert Sound' under 'Bid Offer Alert settings'."
             )]
        public string BidAlertSound
        {
            get { return _bidAlertSound; }
            set { _bidAlertSound = value; }
        }

        /// <summary>
        /// Gets or sets the squawk mode.
        /// </summary>
        /// <value>The squawk mode.</value>
        [DisplayName("Squawk Mode"), ReadOnly(false), Category("Squawk Settings"), Description(
             "Inside Market - 'Offer lifted, bid taken etc'. Price - Announce price. Both - Inside market and price announcement"
             )]
        public SquawkMode Squawk
        {
            get { return _squawk; }
            set { _squawk = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [inside market enabled].
        /// </summary>
        /// <value><c>true</c> if [inside market enabled]; otherwise, <c>false</c>.</value>
        [DisplayName("Inside View"), ReadOnly(false), Category("Squawk Settings"),
         Description(
             "When enabled the inside market is diplayed (bid, ask and volume traded). This disables the equalizer and volume profile. Volume traded displayed depends on Volume Mode"
             )]
        public bool InsideMarketEnabled
        {
            get { return _insideMarketEnabled; }
            set
            {
                _insideMarketEnabled = value; if (_insideMarketEnabled) _enableEqualizer = false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable bid ask alert].
        /// </summary>
        /// <value><c>true</c> if [enable bid ask alert]; otherwise, <c>false</c>.</value>
        [ReadOnly(false), Category("Squawk Settings"), DisplayName("\t\tEnable 'Bid/Ask' Alert"), Description(
             "When enabled the 'BidAsk' announcement is active. This alert usually sounds when the bidand offer are removed and replaced without any price change to the inside market."
             )]
        public bool EnableBidAskAlert
        {
            get { return _enableBidAskAlert; }
            set { _enableBidAskAlert = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable bid ask voice].
        /// </summary>
        /// <value><c>true</c> if [enable bid ask voice]; otherwise, <c>false</c>.</value>
        [DisplayName("\tEnable Speech"), ReadOnly(false), Category("Squawk Settings"),
         Description(
             "When enabled (default) the voice announcements are used instead of beeps for inside market commentary.If disabled, unique alert sequences of Bid and Ask trade sounds are played instead."
             )]
        public bool EnableBidAskVoice
        {
            get { return _enableBidAskVoice; }
            set { _enableBidAskVoice = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable male voice].
        /// </summary>
        /// <value><c>true</c> if [enable male voice]; otherwise, <c>false</c>.</value>
        [ReadOnly(false), Category("Squawk Settings"), DisplayName("\t\tEnable Male Voice"),
         Description(
             "Use the male voice for the squawk instead of the female voice where possible (prices in female voice only).")
        ]
        public bool EnableMaleVoice
        {
            get { return _enableMaleVoice; }
            set { _enableMaleVoice = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [squawk use trade sound volume].
        /// </summary>
        /// <value><c>true</c> if [squawk use trade sound volume]; otherwise, <c>false</c>.</value>
        [DisplayName("\t\tUse Trade Sound Volume"), ReadOnly(false), Category("Squawk Settings"),
         Description(
             "Use the trade sound volume for squawk announcements, otherwise maximum volume is used (default).Note: Half the minimum volume is the minimum loudness for < minimum trade sounds (squawk will not completely mute).")
        ]
        public bool SquawkUseTradeSoundVolume
        {
            get { return _squawkUseTradeSoundVolume; }
            set { _squawkUseTradeSoundVolume = value; }
        }

        /// <summary>
        /// Gets or sets the price alert sound.
        /// </summary>
        /// <value>The price alert sound.</value>
        [DisplayName("\t\tPrice Alert Sound"), ReadOnly(false), Category("Squawk Settings"),
         Description(
             "Override the default alert sound with this sound effect for announcing price alerts.")]
        public string PriceAlertSound
        {
            get { return _priceAlertSound; }
            set { _priceAlertSound = value; }
        }

        /// <summary>
        /// Gets or sets the alert times.
        /// </summary>
        /// <value>The alert times.</value>
        [DisplayName("\t\t\tAlert Times"), ReadOnly(false), Category("Scheduled Alerts (Pro Version)"),
         Description(
             "Enter times to play a scheduled alert. Format in 24 hour time: HH:mm [,HH:mm, HH:mm etc]. Separate times with a comma. You can add a specific date to the time with format HH:mm mm/dd/yy"
             )]
        public string AlertTimes
        {
            get { return _alertTimes; }
            set { _alertTimes = value; }
        }

        /// <summary>
        /// Minute warning before time alert.
        /// </summary>
        /// <value>The alert pre warning.</value>
        [DisplayName("\t\tPre Warning Minutes"), ReadOnly(false), Category("Scheduled Alerts (Pro Version)"),
         Description(
             "Enter the number of minutes to raise warning before actual alert. '0' will disable warnings.")]
        public int AlertPreWarning
        {
            get { return _alertPreWarning; }
            set { _alertPreWarning = value; }
        }

        /// <summary>
        /// Gets or sets the alert sound.
        /// </summary>
        /// <value>The alert sound.</value>
        [ReadOnly(false), Category("Scheduled Alerts (Pro Version)"), DisplayName("\tAlert Sound"),
         Description(
             "This sound will be used for the alert sound instead of the default DorvoLor 'Number'.  This sound must be present in your sound effect list to work.")]
        public string AlertSound
        {
            get { return _alertSound; }
            set { _alertSound = value; }
        }

        /// <summary>
        /// Gets or sets the warning sound.
        /// </summary>
        /// <value>The warning sound.</value>
        [DisplayName("Warning Sound"), ReadOnly(false), Category("Scheduled Alerts (Pro Version)"),
         Description(
             "This sound will be used for the warning sound instead of the default DorvoLor 'News in 1 minute'.  This sound must be present in your sound effect list to work.")]
        public string WarningSound
        {
            get { return _warningSound; }
            set { _warningSound = value; }
        }

        /// <summary>
        /// Gets or sets the size of the audio buffer.
        /// </summary>
        /// <value>The size of the audio buffer.</value>
        [ReadOnly(false), Category("Advanced Audio Config"), DisplayName("Buffer Size"),
         Description("Only adjust these settings if instructed by support.")]
        public int AudioBufferSize
        {
            get { return _audioBufferSize; }
            set { _audioBufferSize = value; }
        }

        /// <summary>
        /// Gets or sets the audio update period.
        /// </summary>
        /// <value>The audio update period.</value>
        [ReadOnly(false), Category("Advanced Audio Config"), DisplayName("Update Period"),
         Description("Only adjust these settings if instructed by support.")]
        public int AudioUpdatePeriod
        {
            get { return _audioUpdatePeriod; }
            set { _audioUpdatePeriod = value; }
        }

        /// <summary>
        /// Gets or sets the CPU throttle.
        /// </summary>
        /// <value>The CPU throttle.</value>
        [ReadOnly(false), Category("Advanced Audio Config"), DisplayName("CPU Throttle"),
         Description("Only adjust these settings if instructed by support.")]
        public int CpuThrottle
        {
            get { return _cpuThrottle; }
            set { _cpuThrottle = value; }
        }

        /// <summary>
        /// UserOptions.VolumeAlerts class.
        /// </summary>
        [Serializable, TypeConverter(typeof (ExpandableObjectConverter))]
        public class VolumeAlerts
        {
            private bool _maximumVolumeDecreasingAlert;
            private bool _middleVolumeDecreasingAlert;
            private bool _minimumVolumeDecreasingAlert;
            private bool _maximumVolumeIncreasingAlert = true;
            private bool _middleVolumeIncreasingAlert = true;
            private bool _minimumVolumeIncreasingAlert = true;

            /// <summary>
            /// Gets or sets a value indicating whether [minimum volume increasing alert].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [minimum volume increasing alert]; otherwise, <c>false</c>.
            /// </value>
            [DisplayName("\t\t\t\t\tMinimum Increasing"),
             Description(
                 "Play alert sound when volume increases above minimum volume threshold.")]
            public bool MinimumVolumeIncreasingAlert
            {
                get { return _minimumVolumeIncreasingAlert; }
                set { _minimumVolumeIncreasingAlert = value; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [middle volume increasing alert].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [middle volume increasing alert]; otherwise, <c>false</c>.
            /// </value>
            [DisplayName("\t\t\t\t\tMiddle Increasing"),
             Description(
                 "Alert when volume increases above middle volume threshold.")]
            public bool MiddleVolumeIncreasingAlert
            {
                get { return _middleVolumeIncreasingAlert; }
                set { _middleVolumeIncreasingAlert = value; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [maximum volume increasing alert].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [maximum volume increasing alert]; otherwise, <c>false</c>.
            /// </value>
            [DisplayName("\t\t\t\t\tMaximum Increasing"),
             Description(
                 "Alert when volume increases above maximum volume threshold.")]
            public bool MaximumVolumeIncreasingAlert
            {
                get { return _maximumVolumeIncreasingAlert; }
                set { _maximumVolumeIncreasingAlert = value; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [minimum volume decreasing alert].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [minimum volume decreasing alert]; otherwise, <c>false</c>.
            /// </value>
            [DisplayName("\t\t\t\tMinimum Decreasing"), Description(
                 "Alert when volume decreases below minimum volume threshold.")]
            public bool MinimumVolumeDecreasingAlert
            {
                get { return _minimumVolumeDecreasingAlert; }
                set { _minimumVolumeDecreasingAlert = value; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [middle volume decreasing alert].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [middle volume decreasing alert]; otherwise, <c>false</c>.
            /// </value>
            [DisplayName("\t\t\t\tMiddle Decreasing"), Description(
                 "Alert when volume decreases below middle volume threshold.")]
            public bool MiddleVolumeDecreasingAlert
            {
                get { return _middleVolumeDecreasingAlert; }
                set { _middleVolumeDecreasingAlert = value; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [maximum volume decreasing alert].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [maximum volume decreasing alert]; otherwise, <c>false</c>.
            /// </value>
            [DisplayName("\t\t\t\tMaximum Decreasing"), Description(
                 "Alert when volume decreases below maximum volume threshold.")]
            public bool MaximumVolumeDecreasingAlert
            {
                get { return _maximumVolumeDecreasingAlert; }
                set { _maximumVolumeDecreasingAlert = value; }
            }

            /// <summary>
            /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
            /// </summary>
            /// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
            public override String ToString()
            {
                return @"Alert Settings";
            }
        }

        /// <summary>
        /// UserOptions.VolumeSettings class.
        /// </summary>
        [Serializable]
        [TypeConverter(typeof (ExpandableObjectConverter))]
        public class VolumeSettings
        {
            /// <summary>
            /// Whether trade sounds are enabled for this volume mode.
            /// </summary>
            private bool _enableTradeSounds;

            /// <summary>
            /// Whether the male voice is used for volume alerts.
            /// </summary>
            private bool _enableVolumeMaleVoice;

            /// <summary>
            /// Volume alert mode.
            /// </summary>
            private VolumeAlertMode _volumeAlertMode;

            /// <summary>
            /// Maximum volume threshold.
            /// </summary>
            private long _maximumThreshold;

            /// <summary>
            /// Maximum sound level for this volume mode.
            /// </summary>
            private int _maximumSoundLevel = 127;

            /// <summary>
            /// Middle volume threshold.
            /// </summary>
            private long _middleThreshold;

            /// <summary>
            /// Middle sound level for this volume mode.
            /// </summary>
            private int _middleSoundLevel = 60;

            /// <summary>
            /// Minimum volume threshold.
            /// </summary>
            private long _minimumThreshold;

            /// <summary>
            /// Minimum sound level for this volume mode.
            /// </summary>
            private int _minimumSoundLevel = 40;

            /// <summary>
            /// Sound to use for volume alerts
            /// </summary>
            private string _volumeAlertSound = String.Empty;

            /// <summary>
            /// Gets or sets the minimum sound level adj.
            /// Used to get more accurate values from serialization. 
            /// </summary>
            /// <value>The minimum sound level adj.</value>
            private double _minimumSoundLevelAdj = 40.0;

            /// <summary>
            /// Gets or sets the middle sound level adj.
            /// Used to get more accurate values from serialization. 
            /// </summary>
            /// <value>The middle sound level adj.</value>
            private double _middleSoundLevelAdj = 60.0;

            /// <summary>
            /// Gets or sets the maximum sound level adj.
            /// Used to get more accurate values from serialization. 
            /// </summary>
            /// <value>The maximum sound level adj.</value>
            private double _maximumSoundLevelAdj = 127.0;

            /// <summary>
            /// Gets or sets a value indicating whether [enable trade sounds].
            /// </summary>
            /// <value><c>true</c> if [enable trade sounds]; otherwise, <c>false</c>.</value>
            [DisplayName("\t\t\t\t\t\t\t\t\tEnable Trade Sounds"), Description(
                 "This volume mode will effect the trade sound filtering. When measured volume or trade size is avove the min / middle / max volume thresholds then buy / sell trade sounds are heard at the configured sound level."
                 )]
            public bool EnableTradeSounds
            {
                get { return _enableTradeSounds; }
                set { _enableTradeSounds = value; }
            }

            /// <summary>
            /// Gets or sets the alert mode.
            /// </summary>
            /// <value>The alert mode.</value>
            [DisplayName("\t\t\t\t\t\t\t\tVolume Alert Mode"),
             Description(
                 "Select the volume alert type for this Volume Mode.")]
            public VolumeAlertMode VolumeAlertMode
            {
                get { return _volumeAlertMode; }
                set { _volumeAlertMode = value; }
            }

            /// <summary>
            /// Gets or sets the volume alert sound.
            /// </summary>
            /// <value>The alert sound.</value>
            [DisplayName("\t\t\t\t\t\t\tVolume Alert Sound"), Description(
                 "Sound effect used for 'One Off' and 'Alert Sequence' volume alerts."
                 )]
            public string VolumeAlertSound
            {
                get { return _volumeAlertSound; }
                set { _volumeAlertSound = value; }
            }

            /// <summary>
            /// Gets or sets a value indicating whether [male alert sound gender].
            /// </summary>
            /// <value>
            /// 	<c>true</c> if [male alert sound gender]; otherwise, <c>false</c>.
            /// </value>
            [DisplayName("\t\t\t\t\t\tUse Male Voice"), Description(
                 "Switch to using the male voice for Volume Alerts instead of the female voice where possible. This can be used to differentiate volume alerts in different markets."
                 )]
            public bool EnableVolumeMaleVoice
            {
                get { return _enableVolumeMaleVoice; }
                set { _enableVolumeMaleVoice = value; }
            }

            /// <summary>
            /// Gets or sets the minimum threshold.
            /// </summary>
            /// <value>The minimum threshold.</value>
            [DisplayName("\t\t\t\t\tMinimum Volume"), Description(
                 "Minimum volume threshold setting for trade sound filtering and volume alerts.")]
            public long MinimumThreshold
            {
                get { return _minimumThreshold; }
                set { _minimumThreshold = value; }
            }

            /// <summary>
            /// Gets or sets the middle threshold.
            /// </summary>
            /// <value>The middle threshold.</value>
            [DisplayName("\t\t\t\tMiddle Volume"), Description(
                 "Middle volume threshold setting for trade sound filtering and volume alerts.")]
            public long MiddleThreshold
            {
                get { return _middleThreshold; }
                set { _middleThreshold = value; }
            }

            [DisplayName("\t\t\tMaximum Volume"), Description(
                 "Maximum volume threshold setting for trade sound filtering and volume alerts.")]
            public long MaximumThreshold
            {
                get { return _maximumThreshold; }
                set { _maximumThreshold = value; }
            }

            /// <summary>
            /// Gets or sets the minimum sound level.
            /// </summary>
            /// <value>The minimum sound level.</value>
            [DisplayName("\t\tMinimum Sound Level"), Description(
                "Trade and volume alert sound level (loudness) when volume above minimum volume threshold setting. This value is affected and limited by the Global Volume setting under Audio Settings."
                 ), XmlIgnore]
            public int MinimumSoundLevel
            {
                get { return _minimumSoundLevel; }
                set
                {
                    _minimumSoundLevel = Math.Max(0, Math.Min(127, value));
                    _minimumSoundLevelAdj = _minimumSoundLevel;
                }
            }

            /// <summary>
            /// Gets or sets the middle sound level.
            /// </summary>
            /// <value>The middle sound level.</value>
            [DisplayName("\tMiddle Sound Level"), Description(
                "Trade and volume alert sound level (loudnes    s) when volume above middle volume threshold setting. This value is affected and limited by the Global Volume setting under Audio Settings."
                 ), XmlIgnore]
            public int MiddleSoundLevel
            {
                get { return _middleSoundLevel; }
                set
                {
                    _middleSoundLevel = Math.Max(0, Math.Min(127, value));
                    _middleSoundLevelAdj = _middleSoundLevel;
                }
            }

            /// <summary>
            /// Gets or sets the maximum sound level.
            /// </summary>
            /// <value>The maximum sound level.</value>
            [DisplayName("Maximum Sound Level"), Description(
                "Trade and volume alert sound level (loudness) when volume above maximum volume threshold setting. This value is affected and limited by the Global Volume setting under Audio Settings."
                 ), XmlIgnore]
            public int MaximumSoundLevel
            {
                get { return _maximumSoundLevel; }
                set
                {
                    _maximumSoundLevel = Math.Max(0, Math.Min(127, value));
                    _maximumSoundLevelAdj = _maximumSoundLevel;
                }
            }

            /// <summary>
            /// Gets or sets the minimum sound level adj.
            /// Used to get more accurate values from serialization. 
            /// </summary>
            /// <value>The minimum sound level adj.</value>
            [Browsable(false), XmlElement("MinimumSoundLevelAdj")]
            public double MinimumSoundLevelAdj
            {
                get { return _minimumSoundLevelAdj; }
                set
                {
                    _minimumSoundLevelAdj = Math.Max(
                        0.0, Math.Min(127D, value));

                    _minimumSoundLevel = (int) _minimumSoundLevelAdj;
                }
            }

            /// <summary>
            /// Gets or sets the middle sound level adj.
            /// Used to get more accurate values from serialization. 
            /// </summary>
            /// <value>The middle sound level adj.</value>
            [Browsable(false), XmlElement("MiddleSoundLevelAdj")]
            public double MiddleSoundLevelAdj
            {
                get { return _middleSoundLevelAdj; }
                set
                {
                    _middleSoundLevelAdj = Math.Max(
                        0.0, Math.Min(127D, value));

                    _middleSoundLevel = (int) _middleSoundLevelAdj;
                }
            }

            /// <summary>
            /// Gets or sets the maximum sound level adj.
            /// Used to get more accurate values from serialization. 
            /// </summary>
            /// <value>The maximum sound level adj.</value>
            [Browsable(false), XmlElement("MaximumSoundLevelAdj")]
            public double MaximumSoundLevelAdj
            {
                get { return _maximumSoundLevelAdj; }
                set
                {
                    _maximumSoundLevelAdj = Math.Max(
                        0.0, Math.Min(127D, value));

                    _maximumSoundLevel = (int) _maximumSoundLevelAdj;
                }
            }

            /// <summary>
            /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
            /// </summary>
            /// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
            public override String ToString()
            {
                return @"Volume Settings";
            }
        }
    }
}
