/*
 * Holds progress for three maps of twelve levels each and persists it in PlayerPrefs under keys
 * starting with "DinoMapData". Start calls InitData, which loads every field when the marker key
 * exists, or otherwise builds a fresh layout and saves it at once; the object is then kept across
 * scene loads. Other scripts find it on the "MapData" object and read or change Map, CurrentMap,
 * CurrentLevel and the flags directly. SaveData writes everything back with recomputed star counts
 * and runs again in OnDestroy. Update forces a garbage collection every frameFreq frames.
 */
using UnityEngine;

public class ManageData : MonoBehaviour {
	public int CurrentMap;
	public int CurrentLevel;
	public int RateCount;
	public int bRate;
	/// <summary>
	/// The three slots stay null until InitData fills them, so other scripts must not read Map
	/// before this component's Start has run.
	/// </summary>
	public MapData[] Map = new MapData[3];
	
	/// <summary>
	/// SaveData stores the summed level stars under this key but leaves this field unchanged;
	/// InitData reads the stored sum back into it.
	/// </summary>
	public int TotalStar = 108;
	public int EnableMusic=1;
	public int EnableSound=1;
	
	public int FoodType = 1;
	public enum MapState { LOCK = 0, PLAY = 1 }
	public enum LevelState { FRONT = 1 }
	public class LevlelData {
		public string LevelName;
		public int Type;
		public int State;
		public int BestScore;
		public int CurrentScore;
		public int Star;
	};
	
	public class MapData {
		public int MapType;
		public int StarTotal;
		public int StarGet;
		public int MapState;		
		public LevlelData[] LD;
		/// <summary>
		/// Creates all twelve LevlelData entries up front so InitData can assign their fields
		/// without null checks.
		/// </summary>
		public MapData() {
			print("Go to Cuntruc" + Time.deltaTime);
			LD = new LevlelData[12];
			for(int i = 0; i< 12;i++) {
				LD[i] = new LevlelData();
			}
		}
	};
	
	public int frameFreq = 30;
		
	void Awake() {}
	// Use this for initialization
	void Start () {
		InitData();
		// Keeps this component's GameObject alive across scene loads, so every scene shares this
		// one copy of the data.
		Object.DontDestroyOnLoad(this);
		
		// Keeps CurrentMap usable as a Map index from above; an index of 3 or more resets to 0.
		if(CurrentMap >= 3) {
			CurrentMap = 0;
		}
	}
	
	void InitData() {
		Map[0] = new MapData();
		Map[1] = new MapData();
		Map[2] = new MapData();		
		// SaveData always writes this marker key, so its presence means a full save exists.
		if (PlayerPrefs.HasKey("DinoMapData")) {
			print("Go To HasKey");
			for(int i = 0 ; i < 3; i++) {
				Map[i].MapType = PlayerPrefs.GetInt("DinoMapData_"+i+"_MapType");
				Map[i].StarTotal = PlayerPrefs.GetInt("DinoMapData_"+i+"_StarTotal");	
				Map[i].StarGet = PlayerPrefs.GetInt("DinoMapData_"+i+"_StarGet");	
				Map[i].MapState = PlayerPrefs.GetInt("DinoMapData_"+i +"_MapState");	
				for(int j = 0; j< 12;j++) {
					Map[i].LD[j].Type = PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_Type");	
					Map[i].LD[j].Star = PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_Star");	
					Map[i].LD[j].BestScore = PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_BestScore");	
					Map[i].LD[j].State = PlayerPrefs.GetInt("DinoMapData_"+i+"_LD_"+j+"_State");	
					Map[i].LD[j].LevelName = PlayerPrefs.GetString("DinoMapData_"+i+"_LD_"+j+"_LevelName");	
				}
			}
			
			CurrentMap = PlayerPrefs.GetInt("DinoMapData_CurrentMap");
			// A stored value outside 0..2 resets to map 0, e.g. 5 becomes 0.
			if(CurrentMap < 0 ||CurrentMap >2 ) {
				CurrentMap = 0;
			}
			CurrentLevel = PlayerPrefs.GetInt("DinoMapData_CurrentLevel");
			TotalStar = PlayerPrefs.GetInt("DinoMapData_TotalStar");
			EnableMusic = PlayerPrefs.GetInt("DinoMapData_EnableMusic");
			EnableSound = PlayerPrefs.GetInt("DinoMapData_EnableSound");
			// Only FoodType, RateCount and bRate get explicit defaults (1, 0, 0), so older saves
			// without those keys still load sensibly; missing int keys otherwise read as 0.
			FoodType = PlayerPrefs.GetInt("DinoMapData_FoodType", 1);
			RateCount = PlayerPrefs.GetInt("DinoMapData_RateCount", 0);
			bRate = PlayerPrefs.GetInt("DinoMapData_bRate", 0);
		} else {
			print("Go To NoKey");
			for(int i = 0 ; i < 3; i++) {
				// In a fresh layout each map holds 36 stars (12 levels of 3); map 0 starts with
				// MapState 2 and the others with 0. Level names count on across maps as i*12+j+1,
				// e.g. map 1, level 0 is "sce13".
				Map[i].MapType = i;
				Map[i].StarTotal = 36;	
				Map[i].StarGet = 0;
				if(i == 0) {
					Map[i].MapState = 2;	
				}
				else {
					Map[i].MapState = 0;	
				}

				for(int j = 0; j< 12;j++) {
					int MapNum = i * 12 + j + 1;
					Map[i].LD[j].LevelName = "sce" + MapNum;
					Map[i].LD[j].Type = i;	
					Map[i].LD[j].BestScore = 0;	
					Map[i].LD[j].Star = 0;
					if(i== 0) {
						// Only the first three levels of map 0 start with State 1; continue skips
						// the State = 0 assignment below.
						if(j == 0 || j == 1 || j == 2) {
							Map[i].LD[j].State = 1;
							continue;
						}
					}
					Map[i].LD[j].State = 0;	
				}
			}
			// Saving at once writes the marker key, so the next launch takes the loading branch.
			SaveData();
		}
	}
			
	void Update () {	 
		// Garbage Collecting per 30
		if(Time.frameCount%frameFreq==0){
			System.GC.Collect();
		}
	}
	
	void OnDestroy() {
		SaveData();
	}
	
	public void SaveData() {
		// StarGet and TotalStar are stored as sums of each level's Star, not taken from the
		// fields; e.g. map 0 stars 3, 2 and then zeros store StarGet 5. The in-memory StarGet
		// fields are not updated here.
		int iStarTotal = 0;
		PlayerPrefs.SetInt("DinoMapData",1);
		for(int i = 0 ; i < 3; i++) {
			int iStarMap = 0;
			PlayerPrefs.SetInt("DinoMapData_"+i+"_MapType", Map[i].MapType);
			PlayerPrefs.SetInt("DinoMapData_"+i+"_StarTotal", Map[i].StarTotal);
			PlayerPrefs.SetInt("DinoMapData_"+i+"_MapState", Map[i].MapState);
			for(int j = 0; j< 12;j++) {
				iStarMap += Map[i].LD[j].Star;
				PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_Type",Map[i].LD[j].Type);	
				PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_Star",Map[i].LD[j].Star);	
				PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_BestScore",Map[i].LD[j].BestScore);	
				PlayerPrefs.SetInt("DinoMapData_"+i+"_LD_"+j+"_State",Map[i].LD[j].State);	
				PlayerPrefs.SetString("DinoMapData_"+i+"_LD_"+j+"_LevelName",Map[i].LD[j].LevelName);	
			}
			
			iStarTotal += iStarMap;
			PlayerPrefs.SetInt("DinoMapData_"+i+"_StarGet",iStarMap);	
		}
		
		if(CurrentMap >= 3) {
			CurrentMap = 0;
		}
		
		PlayerPrefs.SetInt("DinoMapData_CurrentMap", CurrentMap);
		PlayerPrefs.SetInt("DinoMapData_CurrentLevel", CurrentLevel);
		PlayerPrefs.SetInt("DinoMapData_TotalStar", iStarTotal);
		PlayerPrefs.SetInt("DinoMapData_EnableMusic",EnableMusic);
		PlayerPrefs.SetInt("DinoMapData_EnableSound",EnableSound);
		PlayerPrefs.SetInt("DinoMapData_FoodType",FoodType);	
		PlayerPrefs.SetInt("DinoMapData_RateCount",RateCount);	
		PlayerPrefs.SetInt("DinoMapData_bRate",bRate);	
	}
	
	// Unlock Level	
	
	public void UnlockLevel(int mapindex, int index) {
		// Counts the open levels (State 1) that have no stars yet, then opens up to 3 minus that
		// count of locked levels, scanning from index upward. For example, one open unstarred
		// level lets at most two further locked levels open; three or more open nothing. A
		// mapindex of 3 or more is ignored.
		int iStarRemain = 0;
		
		if(mapindex < 3) {
			int i;
			for(i = 0;i < 12; i++) {
				if(Map[mapindex].LD[i].State == 1 && Map[mapindex].LD[i].Star == 0) {
					iStarRemain = iStarRemain + 1;										
				} 
			}
			
			int iStarLeft = 3-iStarRemain;
			if(iStarLeft > 0) {
				for(i = index;i<12;i++) {
					if(Map[mapindex].LD[i].State == 0) {
						Map[mapindex].LD[i].State = 1;
						iStarLeft = iStarLeft - 1;
						if(iStarLeft == 0) {
							break;
						}
					}
				}	
			}
		}
	}
	
};
