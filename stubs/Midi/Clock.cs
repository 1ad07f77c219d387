// Stand-in for the outside `Midi` library's Clock: a beat clock (beats per minute given when made; Time in beats since the last
// Reset, advancing only while running) that keeps scheduled messages and sends each one, on its own thread,
// once Time reaches the message's Time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Midi
{
    public class Clock
    {
        private readonly object clockLock = new object();
        private readonly List<Message> pending = new List<Message>();
        private readonly Stopwatch stopwatch = new Stopwatch();
        private readonly float beatsPerMinute;
        private float beatsAtLastStart;
        private Thread thread;

        public Clock(float beatsPerMinute)
        {
            this.beatsPerMinute = beatsPerMinute;
        }

        public float Time
        {
            get { lock (clockLock) { return CurrentTime(); } }
        }

        public bool IsRunning
        {
            get { lock (clockLock) { return thread != null; } }
        }

        public void Start()
        {
            lock (clockLock)
            {
                if (thread != null)
                {
                    throw new InvalidOperationException("Clock is already running.");
                }
                stopwatch.Start();
                thread = new Thread(Run) { IsBackground = true, Name = "Midi.Clock" };
                thread.Start();
            }
        }

        public void Stop()
        {
            Thread running;
            lock (clockLock)
            {
                if (thread == null)
                {
                    throw new InvalidOperationException("Clock is not running.");
                }
                running = thread;
                thread = null;
                stopwatch.Stop();
                Monitor.PulseAll(clockLock);
            }
            if (running != Thread.CurrentThread)
            {
                running.Join();
            }
        }

        /// <summary>Sets Time back to zero and drops the messages not yet sent; the clock must be stopped.</summary>
        public void Reset()
        {
            lock (clockLock)
            {
                if (thread != null)
                {
                    throw new InvalidOperationException("Cannot reset a running clock.");
                }
                stopwatch.Reset();
                beatsAtLastStart = 0;
                pending.Clear();
            }
        }

        public void Schedule(Message message)
        {
            lock (clockLock)
            {
                int index = pending.FindIndex(m => m.Time > message.Time);
                pending.Insert(index < 0 ? pending.Count : index, message);
                Monitor.PulseAll(clockLock);
            }
        }

        private float CurrentTime()
        {
            return beatsAtLastStart + (float)(stopwatch.Elapsed.TotalMinutes * beatsPerMinute);
        }

        private void Run()
        {
            Thread self = Thread.CurrentThread;
            while (true)
            {
                Message due;
                lock (clockLock)
                {
                    while (true)
                    {
                        if (thread != self)
                        {
                            return;
                        }
                        float now = CurrentTime();
                        if (pending.Count > 0 && pending[0].Time <= now)
                        {
                            due = pending[0];
                            pending.RemoveAt(0);
                            break;
                        }
                        int wait = pending.Count == 0
                            ? Timeout.Infinite
                            : Math.Max(1, (int)Math.Ceiling((pending[0].Time - now) * 60000f / beatsPerMinute));
                        Monitor.Wait(clockLock, wait);
                    }
                }
                due.SendNow();
            }
        }
    }
}
