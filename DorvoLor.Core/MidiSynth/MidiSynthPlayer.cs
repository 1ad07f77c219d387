#region

using System;
using System.Collections.Generic;
using System.Reflection;
using DorvoLor.Logger.Logging;
using Midi;
using StructureMap;

#endregion

namespace MidiSynth
{
    /// <summary>
    ///     Plays the control centre's named alerts on the MIDI output device.
    /// </summary>
    public class MidiSynthPlayer
    {
        private const float NoteDuration = 20f;
        private const int Velocity = 100;
        private static readonly Dictionary<string, Pitch[]> Alerts = new Dictionary<string, Pitch[]>
        {
            // falling fifth and fourth down to middle C: something went away
            {"MarketDataConnectionLost", new[] {Pitch.C5, Pitch.F4, Pitch.C4}}
        };
        private readonly Clock _clock = new Clock(6000f); // as MainForm's clocks: 100 beats a second
        private readonly object _lock = new object();
        private readonly ILogger _logger;
        private readonly OutputDevice _outputDevice = OutputDevice.InstalledDevices[0];

        public MidiSynthPlayer()
        {
            _logger = ObjectFactory.GetInstance<ILogger>();
        }

        public void PlayAlert(string alertName)
        {
            try
            {
                Pitch[] notes;
                if (!Alerts.TryGetValue(alertName, out notes))
                {
                    _logger.AddLog(LogEntryType.Warning, "No MIDI alert named " + alertName);
                    return;
                }

                lock (_lock)
                {
                    if (!_outputDevice.IsOpen)
                    {
                        _outputDevice.Open();
                    }
                    if (!_clock.IsRunning)
                    {
                        _clock.Start();
                    }

                    float time = _clock.Time;
                    new ProgramChangeMessage(_outputDevice, Channel.Channel1, Instrument.TubularBells, time).SendNow();
                    for (int i = 0; i < notes.Length; i++)
                    {
                        _clock.Schedule(new NoteOnOffMessage(_outputDevice, Channel.Channel1, notes[i], Velocity,
                            time + i * (NoteDuration + 10), _clock, NoteDuration));
                    }
                }
            }
            catch (Exception e)
            {
                _logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }
    }
}
