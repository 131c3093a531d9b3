/*
 * Fifteen scenario tests walk through the game as a player would, each on a reset engine with a
 * freshly started host: loading, menu, sound, level select, lives, controls, diamonds, death,
 * victory, pause, props, tips, ads and quitting. Asserts read scene objects by the names Scenes
 * gives them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : GameTest
{
    [Fact]
    public void Job01_Loading()
    {
        // Loading's delay is 2 s, so the scene is still Loading at 1.9 s and Main at 2.1 s.
        Run("wait 1.9");
        Assert.Equal("Loading", Scene);
        Run("wait 0.2");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void Job02_MainMenu()
    {
        // With iscurDay still false, the stored 20 lives are expected to show as 60. RuleTests
        // sets iscurDay first and expects 20.
        PlayerPrefs.SetInt("lifeKey", 20);
        Run("wait 2.1");
        Assert.Equal("60", TextOf("LifeText"));
        Run("tap Start");
        Assert.True(Shown("LevelSelect"));
        Run("tap Close", "tap Life");
        Assert.True(Shown("LifeShop"));
    }

    [Fact]
    public void Job03_Sound()
    {
        Run("wait 2.1", "tap Life");
        // The Life tap gives the only sound so far. While muted, the Mute and Close taps add none;
        // after unmuting, the Mute and Start taps add one each.
        Assert.Equal(new[] { "CLICK" }, Sounds);
        Run("tap Mute", "tap Close");
        Assert.Single(Sounds);
        Assert.Equal(1, PlayerPrefs.GetInt("musicKey", 0));
        Assert.Equal("SoundOff", GameObject.Find("Mute").GetComponent<Image>().sprite.name);
        Run("tap Mute", "tap Start");
        Assert.Equal("SoundOn", GameObject.Find("Mute").GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { "CLICK", "CLICK", "CLICK" }, Sounds);
    }

    [Fact]
    public void Job04_LevelSelect()
    {
        // Level 1 is saved with 2 stars. Its lock is hidden and its star shows 2stars, while level
        // 2 stays locked and shows no star.
        Data.saveCurlvlStar(1, 2);
        Run("wait 2.1", "tap Start");
        var first = GameObject.Find("Level1").transform;
        Assert.Equal("01", first.GetChild(0).GetComponent<Text>().text);
        Assert.False(first.GetChild(1).gameObject.activeInHierarchy);
        Assert.Equal("2stars", first.GetChild(2).GetComponent<Image>().overrideSprite.name);
        var second = GameObject.Find("Level2").transform;
        Assert.True(second.GetChild(1).gameObject.activeInHierarchy);
        Assert.False(second.GetChild(2).gameObject.activeInHierarchy);
        Run("tap Right");
        Assert.Equal("20", GameObject.Find("Level10").transform.GetChild(0).GetComponent<Text>().text);
        Run("tap Close");
        Assert.False(Shown("LevelSelect"));
    }

    [Fact]
    public void Job05_PlayLevel()
    {
        ToLevel1();
        Assert.Equal("_1", Scene);
        // Starting a level costs 6 of the 60 lives, leaving 54.
        Assert.Equal(54, Data.curLife);
    }

    [Fact]
    public void Job06_LifeShop()
    {
        Run("wait 2.1", "tap Life", "tap GetLife");
        // GetLife adds 60 to the 60 lives and closes the shop.
        Assert.Equal(120, Data.curLife);
        Assert.Equal("120", TextOf("LifeText"));
        Assert.False(Shown("LifeShop"));
        Run("tap Life", "tap Close");
        Assert.False(Shown("LifeShop"));
    }

    [Fact]
    public void Job07_LevelScreen()
    {
        ToLevel1();
        Assert.Equal(1.5f, GameObject.Find("Map_1").transform.localScale.x);
        Assert.True(Shown("Skip"));
        Assert.Equal("Swap to move the other runner", TextOf("Hint"));
        Assert.Equal(new[] { "1", "1", "1" }, new[] { TextOf("TaskRed"), TextOf("TaskBlue"), TextOf("TaskGreen") });
        Assert.Equal(PlayerType.BLUE, UI.curPlayer.playerType);
        // Blue is the first runner and the background takes the blue tint. Job08 checks the red
        // tint after a swap.
        Assert.Equal("RGBA(0.400, 0.600, 1.000, 1.000)", UI.BG.color.ToString());
        Assert.True(BannerShown());
        Run("tap PauseButton", "tap Home");
        Assert.False(BannerShown());
    }

    static bool BannerShown() => (bool)typeof(SDKManager).GetField("IsUpdateShowBanner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(SDKManager.Instance);

    [Fact]
    public void Job08_Controls()
    {
        ToLevel1();
        var blue = UI.playerBlue;
        Run("press Left", "wait 0.1");
        // Holding Left moves blue at 3 units a second to the left and flips the sprite child to x
        // -1. The level clock starts with this first move.
        Assert.Equal(new Vector2(-3, 0), blue.rigidbody2.velocity);
        Assert.True(Playing("PlayerBlue", "BLUERUN"));
        Assert.Equal(-1, blue.transform.GetChild(0).localScale.x);
        Assert.True(UI.GetComponent<LevelStar>().onStart);
        Run("press Jump");
        Assert.Equal(5, blue.rigidbody2.velocity.y);
        Run("release Jump", "tap Swap");
        // Left is still held, so after the swap it drives red, which runs while blue goes idle and
        // faces right again.
        Assert.Equal(UI.playerRed, UI.curPlayer);
        Assert.Equal("SwapRed", UI.SwapImage.overrideSprite.name);
        Assert.Equal("RGBA(1.000, 0.400, 0.400, 1.000)", UI.BG.color.ToString());
        Assert.True(Playing("PlayerRed", "REDRUN"));
        Assert.True(Playing("PlayerBlue", "BLUEIDLE"));
        Assert.Equal(1, blue.transform.GetChild(0).localScale.x);
        Run("release Left");
        // Releasing Left reaches RestCurPlayerToIdle through PointerUpTrigger, which stops red.
        Assert.Equal(new Vector2(0, 0), UI.playerRed.rigidbody2.velocity);
        Assert.True(Playing("PlayerRed", "REDIDLE"));
        UI.curPlayer.transform.position = new Vector2(2, 10);
        Run("wait 1");
        Assert.True(GameObject.Find("Main Camera").transform.position.y > 5);
    }

    [Fact]
    public void Job09_Diamonds()
    {
        ToLevel1();
        // Blue, the current runner, cannot take a red diamond, so TaskRed stays at 1.
        Run("touch DiamondRed");
        Assert.Equal("1", TextOf("TaskRed"));
        Run("touch DiamondBlue", "touch DiamondGreen");
        Assert.Equal("0", TextOf("TaskBlue"));
        Assert.False(Shown("DiamondBlue"));
        Assert.False(Shown("GreenTask"));
        Assert.Equal(new[] { "CLICK", "CLICK", "DIAMOND", "DIAMOND" }, Sounds);
    }

    [Fact]
    public void Job10_DeathAndRevive()
    {
        ToLevel1();
        Run("leave Ground");
        UI.curPlayer.transform.position = new Vector2(2, 1);
        Run("touch PlayerRed");
        UI.curPlayer.transform.position = new Vector2(0, -3);
        Run("leave PlayerRed", "touch Death");
        Assert.Equal("LOSE", Sounds[^1]);
        // Death plays LOSE and starts the revive countdown at 8. GiveUp is hidden at first and
        // shown after a 4-second wait.
        Assert.Equal("8", TextOf("Countdown"));
        Assert.False(Shown("GiveUp"));
        Run("wait 4");
        Assert.True(Shown("GiveUp"));
        Run("tap Revive");
        Assert.False(Shown("RevivePanel"));
        Assert.Equal(new Vector2(-2, 0.01f), (Vector2)UI.curPlayer.transform.position);
        Assert.False(UI.curPlayer.isDie);
        Assert.True(UI.GetComponent<LevelStar>().onStart);
        Run("leave Death", "touch Death", "tap GiveUp");
        Assert.True(Shown("LosePanel"));
    }

    [Fact]
    public void Job11_Victory()
    {
        ToLevel1();
        // With its diamond taken, blue at its door plays VicBlue, and VicBlue2 once it leaves.
        Run("touch DiamondBlue", "touch DoorBlue");
        Assert.True(Playing("DoorBlue", "VicBlue"));
        Run("leave DoorBlue");
        Assert.True(Playing("DoorBlue", "VicBlue2"));
        Run("touch DiamondGreen", "touch DoorBlue", "tap Swap", "touch DiamondRed", "touch DoorRed");
        Assert.Equal("VIC", Sounds[^1]);
        // Once every diamond is taken and both runners are at their doors, both runners disappear
        // and red's run door plays, while the panel waits a second.
        Assert.False(Shown("PlayerBlue") || Shown("PlayerRed"));
        Assert.True(Playing("DoorRedRun", "VicRunRed"));
        Assert.False(Shown("VicPanel"));
        Run("wait 1");
        Assert.Equal("3stars", GameObject.Find("Stars").GetComponent<Image>().overrideSprite.name);
        Assert.Equal(TextOf("Time"), TextOf("VicTime"));
        // The quick run earns 3 stars, which are saved for level 1, and level 2 becomes the
        // current level.
        Assert.Equal(3, Data.GetcurlvlStar(1));
        Assert.Equal(2, Data.curLvl);
        Run("tap Next");
        Assert.Equal("_2", Scene);
    }

    [Fact]
    public void Job12_LevelMenu()
    {
        ToLevel1();
        Run("tap PauseButton");
        // Pause sets timeScale to 0, and Resume, Replay and Home each leave it at 1.
        Assert.Equal(0, Time.timeScale);
        Run("tap Resume");
        Assert.Equal(1, Time.timeScale);
        Run("tap PauseButton", "tap Replay");
        // Replay costs another 6 lives, taking 54 to 48.
        Assert.Equal(48, Data.curLife);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        Win();
        Run("tap NextFullLife");
        Assert.Equal("_2", Scene);
        // NextFullLife goes to level 2 and leaves 108 lives, up from 48.
        Assert.Equal(108, Data.curLife);
        Run("tap PauseButton", "tap Home");
        Assert.Equal("Main", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job13_Props()
    {
        ToLevel1();
        Run("touch 1");
        // End 1 sends the runner to Pos2 at (3, 4) with an upward velocity of 2.
        Assert.Equal(new Vector2(3, 4), (Vector2)UI.curPlayer.transform.position);
        Assert.Equal(new Vector2(0, 2), UI.curPlayer.rigidbody2.velocity);
        Run("touch FanWind");
        Assert.True(UI.curPlayer.rigidbody2.velocity.y > 2);
        Run("leave FanWind", "touch LadderStep", "touch Plate2", "wait 1");
        // Plate2 runs the ladder: a second later the runner is about 1 above y 4. Stepping on
        // Plate2 again sends the step back to (7, 0).
        Assert.Equal(1, UI.curPlayer.transform.position.y - 4, 1);
        Run("leave Plate2", "touch Plate2", "wait 2");
        Assert.Equal(new Vector3(7, 0, 0), GameObject.Find("LadderStep").transform.position);
        Run("leave LadderStep", "touch Plate1");
        // Plate1 turns the lamp light on, then the block about a second later, then turns the
        // light off half a second after that.
        Assert.True(Shown("LampLight"));
        Run("wait 1.1");
        Assert.True(Shown("LampBlock"));
        Run("wait 0.5");
        Assert.False(Shown("LampLight"));
    }

    [Fact]
    public void Job14_Tips()
    {
        ToLevel1();
        Run("tap Tips");
        Assert.Equal("Swap to move the other runner", TextOf("TipText"));
        Run("wait 0.7");
        Assert.False(Shown("Tip"));
    }

    [Fact]
    public void Job15_AdsAndQuit()
    {
        ToLevel1();
        Run("tap Skip");
        Assert.Equal("_2", Scene);
        Run("key Escape");
        Assert.True(Host.Quit);
    }
}
