using UnityEngine;

public class Level : MonoBehaviour 
{
	public GameObject bomb;
	
	ManageData gd;
	ManageData.LevlelData ld;
	GameObject MainCam;
	SplashScreen sps;
	Sound sd;
	
	bool bStart = false;
	
	bool bLeaveFade = false;
	
	GameObject ObjBg;
	
	LevelMan levman;
	
	#if (UNITY_ANDROID && !UNITY_EDITOR) || UNITY_ANDROID_API
	System.IntPtr obj_Activity = System.IntPtr.Zero;
	System.IntPtr cls_OurAppNameActivityClass = System.IntPtr.Zero;
	#endif
	
	int StartIndex = 1;
	
	GameObject[] gostararray = new GameObject[3];
	RaycastHit hitt = new RaycastHit();
	
	public delegate void MouseDownObj(GameObject Src,int MessageID,Vector3 pos);
	public event MouseDownObj MouseMes;
	public void OnMouseMes(GameObject Src,int MessageID,Vector3 pos)
	{
		 if(MouseMes != null)  
             MouseMes(Src,MessageID,pos);  
	}
	
	void Awake()
	{
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();
		CallAdDisplay(2);
	}
	
	// Use this for initialization
	void Start () 
	{
		GameObject go = GameObject.Find("MapData");
		gd = (ManageData)go.GetComponent(typeof(ManageData));
		
		MainCam = GameObject.Find("Main Camera");
		sps = (SplashScreen)MainCam.GetComponent(typeof(SplashScreen));
		
		levman = (LevelMan)MainCam.GetComponent(typeof(LevelMan));
		
		ld =  gd.Map[gd.CurrentMap].LD[gd.CurrentLevel];
		if(ld.CurrentScore > ld.BestScore)
		{
			ld.BestScore = ld.CurrentScore;
		}
		
		DisplayPanel();
		DisplayButton();
		DisplayLevel();
		
		DisableStar();
		DisplayBestScore();
		DisplayCurrentScore();
		
		go = GameObject.Find("ManSound");
		sd = (Sound)go.GetComponent(typeof(Sound));
		
		if(sd.isPlaying("LevelCompelte") == false)
		{
			sd.PlaySource("LevelCompelte",false,1);
		}
		
		ObjBg = GameObject.Find("bg");
	}
	
	void OnDestroy()
	{
		CallAdClose();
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
	
	bool ShowRateDlg()
	{
		bool bret = false;
		
		#if UNITY_ANDROID && !UNITY_EDITOR

		System.IntPtr methodID_func  = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"StartRateDlg", "(I)Z" );
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass))
		{
			jvalue[] args  =  new jvalue[1];
			args[0].i = 10000;
			
			bret = AndroidJNI.CallBooleanMethod(obj_Activity, methodID_func, args);
		}
			
		#endif	
		
		return bret;
	}
	
	public void starover()
	{
		StartIndex++;
		
		if(StartIndex <= ld.Star)
		{
			gostararray[StartIndex - 1].active = true;
			exSpriteAnimation sa = (exSpriteAnimation)gostararray[StartIndex - 1].GetComponent(typeof(exSpriteAnimation));
			sa.PlayDefault();
			
			GameObject goc = Instantiate(bomb) as GameObject;
			goc.transform.position = new Vector3(gostararray[StartIndex - 1].transform.position.x,
						 gostararray[StartIndex - 1].transform.position.y,
						 gostararray[StartIndex - 1].transform.position.z - 2);
			
			sd.PlaySource("star",false,1);
		}
		
		if(StartIndex == 3 && ld.Star == 3)
		{
			GameObject go = GameObject.Find("Particle System Left");
			ParticleEmitter pe = (ParticleEmitter)go.GetComponent(typeof(ParticleEmitter));
			pe.emit = true;
			
			go = GameObject.Find("Particle System Right B2");
			pe = (ParticleEmitter)go.GetComponent(typeof(ParticleEmitter));
			pe.emit = true;
			
			go = GameObject.Find("Particle System Right B1");
			pe = (ParticleEmitter)go.GetComponent(typeof(ParticleEmitter));
			pe.emit = true;
			
			go = GameObject.Find("Particle System Right B21");
			pe = (ParticleEmitter)go.GetComponent(typeof(ParticleEmitter));
			pe.emit = true;
			
			sd.PlaySource("ShotPs",false,1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!bStart && (GameObject.FindGameObjectsWithTag("MainCamera").Length == 1))
		{
			bStart = true;
			
			if(ld.Star >= 1)
			{
				gostararray[0].active = true;
				exSpriteAnimation sa = (exSpriteAnimation)gostararray[0].GetComponent(typeof(exSpriteAnimation));
				sa.PlayDefault();
				
				GameObject goc = Instantiate(bomb) as GameObject;
				
				goc.transform.position = new Vector3(gostararray[0].transform.position.x,
						 gostararray[0].transform.position.y,
						 gostararray[0].transform.position.z - 2);
				
				sd.PlaySource("star",false,1);
			}
		}
		
		if(StartIndex <= ld.Star)
		{
			return;
		}
		
		if(levman.state == 1)
		{
			return;
		}
		
		Vector3 bpos = ObjBg.transform.position;
		if(bpos.z != 800)
		{
			ObjBg.transform.position = new Vector3(ObjBg.transform.position.x,ObjBg.transform.position.y,800);
		}
		
		if(Input.GetMouseButton(0) == true)
		{
			Ray ray = MainCam.camera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
			
			if(null != hitt.transform)
			{
				OnMouseMes(hitt.transform.gameObject,1,hitt.point);
			}
			else
			{
				OnMouseMes(null,1,hitt.point);
			}
		}
		else if(Input.GetMouseButtonUp(0) == true)
		{
			Ray ray = MainCam.camera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray,out hitt,Mathf.Infinity,1<<8);
			
			if(null != hitt.transform)
			{
				if(hitt.transform.gameObject.name == "RetryButton")
				{
					exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
					sprite.SetSprite(sprite.atlas,sprite.atlas.GetIndexByName("lcf_btn_retry_down"),false);
					
					sd.StopPlay("start");
					
					sps.levelToLoad = ld.LevelName;
					sps.StartFade();
				}
				else if(hitt.transform.gameObject.name == "NextButton")
				{
					if(GetUnlockMap() > 0)
					{
						gd.CurrentMap++;
						gd.CurrentLevel = 0;
						
						Application.LoadLevel("biglevel");
					}
					else if(gd.CurrentLevel <= 10)
					{
						sd.StopPlay("start");
						
						exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
						sprite.SetSprite(sprite.atlas,sprite.atlas.GetIndexByName("lcf_btn_next_down"),false);
					
						ManageData.LevlelData nextld = gd.Map[gd.CurrentMap].LD[gd.CurrentLevel+1];
						gd.CurrentLevel++;
					
						sps.levelToLoad = nextld.LevelName;
						sps.StartFade();
					}
					else
					{
						exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
						sprite.SetSprite(sprite.atlas,sprite.atlas.GetIndexByName("lcf_btn_next_down"),false);
						
						if(gd.CurrentMap <= 1)
						{
							gd.CurrentMap++;
							gd.CurrentLevel = 0;
						
							Application.LoadLevel("biglevel");
						}
						else
						{
							Application.LoadLevel("smalllevel");
						}
					}
				}
				else if(hitt.transform.gameObject.name == "LevMenu")
				{
					bool brate = false;
					
					if(levman == null)
					{
						levman = (LevelMan)MainCam.GetComponent(typeof(LevelMan));
					}
					
					if(levman != null)
					{
					
						if(gd.bRate == 0 && ((gd.RateCount%4) == 0))
						{
							ObjBg.transform.position = new Vector3(ObjBg.transform.position.x,ObjBg.transform.position.y,120);
						
							levman.Deactivelevel();
						
							brate = true;
						}
					
						gd.RateCount++;
					
						exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
						sprite.SetSprite(sprite.atlas,sprite.atlas.GetIndexByName("lcf_btn_menu_up"),false);
					}
					
					if(!brate)
					{
						exSprite sprite = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
						sprite.SetSprite(sprite.atlas,sprite.atlas.GetIndexByName("lcf_btn_menu_down"),false);
					
						Application.LoadLevel("smalllevel");
					}
				}
			}
		}
	}
	
	int GetUnlockMap()
	{
		for(int i = 0; i < 3; i++)
		{
			if(gd.Map[i].MapState == 1)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	void DisplayPanel()
	{
		if(ld.Star == 0)
		{
			GameObject go = GameObject.Find("LevPanel");
			exSprite sprite = (exSprite)go.GetComponent(typeof(exSprite));
		
			sprite.SetSprite(sprite.atlas,sprite.atlas.GetIndexByName("lcf_panel_failed"),false);
		}
	}
	
	void DisplayLevel()
	{
		string str = string.Format("{0:D2}",gd.CurrentLevel+1);
		
		for(int i = 0; i < str.Length; i++)
		{
			GameObject go = GameObject.Find("LevNum"+(i+1));
			exSprite sprite = (exSprite)go.GetComponent(typeof(exSprite));
			
			int index = sprite.atlas.GetIndexByName("nums1_"+str.Substring(i,1));
			sprite.SetSprite(sprite.atlas,index,false);
		}
		
		GameObject go1 = GameObject.Find("LevMNum");
		exSprite sprite1 = (exSprite)go1.GetComponent(typeof(exSprite));
			
		int index1 = sprite1.atlas.GetIndexByName("nums1_"+(gd.CurrentMap+1));
		sprite1.SetSprite(sprite1.atlas,index1,false);
	}
	
	void DisableStar()
	{
		gostararray[0] = GameObject.Find("LevStar1");
		gostararray[1] = GameObject.Find("LevStar2");
		gostararray[2] = GameObject.Find("LevStar3");
		
		gostararray[0].active = false;
		gostararray[1].active = false;
		gostararray[2].active = false;
	}
	
	void DisplayBestScore()
	{
		string str = ""+ld.BestScore;
		
		for(int i = 0; i < 4; i++)
		{
			GameObject go = GameObject.Find("LevBNum"+(i+1));
			exSprite sprite = (exSprite)go.GetComponent(typeof(exSprite));
			
			if(str.Length > i)
			{
				int index = sprite.atlas.GetIndexByName("nums2_"+str.Substring(i,1));
				sprite.SetSprite(sprite.atlas,index,false);
			}
			else
			{
				go.active = false;	
			}
		}
	}
	
	void DisplayCurrentScore()
	{
		string str = ""+ld.CurrentScore;
		
		for(int i = 0; i < 4; i++)
		{
			GameObject go = GameObject.Find("LevSNum"+(i+1));
			exSprite sprite = (exSprite)go.GetComponent(typeof(exSprite));
			
			if(str.Length > i)
			{
				int index = sprite.atlas.GetIndexByName("nums2_"+str.Substring(i,1));
				sprite.SetSprite(sprite.atlas,index,false);
			}
			else
			{
				go.active = false;	
			}
		}
	}
	
	void DisplayButton()
	{
		int state = 0;
		
		if(gd.CurrentLevel+1 < 12)
		{
			if(gd.Map[gd.CurrentMap].LD[gd.CurrentLevel+1].State == 0)
			{
				state = 0;
			}
			else
			{
				state = 1;
			}
		}
		else if(gd.CurrentMap+1 < 3)
		{
			if(gd.Map[gd.CurrentMap+1].LD[0].State == 0)
			{
				state = 0;
			}
			else
			{
				state = 1;
			}
		}
		
		if(state == 0)
		{
			GameObject go = GameObject.Find("NextButton");
			go.active = false;
			
			go = GameObject.Find("RetryButton");
			go.transform.position = new Vector3(0,go.transform.position.y,go.transform.position.z); 
		}
	}
}
