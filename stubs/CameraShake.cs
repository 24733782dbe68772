// Stands in for Thinksquirrel's CameraShake: plain; no camera is moved.
namespace Thinksquirrel.Utilities
{
	public class CameraShake
	{
		public static void ShakeAll() { }
	}
}
