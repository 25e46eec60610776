/*
 * Removes food that hits this object: it asks Dino whether the other body is listed food, deleting
 * it if so, then spawns the particle prefab 30 units below where the food was and plays "FoodDis".
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
		

	public GameObject particle;


	Sound sd;
	// Use this for initialization
	void Start () {
		GameObject go=GameObject.Find ("ManSound");
		sd=(Sound)go.GetComponent (typeof(Sound));
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnCollisionEnter(Collision obj)
	{
		GameObject go=GameObject.Find ("Dino");

		Dino dn=(Dino)go.GetComponent(typeof(Dino));
		if(dn.isFoodCollider(obj,true))
		{
			//删除物体并于撞击位置放特效
			GameObject  g=Instantiate (particle) as GameObject;
			GameObject  t=obj.gameObject;
			g.transform.position=new Vector3(t.transform.position.x,t.transform.position.y-30,t.transform.position.z);

			sd.PlaySource("FoodDis",false,1);
		}
	}


	/// <summary>
	/// Returns the sprite to its default clip once the attack clip ends.
	/// </summary>
	void AttackOver()
	{
		exSpriteAnimation anim=(exSpriteAnimation)GetComponent(typeof(exSpriteAnimation));
		anim.Stop();
		anim.PlayDefault();
	}
}
