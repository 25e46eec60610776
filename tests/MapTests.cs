/*
 * Drives the world-select screen, the level-select screen and the intro with scripted taps,
 * swipes, presses and waits. Each test then checks sprite names, positions, saved map data, and
 * the scene, sound and host-activity lines that each script writes to its output. Every test
 * starts from Opened, which runs a first game to get a prefs file of defaults, optionally rewrites
 * keys in it, then starts a second game on that file at a chosen screen width. The static lookups
 * Game.Get, Game.SpriteOf and Game.Data are only called while the game owned by the using block is
 * still alive.
 */
using UnityEngine;
using Xunit;

public class MapTests
{
    // A run that has written the defaults, edited as given, then opened at the start menu.
    static Game Opened(int width = 480, params string[] edits)
    {
        string prefs;
        // The path is kept outside the using block, so the first game is disposed before its prefs
        // file is edited and reopened.
        using (Game first = new Game()) { first.Run("wait 1"); prefs = first.Prefs; }
        // With no edits the second game reads the plain defaults that the first run wrote.
        if (edits.Length > 0) Game.Edit(prefs, edits);
        Game g = new Game(prefs, width);
        // One second is enough to get past the splash to the start menu, as the start-up test in
        // MenuTests checks.
        g.Run("wait 1");
        return g;
    }

    static float X(string name) { return Game.Get<Transform>(name).position.x; }
    /// <summary>
    /// Transform.Find only searches under the given parent, so same-named children such as
    /// LevelRank or LockAnimal under each Level button are told apart.
    /// </summary>
    static GameObject Child(string parent, string name) { return Game.Get<Transform>(parent).Find(name).gameObject; }

    [Fact]
    public void WorldSelectShowsStarsSnapsAndOpensWorlds()
    {
        using (Game g = Opened())
        {
            string o = g.Run("tap boxplay\nwait 0.1");
            // The three lines must appear together and in this order: the previous activity call
            // ends, the world-select scene loads, then StartAd(2) is called.
            Assert.Contains("activity EndAd()\nscene biglevel\nactivity StartAd(2)", o);
            Assert.Equal(0, X("ManageMap"));
            Assert.Equal("nums3_0", Game.SpriteOf("GNum3"));
            Assert.Equal("nums3_1nums3_0nums3_8", Game.SpriteOf("TNum1") + Game.SpriteOf("TNum2") + Game.SpriteOf("TNum3"));
            // With defaults only world 1 has MapState 2, so world 2 shows the lock texture, hides
            // its star digits and keeps Lock2 visible, while world 1 shows its digits.
            Assert.Equal("LockSel2", Game.Get<Renderer>("MapSel2").material.mainTexture.name);
            Assert.False(Game.Get<Transform>("GSel2Num1").gameObject.active);
            Assert.True(Game.Get<Transform>("GSel1Num1").gameObject.active);
            Assert.True(Game.Get<Transform>("Lock2").gameObject.active);
            // A 60-pixel swipe to the left plays the button sound and, once the wait ends, leaves
            // the strip one world step over at -380. Swiping back returns it to 0.
            Assert.Contains("sound play button", g.Run("swipe -60\nwait 1"));
            Assert.Equal(-380, X("ManageMap"));
            g.Run("swipe 60\nwait 1");
            Assert.Equal(0, X("ManageMap"));
            Assert.Equal(1f, Game.Get<Transform>("MapSel1").localScale.x);
            g.Run("tap MapSel2\nwait 0.1");
            // Tapping a locked world only plays the lock animation.
            Assert.True(Game.Get<exSpriteAnimation>("Lock2").IsPlaying());
            // Tapping world 1 opens level select and stores its index, 0, as CurrentMap.
            Assert.Contains("scene smalllevel", g.Run("tap MapSel1\nwait 0.1"));
            Assert.Equal(0, Game.Data.CurrentMap);
            // Each back tap goes up one screen: level select, then world select, then the start
            // menu.
            Assert.Contains("scene biglevel", g.Run("tap back\nwait 0.1"));
            Assert.Contains("scene start", g.Run("tap back\nwait 0.1"));
        }
    }

    [Fact]
    public void WorldInStateOnePlaysItsUnlock()
    {
        // World 2 is given MapState 1 and 4 stars, which makes opening world select play its
        // unlock sequence.
        using (Game g = Opened(480, "DinoMapData_1_MapState:int=1", "DinoMapData_1_StarGet:int=4"))
        {
            Assert.Contains("sound play unlocklevel", g.Run("tap boxplay\nwait 0.1"));
            Assert.Equal(1, Game.Data.CurrentMap);
            // The strip opens centred on the world being unlocked (index 1), one step over at
            // -380.
            Assert.Equal(-380, X("ManageMap"));
            // Taps during the unlock do not change the scene.
            Assert.DoesNotContain("scene", g.Run("tap MapSel2\nwait 1"));
            // About one second in, the lock is partly faded.
            Assert.InRange(Game.Get<Renderer>("Lock2").material.color.a, 0.3f, 0.6f);
            // At about 2.1 seconds the sequence fires: the ShotPs sound plays, the texture swaps
            // to map2, the particle emitter starts and the lock is hidden.
            Assert.Contains("sound play ShotPs", g.Run("wait 1.1"));
            Assert.Equal("map2", Game.Get<Renderer>("MapSel2").material.mainTexture.name);
            Assert.True(Game.Get<ParticleEmitter>("Particle System Right B21").emit);
            Assert.False(Game.Get<Transform>("Lock2").gameObject.active);
            g.Run("wait 2.1");
            Assert.Equal(1f, Game.Get<Renderer>("MapSel2").material.color.a);
            // Once the fade ends, the world is saved as MapState 2 and its star digit shows the
            // edited 4, so a tap now opens its levels.
            Assert.Equal(2, Game.Data.Map[1].MapState);
            Assert.Equal("nums4_4", Game.SpriteOf("GSel2Num2"));
            Assert.Contains("scene smalllevel", g.Run("tap MapSel2\nwait 0.1"));
            Assert.Equal(1, Game.Data.CurrentMap);
        }
    }

    [Fact]
    public void LevelSelectShowsLevelsAndOpensThem()
    {
        // Level keys are indexed from 0 but buttons are named from 1, so the LD_1 edit shows on
        // Level2 and the LD_2 edit shows on Level3.
        using (Game g = Opened(480, "DinoMapData_0_StarGet:int=7", "DinoMapData_0_LD_1_Star:int=2", "DinoMapData_0_LD_2_State:int=2"))
        {
            Assert.Contains("scene smalllevel\nactivity StartAd(1)", g.Run("tap boxplay\nwait 0.1\ntap MapSel1\nwait 0.1"));
            // The first two digits show the edited StarGet of 7 as 0 and 7.
            Assert.Equal("nums3_0nums3_7nums3_3nums3_6", Game.SpriteOf("GNum1") + Game.SpriteOf("GNum2") + Game.SpriteOf("TNum1") + Game.SpriteOf("TNum2"));
            Assert.Equal("ms_level_map1", Game.SpriteOf("map"));
            Assert.Equal("ms_level_1_up", Game.SpriteOf("Level1"));
            Assert.Equal("ms_level_3_down", Game.SpriteOf("Level3"));
            Assert.Equal("ms_level_lock", Game.SpriteOf("Level4"));
            Assert.False(Child("Level1", "LockAnimal").active);
            // Level4 is locked by default, so tapping it plays its LockAnimal animation.
            g.Run("tap Level4");
            Assert.True(Child("Level4", "LockAnimal").GetComponent<exSpriteAnimation>().IsPlaying());
            // The press alone plays the sound and shows the down sprite. Only the release acts: it
            // stops the menu music, stores CurrentLevel 1 and points the splash loader at sce2.
            Assert.Contains("sound play button", g.Run("down Level2"));
            Assert.Equal("ms_level_2_down", Game.SpriteOf("Level2"));
            Assert.Contains("sound stop start", g.Run("up"));
            Assert.Equal(1, Game.Data.CurrentLevel);
            Assert.Equal("sce2", Game.Get<SplashScreen>("Main Camera").levelToLoad);
            Assert.Contains("activity EndAd()\nscene biglevel", g.Run("tap back\nwait 0.1"));
            // Level1 goes through the intro scene rather than straight to a level.
            Assert.Contains("scene intro", g.Run("tap MapSel1\nwait 0.1\ntap Level1\nwait 0.1"));
        }
    }

    [Fact]
    public void LevelRankShowsTheStarsGot()
    {
        using (Game g = Opened(480, "DinoMapData_0_LD_1_Star:int=1", "DinoMapData_0_LD_2_Star:int=3", "DinoMapData_0_LD_3_Star:int=4"))
        {
            g.Run("tap boxplay\nwait 0.1\ntap MapSel1\nwait 0.1");
            string[] got = new string[4];
            for (int i = 0; i < 4; i++) got[i] = Game.SpriteOf(Child("Level" + (i + 1), "LevelRank"));
            // Level1 keeps its unedited rank, Levels 2 and 3 show 1 and 3 stars, and Level4,
            // stored with 4, expects ms_star_0.
            Assert.Equal(new[] { "ms_star_0", "ms_star_1", "ms_star_3", "ms_star_0" }, got);
        }
    }

    [Fact]
    public void IntroSlidesThenStartsTheFirstLevel()
    {
        using (Game g = Opened())
        {
            Assert.Contains("scene intro\nactivity StartAd(2)", g.Run("tap boxplay\nwait 0.1\ntap MapSel1\nwait 0.1\ntap Level1\nwait 0.1"));
            g.Run("down ButtonNext");
            Assert.Equal("com_btn_next_down", Game.SpriteOf("ButtonNext"));
            // Half a second after release the background is mid-slide. After one more second it
            // rests at -600.
            g.Run("up\nwait 0.5");
            Assert.InRange(X("ManBg"), -599, -1);
            g.Run("wait 1");
            Assert.Equal(-600, X("ManBg"));
            // CurrentLevel is set to 5 so the last Next tap can be seen resetting it to 0 before
            // loading sce1.
            Game.Data.CurrentLevel = 5;
            string o = g.Run("tap ButtonNext");
            Assert.Contains("sound stop start", o);
            Assert.Contains("activity EndAd()", o);
            Assert.Equal(0, Game.Data.CurrentLevel);
            Assert.Equal("sce1", Game.Get<SplashScreen>("Main Camera").levelToLoad);
        }
    }

    [Fact]
    public void IntroOnAWideScreenAndSkip()
    {
        using (Game g = Opened(640))
        {
            g.Run("tap boxplay\nwait 0.1\ntap MapSel1\nwait 0.1\ntap Level1\nwait 0.1");
            // At width 640 the second background starts at 640.5 and one slide ends at -640.5, so
            // the slide distance follows the screen width.
            Assert.Equal(640.5f, X("bg1"));
            g.Run("tap ButtonNext\nwait 1.5");
            Assert.Equal(-640.5f, X("ManBg"));
            g.Run("down ButtonSkip");
            // Pressing Skip changes only its own sprite; Next stays up.
            Assert.Equal("com_btn_skip_down", Game.SpriteOf("ButtonSkip"));
            Assert.Equal("com_btn_next_up", Game.SpriteOf("ButtonNext"));
            // CurrentMap is set to 1 so the release can be seen resetting it to 0 before sce1
            // loads.
            Game.Data.CurrentMap = 1;
            Assert.Contains("activity EndAd()", g.Run("up"));
            Assert.Equal(0, Game.Data.CurrentMap);
            Assert.Equal("sce1", Game.Get<SplashScreen>("Main Camera").levelToLoad);
        }
    }

    [Fact]
    public void StripTakesATinyDragAsAPressAndALongOneAsOneWorld()
    {
        using (Game g = Opened())
        {
            // Even a 500-pixel swipe moves the strip by only one world, to -380.
            g.Run("tap boxplay\nwait 0.1\nswipe -500\nwait 1");
            Assert.Equal(-380, X("ManageMap"));
            g.Run("swipe 60\nwait 1");
            // After swiping back to world 1, a 4-pixel drag counts as a tap and opens its levels.
            Assert.Contains("scene smalllevel", g.Run("swipe 4\nwait 0.1"));
        }
    }
}
