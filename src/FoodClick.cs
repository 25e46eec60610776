/*
 * Highlights a food icon from StartMenu mouse messages: the message's source grows to 1.1 scale
 * with a button sound, and every other subscribed icon returns to scale 1.
 */
using UnityEngine;
public class FoodClick : MonoBehaviour {
	
	
	StartMenu sms;

	//食物图标状态0：正常，1：选中,2:按下
	int state;
	Sound sd;
	// Use this for initialization
	void Start () {
		//初始化为正常
		state=0;
		
		//初始化并设立监听
		GameObject go=GameObject.Find ("Main Camera");
		sms=(StartMenu)go.GetComponent (typeof(StartMenu));
		sms.MouseMes+=MouseMessage;
		go=GameObject.Find ("ManSound");
		sd=(Sound)go.GetComponent(typeof(Sound));
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDestroy()
	{
	}
	

	public void MouseMessage(GameObject src,int Mesid,Vector3 pos)
	{
		
		if(src==gameObject)
		{
			// The scale test keeps repeated messages for the same icon from replaying the sound.
			if(gameObject.transform.localScale.x!=1.1f)
			{
				sd.PlaySource("button",false,1);
				gameObject.transform.localScale=new Vector3(1.1f,1.1f,1);
				state=1;
			}
		}
		
		else
		{
			if(gameObject.transform.localScale.x!=1)
			{
				gameObject.transform.localScale =new Vector3(1,1,1);
				state=0;
			}
			
		}
		
	}
}
