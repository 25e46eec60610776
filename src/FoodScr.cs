using UnityEngine;

/// <summary>
/// Up to five source objects and message ids can each trigger a change to this food's body. Id 1
/// lets it move in the plane, and id 2 makes its fixed joint break.
/// </summary>
public class FoodScr : MonoBehaviour {
	
	Click cks;
	public int[] MesidArray=new int[5];
	public GameObject[] SrcOjbArray=new GameObject[5];

	// Use this for initialization
	void Start () {
		GameObject go=GameObject.Find("Main Camera");
		cks=(Click)go.GetComponent(typeof(Click));
		cks.JointMes+=JointMessage;
		
	}
	
	// An eaten or lost food leaves Click's event, so it is neither kept alive nor called.
	void OnDestroy()
	{
		if(cks!=null)
			cks.JointMes-=JointMessage;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void JointMessage(GameObject src,int Mesid,Vector3 pos)
	{
		for(int i=0;i<5;i++)
		{
			if(SrcOjbArray[i]!=null&&SrcOjbArray[i]==src&&Mesid==MesidArray[i])
			{
				if(Mesid==1)
				{
					rigidbody.constraints=(RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY);
				}else if(Mesid==2)
				{
					FixedJoint j=(FixedJoint)GetComponent(typeof(FixedJoint));
					// A break force and torque of zero make the joint break under any load, which
					// releases the food.
					j.breakForce=0;
					j.breakTorque=0;
					
				}
				
			}
		}
	}
}
