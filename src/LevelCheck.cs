/*
 * Runs one level tile on a map's level-select screen. Start looks up this tile's level data from
 * ManageData using the inspector `level` and the current map. It then turns the atlas names into
 * sprite indices, subscribes to RecvTouch and applies the stored state and star count. Message 1
 * highlights an unlocked tile or plays the lock animation on a locked one. Message 100 on an
 * unlocked tile starts that level.
 */
using UnityEngine;

public class LevelCheck: MonoBehaviour 
{
	public string NormalName;
	public string ClickName;
	public string LockName;
	
	public string[] starName = new string[4];
	
	public int level;
	public int map;
	
	ManageData.LevlelData Ld;
	
	int NormalIndex;
	int ClickIndex;
	int LockIndex;
	
	int[] starIndex = new int[4];
	
	exSprite LevelSprite;
	exSprite StarSprite;
	
	RecvTouch rt;
	
	SplashScreen sps;
	ManageData gd;
	
	Sound sd;
	
	// Use this for initialization
	void Start ()
	{
		GameObject go = GameObject.Find("MapData");
		gd = (ManageData)go.GetComponent(typeof(ManageData));
		
		// `map` is always replaced by the current map, so a value set in the inspector has no
		// effect.
		map = gd.CurrentMap;
		
		Ld = gd.Map[map].LD[level];
		
		go = GameObject.Find("Main Camera");
		sps = (SplashScreen)go.GetComponent(typeof(SplashScreen));
		
		go = GameObject.Find("ManSound");
		sd = (Sound)go.GetComponent(typeof(Sound));
		
		LevelSprite = (exSprite)GetComponent(typeof(exSprite));
		NormalIndex = LevelSprite.atlas.GetIndexByName(NormalName);
		LockIndex = LevelSprite.atlas.GetIndexByName(LockName);
		ClickIndex = LevelSprite.atlas.GetIndexByName(ClickName);
		
		StarSprite = (exSprite)transform.Find("LevelRank").GetComponent(typeof(exSprite));
		// starIndex[n] is the sprite for n stars, so starName needs four entries, for 0 to 3
		// stars.
		for(int i = 0; i < 4; i++)
		{
			starIndex[i] = StarSprite.atlas.GetIndexByName(starName[i]);
		}
		
		go = GameObject.Find("RecvClick");
		rt = (RecvTouch)go.GetComponent(typeof(RecvTouch));
		rt.JointMes += JointMessage;
		
		SetState(Ld.State);
		SetStar(Ld.Star);
	}
	
	public void JointMessage(GameObject src,int Mesid,Vector3 pos)
	{
		if(src == this.gameObject && Mesid == 100)
		{
			if(Ld.State == 1)
			{
				LevelSprite.SetSprite(LevelSprite.atlas,ClickIndex,false);
				
				// The first level of map 0 loads the "intro" scene directly. Every other level
				// stops the music and records its name and index before the fade begins.
				if(gd.CurrentMap == 0 && (level == 0))
				{
					Application.LoadLevel("intro");
				}
				else
				{
					sd.StopPlay("start");
				
					sps.levelToLoad = Ld.LevelName;
				
					gd.CurrentLevel = level;
					
					sps.StartFade();
				}
			}
		}
		else if(Mesid == 1)
		{
			if(Ld.State == 1)
			{
				if(src == this.gameObject)
				{
					if(LevelSprite.index != ClickIndex)
					{
						sd.PlaySource("button",false,1);
						LevelSprite.SetSprite(LevelSprite.atlas,ClickIndex,false);
					}
				}
				else
				{
					if(LevelSprite.index != NormalIndex)
					{
						LevelSprite.SetSprite(LevelSprite.atlas,NormalIndex,false);
					}
				}
			}
			else if(Ld.State == 0)
			{
				if(src == this.gameObject)
				{
					GameObject go = transform.Find("LockAnimal").gameObject;
					if(go != null)
					{
						exSpriteAnimation tmp = (exSpriteAnimation)go.GetComponent(typeof(exSpriteAnimation));
						// Checking IsPlaying stops repeated messages from restarting the lock
						// animation.
						if(!tmp.IsPlaying(""))
						{
							tmp.PlayDefault();
						}
					}
				}
			}
		}
	}
	
	public void SetStar(int starcount)
	{
		// Counts outside 0 to 3 leave the star sprite unchanged.
		if(starcount >= 0 && starcount <= 3)
		{
			StarSprite.SetSprite(StarSprite.atlas,starIndex[starcount],false);
		}
	}
	
	public void SetState(int state)
	{
		// Any state other than 0, 1 or 2 changes nothing. JointMessage only reacts to states 1 and
		// 0, so state-2 tiles ignore touches.
		if(state == 0)
		{
			LevelSprite.SetSprite(LevelSprite.atlas,LockIndex,false);
		}
		else if(state == 1)
		{
			LevelSprite.SetSprite(LevelSprite.atlas,NormalIndex,false);
			
			GameObject go1 = transform.Find("LockAnimal").gameObject;
			if(go1 != null)
			{
				go1.active = false;
			}
		}
		else if(state == 2)
		{
			LevelSprite.SetSprite(LevelSprite.atlas,ClickIndex,false);
			
			GameObject go1 = transform.Find("LockAnimal").gameObject;
			if(go1 != null)
			{
				go1.active = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
