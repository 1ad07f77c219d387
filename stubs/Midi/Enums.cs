// Stand-in for the enums of the outside `Midi` library (midi-dot-net: Channel, Pitch, Instrument, Percussion,
// Control, Interval and their Name() extension methods). Values are the MIDI numbers of the General MIDI standard.

namespace Midi
{
    /// <summary>The 16 MIDI channels (Channel10 is the General MIDI percussion channel).</summary>
    public enum Channel
    {
        Channel1 = 0, Channel2 = 1, Channel3 = 2, Channel4 = 3, Channel5 = 4, Channel6 = 5, Channel7 = 6, Channel8 = 7,
        Channel9 = 8, Channel10 = 9, Channel11 = 10, Channel12 = 11, Channel13 = 12, Channel14 = 13, Channel15 = 14, Channel16 = 15
    }

    /// <summary>The 128 MIDI note numbers; C4 (middle C) = 60.</summary>
    public enum Pitch
    {
        CNeg1 = 0, CSharpNeg1 = 1, DNeg1 = 2, DSharpNeg1 = 3, ENeg1 = 4, FNeg1 = 5, FSharpNeg1 = 6, GNeg1 = 7, GSharpNeg1 = 8, ANeg1 = 9, ASharpNeg1 = 10, BNeg1 = 11,
        C0 = 12, CSharp0 = 13, D0 = 14, DSharp0 = 15, E0 = 16, F0 = 17, FSharp0 = 18, G0 = 19, GSharp0 = 20, A0 = 21, ASharp0 = 22, B0 = 23,
        C1 = 24, CSharp1 = 25, D1 = 26, DSharp1 = 27, E1 = 28, F1 = 29, FSharp1 = 30, G1 = 31, GSharp1 = 32, A1 = 33, ASharp1 = 34, B1 = 35,
        C2 = 36, CSharp2 = 37, D2 = 38, DSharp2 = 39, E2 = 40, F2 = 41, FSharp2 = 42, G2 = 43, GSharp2 = 44, A2 = 45, ASharp2 = 46, B2 = 47,
        C3 = 48, CSharp3 = 49, D3 = 50, DSharp3 = 51, E3 = 52, F3 = 53, FSharp3 = 54, G3 = 55, GSharp3 = 56, A3 = 57, ASharp3 = 58, B3 = 59,
        C4 = 60, CSharp4 = 61, D4 = 62, DSharp4 = 63, E4 = 64, F4 = 65, FSharp4 = 66, G4 = 67, GSharp4 = 68, A4 = 69, ASharp4 = 70, B4 = 71,
        C5 = 72, CSharp5 = 73, D5 = 74, DSharp5 = 75, E5 = 76, F5 = 77, FSharp5 = 78, G5 = 79, GSharp5 = 80, A5 = 81, ASharp5 = 82, B5 = 83,
        C6 = 84, CSharp6 = 85, D6 = 86, DSharp6 = 87, E6 = 88, F6 = 89, FSharp6 = 90, G6 = 91, GSharp6 = 92, A6 = 93, ASharp6 = 94, B6 = 95,
        C7 = 96, CSharp7 = 97, D7 = 98, DSharp7 = 99, E7 = 100, F7 = 101, FSharp7 = 102, G7 = 103, GSharp7 = 104, A7 = 105, ASharp7 = 106, B7 = 107,
        C8 = 108, CSharp8 = 109, D8 = 110, DSharp8 = 111, E8 = 112, F8 = 113, FSharp8 = 114, G8 = 115, GSharp8 = 116, A8 = 117, ASharp8 = 118, B8 = 119,
        C9 = 120, CSharp9 = 121, D9 = 122, DSharp9 = 123, E9 = 124, F9 = 125, FSharp9 = 126, G9 = 127
    }

    /// <summary>The 128 General MIDI programs.</summary>
    public enum Instrument
    {
        AcousticGrandPiano = 0, BrightAcousticPiano, ElectricGrandPiano, HonkyTonkPiano, ElectricPiano1, ElectricPiano2, Harpsichord, Clavinet,
        Celesta, Glockenspiel, MusicBox, Vibraphone, Marimba, Xylophone, TubularBells, Dulcimer,
        DrawbarOrgan, PercussiveOrgan, RockOrgan, ChurchOrgan, ReedOrgan, Accordion, Harmonica, TangoAccordion,
        AcousticGuitarNylon, AcousticGuitarSteel, ElectricGuitarJazz, ElectricGuitarClean, ElectricGuitarMuted, OverdrivenGuitar, DistortionGuitar, GuitarHarmonics,
        AcousticBass, ElectricBassFinger, ElectricBassPick, FretlessBass, SlapBass1, SlapBass2, SynthBass1, SynthBass2,
        Violin, Viola, Cello, Contrabass, TremoloStrings, PizzicatoStrings, OrchestralHarp, Timpani,
        StringEnsemble1, StringEnsemble2, SynthStrings1, SynthStrings2, ChoirAahs, VoiceOohs, SynthVoice, OrchestraHit,
        Trumpet, Trombone, Tuba, MutedTrumpet, FrenchHorn, BrassSection, SynthBrass1, SynthBrass2,
        SopranoSax, AltoSax, TenorSax, BaritoneSax, Oboe, EnglishHorn, Bassoon, Clarinet,
        Piccolo, Flute, Recorder, PanFlute, BlownBottle, Shakuhachi, Whistle, Ocarina,
        Lead1Square, Lead2Sawtooth, Lead3Calliope, Lead4Chiff, Lead5Charang, Lead6Voice, Lead7Fifths, Lead8BassPlusLead,
        Pad1NewAge, Pad2Warm, Pad3Polysynth, Pad4Choir, Pad5Bowed, Pad6Metallic, Pad7Halo, Pad8Sweep,
        FX1Rain, FX2Soundtrack, FX3Crystal, FX4Atmosphere, FX5Brightness, FX6Goblins, FX7Echoes, FX8SciFi,
        Sitar, Banjo, Shamisen, Koto, Kalimba, Bagpipe, Fiddle, Shanai,
        TinkleBell, Agogo, SteelDrums, Woodblock, TaikoDrum, MelodicTom, SynthDrum, ReverseCymbal,
        GuitarFretNoise, BreathNoise, Seashore, BirdTweet, TelephoneRing, Helicopter, Applause, Gunshot
    }

    /// <summary>General MIDI percussion keys, played on Channel10.</summary>
    public enum Percussion
    {
        BassDrum2 = 35, BassDrum1, SideStick, SnareDrum1, HandClap, SnareDrum2, LowTom2, ClosedHiHat,
        LowTom1, PedalHiHat, MidTom2, OpenHiHat, MidTom1, HighTom2, CrashCymbal1, HighTom1,
        RideCymbal1, ChineseCymbal, RideBell, Tambourine, SplashCymbal, Cowbell, CrashCymbal2, VibraSlap,
        RideCymbal2, HighBongo, LowBongo, MuteHighConga, OpenHighConga, LowConga, HighTimbale, LowTimbale,
        HighAgogo, LowAgogo, Cabasa, Maracas, ShortWhistle, LongWhistle, ShortGuiro, LongGuiro,
        Claves, HighWoodBlock, LowWoodBlock, MuteCuica, OpenCuica, MuteTriangle, OpenTriangle
    }

    /// <summary>MIDI control change numbers.</summary>
    public enum Control
    {
        ModulationWheel = 1,
        Volume = 7,
        Pan = 10,
        SustainPedal = 64,
        ReverbLevel = 91,
        TremoloLevel = 92,
        ChorusLevel = 93,
        CelesteLevel = 94,
        PhaserLevel = 95,
        AllControllersOff = 121,
        AllNotesOff = 123
    }

    /// <summary>Musical intervals as a number of semitones.</summary>
    public enum Interval
    {
        Unison, Semitone, WholeTone, MinorThird, MajorThird, PerfectFourth, Tritone,
        PerfectFifth, MinorSixth, MajorSixth, MinorSeventh, MajorSeventh, Octave
    }

    /// <summary>Names of the enum values as lists show them (the callers parse them back with Enum.Parse).</summary>
    public static class NameExtensionMethods
    {
        public static string Name(this Instrument instrument) { return instrument.ToString(); }

        public static string Name(this Percussion percussion) { return percussion.ToString(); }

        public static string Name(this Interval interval) { return interval.ToString(); }
    }
}
