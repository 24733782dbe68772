// Stand-in for 2D Toolkit's camera, camera anchors and UI items and time.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	public Vector2 nativeResolution = new Vector2(1280, 720), targetResolution = new Vector2(1280, 720);
	public Vector2 NativeResolution { get { return nativeResolution; } }
	public Vector2 TargetResolution { get { return targetResolution; } }

	// The camera's view in world units, centred on 0,0.
	public Rect ScreenExtents
	{
		get
		{
			float h = 2 * GetComponent<Camera>().orthographicSize, w = h * Screen.width / Screen.height;
			return new Rect(-w / 2, -h / 2, w, h);
		}
	}
}

public class tk2dCameraAnchor : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour { }

public static class tk2dUITime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
