/*
 * Serializable choice of how a volume alert is announced, from speech to alert sounds, with an
 * example in each Description.
 */
using System;
using System.ComponentModel;

namespace DorvoLor.Lib
{
    [Serializable]
    public enum VolumeAlertMode
    {
        /// <summary>
        /// Off is 0, the enum default.
        /// </summary>
        Off = 0,
        //Normalised Volumes
        [Description("Full Announcement eg. '100 lift'")]
        FullSpeech = 1, 
        [Description("General Announcement eg. Use 'Minimum Size', 'Middle Volume'")]
        GeneralSpeech = 2,
        [Description("One Off Alert Sound e.g Use 'Large Volume' or 'Beep'")]
        OneOff = 3,
        [Description("Alert Sound Sequence e.g Use 'Beep'-'Higher Beep'")]
        AlertSequence = 4
    }
}
