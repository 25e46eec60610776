/*
 * Handles the same messages as Plate: a click re-sends stored message IDs through cks, spawns
 * particles and destroys itself; message 1 keeps it on the XY plane, and message 2 breaks its
 * FixedJoint.
 */
using UnityEngine;

public class Shpere : SuperObject {
    public GameObject particle;

	// Update is called once per frame
	void Update () {
	
	}

    public override void DealMessage100(Vector3 pos) {
        // Removed before re-sending so this object's own handler does not receive these messages.
        cks.JointMes -= new Click.JointMessageObj(JointMessage);
        for (int i = 0; i < 5; i++) {
            if (MesArray[i] > 0) {
                cks.OnJointMes(gameObject, MesArray[i], Vector3.zero);
            }
        }

        //绘一个粒子
        GameObject o = Instantiate(particle) as GameObject;
        // The particle effect takes the sphere's x and y and sits 10 units lower on z.
        o.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 10);

        Destroy(gameObject);
    }
    public override void DealMessage1() {
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    public override void DealMessage2() {
        FixedJoint joint = (FixedJoint)GetComponent(typeof(FixedJoint));
        joint.breakForce = 0;
        // Break limits of 0 let the joint break under any force or torque.
        joint.breakTorque = 0;
    }
}
