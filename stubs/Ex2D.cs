// Stand-in for the ex2D sprite plugin: nothing is drawn; an atlas is a list of sprite names, a
// sprite shows one of them, and a clip shows its frames on the sprite as the frames pass and
// sends its events to its object.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas
{
    public List<string> names = new List<string>();
    public int GetIndexByName(string name) { return names.IndexOf(name); }
}

public class exSprite : MonoBehaviour
{
    public exAtlas atlas;
    public int index;
    public bool customSize;
    public float width;

    public void SetSprite(exAtlas atlas, int index, bool checkSize = false)
    {
        this.atlas = atlas;
        this.index = index;
    }
}

public class exSpriteAnimClip
{
    public class FrameInfo
    {
        public exAtlas atlas;
        public int index;
        public float length;
    }
    public class EventInfo
    {
        public float time;
        public string methodName;
    }
    public string name;
    public List<FrameInfo> frameInfos = new List<FrameInfo>();
    public List<EventInfo> eventInfos = new List<EventInfo>();

    public float length
    {
        get { float l = 0; foreach (FrameInfo f in frameInfos) l += f.length; return l; }
    }
}

public class exSpriteAnimation : MonoBehaviour, IAdvance
{
    public exSpriteAnimClip defaultAnimation;
    public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
    exSpriteAnimClip playing;
    float time;
    int plays;

    public string clipPlaying { get { return playing == null ? null : playing.name; } }

    public void Play(string name) { Play(animations.Find(a => a.name == name)); }
    public void PlayDefault() { Play(defaultAnimation); }
    void Play(exSpriteAnimClip clip)
    {
        plays++;
        playing = clip;
        time = 0;
        Show();
    }
    public void Stop() { plays++; playing = null; }
    public bool IsPlaying(string name = "") { return playing != null && (name == "" || playing.name == name); }

    void Show()
    {
        exSprite sprite = (exSprite)GetComponent(typeof(exSprite));
        if (sprite == null || playing.frameInfos.Count == 0) return;
        float end = 0;
        foreach (exSpriteAnimClip.FrameInfo f in playing.frameInfos)
        {
            end += f.length;
            if (time < end || f == playing.frameInfos[playing.frameInfos.Count - 1]) { sprite.SetSprite(f.atlas, f.index); return; }
        }
    }

    void IAdvance.Advance(float dt)
    {
        if (playing == null) return;
        exSpriteAnimClip clip = playing;
        int play = plays;
        float before = time;
        time += dt;
        Show();
        foreach (exSpriteAnimClip.EventInfo e in clip.eventInfos.ToArray())
        {
            if (e.time <= before || e.time > time) continue;
            World.SendMessage(gameObject, e.methodName);
            if (play != plays) return;
        }
        if (time >= clip.length) playing = null;
    }
}
