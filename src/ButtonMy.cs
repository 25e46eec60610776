/*
 * A start-menu button driven by StartMenu's mouse messages. A press plays the button sound and
 * shows ClickName, and a message for any other object returns it to NormalName.
 */
using UnityEngine;

public class ButtonMy : MonoBehaviour {
	StartMenu sms;
	/// <summary>
	/// 0 means released and 1 pressed; each transition runs only from the opposite value.
	/// </summary>
	public  int state;
	public  string NormalName;
	public  string ClickName;
	Sound sd;
	// Use this for initialization
	void Start () {
		state=0;
		GameObject data=GameObject.Find("Main Camera");
		sms=(StartMenu)data.GetComponent(typeof(StartMenu));
		sms.MouseMes+=new StartMenu.MouseDownObj(MouseMessage);
		data=GameObject.Find("ManSound");
		sd=(Sound)data.GetComponent(typeof(Sound));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDestroy () {
	}
	public void MouseMessage(GameObject src,int Mesid,Vector3 pos)
	{
				
		if(src == gameObject) {
			 if(state == 0) {
				// The sound plays on every press, even when ClickName is already shown; the sprite
				// is set only when its index differs.
				sd.PlaySource("button",false,1);
				exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
				int ia = sp.atlas.GetIndexByName( ClickName);
				if(ia!=sp.index) {
					sp.SetSprite(sp.atlas,ia,false);
				}
				
				state = 1;
			}
			
		} else {
			if(state == 1) {
				exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
				int ia = sp.atlas.GetIndexByName( NormalName);
				 if(ia!=sp.index) {
					sp.SetSprite(sp.atlas, ia, false);
				 }
				 state=0;
			}
		}
	}
}
