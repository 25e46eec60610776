using UnityEngine;

public class RopeCheck : Plate {

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Message 2 removes the rope itself rather than freeing a joint as Plate does.
    /// </summary>
    public override void DealMessage2() {
        Destroy(gameObject);
    }
}
