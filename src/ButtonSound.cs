/*
 * A start-menu sound toggle that listens to StartMenu's mouse messages, plays the button sound
 * when pressed, and chooses its sprite from ManageData.EnableSound.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {
	StartMenu sms;
	private int state;
	public string NormalName;
	public string ClickName;
	ManageData gd;
	Sound sd;
	// Use this for initialization
	void Start () {
		state=0;
		GameObject data=GameObject.Find("Main Camera");
		sms=(StartMenu)data.GetComponent(typeof(StartMenu));
		sms.MouseMes+=new StartMenu.MouseDownObj(MouseMessage);
		
		data=GameObject.Find("MapData");
		gd=(ManageData)data.GetComponent(typeof(ManageData));
		
		data=GameObject.Find("ManSound");
		sd=(Sound)data.GetComponent(typeof(Sound));
	}
	
	void  OnDestroy (){
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void MouseMessage(GameObject src,int Mesid,Vector3 pos)
	{
				
		// Every StartMenu message reaches all subscribers, so a message for another object acts as
		// this button's release.
		if(src == gameObject) {
			 if(state == 0) {
				sd.PlaySource("button",false,1);
				// With EnableSound 1, the press shows ClickName and the release shows NormalName;
				// with 0 the pair is swapped. Any other value changes no sprite, but state still
				// toggles.
				if(gd.EnableSound==1) {
					exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia = sp.atlas.GetIndexByName( ClickName);
					sp.SetSprite(sp.atlas,ia,false);
					
				} else if(gd.EnableSound==0) {
					exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia = sp.atlas.GetIndexByName( NormalName);
					sp.SetSprite(sp.atlas,ia,false);
				}
				state=1;
			}
			
		} else {
			if(state == 1) {
				if(gd.EnableSound==1) {
					exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia = sp.atlas.GetIndexByName( NormalName);
					 sp.SetSprite(sp.atlas, ia, false);
				} else if(gd.EnableSound==0) {
					exSprite sp = (exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia = sp.atlas.GetIndexByName( ClickName);
					 sp.SetSprite(sp.atlas, ia, false);
				}
				state=0;
			}
		}
	}
}
