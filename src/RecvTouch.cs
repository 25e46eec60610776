/*
 * Turns mouse or touch input into JointMes events and drives an Android ad through JNI. On each
 * frame the button is held, a ray from the main camera against layer 8 sends message 1 with the
 * hit object, or null on a miss; on release a hit sends message 100. Awake shows the ad and
 * OnDestroy closes it, while Start fills the star counters and map picture from ManageData.
 */
using UnityEngine;
using System;

public class RecvTouch : MonoBehaviour {


    GameObject camgo;
    private ManageData gd;
    /// <summary>
    /// Reused every frame; Raycast overwrites it, and after a miss its transform is null.
    /// </summary>
    RaycastHit hitt = new RaycastHit();

    /// <summary>
    /// Set by InitAndroidCall and needed by both ad calls, so Awake fills them before showing the
    /// ad.
    /// </summary>
    IntPtr obj_Activity;
    IntPtr cls_OurAppNameActivityClass;


    /// <param name="Src">message sender</param>
    /// <param name="MessageID">1-begin drag 2-end drag 100-click</param>
    public delegate void JointMessageObj(GameObject Src,int MessageID,Vector3 pos);

    public event JointMessageObj JointMes;
    public void OnJointMes(GameObject Src,int MessageID,Vector3 pos)
    {
        // Skips the call when nothing is subscribed.
        if (JointMes != null)
            JointMes(Src, MessageID, pos);
    }
    void Awake(){
        AndroidJNI.AttachCurrentThread();
        InitAndroidCall();
        // Shows the ad with position argument 1 as soon as the JNI references exist.
        CallAdDisplay(1);
    }
    void Start()
    {
        camgo = GameObject.Find("Main Camera");
        GameObject managedata = GameObject.Find("MapData");
        gd = (ManageData)managedata.GetComponent(typeof(ManageData));
        DispMapData();
    }

    void InitAndroidCall()
    {
        IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        // Reads the static UnityPlayer.currentActivity field to get the running Activity.
        IntPtr fieldID_Activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
        obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fieldID_Activity);


        // make sure you use '/' instead of '.' in your package name 
        cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");


    }
    void CallAdDisplay(int pos)
    {
        IntPtr method_StartAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");
        // The call is made only when the current Activity is an instance of that class; otherwise
        // nothing happens.
        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass) == false)
        {

// ERROR
        }
        else
        {
            jvalue[] jnis = new jvalue[1];
            // pos is passed to StartAd as its single int argument, matching the (I)V signature.
            jnis[0].i = pos;

            AndroidJNI.CallVoidMethod(obj_Activity, method_StartAd,jnis);

        }
    }
    void CallAdClose()
    {
        IntPtr method_EndAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass) == false)
        {
// ERROR
        }
        else
        {
            
            jvalue[] jnis = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, method_EndAd,jnis);

        }
    }

    /// <summary>
    /// Counts are padded to two digits, and digit i drives the sprite on GNum(i+1) or TNum(i+1); 7
    /// stars gives "07", so GNum1 shows nums3_0 and GNum2 nums3_7. A count of 100 or more needs a
    /// third object.
    /// </summary>
    void DispMapData()
    {
        string ss = string.Empty;
        string totalss = string.Empty;
        ss = string.Format("{0:D2}", gd.Map[gd.CurrentMap].StarGet);
        totalss = string.Format("{0:D2}", gd.Map[gd.CurrentMap].StarTotal);
        for (int i = 0; i < ss.Length; i++)
        {
            GameObject goNum = GameObject.Find("GNum" + (i + 1));
            exSprite ss1 = (exSprite)goNum.GetComponent(typeof(exSprite));

            string spr = "nums3_" + ss.Substring(i, 1);
            ss1.SetSprite(ss1.atlas, ss1.atlas.GetIndexByName(spr));

        }

        for (int i = 0; i < totalss.Length; i++)
        {
            GameObject goNum = GameObject.Find("TNum" + (i + 1));
            exSprite ss1 = (exSprite)goNum.GetComponent(typeof(exSprite));

            string spr = "nums3_" + totalss.Substring(i, 1);
            ss1.SetSprite(ss1.atlas, ss1.atlas.GetIndexByName(spr));

        }

        GameObject map = GameObject.Find("map");
        exSprite exmap = (exSprite)map.GetComponent(typeof(exSprite));
        // CurrentMap is zero based, so map 0 shows ms_level_map1.
        exmap.SetSprite(exmap.atlas, exmap.atlas.GetIndexByName("ms_level_map" + (gd.CurrentMap + 1)));



    }

	void Update () {
        //手指按下
        if (Input.GetMouseButton(0))
        {
            Ray ray = camgo.camera.ScreenPointToRay(Input.mousePosition);
            // Only colliders on layer 8 are hit, at any distance.
            Physics.Raycast(ray, out hitt, float.PositiveInfinity, 1<<8);
            if (null != hitt.transform)
            {
                OnJointMes(hitt.transform.gameObject,1,hitt.point);
            }
            else
            {
                // A miss still sends message 1, with a null source, on every frame the button is
                // down.
                OnJointMes(null, 1 , hitt.point);
            }
        }
        //手指抬起
        else if (Input.GetMouseButtonUp(0))
        {
            Ray ray = camgo.camera.ScreenPointToRay(Input.mousePosition);
            Physics.Raycast(ray, out hitt, float.PositiveInfinity, 1 << 8);
            if (null !=  hitt.transform)
            {
                OnJointMes(hitt.transform.gameObject, 100,hitt.point);
            }
        }

	}

    void OnDestroy()
    {
        CallAdClose();
    }
}
