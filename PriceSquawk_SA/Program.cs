/*
 * Starts the application from a command-line message: registers shared singletons with the
 * StructureMap container, resolves the logger, decodes the first argument for a Host, then runs
 * the Windows Forms message loop.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DorvoLor.Core;
using DorvoLor.Logger.Logging;
using DorvoLor.UI;
using StructureMap;
using ZeroMQ;

static class Program
{
    /// <summary>
    /// Stays null until it is resolved from the container, so failures before that point are
    /// rethrown rather than logged.
    /// </summary>
    private static ILogger log;

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        try
        {
            if (!args.IsNonEmpty())
            {
                Console.WriteLine("No message sent in, exiting");
                Application.Exit();
                return;
            }

            ZContext context = new ZContext();
            ObjectFactory.Initialize(registry =>
                                         {
                                             // The one ZContext created above is handed to every
                                             // resolver, so all consumers share it.
                                             registry.For<ZContext>().Singleton().Use(context);
                                             registry.For<SettingsBag>().Singleton().Use<SettingsBag>();
                                             registry.For<ILogger>().Singleton().Use<SimpleLogger>();
                                             registry.For<InstrumentManager>().Singleton().Use<InstrumentManager>();

                                         });

            string msg = args[0];

            log = ObjectFactory.GetInstance<ILogger>();
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new Host(msg.DecodeMessageValue());
            // With no main form given, the loop runs until Application.Exit is called.
            Application.Run();
        }
        catch (Exception e)
        {
            // Without a logger, the exception propagates out of Main.
            if (log == null) throw;
            log.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), e);
        }
    }
}
