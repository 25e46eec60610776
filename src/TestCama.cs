using UnityEngine;

public class TestCama : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Requires a SplashScreen on the same object; fades into the "start" scene.
        SplashScreen ss = (SplashScreen)GetComponent(typeof(SplashScreen));
        ss.levelToLoad = "start";
        ss.StartFade();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
