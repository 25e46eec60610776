/*
 * A level-screen button that follows Level's mouse messages. Pressing it shows the ClickName
 * sprite, and a message for any other object brings back NormalName.
 */
using UnityEngine;

public class ButtonLevel : MonoBehaviour {
	Level sms;
	private int state;
	public string NormalName;
	public string ClickName;
	Sound sd;
	
	// Use this for initialization
	void Start () {
		state=0;
		GameObject data=GameObject.Find("Level");
		sms=(Level)data.GetComponent(typeof(Level));
		sms.MouseMes+=new Level.MouseDownObj(MouseMessage);
		data=GameObject.Find("ManSound");
		sd=(Sound)data.GetComponent(typeof(Sound));
	}
	
	void OnDestroy () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void MouseMessage(GameObject src,int Mesid,Vector3 pos)
	{
				
		if(src == this.gameObject) {
			 if(state == 0) {
				exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
				int ia = sp.atlas.GetIndexByName( ClickName);
				// The sound plays only when the sprite actually changes, so a press on a sprite
				// already showing ClickName is silent.
				if(sp.index!=ia) {
					sd.PlaySource("button",false,1);
					sp.SetSprite(sp.atlas,ia,false);
				}
				state = 1;
			}
			
		} else {
			if(state == 1) {
				exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
				int ia = sp.atlas.GetIndexByName( NormalName);
				
				 // Unlike the press, this sets the sprite even when it is already shown.
				 sp.SetSprite(sp.atlas, ia, false);
				 state=0;
			}
		}
	}
}
