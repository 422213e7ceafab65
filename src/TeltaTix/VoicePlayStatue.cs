/*
 * What AudioSourcePlayVoiceManager.CheckPlay reports for a voice: playing now, loaded but paused,
 * or stopped (another voice or none).
 */
namespace TeltaTix
{
    public enum VoicePlayStatue
    {
        Playing,
        Pause,
        Stop,
    }
}
