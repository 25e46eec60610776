/*
 * Runs a play scene's info bar. Start shows the level as two padded digits and the map number as
 * sprites, starts the looping background sound, and may spawn leaf particle emitters. Each frame,
 * Update raycasts the mouse against layer 8. A press plays a tap sound and raises JointMes with id
 * 100. Holding shows pressed or released art on the menu and replay buttons. Releasing over either
 * button stops the loop and loads a scene.
 */
using UnityEngine;

public class Click : MonoBehaviour {
	public string startlevel = "sce1";
	public string nextlevel = "sce1";
	public string stringToEdit = string.Empty;
	public GameObject Leaf1;
    public GameObject Leaf2;
    public int SceneType;
	SplashScreen sps;
	ManageData gd;
	Sound sd;
	public  delegate void JointMessageObj(GameObject Src,int MessageID,Vector3 pos);
	/// <summary>
	/// This event is raised through OnJointMes; subscribers get the hit object, the message id and
	/// the world hit point.
	/// </summary>
	public	event	JointMessageObj JointMes;
	/// <summary>
	/// All raycasts in Update share this field; Physics.Raycast overwrites it each time, and on a
	/// miss its transform is null.
	/// </summary>
	RaycastHit   hitt = new RaycastHit();
	public void OnJointMes(GameObject Src,int MessageID,Vector3 pos)
	{
		if(JointMes!=null)
			JointMes(Src,MessageID,pos);
	}
	// Use this for initialization
	void Start () {
		sps=(SplashScreen)GetComponent(typeof(SplashScreen));
		
		GameObject data=GameObject.Find("MapData");
		gd=null;
		if(!data){
			print("Can't Find MapData"+Time.deltaTime);
		}
		else{
			gd=(ManageData)data.GetComponent(typeof(ManageData));
			// CurrentLevel 4 gives "05", so Num1 shows nums3_0 and Num2 shows nums3_5; a level of
			// 99 gives "100", and a sprite named Num3 is then looked up.
			string	numt=string.Format("{0:D2}",gd.CurrentLevel+1);//current+1
		    for(int i=0;i<numt.Length;i++)
			{
				GameObject g=GameObject.Find("Num"+(i+1));
				exSprite	sp=(exSprite)g.GetComponent(typeof(exSprite));
				sp.SetSprite(sp.atlas,sp.atlas.GetIndexByName("nums3_"+numt.Substring(i,1)),false);
			}
			
			data=GameObject.Find("MNum");
			exSprite	sms=(exSprite)data.GetComponent(typeof(exSprite));
			// Map 0 is shown as 1, with no padding.
			sms.SetSprite(sms.atlas,sms.atlas.GetIndexByName("nums3_"+(gd.CurrentMap+1)),false);
		}
		data=GameObject.Find("ManSound");
		sd=(Sound)data.GetComponent(typeof(Sound));
		// The background loop stops when the menu or the replay button is released, before the
		// scene is left.
		sd.PlaySource("scebg",true,2);
		StartLeaf();
	}
	public void StartLeaf()
	{
		// Random.Range with ints excludes 5, so only 0 or 1 out of five values pass, a 40 percent
		// chance.
		if(Random.Range(0,5)<2){
			GameObject obj=Instantiate(Leaf1) as GameObject;
			obj.transform.position=new Vector3(0,450,798);
			ParticleEmitter pe=(ParticleEmitter)obj.GetComponent(typeof(ParticleEmitter));
			pe.minEmission=0.1f;
			pe.maxEmission=0.1f;
			
			obj=Instantiate(Leaf2) as GameObject;
			obj.transform.position=new Vector3(0,450,798);
			pe=(ParticleEmitter)obj.GetComponent(typeof(ParticleEmitter));
			pe.minEmission=0.1f;
			pe.maxEmission=0.1f;
		}
	}
	// Update is called once per frame
	void Update () {
	
		// Retry path when MapData was missing at Start; the level is shown one-based and
		// zero-padded, as Start shows it.
		if(gd==null){
			GameObject data=GameObject.Find("MapData");
			gd=null;
			if(!data){
				print("Can't Find MapData"+Time.deltaTime);
			}
			else{
				gd=(ManageData)data.GetComponent(typeof(ManageData));
				string	numt=string.Format("{0:D2}",gd.CurrentLevel+1);
				// This path fills in only Num1 and Num2, so a three-digit level shows just its
				// first two digits.
				GameObject g=GameObject.Find("Num1");
				exSprite	sp=(exSprite)g.GetComponent(typeof(exSprite));
				sp.SetSprite(sp.atlas,sp.atlas.GetIndexByName("nums3_"+numt.Substring(0,1)),false);
				
				if(numt.Length>=2)
				{
					g=GameObject.Find("Num2");
					sp=(exSprite)g.GetComponent(typeof(exSprite));
					sp.SetSprite(sp.atlas,sp.atlas.GetIndexByName("nums3_"+numt.Substring(1,1)),false);
				}
			}
		}
		
		if(Input.GetMouseButtonDown(0)) {
			
				Ray ray = camera.ScreenPointToRay (Input.mousePosition);
				// Mask 256 is 1 << 8, so only colliders on layer 8 are hit.
				Physics.Raycast(ray,out hitt,Mathf.Infinity,256);
				if (null != hitt.transform) {
					sd.PlaySource("TapGrass",false,1);
					OnJointMes(hitt.transform.gameObject,100,hitt.point);
					
				}
	  } else if(Input.GetMouseButton(0))
	  {
				Ray ray2 = camera.ScreenPointToRay (Input.mousePosition);
				Physics.Raycast(ray2,out hitt,Mathf.Infinity,256);
				if (null != hitt.transform) {
					
					// Holding over a button shows it down and the other one up; the button sound
					// plays only on the frame the down sprite first appears.
					if(hitt.transform.gameObject.name=="MenuButton")
					{
						GameObject bg=GameObject.Find("MenuButton");
						exSprite sp=(exSprite)bg.GetComponent(typeof(exSprite));
						int num=sp.atlas.GetIndexByName("info_btn_menu_down");
						if(num!=sp.index)
						{
							sd.PlaySource("button",false,1);
							sp.SetSprite(sp.atlas,num,false);
						}
						
						bg=GameObject.Find("ReplayButton");
						sp=(exSprite)bg.GetComponent(typeof(exSprite));
						num=sp.atlas.GetIndexByName("info_btn_retry_up");
						if(num!=sp.index)
						{
							sp.SetSprite(sp.atlas,num,false);
						}
					}
					else if(hitt.transform.gameObject.name=="ReplayButton")
					{
						GameObject bg=GameObject.Find("MenuButton");
						exSprite sp=(exSprite)bg.GetComponent(typeof(exSprite));
						int num=sp.atlas.GetIndexByName("info_btn_menu_up");
						if(num!=sp.index)
						{
							sp.SetSprite(sp.atlas,num,false);
						}
						
						bg=GameObject.Find("ReplayButton");
						sp=(exSprite)bg.GetComponent(typeof(exSprite));
						num=sp.atlas.GetIndexByName("info_btn_retry_down");
						if(num!=sp.index)
						{
							sd.PlaySource("button",false,1);
							sp.SetSprite(sp.atlas,num,false);
						}
					}
				}else {
					// With nothing hit, both buttons go back to their up sprites; a hit on some
					// other layer-8 object leaves them as they are.
					GameObject bg=GameObject.Find("MenuButton");
					exSprite sp=(exSprite)bg.GetComponent(typeof(exSprite));
					int num=sp.atlas.GetIndexByName("info_btn_menu_up");
					if(num!=sp.index)
					{
						sp.SetSprite(sp.atlas,num,false);
					}
					
					bg=GameObject.Find("ReplayButton");
					sp=(exSprite)bg.GetComponent(typeof(exSprite));
					num=sp.atlas.GetIndexByName("info_btn_retry_up");
					if(num!=sp.index)
					{
						sp.SetSprite(sp.atlas,num,false);
					}
				} 	
		} else if(Input.GetMouseButtonUp(0)){
			Ray ray2 = camera.ScreenPointToRay (Input.mousePosition);
				Physics.Raycast(ray2,out hitt,Mathf.Infinity,256);
				if (null != hitt.transform) {
					print("Click Obj Name="+hitt.transform.gameObject.name);
					if(hitt.transform.gameObject.name=="MenuButton")
					{
						
						GameObject bg=GameObject.Find("MenuButton");
						exSprite sp=(exSprite)bg.GetComponent(typeof(exSprite));
						int num=sp.atlas.GetIndexByName("info_btn_menu_down");
						sp.SetSprite(sp.atlas,num,false);
						// The loop stops before the scene changes; only a release over the button
						// is needed, not a press that began on it.
						sd.StopPlay("scebg");
						Application.LoadLevel("smalllevel");
					}
					else if(hitt.transform.gameObject.name=="ReplayButton")
					{
						
						exSprite sp=(exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
						int num=sp.atlas.GetIndexByName("info_btn_retry_down");
						sp.SetSprite(sp.atlas,num,false);
						sd.StopPlay("scebg");
						// Reloads whichever scene is currently loaded.
						Application.LoadLevel(Application.loadedLevelName);
					}
				}
		}
	}
	/// <summary>
	/// Returns the parsed value for an optional minus sign followed by digits, and -1 for null or
	/// any other text, so -2 is never returned; digit strings beyond the int range make int.Parse
	/// throw.
	/// </summary>
	public int IsNumeric(string str)
    {
        //以下是正则表达式，可以匹配负数
        int  num=-2;
		if(str!=null && System.Text.RegularExpressions.Regex.IsMatch(str, "^-?\\d+$"))
        {
            num= int.Parse(str);
        }
		else
		{
			num=-1;
		}
        return num;
    }
	void  OnGUI (){
		
	}
}
