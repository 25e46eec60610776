using UnityEngine;

public class ManIntro : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
	    // Moves the background for wider screens. The camera height is taken as 854 units, so the
	    // width is 854 * aspect. At aspect 0.5625 that gives about 480, and the background stays
	    // put. At 0.75 it gives about 640, which is over 600, so it moves.
	    GameObject gCam = GameObject.Find("Main Camera");
		Camera camScript = (Camera)gCam.GetComponent(typeof(Camera));
		float fScreenHeight = 854.0f;
		float fCamWidth = fScreenHeight * camScript.aspect;
				
		if (600.0f < fCamWidth) {
			GameObject gBG = GameObject.Find("bg1");
			gBG.transform.position = new Vector3(640.5f, 0.0f, 800.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
