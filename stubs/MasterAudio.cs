// Stands in for Dark Tonic's MasterAudio: keeps the mute state and the last sound asked for; plays nothing.
namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		public static bool IsMuted;
		public static string LastSound;

		public static void PlaySound(string sType, float volume = 1f, float? pitch = null, float delay = 0f) { LastSound = sType; }
		public static void MuteEverything() { IsMuted = true; }
		public static void UnmuteEverything() { IsMuted = false; }
	}
}
