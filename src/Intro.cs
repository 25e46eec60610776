using UnityEngine;

public class Intro : MonoBehaviour 
{
	GameObject ManBg;
	
	SplashScreen sps;
	ManageData gd;
	Sound sd;
	
	#if (UNITY_ANDROID && !UNITY_EDITOR) || UNITY_ANDROID_API
	System.IntPtr obj_Activity = System.IntPtr.Zero;
	System.IntPtr cls_OurAppNameActivityClass = System.IntPtr.Zero;
	#endif
	
	int currentstate;
	RaycastHit hitt = new RaycastHit();
	
	float cscreenw = 480.0f;
	
	void Awake()
	{
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();
		CallAdDisplay(2);
	}

	// Use this for initialization
	void Start ()
	{
		ManBg = GameObject.Find("ManBg");
		
		sps = (SplashScreen)GetComponent(typeof(SplashScreen));
		
		GameObject go = GameObject.Find("MapData");
		gd = (ManageData)go.GetComponent(typeof(ManageData));
		
		go = GameObject.Find("ManSound");
		sd = (Sound)go.GetComponent(typeof(Sound));
		
		if(sd.isPlaying("start") == false)
		{
			sd.PlaySource("start",true,2);
		}
		
		GameObject go1 = GameObject.Find("Main Camera");
		Camera c = (Camera)go1.GetComponent(typeof(Camera));
		
		float cscreenh = 854;
		cscreenw = cscreenh * c.aspect;
	}
	
	#if (UNITY_ANDROID && !UNITY_EDITOR) || UNITY_ANDROID_API
	void InitAndroidCall()
	{
		System.IntPtr clsUnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		
		System.IntPtr fldActivity = AndroidJNI.GetStaticFieldID(clsUnityPlayer, "currentActivity", "Landroid/app/Activity;" );
		obj_Activity = AndroidJNI.GetStaticObjectField (clsUnityPlayer, fldActivity);
		
		cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");
	}
	#endif
	
	void CallAdDisplay(int pos)
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		
		System.IntPtr methodID_func  = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"StartAd", "(I)V" );
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass))
		{
			jvalue[] args  =  new jvalue[1];
			args[0].i = pos;
			
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_func, args);
		}
		
		#endif
	}
	
	void CallAdClose()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		
		System.IntPtr methodID_func  = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"EndAd", "()V" );
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass))
		{
			jvalue[] args  =  new jvalue[1];
			
			AndroidJNI.CallVoidMethod(obj_Activity, methodID_func, args);
		}
		
		#endif
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButton(0) == true)
		{
			DealMouseDown();
		}
		else if(Input.GetMouseButtonUp(0) == true)
		{
			DealMouseUp();
		}
		
		if(currentstate == 1)
		{
			if(600<cscreenw)
			{
				if(ManBg.transform.position.x > -640.5f)
				{
					ManBg.transform.Translate((-1.0f)*Time.deltaTime*600.0f,0,0);
				}
				else
				{
					ManBg.transform.position = new Vector3(-640.5f,ManBg.transform.position.y,ManBg.transform.position.z);
					currentstate = 2;
				}
			}
			else
			{
				if(ManBg.transform.position.x > -600)
				{
					ManBg.transform.Translate((-1.0f)*Time.deltaTime*600,0,0);
				}
				else
				{
					ManBg.transform.position = new Vector3(-600,ManBg.transform.position.y,ManBg.transform.position.z);
					currentstate = 2;
				}
			}
		}
	}
	
	void DealMouseDown()
	{
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
		
		if(null != hitt.transform)
		{
			if(hitt.transform.gameObject.name == "ButtonNext")
			{
				exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
				
				int index = sprite.atlas.GetIndexByName("com_btn_next_down");
				
				if(sprite.index != index)
				{
					sd.PlaySource("button",false,1);
					sprite.SetSprite(sprite.atlas,index,false);
				}
				
				GameObject go = GameObject.Find("ButtonSkip");
				sprite = (exSprite)go.GetComponent(typeof(exSprite));
				
				int index1 = sprite.atlas.GetIndexByName("com_btn_skip_up");
				if(sprite.index != index1)
				{
					sprite.SetSprite(sprite.atlas,index1,false);
				}
			}
			else if(hitt.transform.gameObject.name == "ButtonSkip")
			{
				exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
				
				int index = sprite.atlas.GetIndexByName("com_btn_skip_down");
				
				if(sprite.index != index)
				{
					sd.PlaySource("button",false,1);
					sprite.SetSprite(sprite.atlas,index,false);
				}
				
				GameObject go = GameObject.Find("ButtonNext");
				sprite = (exSprite)go.GetComponent(typeof(exSprite));
				
				int index1 = sprite.atlas.GetIndexByName("com_btn_next_up");
				if(sprite.index != index1)
				{
					sprite.SetSprite(sprite.atlas,index1,false);
				}
			}
		}
		else
		{
			GameObject go = GameObject.Find("ButtonNext");
			exSprite sprite = (exSprite)go.GetComponent(typeof(exSprite));
				
			int index = sprite.atlas.GetIndexByName("com_btn_next_up");
				
			if(sprite.index != index)
			{
				sprite.SetSprite(sprite.atlas,index,false);
			}
			
			go = GameObject.Find("ButtonSkip");
			sprite = (exSprite)go.GetComponent(typeof(exSprite));
				
			int index1 = sprite.atlas.GetIndexByName("com_btn_skip_up");
			if(sprite.index != index1)
			{
				sprite.SetSprite(sprite.atlas,index1,false);
			}
		}
	}
	
	void DealMouseUp()
	{
		if(null != hitt.transform)
		{
			if(hitt.transform.gameObject.name == "ButtonNext")
			{
				if(currentstate == 0)
				{
					exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
				
					int index = sprite.atlas.GetIndexByName("com_btn_next_up");
				
					sprite.SetSprite(sprite.atlas,index,false);
					
					currentstate = 1;
				}
				else if(currentstate == 2)
				{
					sd.StopPlay("start");
					
					gd.CurrentMap = 0;
					gd.CurrentLevel = 0;
					ManageData.LevlelData ld =  gd.Map[gd.CurrentMap].LD[gd.CurrentLevel];
					sps.levelToLoad = ld.LevelName;
					
					CallAdClose();
					sps.StartFade();
				}
			}
			else if(hitt.transform.gameObject.name == "ButtonSkip")
			{
				sd.StopPlay("start");
				
				gd.CurrentMap = 0;
				gd.CurrentLevel = 0;
				ManageData.LevlelData ld =  gd.Map[gd.CurrentMap].LD[gd.CurrentLevel];
				sps.levelToLoad = ld.LevelName;
				
				CallAdClose();
				sps.StartFade();
			}
		}
	}
}
