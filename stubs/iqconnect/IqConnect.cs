// Stand-in for DTN IQFeed's "iqconnect" server (IQConnect.exe), which cannot be had here.
// It speaks the plain-text socket protocol AdapterIqFeed.IqFeedConnection speaks, on 127.0.0.1:
//  - publishes its ports where IqFeedConnection reads them, HKCU\Software\SelreRel\SocketPrefs_eQuotePro_Exe
//    (SocketPrefsPort1 = level 1, SocketPrefsPort4 = level 2); under Mono HKCU is ~/.mono/registry;
//  - level 2: sends "S,STATS,...,Connected,..." on connect and whenever the feed status changes, and answers
//    "S,SELECT UPDATE FIELDS,<fields>" with the field-name line "S,CURRENT UPDATE FIELDNAMES,Symbol,<fields>";
//  - level 1: answers "S,SET PROTOCOL,<v>" with "S,CURRENT PROTOCOL,<v>", takes "w<symbol>" watch commands
//    ("n,<symbol>" if the tick file has no such symbol) and streams "Q,<symbol>,<selected fields>" lines;
//  - the ticks come from the file named on the command line, one a line: time,symbol,last,size,bid,ask,flags
//    (time HH:mm:ss[.fff]; flags: C trade, b bid, a ask, combined e.g. Cb; lines starting with # are comments).
//    "Change" carries the flags (that is where IqFeedConnection reads them), "Open" is the symbol's first trade
//    in the file, "Most Recent Trade Time" is HHmmss, "Most Recent Trade Date" is today (yyyyMMdd), and "Bid Size" and
//    "Ask Size" both send the line's size column.
//    The file is replayed once, paced by its times, from the first watch; when it is done the feed reports
//    "Not Connected" (the data source is lost) and the sockets stay open.
// Usage: iqconnect <tickfile> [level1Port level2Port]   (defaults 5300 9100; 0 takes any free port)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace IqConnect
{
    internal sealed class Tick
    {
        public TimeSpan Time;
        public string Symbol, Last, Size, Bid, Ask, Flags;
    }

    internal sealed class Client
    {
        private readonly Socket _socket;

        public readonly HashSet<string> Watched = new HashSet<string>();

        public Client(Socket socket)
        {
            _socket = socket;
        }

        public void Send(string line)
        {
            var bytes = Encoding.ASCII.GetBytes(line + "\r\n");
            lock (this)
            {
                try { _socket.Send(bytes); }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }
        }

        public IEnumerable<string> Lines()
        {
            using (var reader = new StreamReader(new NetworkStream(_socket), Encoding.ASCII))
            {
                string line;
                while (true)
                {
                    try { line = reader.ReadLine(); }
                    catch (IOException) { line = null; }
                    if (line == null) yield break;
                    yield return line;
                }
            }
        }
    }

    internal static class Program
    {
        private static readonly object Sync = new object();
        private static readonly List<Client> Level1 = new List<Client>();
        private static readonly List<Client> Level2 = new List<Client>();
        private static readonly string[] KnownFields =
        {
            "Most Recent Trade", "Most Recent Trade Size", "Most Recent Trade Time", "Most Recent Trade Date",
            "Bid", "Ask", "Bid Size", "Ask Size", "Change", "Percent Change", "Open"
        };
        private static readonly DateTime Started = DateTime.Now;
        private static List<Tick> _ticks;
        private static Dictionary<string, string> _open;
        private static List<string> _fields = KnownFields.ToList();
        private static string _status = "Connected";
        private static Thread _replay;
        private static int _port1;

        private static int Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 3)
            {
                Console.Error.WriteLine("usage: iqconnect <tickfile> [level1Port level2Port]");
                return 2;
            }

            _ticks = File.ReadAllLines(args[0])
                .Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#"))
                .Select(ParseTick)
                .ToList();
            _open = new Dictionary<string, string>();
            foreach (var tick in _ticks.Where(t => t.Flags.Contains('C') && !_open.ContainsKey(t.Symbol)))
                _open[tick.Symbol] = tick.Last;
            foreach (var tick in _ticks.Where(t => !_open.ContainsKey(t.Symbol)))
                _open[tick.Symbol] = string.Empty;

            var level1 = Listen(args.Length == 3 ? int.Parse(args[1]) : 5300);
            var level2 = Listen(args.Length == 3 ? int.Parse(args[2]) : 9100);
            _port1 = ((IPEndPoint)level1.LocalEndpoint).Port;
            int port2 = ((IPEndPoint)level2.LocalEndpoint).Port;
            PublishPorts(_port1, port2);
            Console.WriteLine("iqconnect: level 1 on 127.0.0.1:{0}, level 2 on 127.0.0.1:{1}, {2} ticks for {3} from {4}",
                _port1, port2, _ticks.Count, string.Join(" ", _open.Keys), args[0]);

            new Thread(() => Accept(level2, ServeLevel2)) { IsBackground = true }.Start();
            Accept(level1, ServeLevel1);
            return 0;
        }

        private static Tick ParseTick(string line)
        {
            var f = line.Split(',').Select(s => s.Trim()).ToArray();
            return new Tick
            {
                Time = TimeSpan.Parse(f[0], CultureInfo.InvariantCulture),
                Symbol = f[1].ToUpperInvariant(),
                Last = f[2],
                Size = f[3],
                Bid = f[4],
                Ask = f[5],
                Flags = f[6]
            };
        }

        private static TcpListener Listen(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            return listener;
        }

        private static void Accept(TcpListener listener, Action<Client> serve)
        {
            while (true)
            {
                var client = new Client(listener.AcceptSocket());
                new Thread(() => serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void PublishPorts(int level1, int level2)
        {
            if (OperatingSystem.IsWindows())
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\SelreRel\SocketPrefs_eQuotePro_Exe"))
                {
                    key.SetValue("SocketPrefsPort1", level1.ToString());
                    key.SetValue("SocketPrefsPort4", level2.ToString());
                }
                return;
            }

            // Mono keeps HKCU as one folder per key (names in lower case) holding values.xml.
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mono", "registry",
                "CurrentUser", "software", "selrerel", "socketprefs_equotepro_exe");
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, "values.xml");
            var values = File.Exists(file) ? XElement.Load(file) : new XElement("values");
            foreach (var pair in new[] { Tuple.Create("SocketPrefsPort1", level1), Tuple.Create("SocketPrefsPort4", level2) })
            {
                values.Elements("value").Where(v => (string)v.Attribute("name") == pair.Item1).Remove();
                values.Add(new XElement("value", new XAttribute("name", pair.Item1), new XAttribute("type", "string"), pair.Item2));
            }
            File.WriteAllText(file, values.ToString());
        }

        private static void ServeLevel2(Client client)
        {
            lock (Sync) Level2.Add(client);
            client.Send(Stats());
            foreach (var line in client.Lines())
                client.Send(SystemCommand(line));
            lock (Sync) Level2.Remove(client);
        }

        private static void ServeLevel1(Client client)
        {
            lock (Sync) Level1.Add(client);
            foreach (var line in client.Lines())
            {
                if (line.StartsWith("w"))
                {
                    var symbol = line.Substring(1).Trim().ToUpperInvariant();
                    if (!_open.ContainsKey(symbol))
                    {
                        client.Send("n," + symbol);
                        continue;
                    }
                    lock (Sync)
                    {
                        client.Watched.Add(symbol);
                        if (_replay == null)
                        {
                            _replay = new Thread(Replay) { IsBackground = true };
                            _replay.Start();
                        }
                    }
                    Console.WriteLine("watch " + symbol);
                }
                else
                {
                    client.Send(SystemCommand(line));
                }
            }
            lock (Sync) Level1.Remove(client);
        }

        private static string SystemCommand(string line)
        {
            var parts = line.Split(',');
            if (line.StartsWith("S,SET PROTOCOL,"))
                return "S,CURRENT PROTOCOL," + parts[2];
            if (line.StartsWith("S,SELECT UPDATE FIELDS,"))
            {
                lock (Sync) _fields = parts.Skip(2).Where(f => f.Length > 0 && f != "Symbol").ToList();
                return "S,CURRENT UPDATE FIELDNAMES,Symbol," + string.Join(",", _fields);
            }
            return "E,!SYNTAX_ERROR!," + line;
        }

        private static string Stats()
        {
            lock (Sync)
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "S,STATS,127.0.0.1,{0},500,{1},{2},0,0,0,{3:MMM dd h:mmtt},{4:MMM dd h:mmtt},{5},5.0.0.0,STANDIN,0,0,0,0,0,0,",
                    _port1, Level1.Sum(c => c.Watched.Count), Level1.Count, Started, DateTime.Now, _status);
            }
        }

        private static void Replay()
        {
            var clock = Stopwatch.StartNew();
            var first = _ticks[0].Time;
            foreach (var tick in _ticks)
            {
                var due = tick.Time - first - clock.Elapsed;
                if (due > TimeSpan.Zero) Thread.Sleep(due);

                List<Client> watchers;
                string quote;
                lock (Sync)
                {
                    watchers = Level1.Where(c => c.Watched.Contains(tick.Symbol)).ToList();
                    quote = "Q," + tick.Symbol + "," + string.Join(",", _fields.Select(f => Field(f, tick)));
                }
                foreach (var client in watchers) client.Send(quote);
                if (watchers.Count > 0) Console.WriteLine(quote);
            }

            List<Client> admins;
            lock (Sync)
            {
                _status = "Not Connected";
                admins = Level2.ToList();
            }
            Console.WriteLine("tick file done: Not Connected");
            foreach (var client in admins) client.Send(Stats());
        }

        private static string Field(string name, Tick tick)
        {
            switch (name)
            {
                case "Most Recent Trade": return tick.Last;
                case "Most Recent Trade Size": return tick.Size;
                case "Most Recent Trade Time": return tick.Time.ToString("hhmmss", CultureInfo.InvariantCulture);
                case "Most Recent Trade Date": return DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case "Bid": return tick.Bid;
                case "Ask": return tick.Ask;
                case "Bid Size":
                case "Ask Size": return tick.Size;
                case "Change": return tick.Flags;
                case "Open": return _open[tick.Symbol];
                case "Percent Change":
                    double open, last;
                    return double.TryParse(_open[tick.Symbol], NumberStyles.Float, CultureInfo.InvariantCulture, out open)
                           && double.TryParse(tick.Last, NumberStyles.Float, CultureInfo.InvariantCulture, out last) && open != 0
                        ? ((last - open) / open * 100).ToString("0.00", CultureInfo.InvariantCulture)
                        : string.Empty;
                default: return string.Empty;
            }
        }
    }
}
