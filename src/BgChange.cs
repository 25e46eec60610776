/*
 * Picks this background's texture by the current map and widens the sprite when the camera view is
 * wider than the sprite.
 */
using UnityEngine;

public class BgChange : MonoBehaviour {
	public Texture[] bgArray = new Texture[3];
	
	
	void  Start (){
		
		GameObject data=GameObject.Find("MapData");
		
		ManageData md=(ManageData)data.GetComponent(typeof(ManageData));
		renderer.materials[0].mainTexture=bgArray[md.CurrentMap];
		GameObject cam = GameObject.Find("Main Camera");
		Camera ca=(Camera)cam.GetComponent(typeof(Camera));
		
		float	rh=854;
		// This is the width the view needs at a height of 854; an aspect of 1.5 gives 1281.
		float	rw=rh*ca.aspect;
		exSprite	sp=(exSprite)GetComponent(typeof(exSprite));
		
		if(sp.width<rw){
			sp.customSize =true;
			sp.width=rw;}
	}
	
	void  Update (){
	}
}
