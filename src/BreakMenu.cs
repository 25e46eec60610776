/*
 * Rocks the object about its z axis at 1.5 degrees per second, turning back when the rotation's
 * quaternion z passes ±0.015, which is roughly ±1.7 degrees.
 */
using UnityEngine;

public class BreakMenu : MonoBehaviour {
	private float MaxAngle=0.015f;
	private float MinAngle=-0.015f;
	private int Direction=1;
	private float RShudu=1.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Direction>0) {
			Quaternion q=transform.rotation;
			if(q.z<MaxAngle) {
				transform.Rotate(0,0,RShudu* Time.deltaTime);	
			} else {
				Direction=-1;
			}
		} else {
			if(transform.rotation.z>MinAngle) {
				transform.Rotate(0,0,-RShudu* Time.deltaTime);
			} else {
				Direction=1;
			}
		}
	}
}
