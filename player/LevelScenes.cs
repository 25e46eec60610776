/*
 * Builds the sample level, which Register assigns to every name sce1 to sce36, and the result
 * screen, using the shared builders of the partial Scenes class. SampleLevel creates the camera
 * and HUD, then a group of physics pieces under "PhiMan", then the dino with its clips, food and
 * triggers, and then the enemy and the intro objects. Pieces talk through paired slots:
 * RecvOjbArray[k] names a sender and RecvMesidArray[k] the message expected from it. Piece fills
 * slot 0 with the piece itself and message 100, and Listen fills the later slots. ResultScene lays
 * out digits, stars, three level buttons and a rate panel.
 */
using UnityEngine;

// The sample level (every name sce1 … sce36) and the result screen.
public static partial class Scenes
{
    /// <summary>
    /// The particle object goes through World.Prefab, and its result is what callers keep: Click's
    /// leaves, and the bomb handed to Plate, Shpere, Enemy and Level.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject go = Obj(name, 0, 0);
        go.AddComponent<ParticleEmitter>();
        return World.Prefab(go);
    }

    // A body with its collider (of that size), or, for a wheel, without.
    static GameObject Body(string name, float x, float y, float w, float h, GameObject parent, int layer = 0, bool box = true)
    {
        // The sprite name is the lowercased object name, so "Plate" shows sprite "plate" at width
        // w. Every body gets a Rigidbody.
        GameObject go = Obj(name, x, y, 0, parent);
        Sprite(go, name.ToLower(), w);
        go.AddComponent<Rigidbody>();
        // Body's layer defaults to 0, which overrides Box's default of 8. Only bodies passed layer
        // 8 (Plate, PlatePiece, Sphere) sit on the touch layer. The wheel passes box false and
        // gets a WheelCollider instead.
        if (box) Box(go, w, h, layer);
        return go;
    }

    // A piece that receives message 100 from itself and relays the given messages.
    static T Piece<T>(GameObject go, GameObject bomb, params int[] relays) where T : SuperObject, new()
    {
        // Relays are copied to MesArray from index 0. For example, Piece<Plate>(plate, bomb, 2, 1)
        // gives MesArray[0]=2 and MesArray[1]=1.
        T piece = go.AddComponent<T>();
        piece.RecvOjbArray[0] = go;
        piece.RecvMesidArray[0] = 100;
        relays.CopyTo(piece.MesArray, 0);
        // Only Plate and Shpere take the bomb. For other types, such as PlateCheck, the argument
        // has no effect.
        if (piece is Plate plate) plate.particle = bomb;
        if (piece is Shpere sphere) sphere.particle = bomb;
        return piece;
    }

    /// <summary>
    /// Overwrites whatever the slot held. On pieces made by Piece, slot 0 already holds the
    /// self/100 pair, so those pieces use slot 1 and up.
    /// </summary>
    static void Listen(SuperObject piece, int slot, GameObject from, int message)
    {
        piece.RecvOjbArray[slot] = from;
        piece.RecvMesidArray[slot] = message;
    }

    /// <summary>
    /// A 40x40 body with no parent on layer 0, held by a FixedJoint. Its FoodScr waits for message
    /// from the sender. Food1 waits for message 2 from the plate and Food2 for message 2 from the
    /// sphere, the first relay of each.
    /// </summary>
    static GameObject Food(string name, float x, float y, GameObject from, int message)
    {
        GameObject food = Body(name, x, y, 40, 40, null);
        food.AddComponent<FixedJoint>();
        FoodScr fs = food.AddComponent<FoodScr>();
        fs.SrcOjbArray[0] = from;
        fs.MesidArray[0] = message;
        food.AddComponent<FoodOver>();
        return food;
    }

    /// <summary>
    /// Appends (0.4, "AnimalOver") after the caller's time/name pairs. A 4-frame clip at 0.1 s per
    /// frame lasts 0.4 s, so this event comes at the clip's end. For example, DinoClip("tap",
    /// 0.05f, "DinoTap") yields (0.05, DinoTap), then (0.4, AnimalOver).
    /// </summary>
    static exSpriteAnimClip DinoClip(string name, params object[] events)
    {
        object[] all = new object[events.Length + 2];
        events.CopyTo(all, 0);
        all[events.Length] = 0.4f;
        all[events.Length + 1] = "AnimalOver";
        return Clip(name, 4, 0.1f, all);
    }

    static void SampleLevel()
    {
        GameObject cam = MainCamera();
        Click click = cam.AddComponent<Click>();
        click.Leaf1 = Effect("Leaf1");
        click.Leaf2 = Effect("Leaf2");
        GameObject bomb = Effect("Bomb");
        // Three 20-wide digit sprites, all starting at digit 0.
        Digit("Num1", 180, 390, "nums3_0");
        Digit("Num2", 200, 390, "nums3_0");
        Digit("MNum", 140, 390, "nums3_0");
        // A z of -1 puts the buttons nearer the camera, which sits at -10. The background at 800
        // is far behind.
        GameObject menu = Obj("MenuButton", -200, 390, -1);
        Sprite(menu, "info_btn_menu_up", 50);
        Box(menu, 50, 50);
        GameObject replay = Obj("ReplayButton", -140, 390, -1);
        Sprite(replay, "info_btn_retry_up", 50);
        Box(replay, 50, 50);
        GameObject bg = Obj("bg", 0, 0, 800);
        // The Renderer is added before the sprite. BgChange gets three named textures to switch
        // between.
        bg.AddComponent<Renderer>();
        Sprite(bg, "bg", 480);
        bg.AddComponent<BgChange>().bgArray = new[] { Tex("bg1"), Tex("bg2"), Tex("bg3") };

        GameObject phi = Obj("PhiMan", 0, 0);
        GameObject plate = Body("Plate", -100, 150, 120, 20, phi, 8);
        // The plate relays messages 2 and 1. PlatePiece listens at slot 1 for the plate's message
        // 1, and the rope's RopeCheck listens at slot 0 for its message 2.
        Piece<Plate>(plate, bomb, 2, 1);
        GameObject piece = Body("PlatePiece", 100, -50, 100, 100, phi, 8);
        PlateCheck pc = Piece<PlateCheck>(piece, bomb);
        pc.mType = 1;
        Listen(pc, 1, plate, 1);
        Listen(Body("Rope", -100, 260, 10, 80, phi).AddComponent<RopeCheck>(), 0, plate, 2);
        // The sphere relays message 2, which Food2 waits for.
        GameObject sphere = Body("Sphere", 100, 160, 40, 40, phi, 8);
        Piece<Shpere>(sphere, bomb, 2);
        Body("Stone", -180, 0, 30, 30, phi);
        // box is false, so no Box collider is made. The WheelCollider gets the same 50x50
        // footprint and the depth 10 that Box uses.
        GameObject wheel = Body("Wheel", 180, -100, 50, 50, phi, 0, false);
        wheel.AddComponent<WheelCollider>().size = new Vector3(50, 50, 10);
        wheel.AddComponent<WheelControl>();

        // Box keeps its default layer 8 here, so the dino can be touched.
        GameObject dino = Obj("Dino", 0, -300);
        Box(dino, 160, 160);
        // "stand" comes first, so Anim makes it the default clip.
        Anim(dino, DinoClip("stand"), DinoClip("disapoint", 0.1f, "DinoDis"), DinoClip("dizzy1", 0.05f, "DinoDizzy"),
            DinoClip("dizzy2", 0.05f, "DinoDizzyOver", 0.1f, "DinoDizzy2"),
            DinoClip("eating", 0.05f, "StartEat", 0.1f, "Eat1", 0.2f, "Eat2", 0.3f, "Eat3", 0.35f, "EatOver"),
            DinoClip("happy", 0.1f, "DinoHappy1"), DinoClip("happy2", 0.1f, "DinoHappy2", 0.2f, "DinoFat"),
            DinoClip("openmouth", 0.05f, "StartOpen"), DinoClip("tap", 0.05f, "DinoTap"), DinoClip("unwell", 0.1f, "DinoUnwell"));
        Dino d = dino.AddComponent<Dino>();
        // Like the pieces, the dino receives message 100 from itself in slot 0.
        Listen(d, 0, dino, 100);
        foreach (GameObject food in new[] { Food("Food1", -100, 200, plate, 2), Food("Food2", 100, 100, sphere, 2) })
            d.FoodList.Add(new Dino.FoodStruct { Food = food });
        foreach (string name in new[] { "Open", "Eat" })
        {
            // "Open" is a 120x60 trigger at y -180, and "Eat" is an 80x40 trigger at y -240. Both
            // are on layer 0, above the dino at -300.
            GameObject trigger = Obj(name, 0, name == "Open" ? -180 : -240);
            Box(trigger, name == "Open" ? 120 : 80, name == "Open" ? 60 : 40, 0).isTrigger = true;
            trigger.AddComponent<DinoTrigger>();
        }
        GameObject enemy = Obj("PlateEnemy", 160, -250);
        Box(enemy, 60, 60, 0);
        Anim(enemy, Clip("attack", 4, 0.1f, 0.4f, "AttackOver"));
        enemy.AddComponent<Enemy>().particle = bomb;

        GameObject intro = Obj("StartIntro", 0, 0, -5);
        intro.AddComponent<StartIntro>();
        // These three intros are children of StartIntro. AvoidIntro below is not.
        foreach (string name in new[] { "FoodIntro", "GrassIntro", "HandIntro" })
            Anim(Obj(name, 0, 0, -5, intro), Clip(name.ToLower(), 4, 0.25f));
        Anim(Obj("AvoidIntro", 0, -100, -5), Clip("avoidintro", 4, 0.25f));
        Obj("EnemyIntro", 0, 0).AddComponent<EnemyIntro>();
        GameObject ground = Obj("Ground", 0, -400, 10);
        Sprite(ground, "ground", 480);
        ground.AddComponent<ShiPei>();
        // Sprite returns the exSprite, and its gameObject receives BreakMenu.
        Sprite(Obj("Sign", 0, 340), "sign", 120).gameObject.AddComponent<BreakMenu>();
        Obj("Border", 0, 0).AddComponent<DrawBorder>();
        // Same y as the Eat trigger.
        Obj("Marker", 0, -240).AddComponent<SGizmos>();
    }

    /// <summary>
    /// Index adds any missing name, so both lookups succeed. NormalName reads back as sprite +
    /// "_up".
    /// </summary>
    static void LevelButton(string name, float x, float y, float z, string sprite)
    {
        GameObject go = Obj(name, x, y, z);
        Sprite(go, sprite + "_up");
        Box(go, 100, 60);
        ButtonLevel bl = go.AddComponent<ButtonLevel>();
        bl.NormalName = atlas.names[Index(sprite + "_up")];
        bl.ClickName = atlas.names[Index(sprite + "_down")];
    }

    static void ResultScene()
    {
        MainCamera().AddComponent<LevelMan>();
        GameObject bomb = Effect("Bomb");
        // The result screen gets its own bomb prefab, handed to Level.
        Obj("Level", 0, 0).AddComponent<Level>().bomb = bomb;
        GameObject bg = Obj("bg", 0, 0, 800);
        Sprite(bg, "lcf_bg", 480);
        // The collider covers the whole default 480x854 screen on layer 8.
        Box(bg, 480, 854);
        Sprite(Obj("LevPanel", 0, 100, 300), "lcf_panel_win", 400);
        Digit("LevMNum", -60, 200, "nums1_0");
        // LevNum1 and LevNum2 go at x 0 and 20. LevBNum1 to 4 go at x 20, 40, 60 and 80 on y 0,
        // and LevSNum1 to 4 at the same x on y -50.
        for (int i = 1; i <= 4; i++)
        {
            if (i <= 2) Digit("LevNum" + i, 20 * i - 20, 200, "nums1_0");
            Digit("LevBNum" + i, 20 * i, 0, "nums2_0");
            Digit("LevSNum" + i, 20 * i, -50, "nums2_0");
        }
        for (int i = 1; i <= 3; i++)
        {
            // The three stars sit at x -100, 0 and 100.
            GameObject star = Obj("LevStar" + i, 100 * i - 200, 120, 250);
            Anim(star, Clip("star", 4, 0.1f, 0.4f, "starover"));
            star.AddComponent<StarOVer>();
        }
        LevelButton("NextButton", 150, -250, 200, "lcf_btn_next");
        LevelButton("RetryButton", -150, -250, 200, "lcf_btn_retry");
        LevelButton("LevMenu", 0, -350, 200, "lcf_btn_menu");
        GameObject rate = Obj("RateMan", 0, 0, 100);
        Sprite(rate, "rate_panel", 300);
        // Children of RateMan at x -80 and 80, with sprites "buttonyes" and "buttonno". They get a
        // collider but no script.
        foreach (string name in new[] { "ButtonYes", "ButtonNO" })
        {
            GameObject b = Obj(name, name == "ButtonYes" ? -80 : 80, -50, 100, rate);
            Sprite(b, name.ToLower());
            Box(b, 100, 60);
        }
        Particles();
    }
}
