// Stand-in for the outside `Midi` library's output devices (DeviceBase, OutputDevice, plus the extras
// ChangeSoundFont, GetSoundfontPresets, CreateStream, Configure). A MIDI device is hardware: the one installed
// device here plays nothing but prints on standard output every message it is sent (channel, pitch/control,
// velocity/value), so a run shows what was played.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Midi
{
    public abstract class DeviceBase
    {
        protected DeviceBase(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class OutputDevice : DeviceBase
    {
        private static readonly ReadOnlyCollection<OutputDevice> installedDevices =
            new ReadOnlyCollection<OutputDevice>(new[] { new OutputDevice("Console MIDI Out") });

        private readonly object sendLock = new object();
        private string soundFont = string.Empty;

        private OutputDevice(string name) : base(name)
        {
        }

        public static ReadOnlyCollection<OutputDevice> InstalledDevices
        {
            get { return installedDevices; }
        }

        public bool IsOpen { get; private set; }

        public void Open()
        {
            lock (sendLock)
            {
                if (IsOpen)
                {
                    throw new InvalidOperationException("device already open");
                }
                IsOpen = true;
                Print("Open");
            }
        }

        public void Close()
        {
            lock (sendLock)
            {
                CheckOpen();
                IsOpen = false;
                Print("Close");
            }
        }

        public void SilenceAllNotes()
        {
            foreach (Channel channel in Enum.GetValues(typeof(Channel)))
            {
                SendControlChange(channel, Control.AllNotesOff, 0);
            }
        }

        public void SendNoteOn(Channel channel, Pitch pitch, int velocity)
        {
            Send(string.Format("NoteOn {0} {1} ({2}) velocity {3}", channel, pitch, (int)pitch, velocity));
        }

        public void SendNoteOff(Channel channel, Pitch pitch, int velocity)
        {
            Send(string.Format("NoteOff {0} {1} ({2}) velocity {3}", channel, pitch, (int)pitch, velocity));
        }

        public void SendPercussion(Percussion percussion, int velocity)
        {
            Send(string.Format("NoteOn {0} {1} ({2}) velocity {3}", Channel.Channel10, percussion, (int)percussion, velocity));
        }

        public void SendControlChange(Channel channel, Control control, int value)
        {
            Send(string.Format("ControlChange {0} {1} ({2}) value {3}", channel, control, (int)control, value));
        }

        public void SendProgramChange(Channel channel, Instrument instrument)
        {
            Send(string.Format("ProgramChange {0} {1} ({2})", channel, instrument, (int)instrument));
        }

        /// <summary>Selects the soundfont the device plays; this device has no synthesizer, so it only notes the choice.</summary>
        public void ChangeSoundFont(string path)
        {
            lock (sendLock)
            {
                soundFont = path ?? string.Empty;
                Print("SoundFont " + (soundFont.Length == 0 ? "(default)" : soundFont));
            }
        }

        /// <summary>The presets the device can play: without a soundfont synthesizer these are the General MIDI programs.</summary>
        public string[] GetSoundfontPresets()
        {
            return Enum.GetValues(typeof(Instrument)).Cast<Instrument>().Select(i => i.Name()).ToArray();
        }

        /// <summary>Audio streams need a synthesizer: this device cannot play one, so no stream is created.</summary>
        public bool CreateStream(string soundFile)
        {
            lock (sendLock)
            {
                Print("Stream " + soundFile + " not created: this device plays MIDI messages only");
                return false;
            }
        }

        /// <summary>Takes the audio settings (name = value, negative = unset); returns whether any was applied.</summary>
        public bool Configure(Dictionary<string, int> settings)
        {
            lock (sendLock)
            {
                CheckOpen();
                var applied = settings.Where(s => s.Value >= 0).ToList();
                Print("Configure " + string.Join(", ", applied.Select(s => s.Key + "=" + s.Value)));
                return applied.Count > 0;
            }
        }

        private void Send(string message)
        {
            lock (sendLock)
            {
                CheckOpen();
                Print(message);
            }
        }

        private void CheckOpen()
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("device not open");
            }
        }

        private void Print(string message)
        {
            Console.Out.WriteLine("MIDI [" + Name + "] " + message);
        }
    }
}
