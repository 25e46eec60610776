/*
 * Shows the AvoidIntro object once: hidden at Start, shown with its default animation when exactly
 * one MainCamera-tagged object exists, and hidden again six seconds later; step 2 does nothing
 * further.
 */
using UnityEngine;
public class EnemyIntro : MonoBehaviour {

	int step=0;
	GameObject EnemyIntroOb;
	float starttime;
	// Use this for initialization
	void Start () {

		EnemyIntroOb=GameObject.Find ("AvoidIntro");
		EnemyIntroOb.active=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(step==0)
		{
			if(GameObject.FindGameObjectsWithTag ("MainCamera").Length==1)
			{
				EnemyIntroOb.active=true;
				exSpriteAnimation anim=(exSpriteAnimation)EnemyIntroOb.GetComponent(typeof(exSpriteAnimation));
				anim.PlayDefault();
				step=1;
				starttime=Time.fixedTime;
			}
		}else if(step==1)
		{
			if(Time.fixedTime-starttime>6)
			{
				EnemyIntroOb.active=false;
				step=2;
			}
		}
	}
}
