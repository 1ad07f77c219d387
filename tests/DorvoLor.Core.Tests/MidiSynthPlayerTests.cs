using System;
using System.IO;
using System.Linq;
using System.Threading;
using DorvoLor.Logger.Logging;
using MidiSynth;
using StructureMap;
using Xunit;

namespace DorvoLor.Core.Tests
{
    public class MidiSynthPlayerTests
    {
        [Fact]
        public void PlayAlertSendsItsNotesToTheMidiOutput()
        {
            ObjectFactory.Configure(registry => registry.For<ILogger>().Singleton().Use<SimpleLogger>());
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                new MidiSynthPlayer().PlayAlert("MarketDataConnectionLost");
                var deadline = DateTime.UtcNow.AddSeconds(5);
                while (output.ToString().Split('\n').Count(l => l.Contains("NoteOff")) < 3 && DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(20);
                }
            }
            finally
            {
                Console.SetOut(console);
            }

            var notes = output.ToString().Split('\n').Where(l => l.Contains("NoteOn") || l.Contains("NoteOff")).ToList();
            Assert.Contains("ProgramChange Channel1 TubularBells", output.ToString());
            Assert.Equal(new[] { "NoteOn Channel1 C5", "NoteOff Channel1 C5", "NoteOn Channel1 F4", "NoteOff Channel1 F4", "NoteOn Channel1 C4", "NoteOff Channel1 C4" },
                notes.Select(l => string.Join(" ", l.Substring(l.IndexOf("] ") + 2).Split(' ').Take(3))).ToArray());
        }
    }
}
