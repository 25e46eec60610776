/*
 * Makes a plate that breaks only when the clicked point passes a corner-based test chosen by
 * mType; on a match it re-sends its messages, spawns particles and destroys itself as Plate does.
 */
using UnityEngine;

public class PlateCheck : Plate {
	
    /// <summary>
    /// 标记该plate是上下左右中的哪个
    /// </summary>
    public int mType;

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Returns true only when the point falls on this plate's side of its test; mType 5, or any
    /// value outside 1 to 4, always gets false.
    /// </summary>
    private bool ClickMy(Vector3 pos) {
        //type 1:left 2：right 3:up 4:down 5:mid
        if (mType == 1 || mType == 3) {
            Vector3 v1 = transform.position;
            Vector3 ltop = new Vector3(v1.x - gameObject.collider.bounds.size.x / 2, transform.position.y - gameObject.collider.bounds.size.y / 2, 0);
            // Below the slope-1 line through the corner counts for type 1, and on or above it for
            // type 3; with the corner at (0,0), pos (3,1) gives 1 < 3, so type 1.
            if (pos.y - ltop.y < pos.x - ltop.x) {
                if (mType == 1) {
                    return true;
                }

            }
            else {
                if (mType == 3) {
                    return true;
                }
            }
        }
        else if (mType == 2 || mType == 4) {
            Vector3 v1 = transform.position;
            Vector3 rtop = new Vector3(v1.x + gameObject.collider.bounds.size.x / 2, transform.position.y - gameObject.collider.bounds.size.y / 2, 0);
            // Absolute offsets from the corner at plus half width are compared: an offset of
            // (-2,1) gives 1 < 2, so type 2, while (-1,2) gives type 4.
            if (Mathf.Abs(pos.y - rtop.y) < Mathf.Abs(pos.x - rtop.x)) {
                if (mType == 2) {
                    return true;
                }

            }
            else {
                if (mType == 4) {
                    return true;
                }
            }
        }
        return false;
    }
    public override void DealMessage100(Vector3 pos) {
        // A click outside this plate's region is ignored, leaving it subscribed and intact.
        if (ClickMy(pos)) {
            cks.JointMes -= new Click.JointMessageObj(JointMessage);
            for (int i = 0; i < 5; i++) {
                if (MesArray[i] > 0) {
                    cks.OnJointMes(gameObject, MesArray[i], Vector3.zero);
                }
            }
            //绘一个粒子
            GameObject o = Instantiate(particle) as GameObject;
            o.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 10);
            Destroy(gameObject);
        }
    }
}
