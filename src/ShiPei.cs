using UnityEngine;

public class ShiPei : MonoBehaviour {

	

	// Use this for initialization
    void Start()
    {

        GameObject ca = GameObject.Find("Main Camera");
        Camera c = (Camera)ca.GetComponent(typeof(Camera));

        // Visible width at a height of 854: aspect 0.5625 gives 480.375.
        float sh = 854;
        float phww = sh * c.aspect;

        exSprite HHH = (exSprite)GetComponent(typeof(exSprite));

        print("aspect=" + c.aspect + " Pic width=" + HHH.width + " phone wid=" + phww);
        // The sprite is only ever widened to fill the screen, never narrowed.
        if (HHH.width<phww)
        {
            HHH.customSize = true;
            HHH.width = phww;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
