/*
 * Plays three intro sprite animations one after another (FoodIntro, then GrassIntro, then
 * HandIntro) and then hides all three. Update is a small state machine on Step. StartTime is reset
 * at each change of step, so each wait is measured from when the previous animation was started.
 */
using UnityEngine;

public class StartIntro : MonoBehaviour
{
    GameObject FoodObj;
    GameObject GrassObj;
    GameObject HandObj;
    int Step = 0;
    float StartTime = 0;

    // Use this for initialization
    void Start ()
    {
        // All three children are looked up first and then deactivated, so they stay hidden until
        // their step turns them on.
        FoodObj = transform.FindChild("FoodIntro").gameObject;
        FoodObj.active = false;

        GrassObj = transform.FindChild("GrassIntro").gameObject;
        GrassObj.active = false;

        HandObj = transform.FindChild("HandIntro").gameObject;
        HandObj.active = false;

        StartTime = Time.fixedTime;
    }
	
    // Update is called once per frame
    void Update ()
    {
        // Step 0 waits until exactly one object tagged MainCamera exists before it starts the
        // first animation.
        if( Step == 0)
        {
            GameObject[] gos = GameObject.FindGameObjectsWithTag("MainCamera");
            if (gos.Length == 1)
            {
                FoodObj.active = true;

                exSpriteAnimation sa = (exSpriteAnimation)FoodObj.GetComponent(typeof(exSpriteAnimation));
                sa.PlayDefault();

                Step = 1;
                StartTime = Time.fixedTime;
            }
        }
        else if( Step == 1)
        {
            exSpriteAnimation sa = (exSpriteAnimation)FoodObj.GetComponent(typeof(exSpriteAnimation));
            if (!sa.IsPlaying())
            {
                // The next step needs two things: the current animation has stopped, and more than
                // 1.3 s of fixed time has passed since it started. For example, if the food
                // animation starts at 2.0 s and ends at 2.8 s, the grass animation starts on the
                // first frame after 3.3 s.
                if (Time.fixedTime - StartTime > 1.3f)
                {
                    GrassObj.active = true;

                    sa = (exSpriteAnimation)GrassObj.GetComponent(typeof(exSpriteAnimation));
                    sa.PlayDefault();

                    Step = 2;
                    StartTime = Time.fixedTime;
                }
            }
        }
        else if( Step == 2)
        {
            exSpriteAnimation sa = (exSpriteAnimation)GrassObj.GetComponent(typeof(exSpriteAnimation));
            if (!sa.IsPlaying())
            {
                if (Time.fixedTime - StartTime > 1.3f)
                {
                    HandObj.active = true;

                    sa = (exSpriteAnimation)HandObj.GetComponent(typeof(exSpriteAnimation));
                    sa.PlayDefault();

                    Step = 3;
                    StartTime = Time.fixedTime;
                }
            }
        }
        else if( Step == 3)
        {
            exSpriteAnimation sa = (exSpriteAnimation)HandObj.GetComponent(typeof(exSpriteAnimation));
            if (!sa.IsPlaying())
            {
                // Step stays 3 after this, so the three objects are deactivated again on every
                // later frame.
                if(Time.fixedTime - StartTime > 5)
                {
                    HandObj.active = false;
                    FoodObj.active = false;
                    GrassObj.active = false;
                }
            }
        }



    }


}
