/*
 * Runs one level around the dinosaur: it holds the level's food objects, scores food eaten (+200)
 * or wrongly swallowed (−100) against a 120-second clock, and drives a sprite-animation state
 * machine indexed by DState. Other scripts report hits through DealCollider and isFoodCollider,
 * while Update drops fallen food, prunes off-screen physics objects and polls CheckGameOver. When
 * no food is left and nothing is moving, the score and stars go into the current ManageData level
 * and further maps or levels may unlock. Three seconds later the scene fades to "level". Awake and
 * OnDestroy call Java methods on the current Android activity through JNI.
 */
using UnityEngine;
using System.Collections.Generic;
using IntPtr = System.IntPtr;

public class Dino : SuperObject {
	/// <summary>
	/// Values double as indexes into StateList, so their order must match the Add order in
	/// InitState.
	/// </summary>
	public enum DState:int{
		STAND=0,
		DISAPOINT,
		DIZZY1,
		DIZZY2,
		EATTING,
		HAPPY,
		HAPPY2,
		OPENMOUTH,
		TAP,
		UNWELL
	}

	/// <summary>
	/// Score changes per food eaten and per non-food swallowed; EatFood also sets the maximum score
	/// in InitGameScore.
	/// </summary>
	int EatFood=200;
	int EatNFood=-100;
	float GameStartT;
	float GameStartScore;
	float DeScore;
	/// <summary>
	/// Level length in seconds and points per remaining second; once LongTime has passed,
	/// isOVerByTime is true and time adds nothing in GetScore.
	/// </summary>
	float LongTime=120;
	float SecScore=10;
	
	/// <summary>
	/// One food object placed in the level. State is set to 5 when eaten and 6 when it first drops
	/// below the Eat trigger; bNotify makes that drop react only once.
	/// </summary>
	[System.Serializable]
	public class FoodStruct
	{
		[SerializeField]
		public GameObject Food;
		[SerializeField]
		public int State;
		public bool bNotify;
	}
	
	/// <summary>
	/// Filled in the Inspector. Its count at Start fixes the maximum score, entries leave as food
	/// is eaten, destroyed or falls off screen, and the level can end only once it is empty.
	/// </summary>
	public List <FoodStruct> FoodList=new List <FoodStruct>();

	/// <summary>
	/// Per-animation bookkeeping: clip name, when it was last started, and how many loops it has
	/// played against its limit.
	/// </summary>
	public class DinoState
	{
		public int State;
		public string AnimalName;
		public float StartTime;
		public int PlayCount;
		public int PlayMaxCount;
	}
	//动画状态，共10种
	List < DinoState > StateList=new List <DinoState>();


	bool bDisplayAd;
	float EndStartTime;

	/// <summary>
	/// Attaches the current thread to the JVM before any JNI call, then resolves the activity and
	/// calls its StartAd(int) with 1.
	/// </summary>
	void Awake()
	{
        AndroidJNI.AttachCurrentThread();
        InitAndroidCall();
        CallAdDisplay(1);
	}


	float cscreenw;
	float cscreenh;


	IntPtr obj_Activity;
	IntPtr cls_OurAppNameActivityClass;

	/// <summary>
	/// Caches the activity from UnityPlayer.currentActivity and the app's activity class; both JNI
	/// call helpers use these, so this must run first.
	/// </summary>
	void InitAndroidCall()
	{
		IntPtr activityClass = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		IntPtr _activity_field = AndroidJNI.GetStaticFieldID(activityClass, "currentActivity", "Landroid/app/Activity;");

		obj_Activity =  AndroidJNI.GetStaticObjectField(activityClass, _activity_field);
		
		cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");
	}

	/// <summary>
	/// Looks up the void(int) method and calls it only when the cached activity is an instance of
	/// that class; otherwise nothing happens.
	/// </summary>
	void CallAdDisplay(int pos)
	{
		IntPtr cls_method = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I"+")V");

		if(AndroidJNI.IsInstanceOf (obj_Activity, cls_OurAppNameActivityClass))
		{
			jvalue[] parms = new jvalue[1]; 
			parms[0].i=pos;
			AndroidJNI.CallVoidMethod (obj_Activity, cls_method, parms);
		}
	}
	void CallAdClose()
	{
		IntPtr cls_method = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");
		
		if(AndroidJNI.IsInstanceOf (obj_Activity, cls_OurAppNameActivityClass))
		{
			jvalue[] parms = new jvalue[1]; 
			AndroidJNI.CallVoidMethod (obj_Activity, cls_method, parms);
		}
	}

	/// <summary>
	/// Maximum score is the full time bonus plus every food eaten, e.g. 3 foods give 120×10 + 3×200
	/// = 1800, so FoodList must still be full here.
	/// </summary>
	void InitGameScore()
	{
		GameStartT=Time.fixedTime;

		DeScore=0;		
		GameStartScore=LongTime*SecScore+FoodList.Count*EatFood;
	}

	/// <summary>
	/// The time bonus counts only while DeScore is positive: 3 foods eaten (600) with 80 s left
	/// give 80×10 + 600 = 1400, but one eaten and two misses (200 − 200 = 0) give 0. After LongTime
	/// only DeScore counts.
	/// </summary>
	float GetScore()
	{
		if(DeScore>0)
		{
			if((LongTime-(Time.fixedTime-GameStartT))>0)
				return ((LongTime-(Time.fixedTime-GameStartT))*SecScore)+DeScore;
			else return DeScore;
		}
		return 0;
	}

	void ScoreEatNFood(int count)
	{
		DeScore+=EatNFood*count;
	}

	void ScoreEatFood(int count)
	{
		DeScore+=EatFood*count;
	}


	
	/// <summary>
	/// Compares the score with fractions of the maximum: with 1800, a score of 1440 or more gives 3
	/// stars, 1080 gives 2 and 900 gives 1, so 1400 earns 2.
	/// </summary>
	int GameStar()//根据GameStar返回的值判断是几颗星
	{
		float Score=GetScore();
		
		if(Score>=(GameStartScore*4/5))return 3;
		
		if(Score>=(GameStartScore*3/5))return 2;
		
		if(Score>=(GameStartScore*1/2))return 1;
		
		return 0;
	}
	
	bool isOVerByTime()
	{
		if((Time.fixedTime-GameStartT)>=LongTime)
		{
			return true;
		}
		return false;
	}
	float Eaty;	
	ManageData.LevlelData ld;
	SplashScreen sps;
	Sound sd;
	bool bOver;
	ManageData gd;
	void Start () {
		InitMes();

		InitGameScore();

		GameObject go=GameObject.Find ("MapData");
		gd=(ManageData)go.GetComponent (typeof(ManageData));
		ld=gd.Map[gd.CurrentMap].LD[gd.CurrentLevel];
		
		go=GameObject.Find ("Main Camera");
		Camera c=(Camera)go.GetComponent (typeof(Camera));

		// Logical screen height is fixed at 854 and the width follows the camera aspect, so the
		// bounds in CheckOutBouand and Update follow the device's shape.
		cscreenh=854.0f;
		cscreenw=cscreenh*c.aspect;

		sps=(SplashScreen)go.GetComponent(typeof(SplashScreen));

		go=GameObject.Find ("Eat");
		// Height of the Eat trigger; food falling below it in Update counts as missed.
		Eaty=go.transform.position.y;

		PhiGo=GameObject.Find ("PhiMan");

		go=GameObject.Find ("ManSound");
		sd=(Sound)go.GetComponent (typeof(Sound));
		InitState();
	}

	/// <summary>
	/// Adds one entry per DState in enum order, because SetState and AnimalOver index StateList by
	/// the state value. Stand loops a random 3–7 times (Random.Range(0,5) returns 0–4), dizzy1
	/// twice, all others once.
	/// </summary>
	void InitState()
	{
		DinoState s=new DinoState();
		s.AnimalName="stand";
		s.State=(int)DState.STAND;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=Random.Range(0,5)+3;
		StateList.Add(s);
		

		s=new DinoState();
		s.AnimalName="disapoint";
		s.State=(int)DState.DISAPOINT;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);
		
		s=new DinoState();
		s.AnimalName="dizzy1";
		s.State=(int)DState.DIZZY1;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=2;
		StateList.Add(s);
		
		s=new DinoState();
		s.AnimalName="dizzy2";
		s.State=(int)DState.DIZZY2;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);
		
		s=new DinoState();
		s.AnimalName="eating";
		s.State=(int)DState.EATTING;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);
		
		s=new DinoState();
		s.AnimalName="happy";
		s.State=(int)DState.HAPPY;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);
		
		s=new DinoState();
		s.AnimalName="happy2";
		s.State=(int)DState.HAPPY2;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);
		
		s=new DinoState();
		s.AnimalName="openmouth";
		s.State=(int)DState.OPENMOUTH;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);

		
		s=new DinoState();
		s.AnimalName="tap";
		s.State=(int)DState.TAP;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);

		
		s=new DinoState();
		s.AnimalName="unwell";
		s.State=(int)DState.UNWELL;
		s.StartTime=Time.deltaTime;
		s.PlayCount=0;
		s.PlayMaxCount=1;
		StateList.Add(s);

		SetState((int)DState.STAND);
	}

	int CurState;
	/// <summary>
	/// Returns false on the frame the level ends and true once three seconds have passed, so Update
	/// fades only after a short pause. Ending needs both an empty FoodList and CheckMove reporting
	/// nothing moving.
	/// </summary>
	bool CheckGameOver()
	{
		if(!bOver)
		{
			if(FoodList.Count==0&&CheckMove())
			{
				ld.CurrentScore=(int)GetScore();
				//取到得分并计算得到几颗星
				int curStar=GameStar();
				// Only a gain over this level's best star count is added, so replaying a level
				// never counts the same stars twice, and a worse replay keeps the best.
				if(curStar>ld.Star)
				{
					gd.Map[gd.CurrentMap].StarGet+=(curStar-ld.Star);
					ld.Star=curStar;
				}
				// Stars summed over maps 0–2 unlock map 2 at 55 or more and map 1 at 25 or more,
				// opening its first three levels; a map already past LOCK is left alone.
				int starcount=gd.Map[0].StarGet+gd.Map[1].StarGet+gd.Map[2].StarGet;
				
				//判断是否开启下一关
				if(starcount>=55)
				{
					
					if(gd.Map[2].MapState==(int)ManageData.MapState.LOCK)
					{
						gd.Map[2].MapState=(int)ManageData.MapState.PLAY;
						gd.Map[2].LD[0].State=(int)ManageData.LevelState.FRONT;
						gd.Map[2].LD[1].State=(int)ManageData.LevelState.FRONT;
						gd.Map[2].LD[2].State=(int)ManageData.LevelState.FRONT;
					}
					
				}
				else if(starcount>=25)
				{
					if(gd.Map[1].MapState==(int)ManageData.MapState.LOCK)
					{
						gd.Map[1].MapState=(int)ManageData.MapState.PLAY;
						gd.Map[1].LD[0].State=(int)ManageData.LevelState.FRONT;
						gd.Map[1].LD[1].State=(int)ManageData.LevelState.FRONT;
						gd.Map[1].LD[2].State=(int)ManageData.LevelState.FRONT;
					}
					
				}

				// Any star on this level opens the next one, as long as the next index stays below
				// 12.
				if(ld.Star>0)
				{
					//解锁下一关
					if(gd.CurrentLevel+1<12)
						gd.UnlockLevel(gd.CurrentMap,gd.CurrentLevel);
				}

				bOver=true;//停止游戏，开始退出场景
				EndStartTime=Time.fixedTime;

				// An open mouth would otherwise turn to DISAPOINT after five seconds during the
				// end pause.
				if(CurState==(int)DState.OPENMOUTH)SetState((int)DState.HAPPY);

				return false;
			}
		}
		else
		{
			if(Time.fixedTime-EndStartTime>=3)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Destroys at most one PhiMan child per frame lying over 100 units outside the logical screen;
	/// with height 854 and aspect 0.5625 that means |x| &gt; 340.19 or |y| &gt; 527.
	/// </summary>
	void CheckOutBouand()
	{
		GameObject go=null;
		
		for(int i=0;i<PhiGo.transform.childCount;i++)
		{
			go=PhiGo.transform.GetChild(i).gameObject;
			if(go!=null)
			{
				if(Mathf.Abs(go.transform.position.x)>(cscreenw/2+100)||Mathf.Abs(go.transform.position.y)>(cscreenh/2+100))
				{
					DestroyObject(go);
					break;
				}
				
			}
		}
		
	}

	/// <summary>
	/// True only when every PhiMan child and every remaining food has both velocity components
	/// within ±0.5; an empty scene counts as settled.
	/// </summary>
	bool CheckMove()
	{
		GameObject go=null;
		
		Vector3 v;
		
		for(int i=0;i<PhiGo.transform.childCount;i++)
		{
			go=PhiGo.transform.GetChild(i).gameObject;
			if(go!=null)
			{
				v=go.rigidbody.velocity;
				if(Mathf.Abs(v.x)>0.5f||Mathf.Abs(v.y)>0.5f)
					return false;
			}
		}
		for(int i=0;i<FoodList.Count;i++)
		{
			go=FoodList[i].Food;
			v=go.rigidbody.velocity;
			if(Mathf.Abs(v.x)>0.5f||Mathf.Abs(go.rigidbody.velocity.y)>0.5f)
				return false;
		}
		return true;

	}

	/// <summary>
	/// Leaving DIZZY1 stops the looping DinoMf sound started by DinoDizzy. StartTime is reset for
	/// the OPENMOUTH timeout in Update, and the clip restarts even when the state is unchanged.
	/// </summary>
	public void SetState(int state)
	{
		exSpriteAnimation anim=(exSpriteAnimation)gameObject.GetComponent(typeof(exSpriteAnimation));
		if(CurState==(int)DState.DIZZY1&&state!=CurState&&sd.isPlaying ("DinoMf"))
		{
			sd.StopPlay ("DinoMf");
		}
		CurState=state;
		DinoState s=StateList[CurState];
		s.StartTime=Time.fixedTime;
		anim.Stop();
		anim.Play(s.AnimalName);
	}
	/// <summary>
	/// Replays the current clip until PlayCount reaches PlayMaxCount, then resets the count and
	/// moves on. STAND picks a fresh 3–7 limit and goes to DIZZY1 or HAPPY2 with even odds, DIZZY1
	/// goes to STAND or DIZZY2, EATTING goes to HAPPY, and the rest return to STAND.
	/// </summary>
	void AnimalOver()
	{
		DinoState s=StateList[CurState];
		switch(CurState)
		{
		case (int)DState.STAND:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				s.PlayMaxCount=Random.Range(0,5)+3;
				if(Random.Range(0,2)==0)SetState((int)DState.DIZZY1);
				else SetState((int)DState.HAPPY2);
			}
			else SetState(CurState);
			break;
		case (int)DState.DISAPOINT:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				SetState((int)DState.STAND);
			}
			else SetState(CurState);
			break;
		case (int)DState.DIZZY1:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				if(Random.Range(0,2)==0)SetState((int)DState.STAND);
				else SetState((int)DState.DIZZY2);
			}
			else SetState(CurState);
			break;
		case (int)DState.DIZZY2:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				SetState((int)DState.STAND);
			}
			else SetState(CurState);
			break;
		case (int)DState.EATTING:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				SetState((int)DState.HAPPY);
			}
			else SetState(CurState);
			break;
		case (int)DState.HAPPY:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				SetState((int)DState.STAND);
			}
			else SetState(CurState);
			break;
		case (int)DState.HAPPY2:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				SetState((int)DState.STAND);
			}
			else SetState(CurState);
			break;
		// OPENMOUTH is not restarted after its play; Update leaves it after five seconds, and
		// eating food in DealCollider leaves it sooner.
		case (int)DState.OPENMOUTH:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
			}
			else SetState(CurState);
			break;
		case (int)DState.TAP:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				SetState((int)DState.STAND);
			}
			else SetState(CurState);
			break;
		case (int)DState.UNWELL:
			s.PlayCount++;
			if(s.PlayCount>=s.PlayMaxCount)
			{
				s.PlayCount=0;
				SetState((int)DState.STAND);
			}
			else SetState(CurState);
			break;
		}
		
	}

	/// <summary>
	/// A tap message plays the TAP clip, which then returns to STAND.
	/// </summary>
	public override void DealMessage100 (Vector3 pos)
	{
		SetState((int)DState.TAP);
	}

	//传入的是从碰撞中得到的似乎吃的到吃的,如果是主体吃的到则删除
	public bool isFoodCollider(Collision obj,bool bremove)
	{
		// Finds the colliding object in FoodList and, with bremove, also removes and destroys it;
		// anything not listed returns false.
		for(int i=0;i<FoodList.Count;i++)
		{
			if(obj.gameObject==FoodList[i].Food)
			{
				if(bremove)
				{
					GameObject f=FoodList[i].Food;
					FoodList.RemoveAt(i);
					DestroyObject(f);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Called by DinoTrigger with the trigger object and whatever entered it. The Open trigger
	/// opens the mouth; the Eat trigger eats listed food (+200, EATTING) or destroys anything else
	/// and scores −100 with UNWELL.
	/// </summary>
	public void DealCollider(GameObject Src,Collider obj)
	{
		//吃的到吃的
		if(Src.name=="Open")SetState((int)DState.OPENMOUTH);
		else if(Src.name=="Eat")
		{
			bool bEat=false;
			for(int i=0;i<FoodList.Count;i++)
			{
				if(obj.gameObject==FoodList[i].Food)
				{
					//吃的到吃的,相应的吃
					FoodList[i].State=5;
					bEat=true;

					GameObject f=FoodList[i].Food;
					FoodList.RemoveAt(i);
					DestroyObject(f);
					ScoreEatFood(1);
					SetState((int)DState.EATTING);
				}
			}
			
			if(!bEat)
			{
				//吃不到，删除吃的到吃的,计算分数
				DestroyObject(obj.gameObject);
				SetState((int)DState.UNWELL);
				ScoreEatNFood(1);
			}
		}
	}
	public GameObject PhiGo;
	/// <summary>
	/// Per frame: open-mouth timeout, food miss and fall checks, one off-screen removal, then the
	/// end check.
	/// </summary>
	void Update () {
		//初始化和运行

		if(CurState==(int)DState.OPENMOUTH)
		{
			DinoState s=StateList[CurState];
			if(Time.fixedTime-s.StartTime>5)SetState((int)DState.DISAPOINT);
		}


		if(FoodList.Count>0)
		{
			for(int i=0;i<FoodList.Count;i++)
			{

				GameObject f=FoodList[i].Food;
				if(!FoodList[i].bNotify)
				{
					//没有发出"认为他打碎碟子"的提示
					if(f.transform.position.y<Eaty)
					{
						// The first drop below the Eat trigger marks the food missed and shows
						// disappointment once.
						FoodList[i].State=6;
						FoodList[i].bNotify=true;					
						SetState((int)DState.DISAPOINT);
					}
				}
				
				// Food below the screen bottom minus 31 (below −458 with height 854) is dropped
				// from the list, so it no longer blocks the end of the level.
				if(f.transform.position.y<(0-cscreenh/2-31))
				{
					//删除掉出底部的食物
					FoodList.RemoveAt (i);
					DestroyObject (f);
				}
				

			}
			
		}
	
		CheckOutBouand();



		// Three seconds after the end, stop the sounds and fade back to the level scene.
		if(CheckGameOver())
		{

			//检验成功，退出当前场景
			if(sd.isPlaying ("DinoMf"))sd.StopPlay ("DinoMf");
			sd.StopPlay("scebg");
			sps.levelToLoad="level";
			sps.StartFade ();

		}
	}


	/// <summary>
	/// Each of these plays one named clip through Sound; only DinoDizzy loops, and DinoDizzyOver or
	/// SetState stops it.
	/// </summary>
	void StartOpen()
	{
		sd.PlaySource("DinoOpen",false,1);
	}

	void StartEat()
	{
		sd.PlaySource("starteat",false,1);
	}

	void Eat1()
	{
		sd.PlaySource("eat1",false,1);
	}
	void Eat2()
	{
		sd.PlaySource("eat2",false,1);
	}
	void Eat3()
	{
		sd.PlaySource("eat3",false,1);
	}
	void EatOver()
	{
		sd.PlaySource("EatOver",false,1);
	}

	void DinoDizzy()
	{
		sd.PlaySource("DinoMf",true,1);
	}
	void DinoDizzyOver()
	{
		sd.StopPlay("DinoMf");
	}
	void DinoUnwell()
	{
		sd.PlaySource("DinoDis",false,1);
	}
	void DinoDis()
	{
		sd.PlaySource("DinoEatW",false,1);
	}

	void DinoFat()
	{
		sd.PlaySource("fat",false,1);
	}
	void DinoDizzy2()
	{
		sd.PlaySource("DinoDizzy2",false,1);
	}
	void DinoTap()
	{
		sd.PlaySource("DinoTap",false,1);
	}
	void DinoHappy2()
	{
		sd.PlaySource("happy2",false,1);
	}
	void DinoHappy1()
	{
		sd.PlaySource("happy1",false,1);
	}







	/// <summary>
	/// Saves the level data written by CheckGameOver and calls the activity's EndAd() through JNI.
	/// </summary>
	void OnDestroy()
	{
		gd.SaveData();
        CallAdClose();
	}

}
