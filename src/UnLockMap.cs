/*
 * Plays the unlock animation for one map tile. Step 0 waits until ManageData marks the map as
 * state 1 and the tile is within 5 units of x = 0. It then sets the state to 2 so the animation
 * plays only once, and switches the tile and its lock to a transparent shader. Step 1 fades both
 * from alpha 1 to 0 at 0.5 per second, about 2 s. At zero it swaps in txtMap and hides the lock.
 * Step 2 fades the tile back to 1 over about 2 s, and Step 3 does nothing. Both fades share the
 * alpha field.
 */
using UnityEngine;

public class UnLockMap : MonoBehaviour
{
    ManageData gd;
    public int MapIndex;

    int Step = 0;
    GameObject LockObj;
    public Texture txtMap;

    // Use this for initialization
    void Start ()
    {
        
        GameObject g = GameObject.Find("MapData");
        // gd stays null when no MapData object is found.
        gd = null;
        if (g != null)
        {
            gd = (ManageData)g.GetComponent(typeof(ManageData));
        }

        // The lock object is found by name, one-based. For example, MapIndex 0 looks up "Lock1".
        LockObj = GameObject.Find("Lock" + (MapIndex + 1));

    }
	
    // Update is called once per frame
    void Update ()
    {
        if (Step == 0)
        {
            if( gd.Map[MapIndex].MapState == 1)
            {
                // 地圖解鎖,狀態停留1,並等待玩家觀看一輪後改為2
                if( Mathf.Abs( transform.position.x) < 5.0f)
                {
                    Step = 1;
                    gd.Map[MapIndex].MapState = 2;


                    Shader transparent = Shader.Find("Transparent/Diffuse");
                    if (LockObj)
                    {
                        // The transparent shader lets the alpha changes below show on screen.
                        renderer.material.shader = transparent;
                        LockObj.renderer.material.shader = transparent;
                    }
                    
                }
            }
        }
        else if (Step == 1)
        {
            DealUnlock();
        }
        else if( Step == 2)
        {
            DealMapDisplay();
        }
    }

    float alpha = 1;
    void DealMapDisplay()
    {
        // Alpha starts here at 0, where DealUnlock left it, and rises 0.5 per second. It reaches 1
        // after about 2 s, and then Step moves to 3.
        alpha += 0.5f * Time.deltaTime;
        if (alpha < 1)
        {
            // RGB is taken from the lock's material, even once the lock is hidden; only alpha
            // changes. Without a lock the colour is left as it is.
            if (LockObj)
            {
                renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g, LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));
            }
        }
        else
        {
            if (LockObj)
            {
                renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g, LockObj.renderer.material.color.b, Mathf.Clamp01(1));
            }
            Step = 3;
        }

    }


    void DealUnlock()
    {
        // Counting down from 1 at 0.5 per second, alpha goes below 0 after about 2 s. It is then
        // clamped to 0.
        alpha += -0.5f * Time.deltaTime;
        if (alpha < 0)
        {
            alpha = 0;
            // The texture is swapped while the tile is fully transparent, before Step 2 fades it
            // back in.
            gameObject.renderer.materials[0].mainTexture = txtMap;

            Step = 2;

            if (LockObj)
            {
                renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g, LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));
                LockObj.active = false;
            }
        }
        else
        {
            if (LockObj != null)
            {
                LockObj.renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g, LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));
                // The tile copies the lock's RGB along with the shared alpha, so both fade
                // together.
                renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g, LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));
            }
        }
    }
}
