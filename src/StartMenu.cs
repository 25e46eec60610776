/*
 * Runs the start menu. On Awake it reaches the running Android activity through JNI and calls its
 * StartAd method. Start reads settings and progress from the ManageData on the MapData object,
 * starts the "start" track on the Sound object, and draws the star total and the two toggle
 * buttons. Update first plays the chosen food animation and then a tips animation. It also
 * raycasts the pointer against layer 8. While the button is held it raises MouseMes with ID 1; on
 * release it calls a Deal method picked by the hit object's name. OnDestroy saves the data and
 * calls EndAd.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
    ManageData gd;
    Sound sd;

    // Android Call
    System.IntPtr obj_Activity;
    /// <summary>
    /// Java class handle that InitAndroidCall sets. Every Call* method uses it together with
    /// obj_Activity, so InitAndroidCall has to run before any of them.
    /// </summary>
    System.IntPtr cls_OurAppNameActivityClass;

    GameObject FoodAni;
    bool bPlay = false;
    GameObject FoodTips;
    bool bTips = false;

    /// <summary>
    /// The same hit result is reused by every raycast and is overwritten on each call.
    /// </summary>
    RaycastHit hitt = new RaycastHit();
    public delegate void MouseDownObj(GameObject Src, int MessageID, Vector3 pos);
    public event MouseDownObj MouseMes;
    /// <summary>
    /// Raises MouseMes only when there are subscribers. With none, the press is dropped.
    /// </summary>
    public void OnMouseMes(GameObject Src, int MessageID, Vector3 pos)
    {
        if (MouseMes != null)
        {
            MouseMes(Src, MessageID, pos);
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Attaches the current thread to the Java VM before the AndroidJNI calls that follow.
        AndroidJNI.AttachCurrentThread();
        InitAndroidCall();
        CallAdDisplay(2);
    }
    void Start ()
    {
        GameObject g = GameObject.Find("MapData");
        gd = (ManageData)g.GetComponent(typeof(ManageData));

        g = GameObject.Find("ManSound");
        sd = (Sound)g.GetComponent(typeof(Sound));

        if (!sd.isPlaying("start"))
        {
            sd.PlaySource("start", true, 2);
        }

        DisplayStarNum();

        DisplaySound();
        DisplayMusic();

        // GameObject.Find returns only active objects, so both objects are found first and
        // deactivated afterwards. Update activates them later.
        FoodAni = GameObject.Find("FoodAnim");
        FoodAni.active = false;
        FoodTips = GameObject.Find("FoodTips");
        FoodTips.active = false;
    }//void Start () {

    /// <summary>
    /// 初始化 android類型函數
    /// </summary>
    void InitAndroidCall()
    {
        // Reads the static currentActivity field of UnityPlayer to get the running Activity
        // object.
        System.IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        System.IntPtr fID_activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
        obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fID_activity);
        cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");
    }

    /// <summary>
    /// 顯示廣告
    /// </summary>
    void CallAdDisplay(int pos)
    {
        // "(I)V" is the JNI signature of a method that takes one Java int and returns nothing. The
        // pos value is passed in args[0].i.
        System.IntPtr method_StartAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
        // The Java method is called only when the current activity is an instance of the looked-up
        // class. Otherwise the call does nothing.
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {

            jvalue[] args = new jvalue[1];
            args[0].i = pos;
            AndroidJNI.CallVoidMethod(obj_Activity, method_StartAd, args);
        }
    }

    void CallAdClose()
    {
        // "()V" is the signature of a method with no parameters and no return value.
        // CallMoreActivity, CallAdSplash and CallShareApp follow the same pattern.
        System.IntPtr method_EndAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {

            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, method_EndAd, args);
        }
    }


    void CallMoreActivity()
    {
        System.IntPtr method_gaShowMoreGame = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "gaShowMoreGame", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {

            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, method_gaShowMoreGame, args);
        }
    }


    void CallAdSplash()
    {
        System.IntPtr method_adsplashActivty = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "adsplashActivty", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {

            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, method_adsplashActivty, args);
        }
    }


    public void CallShareApp()
    {
        System.IntPtr method_ShareApp = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "ShareApp", "()V");
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {

            jvalue[] args = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, method_ShareApp, args);
        }
    }
    
    void OnDestroy()
    {
        // Saves the data before leaving the menu, then closes the ad that Awake opened.
        gd.SaveData();
        CallAdClose();
    }

    // Update is called once per frame
    void Update ()
    {
            // As in the intro, the food animation waits until exactly one MainCamera-tagged object
            // exists.
            if( !bPlay)
            {
                GameObject[] gos = GameObject.FindGameObjectsWithTag("MainCamera");
                if (gos.Length == 1)
                {
                    FoodAni.active = true;

                    exSpriteAnimation sa = (exSpriteAnimation)FoodAni.GetComponent(typeof(exSpriteAnimation));
                    // FoodType runs from 1 to 3 (DealFood keeps it in that range), so it picks
                    // animation 0, 1 or 2.
                    sa.defaultAnimation = sa.animations[gd.FoodType - 1];
                    sa.PlayDefault();

                    bPlay = true;
                }
            }
            // The tips animation starts only after the food animation has stopped.
            if( bPlay && !bTips)
            {
                exSpriteAnimation sa = (exSpriteAnimation)FoodAni.GetComponent(typeof(exSpriteAnimation));
                if (!sa.IsPlaying())
                {
                    FoodTips.active = true;

                    sa = (exSpriteAnimation)FoodTips.GetComponent(typeof(exSpriteAnimation));
                    sa.PlayDefault();

                    bTips = true;
                }
            }
            // This hides the tips once their animation ends. bTips stays true, so the tips do not
            // play again while this menu is open.
            if( bTips && FoodTips.active)
            {
                exSpriteAnimation sa = (exSpriteAnimation)FoodTips.GetComponent(typeof(exSpriteAnimation));
                if (!sa.IsPlaying())
                {
                    FoodTips.active = false;
                }
            }

        // GetMouseButton is true on every frame the button is held, so MouseMes fires again on
        // each of those frames. The release branch runs on the frame when the button comes up.
        if (Input.GetMouseButton(0))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            // The mask 1 << 8 limits the ray to colliders on layer 8.
            Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
            if (null != hitt.transform)
            {

                // Collider names are mapped to the visible button objects. For example, a hit on
                // "boxplay" sends the PlayGame object. HelpButton and FoodAnim send the hit object
                // itself. Any other name leaves src null, and message 1 is still raised with it.
                GameObject src = null;

                if (hitt.transform.gameObject.name == "boxplay")
                {
                    src = GameObject.Find("PlayGame");
                }
                else if (hitt.transform.gameObject.name == "BoxMore")
                {
                    src = GameObject.Find("MoreGame");
                }
                else if (hitt.transform.gameObject.name == "BoxExit")
                {
                    src = GameObject.Find("ExitButton");
                }
                else if (hitt.transform.gameObject.name == "SoundButton")
                {
                    src = GameObject.Find("SoundButton");
                }
                else if (hitt.transform.gameObject.name == "MusicButton")
                {
                    src = GameObject.Find("MusicButton");
                }
                else if (hitt.transform.gameObject.name == "HelpButton")
                {
                    src = hitt.transform.gameObject;
                }
                else if (hitt.transform.gameObject.name == "FoodAnim")
                {
                    src = hitt.transform.gameObject;
                }
                else if (hitt.transform.gameObject.name == "BoxShare")
                {
                    // BoxShare,ShareButton
                    src = GameObject.Find("ShareButton");
                }

                // Message ID
                OnMouseMes(src, 1, hitt.point);
            }
            else
            {
                OnMouseMes(null, 1, hitt.point);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
            if (null != hitt.transform)
            {
                print("Click Obj Name=" + hitt.transform.gameObject.name);

                // On release the same names are checked again, and the matching Deal method runs.
                if (hitt.transform.gameObject.name == "boxplay")
                {
                    DealPlay();
                }
                else if (hitt.transform.gameObject.name == "BoxMore")
                {
                    DealMore();
                }
                else if (hitt.transform.gameObject.name == "BoxExit")
                {
                    DealExit();
                }
                else if (hitt.transform.gameObject.name == "SoundButton")
                {
                    DealSound();
                }
                else if (hitt.transform.gameObject.name == "MusicButton")
                {
                    DealMusic();
                }
                else if (hitt.transform.gameObject.name == "HelpButton")
                {
                    DealHelp();
                }
                else if (hitt.transform.gameObject.name == "FoodAnim")
                {
                    DealFood(hitt.transform.gameObject);
                }
                else if (hitt.transform.gameObject.name == "BoxShare")
                {
                    // BoxShare,ShareButton
                    DealShare(GameObject.Find("ShareButton"));
                }
            }
        }



    }


    void DisplayStarNum()
    {
        // The star total is recomputed from the three maps' StarGet values and stored back into
        // ManageData.
        gd.TotalStar = gd.Map[0].StarGet + gd.Map[1].StarGet + gd.Map[2].StarGet;

        string stab = "" + gd.TotalStar;

        // Three digit slots exist, StarNum1 to StarNum3. Slots after the last digit are hidden.
        // For example, a total of 27 gives "27": StarNum3 is hidden, StarNum1 shows "nums4_2" and
        // StarNum2 shows "nums4_7".
        for (int i = stab.Length; i < 3; i++)
        {
            GameObject ob = GameObject.Find("StarNum" + (i+1));
            ob.active = false;
        }

        for (int i = 0; i < stab.Length; i++)
        {
            GameObject ob = GameObject.Find("StarNum" + (i+1));

            exSprite sp = (exSprite)ob.GetComponent(typeof(exSprite));

            // Each digit character selects the atlas sprite named "nums4_" followed by that digit.
            int idx = sp.atlas.GetIndexByName("nums4_" + stab.Substring(i , 1));
            sp.SetSprite(sp.atlas, idx, false);
        }



    }


    void DealPlay()
    {
        GameObject ob = GameObject.Find("PlayGame");

        exSprite sp = (exSprite)ob.GetComponent(typeof(exSprite));
        int idx = sp.atlas.GetIndexByName("m_btn_playgame_up");
        sp.SetSprite(sp.atlas, idx, false);
        // Sets the play button to its "up" image, then loads the "biglevel" scene.
        Application.LoadLevel("biglevel");
    }
    void DealMore()
    {
        GameObject ob = GameObject.Find("MoreGame");

        exSprite sp = (exSprite)ob.GetComponent(typeof(exSprite));
        int idx = sp.atlas.GetIndexByName("m_btn_moregame_up");
        sp.SetSprite(sp.atlas, idx, false);
        // Opens the more-games screen through the Java method gaShowMoreGame.
        CallMoreActivity();
    }

    void DealExit()
    {
        GameObject ob = GameObject.Find("ExitButton");

        exSprite sp = (exSprite)ob.GetComponent(typeof(exSprite));
        int idx = sp.atlas.GetIndexByName("m_btn_exit_up");
        sp.SetSprite(sp.atlas, idx, false);

        // Calls the splash-ad Java method, then destroys the MapData object that holds ManageData.
        CallAdSplash();

        ob = GameObject.Find("MapData");
        GameObject.DestroyObject(ob);
    }

    void DisplaySound()
    {
        GameObject ob = GameObject.Find("SoundButton");

        exSprite sp = (exSprite)ob.GetComponent(typeof(exSprite));

        int idx;
        // The sound button shows the "BGM" up image when EnableSound is 1 and the down image for
        // any other value.
        if (gd.EnableSound == 1)
        {
            idx = sp.atlas.GetIndexByName("m_btn_BGM_up");
        }
        else
        {
            idx = sp.atlas.GetIndexByName("m_btn_BGM_down");
        }
        sp.SetSprite(sp.atlas, idx, false);
    }

    void DealSound()
    {
        // Flips EnableSound between 1 and 0 (any value other than 1 becomes 1), then redraws the
        // button from the new value.
        if (gd.EnableSound == 1)
        {
            gd.EnableSound = 0;
        }
        else
        {
            gd.EnableSound = 1;
        }
        DisplaySound();
    }

    void DisplayMusic()
    {
        GameObject ob = GameObject.Find("MusicButton");

        exSprite sp = (exSprite)ob.GetComponent(typeof(exSprite));

        int idx;
        if (gd.EnableMusic == 1)
        {
            idx = sp.atlas.GetIndexByName("m_btn_soundeffect_up");
        }
        else
        {
            idx = sp.atlas.GetIndexByName("m_btn_soundeffect_down");
        }
        sp.SetSprite(sp.atlas, idx, false);
    }

    void DealMusic()
    {
        GameObject ob = GameObject.Find("MusicButton");

        exSprite sp = (exSprite)ob.GetComponent(typeof(exSprite));

        int idx;
        // Turning music off stops the "start" track. Turning it on starts the track only if it is
        // not already playing. The sprite chosen matches what DisplayMusic would show for the new
        // value.
        if (gd.EnableMusic == 1)
        {
            idx = sp.atlas.GetIndexByName("m_btn_soundeffect_down");
            gd.EnableMusic = 0;
            sd.StopPlay("start");
        }
        else
        {
            idx = sp.atlas.GetIndexByName("m_btn_soundeffect_up");
            gd.EnableMusic = 1;
            if (!sd.isPlaying("start"))
            {
                sd.PlaySource("start", true, 2);
            }
        }
        sp.SetSprite(sp.atlas, idx, false);
    }

    void DealHelp()
    {

    }
    void DealFood(GameObject FoodOb)
    {
        FoodOb.transform.localScale = new Vector3(1, 1, 1);

        // Cycles FoodType 1 → 2 → 3 → 1. The new value is also the animation that Update plays the
        // next time this menu opens.
        gd.FoodType++;
        if (gd.FoodType > 3)
        {
            gd.FoodType = 1;
        }

        exSpriteAnimation sa = (exSpriteAnimation)FoodOb.GetComponent(typeof(exSpriteAnimation));

        // FoodAnim中有3個動畫 Foodanim是動畫最後一格
        // 找出目前選的動畫資料
        exSpriteAnimClip sc = sa.animations[gd.FoodType - 1];

        // 取得最後一個Frame的資料
        exSpriteAnimClip.FrameInfo fi = sc.frameInfos[sc.frameInfos.Count - 1];

        exSprite sp = (exSprite)FoodOb.GetComponent(typeof(exSprite));
        // Shows the last frame of the chosen clip as a still image, without playing the animation.
        sp.SetSprite(fi.atlas, fi.index, false);
    }

    void DealShare(GameObject ShareOb)
    {
        exSprite sp = (exSprite)ShareOb.GetComponent(typeof(exSprite));
        int idx = sp.atlas.GetIndexByName("m_btn_share_up");
        sp.SetSprite(sp.atlas, idx, false);

        // After the "up" image is set, the ButtonMy state is set to 0 before the share call.
        ButtonMy bm = (ButtonMy)ShareOb.GetComponent(typeof(ButtonMy));
        bm.state = 0;

        // 在這邊呼叫分享功能
        CallShareApp();
    }



}
