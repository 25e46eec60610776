/*
 * A start-menu toggle button that listens to StartMenu's mouse messages, plays the button sound
 * when pressed, and picks its sprite from the current EnableMusic value. The state field keeps the
 * press and release branches from repeating on later messages.
 */
using UnityEngine;

public class BottonMusic : MonoBehaviour {
	StartMenu sms;
	int state;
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
	/// <summary>
	/// A message naming any other object counts as this button's release; Mesid and pos are
	/// ignored.
	/// </summary>
	public void MouseMessage(GameObject src,int Mesid,Vector3 pos)
	{
		
		if(src==gameObject) {
			if(state==0) {
				sd.PlaySource("button",false,1);
				// With EnableMusic 1, the press shows ClickName and the release shows NormalName;
				// with 0 the pair is swapped. Any other value changes no sprite, but state still
				// flips.
				if(gd.EnableMusic==1) {
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia=sp.atlas.GetIndexByName(ClickName);
					sp.SetSprite(sp.atlas,ia,false);
					
				} else if(gd.EnableMusic==0) {
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia=sp.atlas.GetIndexByName(NormalName);
					sp.SetSprite(sp.atlas,ia,false);
				}
				state=1;
			}
			
		} else {
			if(state==1) {
				if(gd.EnableMusic==1) {
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia=sp.atlas.GetIndexByName(NormalName);
					sp.SetSprite(sp.atlas,ia,false);
					
				} else if(gd.EnableMusic==0) {
					exSprite sp=(exSprite)gameObject.GetComponent(typeof(exSprite));
					int ia=sp.atlas.GetIndexByName(ClickName);
					sp.SetSprite(sp.atlas,ia,false);
				}
				state=0;
			}
		}
	}
}
