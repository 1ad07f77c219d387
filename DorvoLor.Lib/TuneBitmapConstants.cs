namespace DorvoLor.Lib
{
    /// <summary>
    /// Names of the short tunes ScheduleTradeEvent plays for a test or alert sound.
    /// ScheduleTradeEvent compares the name it is given with the same names from StringResolver
    /// to choose the channel, the instrument and the note step of the tune.
    /// </summary>
    internal static class TuneBitmapConstants
    {
        /// <summary>Tune on the primary channel with the bid instrument.</summary>
        public const string BufferTuneFileD4 = "BufferTuneFileD4";

        /// <summary>Tune on the primary channel stepping by the selected interval.</summary>
        public const string BufferTuneFileClock2 = "BufferTuneFileClock2";

        /// <summary>Tune on the alert channel with the alert instrument.</summary>
        public const string BufferTuneFileB3 = "BufferTuneFileB3";

        /// <summary>Tune on the secondary channel with the ask instrument.</summary>
        public const string BufferTuneFileClock1 = "BufferTuneFileClock1";
    }
}
