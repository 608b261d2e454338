// Stand-in for Master Audio (DarkTonic.MasterAudio), not the library itself: there is no audio device
// here, so sounds and playlists are asked for and nothing plays.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static void PlaySound(string soundGroupName)
        {
        }

        public static void PlaySoundAndForget(string soundGroupName)
        {
        }

        public static void StartPlaylist(string playlistName)
        {
        }
    }
}
