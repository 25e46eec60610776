/*
 * Checks the start menu together with the Sound and ManageData objects. It covers the first run
 * writing default prefs, later runs reading edited ones, the sound, music, food, share, more-games
 * and exit buttons, and Sound and ManageData methods called directly. Tests either start a fresh
 * game, which writes its own defaults, or take the defaults file from Defaults and edit keys
 * before a second game reads it. Game.Data is the live data object, and some tests set its fields
 * directly to prepare a case before a tap or call.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // A finished first run: the prefs file holds the defaults.
    static string Defaults()
    {
        // The game is disposed on return, so the caller can edit the file before another game
        // opens it.
        using (Game g = new Game()) { g.Run("wait 1"); return g.Prefs; }
    }

    [Fact]
    public void StartUpWritesDefaultsAndLaterRunsReadThem()
    {
        string prefs;
        using (Game g = new Game())
        {
            g.Run("wait 1");
            // The pattern lets the splash and start scene lines be separated by any number of
            // lines, including line breaks.
            Assert.Matches("scene splash[\\s\\S]*scene start", g.Log);
            prefs = g.Prefs;
        }
        string text = File.ReadAllText(prefs);
        // Prefs lines have the form key:type=value. By default world 0 is open with MapState 2,
        // worlds 1 and 2 are 0, world 0 has LD_2 open but LD_3 closed, and level names run up to
        // sce36 at world 2, level 11.
        foreach (string line in new[] { "DinoMapData:int=1", "DinoMapData_0_MapState:int=2", "DinoMapData_1_MapState:int=0",
            "DinoMapData_2_MapState:int=0", "DinoMapData_0_LD_2_State:int=1", "DinoMapData_0_LD_3_State:int=0",
            "DinoMapData_1_LD_0_State:int=0", "DinoMapData_0_LD_0_LevelName:string=sce1", "DinoMapData_2_LD_11_LevelName:string=sce36" })
            Assert.Contains(line, text);
        Game.Edit(prefs, "DinoMapData_FoodType:int=2");
        // A new game must read the edited FoodType back from the file, not the default.
        using (Game g = new Game(prefs)) Assert.Contains("FoodType=2", g.Run("wait 1\nshow MapData"));
    }

    [Fact]
    public void StartMenuShowsStarsSettingsFoodAndMusic()
    {
        string prefs = Defaults();
        Game.Edit(prefs, "DinoMapData_0_StarGet:int=12", "DinoMapData_EnableSound:int=0");
        using (Game g = new Game(prefs))
        {
            g.Run("wait 0.6");
            // A StarGet of 12 shows as the digits 1 and 2, and the unused third digit is hidden.
            Assert.Equal("nums4_1", Game.SpriteOf("StarNum1"));
            Assert.Equal("nums4_2", Game.SpriteOf("StarNum2"));
            Assert.False(Game.Get<exSprite>("StarNum3").gameObject.active);
            // With EnableSound at 0 the SoundButton shows its down sprite, while the MusicButton
            // stays up.
            Assert.Equal("m_btn_BGM_down", Game.SpriteOf("SoundButton"));
            Assert.Equal("m_btn_soundeffect_up", Game.SpriteOf("MusicButton"));
            Assert.True(Game.Get<exSpriteAnimation>("FoodAnim").IsPlaying("food1"));
            g.Run("wait 1");
            // The food tip plays about 1.6 seconds in and is hidden by about 2.7 seconds.
            Assert.True(Game.Get<exSpriteAnimation>("FoodTips").IsPlaying("tips"));
            g.Run("wait 1.1");
            Assert.False(Game.Get<exSpriteAnimation>("FoodTips").gameObject.active);
            // The menu music must start exactly once over the whole run and must loop.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(g.Log, "sound play start"));
            Assert.True(Game.Get<AudioSource>("start(Clone)").loop);
        }
    }

    [Fact]
    public void SoundButtonGatesTheSoundEffects()
    {
        using (Game g = new Game())
        {
            g.Run("wait 1");
            // The toggle's own click still sounds, but after it EnableSound is 0 and the BoxMore
            // tap is silent until the toggle is tapped again.
            Assert.Contains("sound play button", g.Run("tap SoundButton"));
            Assert.Equal(0, Game.Data.EnableSound);
            Assert.Equal("m_btn_BGM_down", Game.SpriteOf("SoundButton"));
            Assert.DoesNotContain("sound play button", g.Run("tap BoxMore"));
            g.Run("tap SoundButton");
            Assert.Equal(1, Game.Data.EnableSound);
            Assert.Contains("sound play button", g.Run("tap BoxMore"));
        }
    }

    [Fact]
    public void MusicButtonStopsAndRestartsTheMenuMusic()
    {
        using (Game g = new Game())
        {
            g.Run("wait 1");
            // Each tap flips EnableMusic and stops or restarts the looping start clip.
            Assert.Contains("sound stop start", g.Run("tap MusicButton"));
            Assert.Equal(0, Game.Data.EnableMusic);
            Assert.Contains("sound play start", g.Run("tap MusicButton"));
            Assert.Equal(1, Game.Data.EnableMusic);
        }
    }

    [Fact]
    public void FoodAnimCyclesTheFood()
    {
        using (Game g = new Game())
        {
            g.Run("wait 2");
            Assert.Contains("sound play button", g.Run("down FoodAnim"));
            // The press plays the click and scales FoodAnim up to 1.1. The release changes the
            // food.
            Assert.Equal(1.1f, Game.Get<FoodClick>("FoodAnim").transform.localScale.x);
            g.Run("up");
            Assert.Equal(2, Game.Data.FoodType);
            Assert.Equal("food2_3", Game.SpriteOf("FoodAnim"));
            // Food cycles 1 to 2 to 3 and wraps back to 1, so two more taps after reaching 2 end
            // on 1.
            g.Run("tap FoodAnim\ntap FoodAnim");
            Assert.Equal(1, Game.Data.FoodType);
        }
    }

    [Fact]
    public void MenuCallsTheHostActivity()
    {
        using (Game g = new Game())
        {
            g.Run("wait 1");
            Assert.Contains("activity StartAd(2)", g.Log);
            Assert.Contains("sound play button", g.Run("down BoxMore"));
            Assert.Equal("m_btn_moregame_down", Game.SpriteOf("MoreGame"));
            Assert.Contains("activity gaShowMoreGame()", g.Run("up"));
            Assert.Equal("m_btn_moregame_up", Game.SpriteOf("MoreGame"));
            Assert.Contains("activity ShareApp()", g.Run("tap BoxShare"));
            // After the tap the share button is back in state 0.
            Assert.Equal(0, Game.Get<ButtonMy>("ShareButton").state);
            // The food is advanced to 2 first so the save on exit can be seen in the file.
            g.Run("wait 1\ntap FoodAnim");
            Assert.Contains("activity adsplashActivty()", g.Run("tap BoxExit"));
            // Exit calls the host activity, clears the live data and writes the prefs file.
            Assert.Null(Game.Data);
            Assert.Contains("DinoMapData_FoodType:int=2", File.ReadAllText(g.Prefs));
            Assert.Contains("activity EndAd()", g.Quit());
        }
    }

    [Fact]
    public void SoundPlaysByItsFlagsOnceMapDataIsFound()
    {
        using (Game g = new Game())
        {
            Sound sd = Game.Get<Sound>("ManSound");
            sd.PlaySource("button");
            // Before the first wait the data object is not yet found, and a play request logs
            // nothing.
            Assert.DoesNotContain("sound play", g.Log);
            g.Run("wait 0.1");
            Game.Data.EnableSound = 0;
            // With EnableSound 0, button with mode 1 stays silent while looping scebg with mode 2
            // plays. Once EnableMusic is also 0, start with mode 2 stays silent.
            sd.PlaySource("button", false, 1);
            sd.PlaySource("scebg", true, 2);
            Game.Data.EnableMusic = 0;
            sd.PlaySource("start", true, 2);
            Assert.DoesNotContain("sound play button", g.Log);
            Assert.DoesNotContain("sound play start", g.Log);
            Assert.Contains("sound play scebg", g.Log);
        }
    }

    [Fact]
    public void SoundFindsAndStopsByClipName()
    {
        using (Game g = new Game())
        {
            g.Run("wait 0.1");
            Sound sd = Game.Get<Sound>("ManSound");
            sd.PlaySource("button");
            sd.PlaySource("fall2", true);
            // fall2 is started twice as a loop, so StopPlay must stop two sources and log two stop
            // lines.
            sd.PlaySource("fall2", true);
            Assert.True(sd.isPlaying("button"));
            // By 1.1 seconds the one-shot button clip has ended while the looping clip continues.
            g.Run("wait 1.1");
            Assert.False(sd.isPlaying("button"));
            Assert.True(sd.isPlaying("fall2"));
            g.Run("wait 0.1");
            sd.StopPlay("fall2");
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(g.Log, "sound stop fall2").Count);
            Assert.False(sd.isPlaying("fall2"));
        }
    }

    [Fact]
    public void UnlockLevelKeepsThreeUnstarredLevelsOpen()
    {
        using (Game g = new Game())
        {
            g.Run("wait 0.1");
            ManageData gd = Game.Data;
            // With no stars, unlocking from level 0 leaves level 3 closed.
            gd.UnlockLevel(0, 0);
            Assert.Equal(0, gd.Map[0].LD[3].State);
            gd.Map[0].LD[0].Star = 2;
            // After level 0 gets 2 stars, unlocking from level 5 opens level 5 only. Levels 3 and
            // 6 stay closed.
            gd.UnlockLevel(0, 5);
            Assert.Equal(0, gd.Map[0].LD[3].State);
            Assert.Equal(1, gd.Map[0].LD[5].State);
            Assert.Equal(0, gd.Map[0].LD[6].State);
            // A world index of 3 has to return without throwing for the test to pass.
            gd.UnlockLevel(3, 0);
        }
    }

    [Fact]
    public void StoredWorldOutsideTheThreeIsClamped()
    {
        string prefs = Defaults();
        // Both 3, one past the last world, and -1 must read back as world 0.
        foreach (int stored in new[] { 3, -1 })
        {
            Game.Edit(prefs, "DinoMapData_CurrentMap:int=" + stored);
            using (Game g = new Game(prefs)) { g.Run("wait 0.1"); Assert.Equal(0, Game.Data.CurrentMap); }
        }
    }
}
