using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DorvoLor.Core;
using DorvoLor.Lib;
using DorvoLor.Logger.Logging;
using DorvoLor.UI;
using StructureMap;
using Xunit;
using ZeroMQ;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriceSquawk_SA.Tests
{
    /// <summary>
    /// Plays the control centre's part on loopback endpoints for one PriceSquawk_SA Host, joined as Program.Main joins it:
    /// a REP answering the instrument request, PUBs sending market and status messages, a SUB reading what it publishes.
    /// </summary>
    public sealed class ControlCentre : IDisposable
    {
        private readonly ZContext _context = new ZContext();
        private readonly ZSocket _market;
        private readonly ZSocket _status;
        private volatile bool _stopped;
        public readonly List<string> Requests = new List<string>();
        public readonly List<string> Published = new List<string>();
        public readonly StringWriter Midi = new StringWriter();
        public readonly Process Program;

        public ControlCentre() : this(null)
        {
        }

        /// <param name="ownProcess">window settings, in place of the dimensions, for PriceSquawk_SA.exe started in a process of its own; null joins the Host here</param>
        internal ControlCentre(string ownProcess)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int basePort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Func<int, string> endpoint = offset => "tcp://127.0.0.1:" + (basePort + offset);

            var requests = new ZSocket(_context, ZSocketType.REP);
            requests.Bind(endpoint(1));
            _market = new ZSocket(_context, ZSocketType.PUB);
            _market.Bind(endpoint(2));
            var pair = new ZSocket(_context, ZSocketType.SUB);
            pair.Bind(endpoint(3));
            pair.SubscribeAll();
            _status = new ZSocket(_context, ZSocketType.PUB);
            _status.Bind(endpoint(4));

            Loop(() =>
            {
                var request = requests.ReceiveFrame().ReadString();
                lock (Requests) Requests.Add(request);
                requests.Send(new ZFrame("Local=ESH26|1=ESH26|Exchange=CME|ExpiryCode=H26|ExpiryDate=03/2026|Increment=0.25|Multiplier=50|" +
                                         "PriceCorrection=1|Digits=2|GenericSymbol=ES|RthOpen=08:30|RthClose=15:15"));
            });
            Loop(() =>
            {
                var message = pair.ReceiveFrame().ReadString();
                lock (Published) Published.Add(message);
            });

            Console.SetOut(TextWriter.Synchronized(Midi));
            var settings = "<ApplicationSettingCollection><BaseIp>127.0.0.1</BaseIp><BasePort>" + basePort + "</BasePort><HeartBeat>5000</HeartBeat>" +
                           "<LogPath>" + Path.GetTempPath() + "</LogPath><Symbol>ES</Symbol><ExpiryDate>03/2026</ExpiryDate><Description></Description>" +
                           (ownProcess ?? "<Dimensions><Top>0</Top><Left>0</Left><Height>740</Height><Width>280</Width></Dimensions>") + "</ApplicationSettingCollection>";
            if (ownProcess != null)
            {
                var start = new ProcessStartInfo("mono", "PriceSquawk_SA.exe " + settings.EncodeMessageValue())
                    { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
                // a home of its own, so the settings it saves (and its registry) are not those the other test runs read
                start.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "home")).FullName;
                Program = Process.Start(start);
                return;
            }
            // as Program.Main joins it, with a message loop that the test run can end
            var program = new Thread(() =>
            {
                ObjectFactory.Initialize(registry =>
                {
                    registry.For<ZContext>().Singleton().Use(new ZContext());
                    registry.For<SettingsBag>().Singleton().Use<SettingsBag>();
                    registry.For<ILogger>().Singleton().Use<SimpleLogger>();
                    registry.For<InstrumentManager>().Singleton().Use<InstrumentManager>();
                });
                new Host(settings);
                while (!_stopped)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
            program.SetApartmentState(ApartmentState.STA);
            program.IsBackground = true;
            program.Start();

            Assert.True(Until(() => Window != null && Window.IsInitialized, () => SendMarket(5000, 1, 2)), "window initialised by the first market message");
        }

        private static void Loop(Action body)
        {
            new Thread(() => { try { while (true) body(); } catch (ZException) { } }) { IsBackground = true }.Start();
        }

        public MainForm Window
        {
            get { return Application.OpenForms.OfType<MainForm>().FirstOrDefault(); }
        }

        public T OnWindow<T>(Func<MainForm, T> read)
        {
            var window = Window;
            return (T)window.Invoke(read, window);
        }

        public IList<MainForm.PriceData> Ladder()
        {
            return OnWindow(window => Rows(window));
        }

        private static IList<MainForm.PriceData> Rows(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                var grid = control as DataGridView;
                var rows = grid != null ? grid.DataSource as IList<MainForm.PriceData> : Rows(control);
                if (rows != null) return rows;
            }
            return null;
        }

        public void SendMarket(double price, double size, int moveOffset)
        {
            _market.Send(new ZFrame(string.Format("1=ESH26|6={0}|7={1}|87={2}|88={3}|MoveOffset={4}|86=1", price, size, price - 0.25, price, moveOffset)));
        }

        public void SendStatus(string message)
        {
            _status.Send(new ZFrame(message));
        }

        public static bool Until(Func<bool> done, Action each = null, int tries = 200)
        {
            for (int i = 0; i < tries && !done(); i++)
            {
                if (each != null) each();
                Thread.Sleep(50);
            }
            return done();
        }

        public void Dispose()
        {
            if (Program != null)
            {
                if (!Program.HasExited) Program.Kill();
                _context.Dispose();
                return;
            }
            Window.Invoke((MethodInvoker)(() => Application.OpenForms.Cast<Form>().ToList().ForEach(form => form.Dispose())));
            _stopped = true;
            _context.Dispose();
            ObjectFactory.GetInstance<ZContext>().Dispose();
        }
    }

    public class HostTests : IClassFixture<ControlCentre>
    {
        private readonly ControlCentre _centre;

        public HostTests(ControlCentre centre)
        {
            _centre = centre;
        }

        [Fact]
        public void Start_RequestsTheInstrumentAndShowsItsLadder()
        {
            lock (_centre.Requests) Assert.Contains("GenericSymbol=ES|ExpiryDate=03/2026", _centre.Requests.First());
            Assert.StartsWith("ESH26", _centre.OnWindow(window => window.Text));
            Assert.Contains(_centre.Ladder(), row => Math.Abs(row.Price - 5000) < 1e-7);
        }

        [Fact]
        public void TradeMessage_ReachesTheLadder()
        {
            var row = _centre.Ladder().First(r => Math.Abs(r.Price - 5000.25) < 1e-7);
            Assert.True(ControlCentre.Until(() => row.Volume > 0, () => _centre.SendMarket(5000.25, 3, 2)), "traded row's volume");
        }

        [Fact]
        public void StatusMessages_RunTheWindowsActions()
        {
            _centre.SendStatus("PROCESSID=1|RESPONSEID=Mute");
            Assert.True(ControlCentre.Until(() => _centre.Midi.ToString().Contains("AllControllersOff")), "global mute silences the output");

            _centre.SendStatus("1=GETDETAILS");
            Assert.True(ControlCentre.Until(() => { lock (_centre.Published) return _centre.Published.Any(m => m.StartsWith("1=SETTINGS|ProcessKey=")); }),
                        "settings published on GETDETAILS");
            string details;
            lock (_centre.Published) details = _centre.Published.First(m => m.StartsWith("1=SETTINGS|"));
            Assert.Contains("InstrumentSettings=<ApplicationSettingCollection>", details);
            Assert.Contains("<Symbol>ES</Symbol>", details);

            var before = _centre.Window;
            Control.CheckForIllegalCrossThreadCalls = true; // calls on the window from another thread fail, as on Windows
            try
            {
                _centre.SendStatus("REMOVEID=42");
                Assert.True(ControlCentre.Until(() => _centre.Window != null && _centre.Window != before && _centre.Window.IsInitialized,
                                                () => _centre.SendMarket(5000, 1, 0)), "window rebuilt");
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }
        [Fact]
        public void HotkeyAddedInHotkeyForm_IsPublished()
        {
            var window = _centre.Window;
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            window.BeginInvoke((MethodInvoker)(() => typeof(MainForm).GetMethod("ShowHotkeyForm", flags).Invoke(window, new object[] { null, EventArgs.Empty })));
            Assert.True(ControlCentre.Until(() => Application.OpenForms.OfType<HotkeyForm>().Any()), "hotkey dialog open");
            var dialog = Application.OpenForms.OfType<HotkeyForm>().First();
            dialog.Invoke((MethodInvoker)(() =>
            {
                ((TextBox)typeof(HotkeyForm).GetField("sequenceBox", flags).GetValue(dialog)).Text = "Ctrl+Alt+C";
                var action = Convert.ToString(((ComboBox)typeof(HotkeyForm).GetField("actionBox", flags).GetValue(dialog)).SelectedItem);
                ((Button)typeof(HotkeyForm).GetField("addButton", flags).GetValue(dialog)).PerformClick();
                dialog.Tag = action;
                dialog.Close();
            }));
            Assert.True(ControlCentre.Until(() => { lock (_centre.Published) return _centre.Published.Contains("Hotkey=" + dialog.Tag); }), "Hotkey=<action> published");
        }
    }

    /// <summary>PriceSquawk_SA.exe in a process of its own, started with saved window settings (without dimensions) and closed as a user closes it.</summary>
    public class HostProcessTests
    {
        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11")] private static extern int XFetchName(IntPtr display, IntPtr window, out string name);
        [DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] clientMessage);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>Asks the top-level windows whose title starts so to close (WM_DELETE_WINDOW, as a window manager's close button does).</summary>
        private static void CloseWindows(string title)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero), root, parent, children;
            int count;
            XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
            for (int i = 0; i < count; i++)
            {
                var window = Marshal.ReadIntPtr(children, i * IntPtr.Size);
                string name;
                if (XFetchName(display, window, out name) != 0 && name.StartsWith(title))
                    XSendEvent(display, window, false, IntPtr.Zero, new long[24] { 33, 0, 1, (long)display, (long)window, (long)XInternAtom(display, "WM_PROTOCOLS", false), 32,
                                                                                     (long)XInternAtom(display, "WM_DELETE_WINDOW", false), 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
            }
            XCloseDisplay(display);
        }

        [Fact]
        public void SavedSettings_AreKeptAndClosingPublishesTheProcessId()
        {
            using (var centre = new ControlCentre("<Options /><NoteDuration>321</NoteDuration><TradeBidSound>Sell Female</TradeBidSound><TradeAskSound>Buy Female</TradeAskSound><AlertSound>Alert</AlertSound>"))
            {
                int polls = 0;
                Assert.True(ControlCentre.Until(() => { lock (centre.Published) return centre.Published.Any(m => m.Contains("<NoteDuration>321</NoteDuration>")); },
                                                () => { centre.SendMarket(5000, 1, 2); if (polls++ % 20 == 0) centre.SendStatus("1=GETDETAILS"); }, 1200), "saved note duration in the details");
                var removal = "REMOVEID=" + centre.Program.Id + " ";
                CloseWindows("ES");
                Assert.True(centre.Program.WaitForExit(10000), "closed");
                Assert.True(ControlCentre.Until(() => { lock (centre.Published) return centre.Published.Contains(removal); }), "removal of this process published");
            }
        }
    }
}
