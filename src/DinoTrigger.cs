using UnityEngine;
/// <summary>
/// Forwards trigger entries on the dinosaur's mouth areas to Dino.DealCollider, using this object
/// as the source.
/// </summary>
public class DinoTrigger : MonoBehaviour {

	float triggertime;
	GameObject  triggerobj;
	
	// Use this for initialization
	void Start () {
		triggertime=Time.deltaTime;
		triggerobj=null;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider obj)
	{
		if(triggerobj!=obj.gameObject)
		{
			
			GameObject go=GameObject.Find("Dino");
			Dino dno=(Dino)go.GetComponent(typeof(Dino));
			dno.DealCollider(gameObject,obj);
		}
		
	}
}
