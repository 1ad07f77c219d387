/*
 * Four states: no loop, or a volume that dropped, rose or held steady.
 */
namespace DorvoLor.Lib
{
    public enum AutoLoopState
    {
        NoLoop,
        VolumeDropped,
        VolumeIncreased,
        VolumeSteady
    }
}
