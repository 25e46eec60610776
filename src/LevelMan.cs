/*
 * Shows a yes/no rating prompt over a level scene and calls into the Android activity through JNI.
 * Awake caches the current activity and its class. Start finds the prompt objects, hides the
 * prompt, gets the shared ManageData and Sound components and asks the activity for a game ad.
 * Deactivelevel shows the prompt and sets state to 1, the only state in which Update reads input.
 * While the mouse button is held, the button under the pointer is enlarged; on release, Yes opens
 * the rate dialog and sets bRate, and either button hides the prompt and returns state to 0.
 */
using UnityEngine;
using System;

public class LevelMan : MonoBehaviour {
	
	GameObject RateObj;
	GameObject LevelObj;
	GameObject ButYes;
	GameObject ButNo;
	/// <summary>
	/// 1 means the prompt is showing and Update handles its buttons; any other value leaves Update
	/// idle.
	/// </summary>
	public int state;
	ManageData gd;
	RaycastHit hitt = new RaycastHit();
	Sound sd;
	IntPtr obj_Activity;
	IntPtr cls_OurAppNameActivityClass;
	
	void Awake() {
		// Start: Reference
		AndroidJNI.AttachCurrentThread();
		// Runs after the thread is attached, because the JNI lookups inside it need an attached
		// thread.
		InitAndroidCall();
		// End: Reference
	}
	
	/// <summary>
	/// Caches the activity object and class handle that CallGameAd and ShowRateDlg later pass to
	/// GetMethodID and IsInstanceOf.
	/// </summary>
	void InitAndroidCall() {
		IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		IntPtr fieldID_CurrentActivity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
		obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fieldID_CurrentActivity);
		cls_OurAppNameActivityClass = AndroidJNI.FindClass( "com/eltania/phisics/dino/Action_DinoActivity");
	}
	
	void CallGameAd() {
		IntPtr methodID_StartGameAd = AndroidJNI.GetMethodID( cls_OurAppNameActivityClass, "StartGameAd", "()V");
		// The method is called only when the current activity is an instance of the cached class;
		// any other activity gets no call.
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)) {
			jvalue[] jarrayValueData = new jvalue[1];
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_StartGameAd, jarrayValueData);
		}
	}
	
	/// <summary>
	/// Returns the activity's StartRateDlg(int) result, or false when the activity is not of the
	/// cached class; Update ignores the result.
	/// </summary>
	bool ShowRateDlg() {
		bool bRes = false;
		IntPtr methodID_StartRateDlg = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartRateDlg", "(I)Z");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)) {
			
			jvalue[] jarrayValueData = new jvalue[1];
			jarrayValueData[0].i = 10000;
			bRes = AndroidJNI.CallBooleanMethod(obj_Activity, methodID_StartRateDlg, jarrayValueData);
		}
		
		return bRes;
	}
			
	// Use this for initialization
	void Start () {
		RateObj= GameObject.Find("RateMan");
		ButYes = GameObject.Find("ButtonYes");
		ButNo = GameObject.Find("ButtonNO");
		// Hidden at start so the prompt only appears once Deactivelevel is called.
		ChangeChildrenActive(RateObj, false);
		LevelObj= GameObject.Find("Level");
		GameObject Mapob = GameObject.Find ("MapData");
		gd = (ManageData)Mapob.GetComponent (typeof(ManageData));		
		Mapob = GameObject.Find ("ManSound");
		sd = (Sound)Mapob.GetComponent (typeof(Sound));
		
		CallGameAd();
	}
	
	/// <summary>
	/// Depth-first: each child's descendants are changed before the child, and all children before
	/// the parent itself.
	/// </summary>
	void ChangeChildrenActive(GameObject parent, bool bActive) {
		for(int i = 0; i < parent.transform.childCount; i++) {
			ChangeChildrenActive(parent.transform.GetChild(i).gameObject, bActive);
			parent.transform.GetChild(i).gameObject.active = bActive;
		}
		
		parent.active = bActive;
	}
				
	// Update is called once per frame
	void Update () {
	
		if (state == 1) {	        
			     	    
		    if (Input.GetMouseButton(0)) {
				Ray screenRay =   camera.ScreenPointToRay (Input.mousePosition);
			    // Mask 256 limits hits to the layers in that mask, so only objects on those layers
			    // can be picked.
			    Physics.Raycast(screenRay, out hitt, Mathf.Infinity, 256);
			    if(null != hitt.transform)
				{	if(hitt.transform.gameObject.name == "ButtonYes") {
						// ScaleButton returns true only when the scale actually changes, so the
						// click sound plays once when the pointer reaches the button, not on every
						// frame it is held.
						if(ScaleButton(hitt.transform.gameObject,1.1f)) {
							sd.PlaySource("button", false,1);
						}
						
						// Resets the other button so at most one appears enlarged.
						ScaleButton(ButNo,1.0f);
					}
					else if(hitt.transform.gameObject.name == "ButtonNO") {
						if(ScaleButton(hitt.transform.gameObject,1.1f)) {
							sd.PlaySource("button", false,1);
						}
						ScaleButton(ButYes,1.0f);
					}
			   	} else {
					ScaleButton(ButNo,1.0f);
					ScaleButton(ButYes,1.0f);
				}		 
		    }
		    else {
		      if (Input.GetMouseButtonUp(0)) {
				 Ray screenRay =   camera.ScreenPointToRay (Input.mousePosition);
			     Physics.Raycast(screenRay, out hitt, Mathf.Infinity, 256);
			     if(null != hitt.transform)
				 {	
					if(hitt.transform.gameObject.name == "ButtonYes") {
						ShowRateDlg();
						gd.bRate = 1;
						ChangeChildrenActive(RateObj, false);
						state = 0;
					}
					else if(hitt.transform.gameObject.name == "ButtonNO") {
						ChangeChildrenActive(RateObj, false);
						state = 0;
					}	
					
							 
				 }
				
				// Runs on every release, including a miss, so both buttons return to normal size
				// even while the prompt stays open.
				ScaleButton(ButNo,1.0f);
				ScaleButton(ButYes,1.0f);	
			  }
		    }
		}
	}
	
	public void Deactivelevel() {		
		ChangeChildrenActive(RateObj, true);
		state = 1;
	}
	
	/// <summary>
	/// Sets x and y to scale; the two-argument Vector3 leaves z at 0. Returns true only if x
	/// differed, e.g. x 1.0 with scale 1.1 sets it and returns true, and a repeat call returns
	/// false.
	/// </summary>
	bool ScaleButton(GameObject obj,float scale) {
		if(obj.transform.localScale.x != scale) {
			obj.transform.localScale = new Vector3(scale, scale);	
			return true;
		}
		
		return false;
	}
}
