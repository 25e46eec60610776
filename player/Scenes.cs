/*
 * Holds the shared builders of the partial Scenes class, plus Register, which creates the single
 * atlas and maps each scene name to the method that builds it. Every sprite and animation frame
 * refers to that atlas by index, and Index appends any unknown name, so every lookup finds a slot.
 * Splash builds the first scene: a camera, a data manager, and a sound manager with one prefab per
 * name in Sounds. The other builders create objects at world positions, give them sprites and
 * colliders, and set the values their scripts read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes: each builds just the objects the scripts look up, with the inspector values they
/// read. One atlas of named blank sprites serves every sprite.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Created by Register. The builders use it, so Register must run before any scene loads.
    /// </summary>
    static exAtlas atlas;

    public static void Register()
    {
        atlas = new exAtlas();
        // The 40 digit names take indices 0 to 39, then the 13 names below take 40 to 52.
        foreach (string prefix in new[] { "nums1_", "nums2_", "nums3_", "nums4_" })
            for (int d = 0; d < 10; d++) atlas.names.Add(prefix + d);
        foreach (string n in new[] { "food1", "food2", "food3", "ms_level_map2", "ms_level_map3", "com_btn_next_down",
            "com_btn_skip_down", "info_btn_menu_down", "info_btn_retry_down", "lcf_panel_failed", "m_btn_BGM_down",
            "m_btn_soundeffect_down", "ms_btn_back_down" })
            atlas.names.Add(n);
        // Clearing first means a second Register leaves only these entries.
        World.Scenes.Clear();
        World.Scenes["splash"] = Splash;
        World.Scenes["start"] = StartMenuScene;
        World.Scenes["biglevel"] = BigLevel;
        World.Scenes["smalllevel"] = SmallLevel;
        World.Scenes["intro"] = IntroScene;
        World.Scenes["level"] = ResultScene;
        // sce1 to sce36 all build the same SampleLevel.
        for (int i = 1; i <= 36; i++) World.Scenes["sce" + i] = SampleLevel;
    }

    static int Index(string name)
    {
        // A negative result is treated as missing, and the name is appended. On a freshly
        // registered atlas, the first new name gets index 53.
        int i = atlas.GetIndexByName(name);
        if (i < 0) { atlas.names.Add(name); i = atlas.names.Count - 1; }
        return i;
    }

    static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so x, y, z are world coordinates.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static exSprite Sprite(GameObject go, string name, float width = 100)
    {
        exSprite sp = go.AddComponent<exSprite>();
        sp.atlas = atlas;
        sp.index = Index(name);
        sp.width = width;
        return sp;
    }

    // A collider of that size; on layer 8, the touch layer, unless told otherwise.
    static Collider Box(GameObject go, float w, float h, int layer = 8)
    {
        // The layer goes on the object itself. Every collider is 10 deep.
        go.layer = layer;
        Collider c = go.AddComponent<Collider>();
        c.size = new Vector3(w, h, 10);
        return c;
    }

    static GameObject MainCamera()
    {
        GameObject cam = Obj("Main Camera", 0, 0, -10);
        // Every camera is tagged MainCamera and carries a SplashScreen.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<SplashScreen>();
        return cam;
    }

    // A clip of frames named NAME_0 … NAME_(n-1); events come as pairs of time and method name.
    static exSpriteAnimClip Clip(string name, int frames, float frameLength, params object[] events)
    {
        exSpriteAnimClip clip = new exSpriteAnimClip();
        clip.name = name;
        // Each frame name "name_i" is added to the atlas as needed.
        for (int i = 0; i < frames; i++)
            clip.frameInfos.Add(new exSpriteAnimClip.FrameInfo { atlas = atlas, index = Index(name + "_" + i), length = frameLength });
        // Times must be boxed floats: an int such as 1 would make the cast throw. A trailing odd
        // element is ignored.
        for (int i = 0; i + 1 < events.Length; i += 2)
            clip.eventInfos.Add(new exSpriteAnimClip.EventInfo { time = (float)events[i], methodName = (string)events[i + 1] });
        return clip;
    }

    // The first clip is the default one.
    static exSpriteAnimation Anim(GameObject go, params exSpriteAnimClip[] clips)
    {
        // Without a sprite already present, one is added showing the first clip's first frame.
        if (go.GetComponent<exSprite>() == null) Sprite(go, clips[0].name + "_0");
        exSpriteAnimation a = go.AddComponent<exSpriteAnimation>();
        a.animations = new List<exSpriteAnimClip>(clips);
        a.defaultAnimation = clips[0];
        return a;
    }

    static readonly string[] Sounds = { "button", "start", "scebg", "TapGrass", "LevelCompelte", "star", "ShotPs",
        "unlocklevel", "FoodDis", "fall2", "DinoMf", "DinoOpen", "starteat", "eat1", "eat2", "eat3", "EatOver",
        "DinoDis", "DinoEatW", "fat", "DinoDizzy2", "DinoTap", "happy1", "happy2" };

    static void Splash()
    {
        GameObject cam = MainCamera();
        cam.AddComponent<TestCama>();
        Obj("MapData", 0, 0).AddComponent<ManageData>();
        // Each name becomes a prefab with an AudioSource whose clip has that name. Sound.AudioList
        // pairs the name with the prefab.
        Sound sound = Obj("ManSound", 0, 0).AddComponent<Sound>();
        foreach (string name in Sounds)
        {
            GameObject prefab = Obj(name, 0, 0);
            AudioSource source = prefab.AddComponent<AudioSource>();
            source.clip = new AudioClip { name = name };
            sound.AudioList.Add(new Sound.AudioData { AudioName = name, go = World.Prefab(prefab) });
        }
    }

    static void MenuButton(string name, string box, float x, float y, string sprite)
    {
        GameObject go = Obj(name, x, y);
        Sprite(go, sprite + "_up");
        ButtonMy b = go.AddComponent<ButtonMy>();
        b.NormalName = sprite + "_up";
        // The sprite object gets no collider. Touches land on a separate 160x60 object named box,
        // at z -1 in front.
        b.ClickName = atlas.names[Index(sprite + "_down")];
        Box(Obj(box, x, y, -1), 160, 60);
    }

    static void StartMenuScene()
    {
        MainCamera().AddComponent<StartMenu>();
        MenuButton("PlayGame", "boxplay", 0, 100, "m_btn_playgame");
        MenuButton("MoreGame", "BoxMore", 0, 0, "m_btn_moregame");
        MenuButton("ExitButton", "BoxExit", 120, -250, "m_btn_exit");
        MenuButton("ShareButton", "BoxShare", -120, -250, "m_btn_share");
        GameObject go = Obj("SoundButton", -180, 380);
        Sprite(go, "m_btn_BGM_up");
        Box(go, 60, 60);
        ButtonSound bs = go.AddComponent<ButtonSound>();
        bs.NormalName = "m_btn_BGM_up";
        bs.ClickName = "m_btn_BGM_down";
        go = Obj("MusicButton", -100, 380);
        Sprite(go, "m_btn_soundeffect_up");
        Box(go, 60, 60);
        BottonMusic bm = go.AddComponent<BottonMusic>();
        bm.NormalName = "m_btn_soundeffect_up";
        bm.ClickName = "m_btn_soundeffect_down";
        // The help button has a sprite and a collider but no script.
        go = Obj("HelpButton", 180, 380);
        Sprite(go, "m_btn_help_up");
        Box(go, 60, 60);
        // Three star digits at x 140, 160 and 180.
        for (int i = 1; i <= 3; i++) Sprite(Obj("StarNum" + i, 120 + 20 * i, 300), "nums4_0", 20);
        go = Obj("FoodAnim", 0, 230);
        Box(go, 100, 100);
        // food1 is the default clip.
        Anim(go, Clip("food1", 4, 0.25f), Clip("food2", 4, 0.25f), Clip("food3", 4, 0.25f));
        go.AddComponent<FoodClick>();
        Anim(Obj("FoodTips", 0, 320), Clip("tips", 4, 0.25f));
    }
}
