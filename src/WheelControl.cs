using UnityEngine;

public class WheelControl : MonoBehaviour
{

    public void Awake()
    {
        WheelCollider wheel = (WheelCollider)GetComponent(typeof(WheelCollider));
        // A fixed torque is set once at Awake; a WheelCollider must be on this object.
        wheel.motorTorque = 10000;
    }
    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
	
    }
}
