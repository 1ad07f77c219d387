// Stand-in for the outside `Midi` library's messages (Message, NoteOnMessage, NoteOffMessage, NoteOnOffMessage,
// ControlChangeMessage, ProgramChangeMessage, PercussionMessage, CallbackMessage): each carries its Time in beats;
// SendNow() sends it to its device (or runs the callback); Clock.Schedule(message) sends it when due.
namespace Midi
{
    public abstract class Message
    {
        protected Message(float time)
        {
            Time = time;
        }

        public float Time { get; private set; }

        public abstract void SendNow();
    }

    public abstract class DeviceMessage : Message
    {
        protected DeviceMessage(OutputDevice device, float time) : base(time)
        {
            Device = device;
        }

        public OutputDevice Device { get; private set; }
    }

    public abstract class ChannelMessage : DeviceMessage
    {
        protected ChannelMessage(OutputDevice device, Channel channel, float time) : base(device, time)
        {
            Channel = channel;
        }

        public Channel Channel { get; private set; }
    }

    public abstract class NoteMessage : ChannelMessage
    {
        protected NoteMessage(OutputDevice device, Channel channel, Pitch pitch, int velocity, float time)
            : base(device, channel, time)
        {
            Pitch = pitch;
            Velocity = velocity;
        }

        public Pitch Pitch { get; private set; }

        public int Velocity { get; private set; }
    }

    public class NoteOnMessage : NoteMessage
    {
        public NoteOnMessage(OutputDevice device, Channel channel, Pitch pitch, int velocity, float time)
            : base(device, channel, pitch, velocity, time)
        {
        }

        public override void SendNow()
        {
            Device.SendNoteOn(Channel, Pitch, Velocity);
        }
    }

    public class NoteOffMessage : NoteMessage
    {
        public NoteOffMessage(OutputDevice device, Channel channel, Pitch pitch, int velocity, float time)
            : base(device, channel, pitch, velocity, time)
        {
        }

        public override void SendNow()
        {
            Device.SendNoteOff(Channel, Pitch, Velocity);
        }
    }

    /// <summary>A note on now and, through the clock, its note off Duration beats later.</summary>
    public class NoteOnOffMessage : NoteMessage
    {
        public NoteOnOffMessage(OutputDevice device, Channel channel, Pitch pitch, int velocity, float time, Clock clock,
            float duration)
            : base(device, channel, pitch, velocity, time)
        {
            Clock = clock;
            Duration = duration;
        }

        public Clock Clock { get; private set; }

        public float Duration { get; private set; }

        public override void SendNow()
        {
            Device.SendNoteOn(Channel, Pitch, Velocity);
            Clock.Schedule(new NoteOffMessage(Device, Channel, Pitch, Velocity, Time + Duration));
        }
    }

    public class ControlChangeMessage : ChannelMessage
    {
        public ControlChangeMessage(OutputDevice device, Channel channel, Control control, int value, float time)
            : base(device, channel, time)
        {
            Control = control;
            Value = value;
        }

        public Control Control { get; private set; }

        public int Value { get; private set; }

        public override void SendNow()
        {
            Device.SendControlChange(Channel, Control, Value);
        }
    }

    public class ProgramChangeMessage : ChannelMessage
    {
        public ProgramChangeMessage(OutputDevice device, Channel channel, Instrument instrument, float time)
            : base(device, channel, time)
        {
            Instrument = instrument;
        }

        public Instrument Instrument { get; private set; }

        public override void SendNow()
        {
            Device.SendProgramChange(Channel, Instrument);
        }
    }

    public class PercussionMessage : DeviceMessage
    {
        public PercussionMessage(OutputDevice device, Percussion percussion, int velocity, float time)
            : base(device, time)
        {
            Percussion = percussion;
            Velocity = velocity;
        }

        public Percussion Percussion { get; private set; }

        public int Velocity { get; private set; }

        public override void SendNow()
        {
            Device.SendPercussion(Percussion, Velocity);
        }
    }

    /// <summary>Runs the callback, given the message's Time, when sent.</summary>
    public class CallbackMessage : Message
    {
        public delegate void CallbackType(float time);

        public CallbackMessage(CallbackType callback, float time) : base(time)
        {
            Callback = callback;
        }

        public CallbackType Callback { get; private set; }

        public override void SendNow()
        {
            Callback(Time);
        }
    }
}
