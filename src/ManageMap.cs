/*
 * Runs the map-selection scene: the "ManageMap" object is a horizontal strip of map panels that
 * the player drags by touch and that snaps one page (Dis units) at a time, and taps open a map's
 * level scene or go back. Awake sets up JNI and asks the activity to show an ad; OnDestroy saves
 * the shared data and closes the ad. Start picks the current map, places the strip and marks
 * locked maps. Raycast hits are broadcast through JointMes as message 1 on press and 2 on release,
 * which MapBack uses to draw its button.
 */
using UnityEngine;
using System;

public class ManageMap : MonoBehaviour {
	
	/// <summary>
	/// Listeners get the hit object or null, message 1 for press or 2 for release, and the world
	/// hit point.
	/// </summary>
	public delegate void JointMessageObj(GameObject Src,int MessageID,Vector3 pos);
	public event JointMessageObj JointMes;
	
	/// <summary>
	/// Speed, in units per second, at which Update slides the strip toward DestPosx; e.g. at a
	/// deltaTime of 0.02 it moves 20 units a frame.
	/// </summary>
	int Shudu= 1000;
	public Texture LockSel2;
	public Texture LockSel3;
	ManageData md;
	GameObject mpob;
	float StartPosx;
	/// <summary>
	/// 0 means idle, 2 means sliding toward +x, 3 means sliding toward -x; it is also set to 3
	/// while a drag is in progress.
	/// </summary>
	int state;
	float DestPosx;
	
	/// <summary>
	/// Page width: the strip sits at x = -map*Dis, e.g. map 2 puts it at -760.
	/// </summary>
	int Dis = 380;
	ManageData gd;
	GameObject Carmera;
	/// <summary>
	/// True from the first real drag until the snap finishes; while it is set, mouse-up taps are
	/// not handled.
	/// </summary>
	bool bMove;
	RaycastHit hitt = new RaycastHit();
	Sound sd;
	
	IntPtr obj_Activity;
	IntPtr cls_OurAppNameActivityClass;
	
	public void OnJointMes(GameObject Src,int MessageID,Vector3 pos) {
		if (JointMes != null) {
			JointMes(Src,MessageID,pos);
		}
	}
		
	void Awake() {
		// Start: Reference
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();
		// Must follow InitAndroidCall, which sets the handles this call uses; 2 is passed as
		// StartAd's int argument.
		CallAdDisplay(2);
		// End: Reference
	}	
	
	// Use this for initialization
	void Start () {
		GameObject Mapob = GameObject.Find ("MapData");
		gd = (ManageData)Mapob.GetComponent (typeof(ManageData));
		
		mpob = GameObject.Find ("ManageMap");		
		Mapob = GameObject.Find ("ManSound");
		sd = (Sound)Mapob.GetComponent (typeof(Sound));					
		if (gd.CurrentMap > 2) {
			gd.CurrentMap = 0;
		}
		// If map 1 or 2 has MapState 1, that map becomes current with level 0; when both do, map 2
		// wins because it is checked last.
		for(int i = 1; i < 3; i++) {
			if(gd.Map[i].MapState == 1) {
				gd.CurrentMap = i;
				gd.CurrentLevel = 0;
			}
		}
		mpob.transform.position = new Vector3(0 - gd.CurrentMap*Dis,mpob.transform.position.y,mpob.transform.position.z);
		
		StartPosx = 0 - gd.CurrentMap * Dis;
		state = 0;
		Carmera = GameObject.Find("Main Camera");
		DisplayMap();
		
	}
	
	void InitAndroidCall() {
		IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		IntPtr fieldID_CurrentActivity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
		obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fieldID_CurrentActivity);
		cls_OurAppNameActivityClass = AndroidJNI.FindClass( "com/eltania/phisics/dino/Action_DinoActivity");
	}
	
	void CallAdDisplay(int pos) {
		IntPtr methodID_StartAd = AndroidJNI.GetMethodID( cls_OurAppNameActivityClass, "StartAd", "(I)V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)) {
			jvalue[] jarrayValueData = new jvalue[1];
			jarrayValueData[0].i = pos;
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_StartAd, jarrayValueData);
		}
	}
	
	void CallAdClose() {
		IntPtr methodID_EndAd = AndroidJNI.GetMethodID( cls_OurAppNameActivityClass, "EndAd", "()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)) {
			jvalue[] jarrayValueData = new jvalue[1];
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_EndAd, jarrayValueData);
		}
	}
	void DisplayMap() {
	  // MapState 0 or 1 puts the lock texture on the panel; any other state hides the panel's lock
	  // object instead.
	  if(gd.Map[1].MapState == 0 || gd.Map[1].MapState == 1) {
			GameObject lk2 = GameObject.Find("MapSel2");
			lk2.renderer.materials[0].mainTexture = LockSel2;
		}
		else {
			GameObject lk2 = GameObject.Find ("Lock2");
			lk2.active = false;
		}
		
		if(gd.Map[2].MapState == 0 || gd.Map[2].MapState == 1) {
			GameObject lk3 = GameObject.Find("MapSel3");
			lk3.renderer.materials[0].mainTexture = LockSel3;
		}
		else {
			GameObject lk3 = GameObject.Find ("Lock3");
			lk3.active = false;
		}
	}
		
	void DealMouseDown() {
		Ray screenRay =   Carmera.camera.ScreenPointToRay (Input.mousePosition);
	    Physics.Raycast(screenRay, out hitt, Mathf.Infinity, 256);
	    if(null != hitt.transform)
		{
		  GameObject clickedGo = hitt.transform.gameObject;
		  OnJointMes(clickedGo,1,hitt.point);
		} else {
			// A miss still sends message 1 with null, so listeners such as MapBack can return to
			// their normal look.
			OnJointMes(null,1,hitt.point);
		}
	}
	
	void DealMouseUp() {
		Ray screenRay =   Carmera.camera.ScreenPointToRay (Input.mousePosition);
	    Physics.Raycast(screenRay, out hitt, Mathf.Infinity, 256);
	    if(null != hitt.transform)
		{	
			// The first map always opens, the others only when their MapState is above 1; each
			// sets CurrentLevel 1 before loading "smalllevel".
			if(hitt.transform.gameObject.name == "MapSel1") {
				gd.CurrentMap = 0;
				gd.CurrentLevel = 1;
				Application.LoadLevel("smalllevel");	
			}
			else if(hitt.transform.gameObject.name == "MapSel2") {
				if(gd.Map[1].MapState > 1) {
					gd.CurrentMap = 1;
					gd.CurrentLevel = 1;
					Application.LoadLevel("smalllevel");	
				}	
			}
			else if(hitt.transform.gameObject.name == "MapSel3") {
				if(gd.Map[2].MapState > 1) {
					gd.CurrentMap = 2;
					gd.CurrentLevel = 1;
					Application.LoadLevel("smalllevel");	
				}	
			}
			else if(hitt.transform.gameObject.name == "back") {
				// Shows the pressed back sprite before loading the "start" scene.
				exSprite es = (exSprite)hitt.transform.gameObject.GetComponent (typeof(exSprite));
				es.SetSprite(es.atlas,es.atlas.GetIndexByName ("ms_btn_back_down"),false);
				Application.LoadLevel("start");	
			}	
			OnJointMes(hitt.transform.gameObject,2,hitt.point);
		} else {
			OnJointMes(null,2,hitt.point);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// GetUnlockMap returns the first map with MapState 1, so only a result of 1 or 2 stops
		// input and sliding; map 0 in that state returns 0 and does not.
		if(GetUnlockMap() > 0) {
			return;
		}
		
		if(Input.GetMouseButton(0)) {
			DealMouseDown();
		} else if(!bMove){
			  if(Input.GetMouseButtonUp(0)) {
				 DealMouseUp();			  	
			  }
		}

	    if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				if(!bMove) {
					// A first touch movement of less than 5 pixels horizontally counts as a press,
					// not the start of a drag.
					if(Mathf.Abs(Input.GetTouch(0).deltaPosition.x) < 5.0f) {
						DealMouseDown();
						return;	
					}
				}
				bMove = true;
				state =3;
				// At the first page only leftward deltas move the strip, at -3*Dis only rightward
				// ones, and anywhere in between any delta; a blocked direction sets state back to
				// 0.
				if(StartPosx == 0.0f) {				
					if(Input.GetTouch(0).deltaPosition.x < 0.0f) {				
						 mpob.transform.Translate(Input.GetTouch(0).deltaPosition.x,0f,0f);
					} else {
					 state=0;	
					}
				} else if(StartPosx == 0-Dis*3) {
					if(Input.GetTouch(0).deltaPosition.x > 0.0f) {
						mpob.transform.Translate(Input.GetTouch(0).deltaPosition.x,0f,0f);
					} else {
					 state=0;	
					}
				} else if(StartPosx > 0-Dis*3 && StartPosx < 0.0f) {
					mpob.transform.Translate(Input.GetTouch(0).deltaPosition.x,0f,0f);
				}	 				
		   } else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				if(!bMove) {
				 DealMouseUp();
				 return;	
				}
				
				OnJointMes(null,2,hitt.point);
				
				// On release after a drag the strip snaps one page toward where it was dragged.
				// With StartPosx 0 and Dis 380, release at -100 gives state 3 (slide left) to
				// -380; release at -500 gives state 2 (slide right) back to -380. Releases to the
				// right mirror this, and a release exactly at StartPosx just ends the drag.
				if(mpob.transform.position.x < StartPosx ) {
					if(mpob.transform.position.x >= StartPosx-Dis) {
						state = 3;
						DestPosx = StartPosx-Dis;
					} else if(mpob.transform.position.x < StartPosx-Dis) {
						state =2;				
						DestPosx = StartPosx-Dis;
					}
				} else if(mpob.transform.position.x > StartPosx) {
					if(mpob.transform.position.x <= StartPosx+Dis ) {
						state = 2;
						DestPosx = StartPosx+Dis;
					} else if(mpob.transform.position.x >StartPosx +Dis) {
						state =3;				
						DestPosx = StartPosx+Dis;
					}
				} else {
					state = 0;
					bMove = false;
				}
				
		   }
		} else {
			// Runs only when no finger is down; once the strip reaches or passes DestPosx it is
			// placed exactly there, and that position becomes the new StartPosx.
			if(state == 2) {
				mpob.transform.Translate(Shudu*Time.deltaTime,0,0);
				if(mpob.transform.position.x >= DestPosx) {
					mpob.transform.position = new Vector3(DestPosx,mpob.transform.position.y,mpob.transform.position.z);
					StartPosx = DestPosx;
					state = 0;
					bMove = false;
				}
			} else if(state == 3) {
				mpob.transform.Translate(-Shudu*Time.deltaTime,0,0);
				if(mpob.transform.position.x <= DestPosx) {
					mpob.transform.position = new Vector3(DestPosx,mpob.transform.position.y,mpob.transform.position.z);
					StartPosx = DestPosx;
					state = 0;
					bMove = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the index of the first map whose MapState is 1, or -1 if none is.
	/// </summary>
	int GetUnlockMap() {
		for(int i = 0;i < 3;i++) {
			if(gd.Map[i].MapState == 1) {
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Saves the shared data and closes the ad that Awake opened.
	/// </summary>
	void OnDestroy() {
		gd.SaveData();
		CallAdClose();
	}
}
