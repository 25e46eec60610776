/*
 * Stretches this sprite to at least the camera's view width at a reference height of 854.
 */
using UnityEngine;

public class ShiPei : MonoBehaviour {

	

	// Use this for initialization
    void Start()
    {

        GameObject ca = GameObject.Find("Main Camera");
        Camera c = (Camera)ca.GetComponent(typeof(Camera));

        float sh = 854;
        // A 16:9 aspect gives 854 × 1.778, about 1518; a narrower sprite is widened to that, and a
        // wider one is left as is.
        float phww = sh * c.aspect;

        exSprite sprite = (exSprite)GetComponent(typeof(exSprite));

        print("aspect=" + c.aspect + " Pic width=" + sprite.width + " phone wid=" + phww);
        if (sprite.width<phww)
        {
            sprite.customSize = true;
            sprite.width = phww;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
