/*
 * Adds shared helpers to the partial Scenes class: named textures, digits, the back button and the
 * four particle systems. It then builds the world select, the level select and the intro. In the
 * world select, four map panels hang on one "ManageMap" strip. In the level select, twelve
 * LevelCheck buttons are laid out in a grid and each gets its sprite names from the shared atlas.
 */
using UnityEngine;

// The world select, the level select and the intro.
public static partial class Scenes
{
    /// <summary>
    /// The texture carries only a name.
    /// </summary>
    static Texture Tex(string name) { return new Texture { name = name }; }

    /// <summary>
    /// A 20-wide sprite. Callers pass a "numsN_0" name, which Register puts in the atlas.
    /// </summary>
    static GameObject Digit(string name, float x, float y, string sprite, GameObject parent = null)
    {
        GameObject go = Obj(name, x, y, 0, parent);
        Sprite(go, sprite, 20);
        return go;
    }

    static void Particles()
    {
        // "Left" goes at x -200 and the other three at 200, all at y 300.
        foreach (string name in new[] { "Particle System Left", "Particle System Right B2", "Particle System Right B1", "Particle System Right B21" })
            Obj(name, name.Contains("Left") ? -200 : 200, 300).AddComponent<ParticleEmitter>();
    }

    /// <summary>
    /// The back button sits at the bottom left, and the caller adds its script.
    /// </summary>
    static GameObject Back(float z = 0)
    {
        GameObject back = Obj("back", -180, -380, z);
        Sprite(back, "ms_btn_back_up");
        Box(back, 80, 60);
        return back;
    }

    static void BigLevel()
    {
        MainCamera();
        GameObject strip = Obj("ManageMap", 0, 0);
        ManageMap mm = strip.AddComponent<ManageMap>();
        mm.LockSel2 = Tex("LockSel2");
        mm.LockSel3 = Tex("LockSel3");
        for (int i = 0; i < 4; i++)
        {
            // Panels are 380 apart and children of the strip, so moving the strip moves them all.
            GameObject sel = Obj("MapSel" + (i + 1), 380 * i, 0, 0, strip);
            Box(sel, 300, 400);
            Texture map = Tex("map" + (i + 1));
            sel.AddComponent<Renderer>().material.mainTexture = map;
            SelClick sc = sel.AddComponent<SelClick>();
            sc.MapIndex = i;
            sc.txtMap = map;
            // Only maps 2 and 3 get a lock animation, drawn at z -1 in front of the panel.
            if (i == 1 || i == 2)
            {
                GameObject lk = Obj("Lock" + (i + 1), 380 * i, 0, -1, strip);
                lk.AddComponent<Renderer>();
                Anim(lk, Clip("lock", 4, 0.1f));
            }
            // The fourth map has no star counter.
            if (i == 3) continue;
            Sprite(Obj("Sel" + (i + 1) + "singal", 380 * i, -150, -1, strip), "ms_star_icon");
            for (int j = 1; j <= 2; j++)
            {
                // Relative to the panel, GSel digits sit at x -40 and -20, and TSel digits at 40
                // and 60.
                Digit("GSel" + (i + 1) + "Num" + j, 380 * i + 20 * j - 60, -150, "nums4_0", strip);
                Digit("TSel" + (i + 1) + "Num" + j, 380 * i + 20 * j + 20, -150, "nums4_0", strip);
            }
        }
        for (int i = 1; i <= 3; i++)
        {
            // GNum1 to 3 sit at x -80, -60 and -40, and TNum1 to 3 at 40, 60 and 80.
            Digit("GNum" + i, 20 * i - 100, 380, "nums3_0");
            Digit("TNum" + i, 20 * i + 20, 380, "nums3_0");
        }
        // MapStar is attached to the GNum1 digit just created, found by name.
        GameObject.Find("GNum1").AddComponent<MapStar>();
        Back().AddComponent<MapBack>();
        Particles();
    }

    static void SmallLevel()
    {
        MainCamera();
        Obj("RecvClick", 0, 0).AddComponent<RecvTouch>();
        for (int i = 1; i <= 2; i++)
        {
            Digit("GNum" + i, 20 * i - 100, 380, "nums3_0");
            Digit("TNum" + i, 20 * i + 20, 380, "nums3_0");
        }
        Sprite(Obj("map", 0, 0, 10), "ms_level_map1", 480);
        string[] stars = new string[4];
        for (int s = 0; s < 4; s++) stars[s] = atlas.names[Index("ms_star_" + s)];
        for (int i = 0; i < 12; i++)
        {
            // Four columns at x -150 to 150 and rows at y 200, 50 and -100. For example, i=5 gives
            // Level6 at (-50, 50).
            GameObject button = Obj("Level" + (i + 1), -150 + 100 * (i % 4), 200 - 150 * (i / 4));
            Sprite(button, "ms_level_lock", 80);
            Box(button, 80, 80);
            LevelCheck lc = button.AddComponent<LevelCheck>();
            lc.level = i;
            lc.NormalName = atlas.names[Index("ms_level_" + (i + 1) + "_up")];
            lc.ClickName = atlas.names[Index("ms_level_" + (i + 1) + "_down")];
            lc.LockName = "ms_level_lock";
            // Each button gets its own copy of the star names, so changing one LevelCheck's array
            // leaves the others alone.
            lc.starName = (string[])stars.Clone();
            // Drawn 40 below the button at z -1, and it starts with the first star sprite.
            Sprite(Obj("LevelRank", button.transform.position.x, button.transform.position.y - 40, -1, button), stars[0], 60);
            Anim(Obj("LockAnimal", button.transform.position.x, button.transform.position.y, -1, button), Clip("lockanimal", 4, 0.1f));
        }
        Back().AddComponent<LevelBack>();
    }

    static void IntroScene()
    {
        GameObject cam = MainCamera();
        cam.AddComponent<Intro>();
        cam.AddComponent<ManIntro>();
        GameObject bg = Obj("ManBg", 0, 0, 800);
        Sprite(bg, "intro1", 480);
        // A child of ManBg, 600 to its right.
        Sprite(Obj("bg1", 600, 0, 800, bg), "intro2", 480);
        GameObject next = Obj("ButtonNext", 150, -350, -1);
        Sprite(next, "com_btn_next_up");
        Box(next, 120, 60);
        GameObject skip = Obj("ButtonSkip", -150, -350, -1);
        Sprite(skip, "com_btn_skip_up");
        Box(skip, 120, 60);
    }
}
