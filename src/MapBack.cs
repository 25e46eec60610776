/*
 * Draws the map scene's back button from ManageMap's JointMes messages and starts the "start"
 * sound looping if it is not already playing. A press message for this object switches the sprite
 * to "ms_btn_back_down" and plays a click; a press elsewhere, or any release, restores
 * "ms_btn_back_up".
 */
using UnityEngine;

public class MapBack : MonoBehaviour {
	SplashScreen sps;
	Sound sd;

	// Use this for initialization
	void Start () {
		GameObject MapOb = GameObject.Find ("ManageMap");
		ManageMap md = (ManageMap)MapOb.GetComponent (typeof(ManageMap));
		
		// Subscribes here so ManageMap's press and release raycasts reach this button.
		md.JointMes += new ManageMap.JointMessageObj(JointMessage);
		
		MapOb = GameObject.Find ("Main Camera");
		sps = (SplashScreen)MapOb.GetComponent (typeof(SplashScreen));
		
		MapOb = GameObject.Find ("ManSound");
		sd = (Sound)MapOb.GetComponent (typeof(Sound));
		
		if (!sd.isPlaying("start")) {
			sd.PlaySource("start",true,2);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void JointMessage(GameObject src,int Mesid,Vector3 pos) {
		if (Mesid == 1) {
			if(src == this.gameObject) {
				exSprite es = (exSprite)this.gameObject.GetComponent (typeof(exSprite));
				int es_index = es.atlas.GetIndexByName ("ms_btn_back_down");
				// The sprite and sound change only when the index differs, so holding the press
				// plays the click once.
				if(es.index != es_index) {
					sd.PlaySource("button",false,1);
					es.SetSprite(es.atlas,es_index,false);	
				}
			} else {
				exSprite es = (exSprite)this.gameObject.GetComponent (typeof(exSprite));
				int es_index = es.atlas.GetIndexByName ("ms_btn_back_up");
				if(es.index != es_index) {
					es.SetSprite(es.atlas,es_index,false);	
				}
			}
		} else if(Mesid == 2) {
			exSprite es = (exSprite)this.gameObject.GetComponent (typeof(exSprite));
			int es_index = es.atlas.GetIndexByName ("ms_btn_back_up");
			if(es.index != es_index) {
				es.SetSprite(es.atlas,es_index,false);	
			}
		}
	}
}
