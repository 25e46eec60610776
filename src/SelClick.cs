/*
 * Drives one map selection button: it enlarges when pressed, and for maps 0 to 2 it runs an unlock
 * animation once the map's state becomes 1. Step moves it through fading the lock out, swapping in
 * txtMap, fading the button back in, and finally setting the map state to 2 and showing its star
 * counts. Press messages arrive through the ManageMap event hooked in Start, and ManageData's Map
 * entry for MapIndex is both read and written.
 */
using UnityEngine;

public class SelClick : MonoBehaviour {

    Sound sd;
    GameObject DealOb;
    private ManageData gd;
	/// <summary>
	/// Scale of a pressed button; exact comparisons against it keep the button sound from replaying
	/// on every message 1.
	/// </summary>
	private float fScale = 1.1f;

    /// <summary>
    /// Filled once by SavaObj, because DisplayMapStar may deactivate these objects and
    /// GameObject.Find cannot reach inactive ones later.
    /// </summary>
    private GameObject obSingal;
    private GameObject Num1;
    private GameObject Num2;
    private GameObject TNum1;
    private GameObject TNum2;
    /// <summary>
    /// 0 waits for unlock, 1 fades out, 2 fades in, 3 is finished, and Update does nothing in 3.
    /// </summary>
    private int Step = 0;
    private GameObject LockObj;
    /// <summary>
    /// Shared by both fades: DealUnlock takes it from 1 to 0 and DealMapDisplay back up to 1.
    /// </summary>
    private float alpha = 1.0f;

    /// <summary>
    /// Zero based; scene object names use MapIndex + 1, so 0 pairs with Lock1 and Sel1singal.
    /// </summary>
    public int MapIndex;

    public Texture txtMap;

	// Use this for initialization
	void Start () {
        GameObject manageMap =  GameObject.Find("ManageMap");
        ManageMap mm = (ManageMap)manageMap.GetComponent(typeof(ManageMap));
        mm.JointMes += new ManageMap.JointMessageObj(JointMessage);
        GameObject managedata = GameObject.Find("MapData");
        gd = (ManageData)managedata.GetComponent(typeof(ManageData));

        GameObject Sou = GameObject.Find("ManSound");
        sd = (Sound)Sou.GetComponent(typeof(Sound));

        // Must run before DisplayMapStar, which can deactivate the same objects.
        SavaObj();
        LockObj = GameObject.Find("Lock" + (MapIndex + 1));
        // Star counters and unlocking are handled only for map indices below 3.
        if (MapIndex < 3)
        {
            DisplayMapStar();
        }
	}

    void DisplayParticle()
    {
        GameObject pb = GameObject.Find("Particle System Left");
        ParticleEmitter pe = (ParticleEmitter)pb.GetComponent(typeof(ParticleEmitter));
        // Turns emission on for the four named emitters; nothing in this class turns it off.
        pe.emit = true;

        pb = GameObject.Find("Particle System Right B2");
        pe = (ParticleEmitter)pb.GetComponent(typeof(ParticleEmitter));
        pe.emit = true;

        pb = GameObject.Find("Particle System Right B1");
        pe = (ParticleEmitter)pb.GetComponent(typeof(ParticleEmitter));
        pe.emit = true;

        pb = GameObject.Find("Particle System Right B21");
        pe = (ParticleEmitter)pb.GetComponent(typeof(ParticleEmitter));
        pe.emit = true;
        sd.PlaySource("ShotPs");
    }

    void SavaObj()
    {
        obSingal = GameObject.Find("Sel" + (MapIndex+1) + "singal");
        Num1 = GameObject.Find("GSel" + (MapIndex + 1) + "Num1");
        Num2 = GameObject.Find("GSel" + (MapIndex + 1) + "Num2");
        TNum1 = GameObject.Find("TSel" + (MapIndex + 1) +"Num1");
        TNum2 = GameObject.Find("TSel" + (MapIndex + 1) + "Num2");
    }
	// Update is called once per frame
	void Update () {

        UnlockUpdate();
	}
	
    void UnlockUpdate()
    {
        // The unlock starts only when the map's state is 1 and this button is within 5 units of
        // world x = 0; for MapIndex 3 or more Step stays 0.
        if (Step == 0 && MapIndex < 3)
        {
            if (gd.Map[MapIndex].MapState == 1)
            {
                if (Mathf.Abs(transform.position.x) < 5)
                {
                    Step = 1;
                    sd.PlaySource("unlocklevel");

                    // Switching to a transparent shader lets the alpha set by the fades take
                    // effect.
                    Shader sh = Shader.Find("Transparent/Diffuse");
                    if (LockObj)
                    {
                        renderer.material.shader = sh;
                        LockObj.renderer.material.shader = sh;

                    }
                }
            }
        }
        else if (Step == 1)
        {
            DealUnlock();
        }
        else if (Step == 2)
        {
            DealMapDisplay();
        }
    }

    /// <summary>
    /// For MapState 0 or 1 the signal and digit objects are hidden; otherwise each digit of the
    /// two-digit padded count picks a nums4_ sprite, so StarGet 5 on map 0 sets GSel1Num1 to
    /// nums4_0 and GSel1Num2 to nums4_5.
    /// </summary>
    void DisplayMapStar()
    {
        string ss = string.Empty;
        string totalss = string.Empty;

        int map = MapIndex ;

        ss = string.Format("{0:D2}", gd.Map[map].StarGet);
        totalss = string.Format("{0:D2}", gd.Map[map].StarTotal);
        if (gd.Map[map].MapState == 0 || gd.Map[map].MapState == 1)
        {
            GameObject oSingel = GameObject.Find("Sel" + (map+1) + "singal");
            if (oSingel != null)
                oSingel.active = false;
        }

        for (int i = 0; i < ss.Length; i++)
        {
            GameObject goNum = GameObject.Find("GSel" + (map+1) + "Num" + (i + 1));
            // A null result, such as an object already hidden, is skipped.
            if (goNum != null)
            {
                if (gd.Map[map].MapState == 0 || gd.Map[map].MapState == 1)
                {
                    goNum.active = false;
                }
                else
                {
                    exSprite ss1 = (exSprite)goNum.GetComponent(typeof(exSprite));

                    string spr = "nums4_" + ss.Substring(i, 1);
                    ss1.SetSprite(ss1.atlas, ss1.atlas.GetIndexByName(spr));
                }
            }
        }
        for (int i = 0; i < totalss.Length; i++)
        {
            GameObject goNum = GameObject.Find("TSel" + (map+1) + "Num" + (i + 1));
            if (goNum != null)
            {
                if (gd.Map[map].MapState == 0 || gd.Map[map].MapState == 1)
                {
                    goNum.active = false;
                }
                else
                {
                    exSprite ss1 = (exSprite)goNum.GetComponent(typeof(exSprite));

                    string spr = "nums4_" + totalss.Substring(i, 1);
                    ss1.SetSprite(ss1.atlas, ss1.atlas.GetIndexByName(spr));
                }
            }
        }

    }
    void DealMapDisplay()
    {
        // At 0.5 per second the fade in from 0 takes 2 seconds; the lock's RGB is reused with the
        // button's own alpha.
        alpha += 0.5f * Time.deltaTime;
        if (alpha < 1)
        {
            renderer.material.color = new Color(LockObj.renderer.material.color.r, 
                LockObj.renderer.material.color.g, LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));
        }
        else
        {
            // Order matters here: MapState 2 makes DisplayMapStar show the digits, and the cached
            // objects are reactivated first so its GameObject.Find calls can reach them.
            renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g,
    LockObj.renderer.material.color.b, Mathf.Clamp01(1));
            Step = 3;
            gd.Map[MapIndex].MapState = 2;
            obSingal.active = true;
            Num1.active = true;
            Num2.active = true;
            TNum1.active = true;
            TNum2.active = true;
            DisplayMapStar();
        }

    }
    void DealUnlock()
    {
        // Alpha falls 0.5 per second, so the lock and button fade together from 1 to 0 in 2
        // seconds.
        alpha += -0.5f * Time.deltaTime;
        if (alpha < 0)
        {
            alpha = 0;

            // At full transparency the button's texture is swapped for txtMap, and the fade in
            // then starts from alpha 0.
            gameObject.renderer.materials[0].mainTexture = txtMap;
            renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g,
     LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));
            Step = 2;
            DisplayParticle();
            if (LockObj)
            {
                // LockObj stays deactivated, but the fade in still reads its material colour.
                LockObj.active = false;
            }
        }
        else
        {
            if (LockObj != null)
            {
                LockObj.renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g,
    LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));

                renderer.material.color = new Color(LockObj.renderer.material.color.r, LockObj.renderer.material.color.g,
     LockObj.renderer.material.color.b, Mathf.Clamp01(alpha));


            }
        }
    }

    /// <summary>
    /// Message 1 on this button enlarges it and plays the button sound once; message 1 with any
    /// other source, or message 2, returns it to scale 1. Other IDs are ignored.
    /// </summary>
    public void JointMessage(GameObject src,int Mesid,Vector3 pos)
    {

        if (Mesid == 1)
        {
            // Maps 0 and 3 enlarge on any press; maps 1 and 2 enlarge only once unlocked.
            if (src == gameObject)
            {
                //判断是否实锁并解锁
                if (MapIndex == 0 || MapIndex == 3)
                {
                    if (gameObject.transform.localScale.x != fScale)
                    {
                        sd.PlaySource("button");
                        gameObject.transform.localScale = new Vector3(fScale, fScale, 1);
                    }
                }
                else if (MapIndex == 1 || MapIndex == 2)
                {
                    // A locked map 1 or 2 plays the default sprite animation on its Lock object
                    // instead of enlarging.
                    if (gd.Map[MapIndex].MapState == 0)
                    {
                        GameObject Lock1 = GameObject.Find("Lock" + (MapIndex + 1));
                        exSpriteAnimation ms = (exSpriteAnimation)Lock1.GetComponent(typeof(exSpriteAnimation));
                        if (!ms.IsPlaying(string.Empty))
                        {
                            ms.PlayDefault();
                        }

                    }
                    else
                    {
                        if (gameObject.transform.localScale.x != fScale)
                        {
                            sd.PlaySource("button");
                            gameObject.transform.localScale = new Vector3(fScale, fScale, 1);
                        }
                    }
                }

            }
            else
            {
                if (MapIndex == 0 || MapIndex == 3)
                {
                    if (gameObject.transform.localScale.x != 1f)
                    {
                        gameObject.transform.localScale = new Vector3(1f, 1f, 1);
                    }
                }
                else if (MapIndex == 1 || MapIndex == 2)
                {
                    // Locked maps 1 and 2 are never enlarged, so only unlocked ones need
                    // resetting.
                    if (gd.Map[MapIndex].MapState>0 )
                    {
                        if (gameObject.transform.localScale.x != 1f)
                        {
                            gameObject.transform.localScale = new Vector3(1f, 1f, 1);
                        }
                    }

                }
            }
        }
        else if (Mesid == 2)
        {
            // Message 2 resets the scale whatever its source.
            if (gameObject.transform.localScale.x != 1f)
            {
                gameObject.transform.localScale = new Vector3(1f, 1f, 1);
            }
        }


    }
}
