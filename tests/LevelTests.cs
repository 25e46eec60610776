/*
 * Plays the sample levels end to end through the Game host and checks the outcome: objects removed
 * or shown, clips playing, sprite names, sounds and scene loads in the printed log, saved data and
 * the prefs file. Playing reaches a level by a user's menu taps, Result opens a result screen
 * straight from the data, and EndAfter ends a level at a chosen frame. Frames(n) waits n / 30 s,
 * which is n frames at the stub's fixed 1/30 s step. Each Game sits in a using block, whose
 * Dispose quits the player and fails the test if a script printed an exception.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // A new run that has opened the sample level from the level select; the level has just loaded.
    static Game Playing(int level = 2, int width = 480, int seed = 1, string prefs = null, int height = 854)
    {
        Game g = new Game(prefs, width, seed, height);
        // Level buttons count from 1 while the data counts from 0: tapping Level2 opens scene
        // sce2, whose record the tests read as LD[1], and Playing(3) leads to LD[2].
        g.Run("wait 1\ntap boxplay\nwait 0.1\ntap MapSel1\nwait 0.1\ntap Level" + level);
        while (!g.Log.Contains("scene sce")) g.Frames(1);
        return g;
    }

    /// <summary>
    /// World.Objects skips destroyed objects, so null here means the object is gone from the scene.
    /// </summary>
    static GameObject Obj(string name) { return World.Objects.FirstOrDefault(o => o.name == name); }
    static string Clip(string name) { return Game.Get<exSpriteAnimation>(name).clipPlaying; }

    [Fact]
    public void TapsBreakPiecesAndRelayTheirMessages()
    {
        using (Game g = Playing())
        {
            string o = g.Frames(1);
            Assert.Contains("activity StartAd(1)", g.Log);
            Assert.Contains("sound play scebg", o);
            Assert.True(Game.Get<AudioSource>("scebg(Clone)").loop);
            Assert.Equal("nums3_0nums3_2nums3_1", Game.SpriteOf("Num1") + Game.SpriteOf("Num2") + Game.SpriteOf("MNum"));
            Assert.Contains("sound play TapGrass", g.Run("tap Plate"));
            Assert.Null(Obj("Plate"));
            Assert.Equal(new Vector3(-100, 150, -10).ToString(), Obj("Bomb(Clone)").transform.position.ToString());
            Assert.Null(Obj("Rope"));
            Assert.Null(Obj("Food1").GetComponent<FixedJoint>());
            Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY,
                Obj("PlatePiece").GetComponent<Rigidbody>().constraints);
            g.Run("tap Sphere");
            Assert.Null(Obj("Sphere"));
            Assert.Null(Obj("Food2").GetComponent<FixedJoint>());
            Assert.Contains("sound play DinoTap", g.Run("tap Dino\nwait 0.1"));
            Assert.Equal("tap", Clip("Dino"));
        }
    }

    [Fact]
    public void PlatePieceBreaksOnlyInItsOwnRegion()
    {
        // The piece stands at (100, -50), 100 wide: (140, -90) is right of its rising diagonal,
        // (60, -10) above it; (60, -90) is left of its falling one, (140, -10) above it.
        int[] type = { 1, 3, 2, 4, 5 };
        string[] inside = { "140 -90", "60 -10", "60 -90", "140 -10", null };
        string[] outside = { "60 -10", "140 -90", "140 -10", "60 -90", "100 -50" };
        // Each type gets a fresh level: a tap outside the type's region must leave the piece and
        // one inside must break it; type 5 has no inside point, and even the centre (100, -50)
        // leaves it whole.
        for (int i = 0; i < type.Length; i++)
            using (Game g = Playing())
            {
                g.Frames(1);
                // Set after the first frame, by which time the piece's Start has already run.
                Game.Get<PlateCheck>("PlatePiece").mType = type[i];
                g.Run("tap " + outside[i]);
                Assert.NotNull(Obj("PlatePiece"));
                if (inside[i] == null) continue;
                g.Run("tap " + inside[i]);
                Assert.Null(Obj("PlatePiece"));
            }
    }

    [Fact]
    public void LevelShowsItsIntrosLeavesAndFitsTheScreen()
    {
        // Takes the first seed whose System.Random gives 0 or 1 as its first draw in [0, 5); the
        // stub's Random.seed builds a System.Random from the seed, so the level's draws follow it.
        // The second case takes a seed that draws 2 or more; the two are expected to show Leaf2
        // and no Leaf1.
        int seed = Enumerable.Range(0, 50).First(s => new System.Random(s).Next(0, 5) < 2);
        using (Game g = Playing(2, 480, seed, null, 640))
        {
            g.Frames(1);
            ParticleEmitter leaf = Game.Get<ParticleEmitter>("Leaf2(Clone)");
            Assert.Equal(new Vector3(0, 450, 798).ToString(), leaf.transform.position.ToString());
            Assert.Equal(0.1f, leaf.minEmission);
            Assert.Equal(640.5f, Game.Get<exSprite>("bg").width);
            Assert.Equal(640.5f, Game.Get<exSprite>("Ground").width);
            Assert.Equal("bg1", Game.Get<Renderer>("bg").material.mainTexture.name);
            Assert.Equal(10000, Game.Get<WheelCollider>("Wheel").motorTorque);
            Assert.Equal("foodintro", Clip("FoodIntro"));
            Assert.False(Obj("GrassIntro").active);
            float low = 0, high = 0;
            string hand = null;
            // The sign's rotation.z is sampled over 120 frames, 4 s; AboutZ makes it sin(angle /
            // 2), so bounds of 0.014 to 0.016 either side mean a swing of about 1.6° to 1.8° each
            // way.
            for (int i = 0; i < 120; i++)
            {
                g.Frames(1);
                float z = Obj("Sign").transform.rotation.z;
                low = System.Math.Min(low, z);
                high = System.Math.Max(high, z);
                if (i == 90) hand = Clip("HandIntro");
            }
            Assert.InRange(high, 0.014f, 0.016f);
            Assert.InRange(low, -0.016f, -0.014f);
            Assert.Equal("handintro", hand);
            Assert.True(Obj("AvoidIntro").active);
            // About 4 s have passed here; 2.2 s more swaps the avoid intro for the food intro, and
            // by about 7.8 s every intro is hidden.
            g.Run("wait 2.2");
            Assert.False(Obj("AvoidIntro").active);
            Assert.True(Obj("FoodIntro").active);
            g.Run("wait 1.6");
            Assert.False(Obj("FoodIntro").active || Obj("GrassIntro").active || Obj("HandIntro").active);
        }
        using (Game g = Playing(2, 480, Enumerable.Range(0, 50).First(s => new System.Random(s).Next(0, 5) >= 2)))
        {
            g.Frames(1);
            Assert.Null(Obj("Leaf1(Clone)"));
        }
    }

    [Fact]
    public void DinosaurOpensEatsRefusesAndLosesFood()
    {
        using (Game g = Playing())
        {
            // Changed before the first frame, while no level script has yet run Start.
            Game.Data.FoodType = 3;
            g.Frames(1);
            Assert.Equal("food3", Game.SpriteOf("Food1"));
            // (0, -240) is where the gizmo test expects the marker sphere, and a food moved there
            // is eaten, while at (0, -180) the mouth is expected to open.
            Assert.Contains("sound play DinoOpen", g.Run("move Food1 0 -180\nwait 0.1"));
            Assert.Equal("openmouth", Clip("Dino"));
            // After 5.1 s of food held near but not fed, the clip is expected to turn to
            // disapoint.
            g.Run("wait 5.1");
            Assert.Equal("disapoint", Clip("Dino"));
            string o = g.Run("move Food1 0 -240\nwait 0.5");
            Assert.Null(Obj("Food1"));
            Assert.Matches("starteat[\\s\\S]*eat1[\\s\\S]*eat2[\\s\\S]*eat3[\\s\\S]*EatOver", o);
            Assert.Equal("happy", Clip("Dino"));
            g.Run("move Stone 0 -240\nwait 0.1");
            Assert.Null(Obj("Stone"));
            Assert.Equal("unwell", Clip("Dino"));
            g.Run("wait 0.5\nmove Food2 100 -250\nwait 0.1");
            Assert.Equal("disapoint", Clip("Dino"));
            g.Run("wait 0.5\nmove Food2 100 -300\nwait 0.1");
            Assert.NotEqual("disapoint", Clip("Dino"));
            // (160, -250) is where a food is lost to the enemy; EndAfter and the no-food test use
            // the same point.
            o = g.Run("move Food2 160 -250\nwait 0.1");
            Assert.Contains("sound play FoodDis", o);
            Assert.Null(Obj("Food2"));
            Assert.Equal(-280, Obj("Bomb(Clone)").transform.position.y);
            Assert.Empty(Game.Get<Dino>("Dino").FoodList);
        }
    }

    [Fact]
    public void FoodOffTheBottomIsRemoved()
    {
        using (Game g = Playing())
        {
            // -459 lies 32 below -427, the bottom edge of the 854-high screen as the gizmo test
            // draws it.
            g.Run("wait 0.1\nmove Food1 -100 -459\nwait 0.1");
            Assert.Null(Obj("Food1"));
            Assert.Single(Game.Get<Dino>("Dino").FoodList);
        }
    }

    [Fact]
    public void LeftAloneTheDinosaurCyclesItsIdleClips()
    {
        using (Game g = Playing(2, 480, 3))
        {
            string o = g.Run("wait 30");
            Assert.Matches("sound play DinoMf[\\s\\S]*sound stop DinoMf", o);
            Assert.Contains("sound play happy2", o);
        }
    }

    [Fact]
    public void LevelEndScoresUnlocksSavesAndShowsTheResult()
    {
        using (Game g = Playing())
        {
            // 30 frames is 1 s, so both foods eaten give (120 − 1) × 10 + 2 × 200 = 1590, at least
            // four fifths of the best 1600, hence 3 stars.
            g.Frames(30);
            g.Run("move Food1 0 -240\nmove Food2 0 -240");
            g.Frames(1);
            ManageData.LevlelData ld = Game.Data.Map[0].LD[1];
            Assert.Equal((int)((120 - 30 / 30f) * 10 + 400), ld.CurrentScore);
            Assert.Equal(3, ld.Star);
            Assert.Equal(3, Game.Data.Map[0].StarGet);
            Assert.Equal(1, Game.Data.Map[0].LD[3].State);
            Assert.Equal(0, Game.Data.Map[0].LD[4].State);
            // The result scene must not load within 2.9 s of the end, but must within 3.6 s.
            Assert.DoesNotContain("scene level", g.Run("wait 2.9"));
            string o = g.Run("wait 0.7");
            Assert.Matches("sound stop scebg[\\s\\S]*scene level", o);
            Assert.Contains("DinoMapData_0_LD_1_Star:int=3", File.ReadAllText(g.Prefs));
            // A worse replay keeps the level's best stars and the world's count.
            Assert.Contains("scene sce2", g.Run("wait 2\ntap RetryButton\nwait 0.6"));
            EndAfter(g, 1321);
            Assert.Equal(3, ld.Star);
            Assert.Equal(3, Game.Data.Map[0].StarGet);
        }
    }

    [Fact]
    public void ProgressIsKeptForTheNextRun()
    {
        string prefs;
        using (Game g = Playing()) { g.Run("wait 1\nmove Food1 0 -240\nmove Food2 0 -240\nwait 0.1"); prefs = g.Prefs; }
        using (Game g = new Game(prefs))
        {
            // show prints each named object's state; Level4 open and Level5 locked match LD[3] and
            // LD[4] in the level-end test.
            string o = g.Run("wait 1\ntap boxplay\nwait 0.1\ntap MapSel1\nwait 0.1\nshow Level2/LevelRank\nshow Level4\nshow Level5");
            Assert.Contains("LevelRank active=True position=(-50.0, 160.0, -1.0) scale=(1.0, 1.0, 1.0) rotation=0.0000 sprite=ms_star_3", o);
            Assert.Contains("sprite=ms_level_4_up", o);
            Assert.Contains("sprite=ms_level_lock", o);
        }
    }

    // Ends the level the given frames after it started: one food lost to the enemy, one eaten.
    static void EndAfter(Game g, int frames)
    {
        // Food2 is lost after the first frame and Food1 eaten after frames − 1 more, so the level
        // ends at t = frames / 30 s.
        g.Frames(1);
        g.Run("move Food2 160 -250");
        g.Frames(frames - 1);
        g.Run("move Food1 0 -240");
        g.Frames(1);
    }

    [Fact]
    public void StarsChangeAtFourFifthsThreeFifthsAndHalfTheBest()
    {
        // One food eaten: the best is 120 × 10 + 2 × 200 = 1600, the score (120 - t) × 10 + 200.
        int[] frames = { 359, 361, 1319, 1321, 1799, 1801 };
        int[] stars = { 3, 2, 2, 1, 1, 0 };
        // Four fifths, three fifths and half of 1600 are 1280, 960 and 800; 359 frames give t ≈
        // 11.97 s and 1280.3, 361 give 1279.7, and the other pairs straddle 960 and 800 the same
        // way.
        for (int i = 0; i < frames.Length; i++)
            using (Game g = Playing())
            {
                EndAfter(g, frames[i]);
                Assert.Equal(stars[i], Game.Data.Map[0].LD[1].Star);
            }

    }

    [Fact]
    public void NoFoodEatenScoresNothingAndFails()
    {
        using (Game g = Playing(3))
        {
            g.Run("wait 0.1\nmove Stone 0 -240\nmove Food1 160 -250\nmove Food2 160 -250\nwait 0.1");
            Assert.Equal(0, Game.Data.Map[0].LD[2].Star);
            Assert.Equal(0, Game.Data.Map[0].LD[2].CurrentScore);
            Assert.Equal(0, Game.Data.Map[0].LD[3].State);
            // 3.6 s covers the delay before the result scene, which the level-end test finds
            // between 2.9 and 3.6 s.
            g.Run("wait 3.6");
            Assert.Equal("lcf_panel_failed", Game.SpriteOf("LevPanel"));
            Assert.False(Obj("NextButton").active);
            Assert.Equal(0, Obj("RetryButton").transform.position.x);
            Assert.False(Obj("LevSNum2").active);
        }
    }

    [Fact]
    public void WorldsOpenAtTwentyFiveAndFiftyFiveStars()
    {
        string prefs;
        using (Game g = new Game()) { g.Run("wait 1"); prefs = g.Prefs; }
        // Three stars from this level bring world 0 to 22 + 3 = 25.
        Game.Edit(prefs, "DinoMapData_0_StarGet:int=22");
        using (Game g = Playing(2, 480, 1, prefs))
        {
            // Ending 1 frame in scores about (120 − 1/30) × 10 + 200 ≈ 1599.7, three stars.
            EndAfter(g, 1);
            Assert.Equal(1, Game.Data.Map[1].MapState);
            Assert.Equal(new[] { 1, 1, 1, 0 }, Game.Data.Map[1].LD.Take(4).Select(l => l.State));
            Assert.Equal(0, Game.Data.Map[2].MapState);
        }
        // Three stars from level 3 then give 20 + 3 + 32 = 55 over the first two worlds.
        Game.Edit(prefs, "DinoMapData_0_StarGet:int=20", "DinoMapData_1_StarGet:int=32", "DinoMapData_1_MapState:int=2");
        using (Game g = Playing(3, 480, 1, prefs))
        {
            EndAfter(g, 1);
            Assert.Equal(1, Game.Data.Map[2].MapState);
            Assert.Equal(1, Game.Data.Map[2].LD[2].State);
        }
    }

    [Fact]
    public void MenuAndReplayButtonsLeaveTheLevel()
    {
        using (Game g = Playing())
        {
            g.Frames(1);
            Assert.Contains("sound play button", g.Run("down MenuButton\nwait 0.1"));
            Assert.Equal("info_btn_menu_down", Game.SpriteOf("MenuButton"));
            Assert.Matches("sound stop scebg[\\s\\S]*scene smalllevel", g.Run("up"));
        }
        using (Game g = Playing())
        {
            g.Run("down ReplayButton\nwait 0.1");
            Assert.Equal("info_btn_retry_down", Game.SpriteOf("ReplayButton"));
            Assert.Matches("sound stop scebg[\\s\\S]*scene sce2", g.Run("up"));
        }
    }

    [Fact]
    public void ResultScreenShowsStarsScoresAndAsksForARating()
    {
        using (Game g = Playing())
        {
            // Both foods are eaten 0.1 s in; frames then run until the result scene loads, plus
            // one so its scripts start.
            g.Run("wait 0.1\nmove Food1 0 -240\nmove Food2 0 -240");
            while (!g.Log.Contains("scene level")) g.Frames(1);
            string o = g.Frames(1);
            Assert.Contains("sound play LevelCompelte", g.Log);
            Assert.Contains("sound play star", o);
            Assert.Equal("lcf_panel_win", Game.SpriteOf("LevPanel"));
            Assert.Equal("nums1_0nums1_2nums1_1", Game.SpriteOf("LevNum1") + Game.SpriteOf("LevNum2") + Game.SpriteOf("LevMNum"));
            Assert.True(Obj("LevStar1").active);
            Assert.False(Obj("LevStar2").active);
            Assert.Equal(248, Obj("Bomb(Clone)").transform.position.z);
            string score = Game.Data.Map[0].LD[1].CurrentScore.ToString();
            // Each digit sprite's name past its first six characters is one digit; the score here
            // is four digits, and on a first result the best digits are expected to show the same
            // number.
            Assert.Equal(score, string.Concat(Enumerable.Range(1, 4).Select(i => Game.SpriteOf("LevSNum" + i).Substring(6))));
            Assert.Equal(score, string.Concat(Enumerable.Range(1, 4).Select(i => Game.SpriteOf("LevBNum" + i).Substring(6))));
            Assert.True(Obj("NextButton").active);
            // A LevMenu tap right after the result appears is expected to leave nothing; after 1 s
            // the third star shows and the next tap brings up the rating dialog.
            Assert.DoesNotContain("scene", g.Run("tap LevMenu"));
            o = g.Run("wait 1");
            Assert.True(Obj("LevStar3").active);
            Assert.Contains("sound play ShotPs", o);
            Assert.True(Game.Get<ParticleEmitter>("Particle System Left").emit);
            g.Run("tap LevMenu");
            Assert.True(Obj("RateMan").active && Obj("ButtonYes").active);
            // bg sits at z 120 behind the rating dialog and at 800 once it is declined, as the
            // decline case checks.
            Assert.Equal(120, Obj("bg").transform.position.z);
            Assert.Contains("sound play button", g.Run("down ButtonYes"));
            Assert.Equal(1.1f, Obj("ButtonYes").transform.localScale.x);
            Assert.Contains("activity StartRateDlg(10000)", g.Run("up"));
            Assert.Equal(1, Game.Data.bRate);
            Assert.False(Obj("RateMan").active);
            Assert.Contains("scene smalllevel", g.Run("wait 0.1\ntap LevMenu\nwait 0.1"));
            Assert.Equal(2, Game.Data.RateCount);
        }
    }

    // The result screen of a level, opened straight from the data.
    static Game Result(int map, int level, int stars, System.Action<ManageData> edit = null)
    {
        // Waits 1 s so the MapData object exists, applies the edit, points the data at the level,
        // then loads the result scene without playing.
        Game g = new Game();
        g.Run("wait 1");
        if (edit != null) edit(Game.Data);
        Game.Data.CurrentMap = map;
        Game.Data.CurrentLevel = level;
        Game.Data.Map[map].LD[level].Star = stars;
        // LoadLevel only records the name; World.Frame builds the scene at the end of the next
        // frame, inside the wait below.
        Application.LoadLevel("level");
        g.Run("wait 2");
        return g;
    }

    [Fact]
    public void ResultButtonsGoOnRetryOrDecline()
    {
        using (Game g = Result(0, 1, 1))
        {
            g.Run("tap NextButton\nwait 0.6");
            Assert.Equal(2, Game.Data.CurrentLevel);
            Assert.Contains("scene sce3", g.Log);
        }
        using (Game g = Result(0, 1, 1))
        {
            Assert.Contains("scene sce2", g.Run("tap RetryButton\nwait 0.6"));
        }
        using (Game g = Result(0, 1, 1, gd => gd.Map[1].MapState = 1))
        {
            Assert.Contains("scene biglevel", g.Run("tap NextButton\nwait 0.1"));
            Assert.Equal(1, Game.Data.CurrentMap);
        }
        using (Game g = Result(0, 11, 1, gd => gd.Map[1].LD[0].State = 1))
        {
            Assert.Contains("scene biglevel", g.Run("tap NextButton\nwait 0.1"));
            Assert.Equal(1, Game.Data.CurrentMap);
            Assert.Equal(0, Game.Data.CurrentLevel);
        }
        using (Game g = Result(0, 1, 0))
        {
            g.Run("tap LevMenu\ntap ButtonNO\nwait 0.1");
            Assert.False(Obj("RateMan").active);
            Assert.Equal(0, Game.Data.bRate);
            Assert.Equal(800, Obj("bg").transform.position.z);
        }
    }

    [Fact]
    public void GizmosDrawTheScreenBorderAndTheMarker()
    {
        using (Game g = Playing())
        {
            string o = g.Run("gizmos");
            // Seven red lines; the border's corners come from the 480 by 854 screen: x ±240, and y
            // −427 at the bottom.
            Assert.Equal(7, System.Text.RegularExpressions.Regex.Matches(o, "gizmo line .* RGBA\\(1.000, 0.000, 0.000, 1.000\\)").Count);
            Assert.Contains("gizmo line (-240.0, -427.0, 2.0) (240.0, -427.0, 2.0)", o);
            Assert.Contains("gizmo line (240.0, 277.0, 2.0) (-240.0, 277.0, 2.0)", o);
            Assert.Contains("gizmo sphere (0.0, -240.0, 0.0) radius 5", o);
        }
    }
}
