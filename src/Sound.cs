/*
 * Plays named sound effects by cloning prefabs from AudioList as children of this persistent
 * object, gated by the sound and music switches in ManageData. Update finds ManageData lazily and
 * removes finished clones, while isPlaying and StopPlay search the same children by clip name.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound : MonoBehaviour
{
    /// <summary>
    /// Found lazily in Update; while it is null, PlaySource plays nothing.
    /// </summary>
    private ManageData gd;

    [System.Serializable]
    public class AudioData
    {
        [SerializeField]
        public string AudioName;
        [SerializeField]
        public GameObject go;
    }
    public  List<AudioData> AudioList = new List<AudioData>();
    // Use this for initialization
    void Start()
    {
        // Keeps this object and its playing children across scene loads.
        DontDestroyOnLoad(this);

    }

    // Update is called once per frame
    void Update()
    {
        // Retried every frame until a MapData object exists.
        if (gd == null)
        {
            GameObject managedata = GameObject.Find("MapData");
            if (managedata != null)
            {
                gd = (ManageData)managedata.GetComponent(typeof(ManageData));
            }
        }
        int count = transform.GetChildCount();
        //倒叙循环删除已经播放过的音乐
        for (int i = count - 1; i >= 0; i--)
        {
            GameObject go = transform.GetChild(i).gameObject;
            AudioSource aus = (AudioSource)go.GetComponent(typeof(AudioSource));
            if (!aus.isPlaying)
            {
                Destroy(go);
                break;
            }
        }
    }
    //通过音乐名称查找对象
    public GameObject FindObByName(string name)
    {
        // The first entry with the name wins; an unknown name returns null.
        foreach (AudioData ada in AudioList)
        {
            if (ada.AudioName == name)
            {
                return ada.go;
            }
        }
        return null;
    }

    //生成一个物体作为对象，播放音效
    public void PlaySource(string audioname,bool loop=false,int type=1)
    {
        bool enable = false;
        if (gd != null)
        {
            // type 1 is gated by EnableSound and any other type by EnableMusic; only a value of 1
            // enables playback.
            if (type == 1)
            {
                if (gd.EnableSound == 1)
                {
                    enable = true;
                }
            }
            else
            {
                if (gd.EnableMusic == 1)
                {
                    enable = true;
                }
            }
            if (enable)
            {
                GameObject go = FindObByName(audioname);
                GameObject ss = Instantiate(go) as GameObject;
                AudioSource aus = (AudioSource)ss.GetComponent(typeof(AudioSource));
                aus.loop = loop;
                aus.Play();
                // Parenting makes the clone visible to Update's cleanup, isPlaying and StopPlay.
                ss.transform.parent = this.gameObject.transform;
            }
        }
    }

    //判断音乐是否正在播放
    public bool isPlaying(string audioname)
    {
        int count = transform.GetChildCount();
        for (int i = count - 1; i >= 0; i--)
        {
            GameObject go = transform.GetChild(i).gameObject;
            AudioSource aus = (AudioSource)go.GetComponent(typeof(AudioSource));
            // Matches the clip's name, not AudioName, and reports only the last matching child.
            if (aus.clip.name == audioname)
            {
                return aus.isPlaying;
            }
        }
        return false;
    }

    //停止播放
    public void StopPlay(string audioname)
    {
        int count = transform.GetChildCount();
        for (int i = count - 1; i >=0; i--)
        {
            GameObject go = transform.GetChild(i).gameObject;
            AudioSource aus = (AudioSource)go.GetComponent(typeof(AudioSource));
            // Every playing child with that clip is stopped; Update then destroys them one per
            // frame.
            if (aus.isPlaying && aus.clip.name == audioname)
            {
                aus.Stop();
            }
        }
    }
}
