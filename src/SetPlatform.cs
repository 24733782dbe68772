/*
 * Startup step: turns on immersive mode, connects to Google Play, requests 60 fps and loads
 * GameScene.
 */
using UnityEngine;

public class SetPlatform : MonoBehaviour {
	void Start () {
        SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
        SA_Singleton<GooglePlayConnection>.instance.connect();
        Application.targetFrameRate = 60;
        Application.LoadLevel("GameScene");
    }
}
