// Stand-in for the clrzmq4 "ZeroMQ" library (not served here): the members the code calls,
// handing on to NetMQ 4.0.4.5. Calls on one socket are serialised with a lock, and blocking
// receives poll in short steps so that a terminated context or a closed socket ends them (ETERM).
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using NetMQ;
using NetMQ.Sockets;

namespace ZeroMQ
{
    public enum ZSocketType { PAIR, PUB, SUB, REQ, REP, DEALER, ROUTER, PULL, PUSH, XPUB, XSUB }

    public class ZError
    {
        public static readonly ZError ETERM = new ZError("ETERM");
        public static readonly ZError EAGAIN = new ZError("EAGAIN");

        private ZError(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ZException : Exception
    {
        public ZException(ZError error) : base(error == null ? "ZeroMQ error" : error.Name)
        {
            Error = error;
        }

        public ZError Error { get; private set; }

        public string ErrName
        {
            get { return Error == null ? string.Empty : Error.Name; }
        }
    }

    public class ZContext : IDisposable
    {
        private readonly List<ZSocket> _sockets = new List<ZSocket>();

        public bool IsTerminated { get; private set; }

        internal void Add(ZSocket socket)
        {
            lock (_sockets) _sockets.Add(socket);
        }

        /// <summary>Forwards messages both ways between two sockets until the context ends.</summary>
        public static void Proxy(ZSocket frontend, ZSocket backend)
        {
            var context = frontend.Context;
            while (!context.IsTerminated && !frontend.IsClosed && !backend.IsClosed)
            {
                bool moved = Forward(frontend, backend) | Forward(backend, frontend);
                if (!moved) Thread.Sleep(1);
            }
            throw new ZException(ZError.ETERM);
        }

        private static bool Forward(ZSocket from, ZSocket to)
        {
            var frames = new List<byte[]>();
            if (!from.TryReceiveMultipart(frames, TimeSpan.Zero)) return false;
            lock (to.Sync)
            {
                for (int i = 0; i < frames.Count; i++)
                    to.Inner.SendFrame(frames[i], i < frames.Count - 1);
            }
            return true;
        }

        public void Dispose()
        {
            IsTerminated = true;
        }
    }

    public class ZSocket : IDisposable
    {
        internal readonly object Sync = new object();
        internal readonly NetMQSocket Inner;

        public ZSocket(ZContext context, ZSocketType type)
        {
            Context = context ?? new ZContext();
            switch (type)
            {
                case ZSocketType.PUB: Inner = new PublisherSocket(); break;
                case ZSocketType.SUB: Inner = new SubscriberSocket(); break;
                case ZSocketType.REQ: Inner = new RequestSocket(); break;
                case ZSocketType.REP: Inner = new ResponseSocket(); break;
                case ZSocketType.DEALER: Inner = new DealerSocket(); break;
                case ZSocketType.ROUTER: Inner = new RouterSocket(); break;
                case ZSocketType.PULL: Inner = new PullSocket(); break;
                case ZSocketType.PUSH: Inner = new PushSocket(); break;
                case ZSocketType.XPUB: Inner = new XPublisherSocket(); break;
                case ZSocketType.XSUB: Inner = new XSubscriberSocket(); break;
                default: Inner = new PairSocket(); break;
            }
            Context.Add(this);
        }

        public ZContext Context { get; private set; }
        public bool IsClosed { get; private set; }
        public string LastEndpoint { get; private set; }

        public int SendHighWatermark
        {
            get { return Inner.Options.SendHighWatermark; }
            set { Inner.Options.SendHighWatermark = value; }
        }

        public int ReceiveHighWatermark
        {
            get { return Inner.Options.ReceiveHighWatermark; }
            set { Inner.Options.ReceiveHighWatermark = value; }
        }

        public TimeSpan Linger
        {
            get { return Inner.Options.Linger; }
            set { lock (Sync) Inner.Options.Linger = value; }
        }

        public void Bind(string endpoint)
        {
            lock (Sync) Inner.Bind(endpoint);
            LastEndpoint = endpoint;
        }

        public void Connect(string endpoint)
        {
            lock (Sync) Inner.Connect(endpoint);
            LastEndpoint = endpoint;
        }

        public void Subscribe(string prefix)
        {
            Subscribe(Encoding.UTF8.GetBytes(prefix));
        }

        public void Subscribe(byte[] prefix)
        {
            lock (Sync)
            {
                if (Inner is SubscriberSocket) ((SubscriberSocket)Inner).Subscribe(prefix);
                else Inner.SendFrame(Concat(1, prefix));
            }
        }

        public void SubscribeAll()
        {
            Subscribe(new byte[0]);
        }

        public void UnsubscribeAll()
        {
            lock (Sync)
            {
                if (IsClosed) return;
                if (Inner is SubscriberSocket) ((SubscriberSocket)Inner).Unsubscribe(new byte[0]);
                else Inner.SendFrame(Concat(0, new byte[0]));
            }
        }

        private static byte[] Concat(byte head, byte[] rest)
        {
            var bytes = new byte[rest.Length + 1];
            bytes[0] = head;
            Array.Copy(rest, 0, bytes, 1, rest.Length);
            return bytes;
        }

        public void Send(ZFrame frame)
        {
            SendFrame(frame);
        }

        public void SendFrame(ZFrame frame)
        {
            lock (Sync)
            {
                if (IsClosed || Context.IsTerminated) throw new ZException(ZError.ETERM);
                Inner.SendFrame(frame.Data);
            }
        }

        public void Send(ZMessage message)
        {
            lock (Sync)
            {
                if (IsClosed || Context.IsTerminated) throw new ZException(ZError.ETERM);
                for (int i = 0; i < message.Count; i++)
                    Inner.SendFrame(message[i].Data, i < message.Count - 1);
            }
        }

        internal bool TryReceiveMultipart(List<byte[]> frames, TimeSpan wait)
        {
            lock (Sync)
            {
                if (IsClosed) return false;
                byte[] data;
                bool more;
                if (!Inner.TryReceiveFrameBytes(wait, out data, out more)) return false;
                frames.Add(data);
                while (more)
                {
                    frames.Add(Inner.ReceiveFrameBytes(out more));
                }
                return true;
            }
        }

        public ZFrame ReceiveFrame()
        {
            ZError error;
            var frame = ReceiveFrame(out error);
            if (frame == null) throw new ZException(error);
            return frame;
        }

        public ZFrame ReceiveFrame(out ZError error)
        {
            var message = ReceiveMessage(out error);
            return message == null ? null : message[message.Count - 1];
        }

        public ZMessage ReceiveMessage()
        {
            ZError error;
            var message = ReceiveMessage(out error);
            if (message == null) throw new ZException(error);
            return message;
        }

        public ZMessage ReceiveMessage(out ZError error)
        {
            var frames = new List<byte[]>();
            while (!IsClosed && !Context.IsTerminated)
            {
                if (TryReceiveMultipart(frames, TimeSpan.FromMilliseconds(50)))
                {
                    error = null;
                    var message = new ZMessage();
                    foreach (var data in frames) message.Add(new ZFrame(data));
                    return message;
                }
            }
            error = ZError.ETERM;
            return null;
        }

        /// <summary>Receives a whole message if one arrives within the poll item's timeout.</summary>
        public bool PollIn(ZPollItem item, out ZMessage message, out ZError error)
        {
            var frames = new List<byte[]>();
            message = null;
            if (IsClosed || Context.IsTerminated)
            {
                error = ZError.ETERM;
                return false;
            }
            if (!TryReceiveMultipart(frames, item.Timeout))
            {
                error = ZError.EAGAIN;
                return false;
            }
            error = null;
            message = new ZMessage();
            foreach (var data in frames) message.Add(new ZFrame(data));
            return true;
        }

        public void Close()
        {
            lock (Sync)
            {
                if (IsClosed) return;
                IsClosed = true;
                Inner.Dispose();
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class ZPollItem
    {
        public TimeSpan Timeout { get; set; }

        public static ZPollItem CreateReceiver()
        {
            return new ZPollItem { Timeout = TimeSpan.FromMilliseconds(10) };
        }
    }

    public class ZFrame : IDisposable
    {
        private int _position;

        public ZFrame() : this(new byte[0])
        {
        }

        public ZFrame(byte[] data)
        {
            Data = data ?? new byte[0];
        }

        public ZFrame(string text) : this(text, Encoding.UTF8)
        {
        }

        public ZFrame(string text, Encoding encoding) : this(encoding.GetBytes(text ?? string.Empty))
        {
        }

        public byte[] Data { get; private set; }

        public string ReadString()
        {
            var text = Encoding.UTF8.GetString(Data, _position, Data.Length - _position);
            _position = Data.Length;
            return text;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            int n = Math.Min(count, Data.Length - _position);
            Array.Copy(Data, _position, buffer, offset, n);
            _position += n;
            return n;
        }

        public void Dispose()
        {
        }
    }

    public class ZMessage : IDisposable
    {
        private readonly List<ZFrame> _frames = new List<ZFrame>();

        public int Count
        {
            get { return _frames.Count; }
        }

        public ZFrame this[int index]
        {
            get { return _frames[index]; }
        }

        public void Add(ZFrame frame)
        {
            _frames.Add(frame);
        }

        public void Dispose()
        {
        }
    }
}
