using UnityEngine;

/// <summary>
/// Waits out a short fade (nothing is drawn here), then loads levelToLoad.
/// </summary>
public class SplashScreen : MonoBehaviour {
	public string levelToLoad;
	float fadeTime = 0.5f;
	float fade = -1;
	
	public void StartFade() {
		// A fade already running goes on; callers may ask again every frame.
		if(fade < 0) {
			fade = 0;
		}
	}
	
	void Update () {
		if(fade >= 0) {
			fade += Time.deltaTime;
			if(fade >= fadeTime) {
				fade = -1;
				Application.LoadLevel(levelToLoad);
			}
		}
	}
}
