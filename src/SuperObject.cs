/*
 * Base for objects that respond to the Click component's JointMes event on "Main Camera". Each of
 * five slots pairs a sender object with a message ID. A matching message calls DealMessage100,
 * DealMessage1 or DealMessage2, which subclasses override. Each call to Start or InitMes adds one
 * more subscription, and OnDestroy removes one.
 */
using UnityEngine;

public class SuperObject : MonoBehaviour 
{
    protected Click cks;
    public int[] MesArray = new int[5];
    public int[] RecvMesidArray = new int[5];
    public GameObject[] RecvOjbArray = new GameObject[5];

    public void Start()
    {
        GameObject g = GameObject.Find("Main Camera");
        cks = (Click)g.GetComponent(typeof(Click));
        cks.JointMes += new Click.JointMessageObj(JointMessage);
    }

    public void InitMes()
    {
        GameObject g = GameObject.Find("Main Camera");
        cks = (Click)g.GetComponent(typeof(Click));
        cks.JointMes += new Click.JointMessageObj(JointMessage);
    }

    // A destroyed object leaves Click's event, so it is neither kept alive nor called.
    void OnDestroy()
    {
        if (cks != null)
        {
            cks.JointMes -= new Click.JointMessageObj(JointMessage);
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    public void JointMessage(GameObject src, int Mesid, Vector3 pos)
    {
        for (int i = 0; i < 5; i++)
        {
            // A slot matches only when it holds a non-null object equal to src and the same
            // message ID, so a null src never matches. If several slots match, the handler runs
            // once per slot.
            if ( (RecvOjbArray[i] != null) && ( RecvOjbArray[i] == src ) && ( Mesid == RecvMesidArray[i] ))
            {
                if ( Mesid == 100)
                {
                    DealMessage100(pos);
                }
                else if ( Mesid == 1) 
                {
                    DealMessage1();
                }
                else if ( Mesid == 2) 
                {
                    DealMessage2();
                }
            }
        }
    }    

    public virtual void DealMessage100(Vector3 pos)
    {
    }

    public virtual void DealMessage1()
    {
    }
    public virtual void DealMessage2()
    {
    }
}
