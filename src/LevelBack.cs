/*
 * Runs a back button on a level-select screen. Start subscribes JointMessage to the RecvTouch
 * event on the "RecvClick" object, caches the SplashScreen and Sound components, and starts the
 * looping "start" track unless it is already playing. Message id 1 shows the pressed sprite while
 * the source is this object and the released sprite otherwise. Message id 100 aimed at this object
 * loads the "biglevel" scene.
 */
using UnityEngine;

public class LevelBack : MonoBehaviour
{
	SplashScreen sps;
	Sound sd;
	
	// Use this for initialization
	void Start ()
	{
		GameObject go = GameObject.Find("RecvClick");
		RecvTouch rt = (RecvTouch)go.GetComponent(typeof(RecvTouch));
		rt.JointMes += JointMessage;
		
		go = GameObject.Find("Main Camera");
		sps = (SplashScreen)go.GetComponent(typeof(SplashScreen));
		
		go = GameObject.Find("ManSound");
		sd = (Sound)go.GetComponent(typeof(Sound));
		
		if(sd.isPlaying("start") == false)
		{
			sd.PlaySource("start",true,2);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void JointMessage(GameObject src,int Mesid,Vector3 pos)
	{
		// Message 1 is handled for any source, so the button returns to its up sprite when another
		// object is reported.
		if(src == this.gameObject && Mesid == 100)
		{
			exSprite sprite = (exSprite)src.GetComponent(typeof(exSprite));
			sprite.SetSprite(sprite.atlas,sprite.atlas.GetIndexByName("ms_btn_back_down"),false);
			
			Application.LoadLevel("biglevel");
		}
		else if(Mesid == 1)
		{
			if(src == this.gameObject)
			{
				exSprite sprite = (exSprite)this.gameObject.GetComponent(typeof(exSprite));
				
				int index = sprite.atlas.GetIndexByName("ms_btn_back_down");
				
				// The sound plays only when the sprite first switches to down, not again on
				// repeated messages.
				if(sprite.index != index)
				{
					sd.PlaySource("button",false,1);
					sprite.SetSprite(sprite.atlas,index,false);
				}
			}
			else
			{
				exSprite sprite = (exSprite)this.gameObject.GetComponent(typeof(exSprite));
				
				int index = sprite.atlas.GetIndexByName("ms_btn_back_up");
				
				if(sprite.index != index)
				{
					sprite.SetSprite(sprite.atlas,index,false);
				}
			}
		}
	}
}
