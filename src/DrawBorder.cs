/*
 * Draws red editor gizmo lines around this object's position at z = 2: the outline of a 480×854
 * box (x ±240, y ±427) and three horizontal lines across it at y − 247, y + 277 and y + 357. The
 * 854 height matches the logical screen height Dino uses.
 */
using UnityEngine;

public class DrawBorder : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDrawGizmos()
	{
		Gizmos.color=Color.red;
		Vector3 one,two;
		// Each line spans the full 480-unit width or 854-unit height; only the three inner y
		// offsets differ.
		one=new Vector3(transform.position.x-240,transform.position.y-427,2);
		two=new Vector3(transform.position.x+240,transform.position.y-427,2);	
		Gizmos.DrawLine(one,two);

		one=new Vector3(transform.position.x-240,transform.position.y-247,2);
		two=new Vector3(transform.position.x+240,transform.position.y-247,2);
		Gizmos.DrawLine(one,two);

		one=new Vector3(transform.position.x+240,transform.position.y-427,2);
		two=new Vector3(transform.position.x+240,transform.position.y+427,2);
		Gizmos.DrawLine(one,two);

		one=new Vector3(transform.position.x+240,transform.position.y+427,2);
		two=new Vector3(transform.position.x-240,transform.position.y+427,2);
		Gizmos.DrawLine(one,two);
		
		one=new Vector3(transform.position.x+240,transform.position.y+357,2);
		two=new Vector3(transform.position.x-240,transform.position.y+357,2);
		Gizmos.DrawLine(one,two);

		one=new Vector3(transform.position.x+240,transform.position.y+277,2);
		two=new Vector3(transform.position.x-240,transform.position.y+277,2);
		Gizmos.DrawLine(one,two);

		one=new Vector3(transform.position.x-240,transform.position.y+427,2);
		two=new Vector3(transform.position.x-240,transform.position.y-427,2);
		Gizmos.DrawLine(one,two);
	}
}
