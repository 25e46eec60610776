using UnityEngine;

/// <summary>
/// Forwards starover to the Level component found at Start.
/// </summary>
public class StarOVer : MonoBehaviour
{
    Level lvsc; 

    // Use this for initialization
    void Start ()
    {
        // Requires an object named "Level" that has a Level component, or Start throws.
        GameObject p = GameObject.Find("Level");
        lvsc = (Level)p.GetComponent(typeof(Level));
    }
	
    // Update is called once per frame
    void Update ()
    {

    }

    void starover()
    {
        lvsc.starover();
    }
}
