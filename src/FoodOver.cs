/*
 * Shows the food sprite chosen by ManageData.FoodType and plays "fall2" on collisions with objects
 * whose name lacks "PlateEnemy", at most once per half second.
 */
using UnityEngine;

public class FoodOver : MonoBehaviour {
	Sound sd;	
	float PlayStart;
	void Start () {
		GameObject go=GameObject.Find ("ManSound");
		sd=(Sound)go.GetComponent (typeof(Sound));
		
		PlayStart=Time.fixedTime;
		
		go=GameObject.Find("MapData");
		ManageData gd=(ManageData)go.GetComponent (typeof(ManageData));				
		exSprite body=(exSprite)gameObject.GetComponent(typeof(exSprite));
		int ep=body.atlas.GetIndexByName("food"+gd.FoodType);
		body.SetSprite(body.atlas,ep,false);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnCollisionEnter(Collision obj)
	{
		if(obj.gameObject.name.IndexOf("PlateEnemy")<0)
		{
			// PlayStart begins at Start, so hits in the first half second are also silent.
			if(Time.fixedTime-PlayStart>0.5)
			{
				sd.PlaySource("fall2",false,1);
				PlayStart=Time.fixedTime;
			}
		}
	}
}
