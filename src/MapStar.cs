/*
 * Shows star counts as digit sprites. DisplayStar writes the total stars collected across all maps
 * into GNum1 to GNum3 and the fixed total of 108 into TNum1 to TNum3; Update repeats this whenever
 * ManageData.CurrentMap changes. DisplayMapStar writes each map's two-digit counts into its GSel
 * and TSel digits and hides them, along with the map's marker object, while that map's MapState is
 * 0 or 1.
 */
using UnityEngine;

public class MapStar : MonoBehaviour {
	
	ManageData gd;
	int NowMap;
	// Use this for initialization
	void Start () {
		GameObject Mapob = GameObject.Find ("MapData");
		gd = (ManageData)Mapob.GetComponent (typeof(ManageData));
		
		DisplayStar();
	}
	
	void DisplayMapStar() {
		string StarGot;
		string StarTot;
		for(int i = 0; i< 3;i++) {
			// D2 pads to two digits, e.g. 5 becomes "05", and each character selects a sprite such
			// as "nums4_0" or "nums4_5".
			StarGot = string.Format("{0:D2}",gd.Map[i].StarGet);
			StarTot = string.Format("{0:D2}",gd.Map[i].StarTotal);
			
			if(gd.Map[i].MapState == 0 || gd.Map[i].MapState == 1) {
				GameObject ob = GameObject.Find ("Sel"+(i+1)+"singal");
				if(ob != null) {
					ob.active= false;
				}
			}
			for(int j = 0; j< StarGot.Length;j++) {
				GameObject ob = GameObject.Find ("GSel"+(i+1)+"Num"+(j+1));
 				if(ob != null) {
					if(gd.Map[i].MapState == 0 || gd.Map[i].MapState == 1) {
						ob.active = false;
					} else {
						exSprite es = (exSprite)ob.GetComponent (typeof(exSprite));
						es.SetSprite(es.atlas,es.atlas.GetIndexByName ("nums4_"+StarGot.Substring(j,1)),false);
					}
				}
			}
			
			for(int j = 0; j< StarTot.Length;j++) {
				GameObject ob = GameObject.Find ("TSel"+(i+1)+"Num"+(j+1));
 				if(ob != null) {
					if(gd.Map[i].MapState == 0 || gd.Map[i].MapState == 1) {
						ob.active = false;
					} else {
						exSprite es = (exSprite)ob.GetComponent (typeof(exSprite));
						es.SetSprite(es.atlas,es.atlas.GetIndexByName ("nums4_"+StarTot.Substring(j,1)),false);
					}
				}				
			}
		}
	}
	
	void DisplayStar() {
		NowMap = gd.CurrentMap;
		
		// Uses the StarGet values as last loaded, which ManageData fills from the sums stored by
		// SaveData.
		int StarGot = gd.Map[0].StarGet+gd.Map[1].StarGet+gd.Map[2].StarGet;
		int StarTot = 108;
		
		// D3 pads to three digits, e.g. 7 becomes "007", which sets the sprites "nums3_0",
		// "nums3_0" and "nums3_7".
		string strr = string.Format("{0:D3}",StarGot);
		for(int i = 0; i< strr.Length;i++) {
			GameObject ob = GameObject.Find ("GNum"+(i+1));
			exSprite es = (exSprite)ob.GetComponent (typeof(exSprite));
			es.SetSprite(es.atlas,es.atlas.GetIndexByName ("nums3_"+strr.Substring(i,1)),false);
		}
		
		strr = string.Format("{0:D3}",StarTot);
		for(int i = 0; i< strr.Length;i++) {
			GameObject ob = GameObject.Find ("TNum"+(i+1));
			exSprite es = (exSprite)ob.GetComponent (typeof(exSprite));
			es.SetSprite(es.atlas,es.atlas.GetIndexByName ("nums3_"+strr.Substring(i,1)),false);
		}
	}
	
	// Update is called once per frame
	void Update () {	
	  // DisplayStar updates NowMap, so each change of map triggers exactly one redraw.
	  if(NowMap != gd.CurrentMap) {
			DisplayStar();
		}
	}
}
