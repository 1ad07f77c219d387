/*
 * Keeps one shared MIDI output device for the process and hands out MIDI channel numbers to
 * callers; also provides a splash window that animates a loading message. Initialize chooses and
 * opens a device from the soundfont option, falling back to the first installed device. GetChannel
 * and CloseDeviceChannel reserve and release slots in one of two usage tables, picked by whether
 * the device name contains "microsoft", and close that device once its table has no slot in use.
 * Device switching and channel bookkeeping take different locks, so they can run at the same time.
 * SplashForm's timer shows the message, adds dots, and closes only at the end of an eight-tick
 * cycle after a user close was requested.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DorvoLor.Lib {
    public sealed class SoundOutputDevice {
        public Midi.Channel OChannel;
        /// <summary>
        /// Indices 1 to 16 are used as channel numbers; GetChannel starts at 1, so index 0 is never
        /// reserved.
        /// </summary>
        readonly bool[] _isUsingArray = new bool[17];
        /// <summary>
        /// Same scheme for devices whose name contains "microsoft", giving slots 1 to 256.
        /// </summary>
        readonly bool[] _isUsingArray_gm2 = new bool[257];

        /// <summary>
        /// Evaluated when the singleton below is built, so the first installed device is the
        /// initial output.
        /// </summary>
        Midi.OutputDevice outputDevice = Midi.OutputDevice.InstalledDevices[0];

        /// <summary>
        /// Built once through the private constructor; every caller shares this instance and its
        /// tables.
        /// </summary>
        static readonly SoundOutputDevice _instance = new SoundOutputDevice();
        readonly object channelLock = new object();
        readonly object deviceLock = new object();
        readonly DorvoLor.Logger.Logging.SimpleLogger maintenanceLogger = new DorvoLor.Logger.Logging.SimpleLogger();

        SoundOutputDevice() { }

        public Midi.OutputDevice MidiOutputDevice { get { return this.outputDevice; } }

        public static SoundOutputDevice Instance { get { return _instance; } }

        public void Initialize(Soundfont option, string deviceName, string sfontPath) {
            try {
                lock(this.deviceLock) {
                    // Silences the current device before replacing it, so notes on the old device
                    // stop.
                    if(this.outputDevice.IsOpen) {
                        this.outputDevice.SilenceAllNotes();
                    }

                    //Use external midi device if selected
                    switch(option) {
                    case Soundfont.External :
                        // Names are matched case-insensitively by lowercasing both sides; no match
                        // gives null, which is caught by the fallback below.
                        this.outputDevice =
                            Midi.OutputDevice.InstalledDevices.FirstOrDefault(
                                e => e.Name.ToLower().Equals(deviceName.ToLower()));
                        break;

                    // Custom and PriceSquawk pick the same synth and differ only in the soundfont
                    // applied at the end.
                    case Soundfont.Custom :
                        this.outputDevice =
                            Midi.OutputDevice.InstalledDevices.FirstOrDefault(e => e.Name.ToLower().Equals("microsoft gs wavetable synth"));
                        break;

                    case Soundfont.PriceSquawk :
                        this.outputDevice =
                            Midi.OutputDevice.InstalledDevices.FirstOrDefault(e => e.Name.ToLower().Equals("microsoft gs wavetable synth"));
                        break;

                    default :
                        this.outputDevice = Midi.OutputDevice.InstalledDevices[0];
                        this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.RunTime, "Default output device used: " + this.outputDevice.Name);
                        break;
                    }

                    //If the user's selected device doesn't exist, use default device
                    if(this.outputDevice == null) { this.outputDevice = Midi.OutputDevice.InstalledDevices[0]; }

                    //Open device
                    if(!this.outputDevice.IsOpen) {
                        // Open is checked through IsOpen afterwards; if it still reports closed,
                        // device 0 is used instead.
                        this.outputDevice.Open();
                        if(this.outputDevice.IsOpen) {
                            this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.RunTime, string.Format("Midi output device {0} opened successfully.",
                                this.outputDevice.Name));
                        } else {
                            this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.Error, string.Format("Midi output device {0} failed to open." +
                                "Adaptive Feed will use the first device found.", this.outputDevice.Name));
                            this.outputDevice = Midi.OutputDevice.InstalledDevices[0];
                            if(!this.outputDevice.IsOpen) { this.outputDevice.Open(); }
                        }
                    } else {
                        this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.RunTime, string.Format("Midi output device {0} was already open.",
                            this.outputDevice.Name));
                    }

                    // Runs after the device is open; Custom loads the file at sfontPath,
                    // PriceSquawk passes an empty path.
                    if(option == Soundfont.Custom) {
                        this.outputDevice.ChangeSoundFont(sfontPath);
                    } else if(option == Soundfont.PriceSquawk) {
                        this.outputDevice.ChangeSoundFont(string.Empty);
                    }
                }
            } catch(Exception e) {
                // Exceptions are logged and swallowed, so the caller gets no signal and
                // outputDevice keeps whatever was last assigned.
                this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Returns the reserved channel number, or -1 when the device is unknown, all slots are
        /// taken, or anything throws.
        /// </summary>
        public int GetChannel(string deviceName) {
            try {
                lock(this.channelLock) {
                    var outDev = Midi.OutputDevice.InstalledDevices.FirstOrDefault(e => e.Name.ToLower().Equals(deviceName.ToLower()));

                    if(outDev == null) {
                        // Caught below and logged, so an unknown name ends as -1 rather than an
                        // exception.
                        throw new Exception(string.Format("Device '{0}' couldn't be found.", deviceName));
                    }

                    int channel = -1;

                    if(!deviceName.ToLower().Contains("microsoft")) {
                        // channel 10 is reserved for percussion
                        int numChannels = this._isUsingArray.Count();
                        // Skips slots in use and slot 10. Example: with 1 to 9 taken, 10 is
                        // skipped and 11 is returned.
                        for(channel = 1; channel < numChannels && (this._isUsingArray[channel] == true || channel == 10); channel++) { };

                        if(channel < numChannels) {
                            this._isUsingArray[channel] = true;
                            // The device is opened on demand when a channel on it is reserved.
                            if(!outDev.IsOpen) { outDev.Open(); }
                        } else {
                            this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.Error, outDev.Name + " already using all 16 possible channels.");
                        }
                        return channel < numChannels ? channel : -1;
                    }

                    // channel 10 is reserved for percussion
                    int numChannels2 = this._isUsingArray_gm2.Count();
                    // Same search over the larger table; slot 10 is still skipped.
                    for(channel = 1; channel < numChannels2 && (this._isUsingArray_gm2[channel] == true || channel == 10); channel++) { };

                    if(channel < numChannels2) {
                        this._isUsingArray_gm2[channel] = true;
                        if(!outDev.IsOpen) { outDev.Open(); }
                    } else {
                        this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.Error, outDev.Name + " already using all 16 possible channels.");
                    }
                    return channel < numChannels2 ? channel : -1;
                }
            } catch(Exception e) {
                this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
            return -1;
        }

        /// <summary>
        /// iCh indexes the table directly; a value outside it throws and is only logged.
        /// </summary>
        public void CloseDeviceChannel(int iCh, string deviceName) {
            try {
                lock(this.channelLock) {
                    var outDev = Midi.OutputDevice.InstalledDevices.FirstOrDefault(e => e.Name.ToLower().Equals(deviceName.ToLower()));

                    if(outDev == null) {
                        throw new Exception(string.Format("Device '{0}' couldn't be found.", deviceName));
                    }

                    if(!deviceName.ToLower().Contains("microsoft")) {
                        // Releasing a slot that is not reserved does nothing, so repeated closes
                        // do no harm.
                        if(this._isUsingArray[iCh]) {
                            this._isUsingArray[iCh] = false;

                            // make sure there are no other instruments using this device, close it if no one else is using it
                            if(!this._isUsingArray.Contains(true)) {
                                if(outDev.IsOpen) { outDev.Close(); }
                            }
                        }
                    } else {
                        if(this._isUsingArray_gm2[iCh]) {
                            this._isUsingArray_gm2[iCh] = false;

                            // make sure there are no other instruments using this device, close it if no one else is using it
                            if(!this._isUsingArray_gm2.Contains(true)) {
                                if(outDev.IsOpen) { outDev.Close(); }
                            }
                        }
                    }
                }
            } catch(Exception e) {
                this.maintenanceLogger.AddLog(Logger.Logging.LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }
    }

    public class SplashForm : Form {
        int tickCount;
        public Label labelLoading;
        public static bool CloseRequest = false;
        /// <summary>
        /// Set when a user close arrives before the timer allows closing; the next eighth tick then
        /// closes the form.
        /// </summary>
        bool canClose;
        /// <summary>
        /// Stays true after the first full cycle, so a later user close is accepted at once.
        /// </summary>
        bool timerClosing;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        public string Msg = "LOADING \n DATASET";
        DorvoLor.Logger.Logging.SimpleLogger maintenanceLogger = new DorvoLor.Logger.Logging.SimpleLogger();

        public SplashForm() { this.InitializeComponent(); }

        /// <summary>
        /// Tick 1 writes Msg, ticks 2 to 7 append one dot each, and tick 8 resets the count. At 200
        /// ms per tick a cycle lasts 1.6 s, and the next tick 1 clears the dots.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e) {
            try {
                this.tickCount++;
                if(this.tickCount == 1) {
                    this.labelLoading.Text = this.Msg;
                    return;
                }
                if(this.tickCount >= 8) {
                    this.tickCount = 0;
                    this.timerClosing = true;
                    // Close goes through OnFormClosing as a user close; because timerClosing is
                    // now set, it is allowed and the timer is torn down.
                    if(this.canClose) { this.Close(); }
                } else // show some dots
                { this.labelLoading.Text = this.labelLoading.Text + @"."; }
            } catch(Exception ex) {
                this.maintenanceLogger.AddLog(DorvoLor.Logger.Logging.LogEntryType.Error, "SplashForm.timer1_Tick - " + ex.Message);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {
            try {
                base.OnFormClosing(e);
                if(e.CloseReason == CloseReason.UserClosing) {
                    if(!this.timerClosing) {
                        //don't allow timer to close via user close, only via timer
                        this.canClose = true;
                        // The first close request is cancelled and only recorded, so the form
                        // stays open until the cycle ends.
                        e.Cancel = true;
                    } else if(this.timer1 != null) {
                        // dispose of the timer properly
                        this.timer1.Tick -= this.timer1_Tick;
                        this.timer1.Stop();
                        this.timer1.Dispose();
                        this.timer1 = null;
                    }
                } else {
                    // Other close reasons, such as shutdown, are never cancelled.
                    if(this.timer1 != null) {
                        this.timer1.Tick -= this.timer1_Tick;
                        this.timer1.Stop();
                        this.timer1.Dispose();
                        this.timer1 = null;
                    }
                }
            } catch(Exception ex) {
                this.maintenanceLogger.AddLog(DorvoLor.Logger.Logging.LogEntryType.Error, "SplashForm.OnFormClosing - " + ex.Message);
                // On failure, cancel is cleared so an error cannot keep the form open.
                e.Cancel = false;
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                // The container owns timer1 because the timer was created with it.
                if(this.components != null) { this.components.Dispose(); }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is enabled here, so ticks begin once the form's message loop runs; the label
        /// starts with the same text as Msg.
        /// </summary>
        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.labelLoading = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // 
            // labelLoading
            // 
            this.labelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLoading.Location = new System.Drawing.Point(0, 0);
            this.labelLoading.Name = "labelLoading";
            this.labelLoading.Size = new System.Drawing.Size(284, 261);
            this.labelLoading.TabIndex = 0;
            this.labelLoading.Text = "LOADING \n DATASET";
            this.labelLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            this.timer1.Tick += this.timer1_Tick;

            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.ControlBox = false;
            this.Controls.Add(this.labelLoading);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "VE-Data";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
