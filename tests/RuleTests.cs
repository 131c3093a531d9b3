/*
 * Rule tests push the game to its edges, each on a reset engine with a started host: life
 * thresholds, page ends, star boundaries, timer ends, colour rules and transporter pairs. Some set
 * state directly between commands.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void LifeIsRefilledOnlyOnTheDaysFirstStart()
    {
        PlayerPrefs.SetInt("lifeKey", 20);
        // With iscurDay already true, the stored 20 lives are shown unchanged.
        Data.iscurDay = true;
        Run("wait 2.1");
        Assert.Equal("20", TextOf("LifeText"));
    }

    [Fact]
    public void TooLittleLifeOpensTheShop()
    {
        Run("wait 2.1");
        // 5 lives are too few to start level 1 and open the shop in Main instead. 6 lives are
        // enough and leave 0, and Replay with 0 lives opens the shop with time still stopped.
        Data.curLife = 5;
        Run("tap Start", "tap Level1");
        Assert.Equal("Main", Scene);
        Assert.True(Shown("LifeShop"));
        Data.curLife = 6;
        Run("tap Close", "tap Level1");
        Assert.Equal(0, Data.curLife);
        Run("tap PauseButton", "tap Replay");
        Assert.Equal("_1", Scene);
        Assert.True(Shown("LifeShop"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ArrowsHideAtEachPageEnd()
    {
        Run("wait 2.1", "tap Start");
        Assert.False(Shown("Left"));
        Assert.True(Shown("Right"));
        Run("tap Right");
        Assert.True(Shown("Left"));
        Assert.False(Shown("Right"));
        Run("tap Left");
        Assert.False(Shown("Left"));
        Assert.Equal("01", GameObject.Find("Level1").GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void GreenCounterIsHiddenOnALevelWithoutGreen()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "_1") Object.Destroy(GameObject.Find("DiamondGreen"));
        };
        ToLevel1();
        Assert.False(Shown("GreenTask"));
        Assert.True(Shown("RedTask"));
    }

    [Fact]
    public void LevelTwentyHasNoSkipAndNoHint()
    {
        Run("wait 2.1");
        SceneManager.LoadScene("_20");
        Run("wait 0.1");
        Assert.False(Shown("Skip"));
        Assert.Equal("", TextOf("Hint"));
    }

    [Fact]
    public void JumpLeavesOnlyFromTheGround()
    {
        ToLevel1();
        // The first jump is expected to give 5 even after leaving Ground, while a second press in
        // the air gives 0.
        Run("leave Ground", "press Jump", "release Jump");
        Assert.Equal(5, UI.curPlayer.rigidbody2.velocity.y);
        UI.curPlayer.rigidbody2.velocity = Vector2.zero;
        Run("press Jump");
        Assert.Equal(0, UI.curPlayer.rigidbody2.velocity.y);
    }

    [Fact]
    public void AHazardKillsTheOtherColourOnly()
    {
        ToLevel1();
        // As blue, the blue hazard is harmless and the red one kills; as red, it is the other way
        // round.
        Run("touch DeathBlue");
        Assert.False(UI.playerBlue.isDie);
        Run("touch DeathRed");
        Assert.True(UI.playerBlue.isDie);
        Run("tap Swap", "touch DeathRed");
        Assert.False(UI.playerRed.isDie);
        Run("touch DeathBlue");
        Assert.True(UI.playerRed.isDie);
    }

    [Fact]
    public void ADoorWaitsForAllItsRunnersDiamonds()
    {
        ToLevel1();
        // Without its diamonds, blue's door does not open. After the blue and red diamonds are
        // taken and red is home, blue counts as arrived but stays shown until the green diamond is
        // taken too.
        Run("touch DoorBlue");
        Assert.False(Playing("DoorBlue", "VicBlue"));
        Assert.False(UI.playerBlue.isVic);
        Run("touch DiamondBlue", "tap Swap", "touch DiamondRed", "touch DoorRed", "tap Swap", "leave DoorBlue", "touch DoorBlue");
        Assert.True(UI.playerBlue.isVic);
        Assert.True(Shown("PlayerBlue"));
        Run("touch DiamondGreen", "leave DoorBlue", "touch DoorBlue");
        Assert.False(Shown("PlayerBlue"));
    }

    [Fact]
    public void StarsFollowTheTimeAndTheBestIsKept()
    {
        ToLevel1();
        var stars = UI.GetComponent<LevelStar>();
        foreach (var (time, sprite) in new[] { (59, "3stars"), (60, "2stars"), (119, "2stars"), (120, "1star") })
        {
            // Under 60 s gives 3 stars, 60 to 119 s gives 2 and 120 s gives 1, while the saved 3
            // from the first pass is not lowered.
            stars.curTime = time;
            stars.GmOvStart();
            Assert.Equal(sprite, stars.curStar.overrideSprite.name);
            Assert.Equal(3, Data.GetcurlvlStar(1));
        }
    }

    [Fact]
    public void ReviveCountEndsInTheLosePanel()
    {
        ToLevel1();
        // The revive countdown lasts 8 s: the panel is shown at 7.9 s and replaced by the lose
        // panel at 8.1 s.
        Run("touch Death", "wait 7.9");
        Assert.True(Shown("RevivePanel"));
        Run("wait 0.2");
        Assert.False(Shown("RevivePanel"));
        Assert.True(Shown("LosePanel"));
    }

    [Fact]
    public void PauseHoldsTheClock()
    {
        ToLevel1();
        Run("press Right", "wait 1.5", "tap PauseButton", "wait 3");
        // The clock shows whole seconds: 1.5 s before pausing reads "00 : 01", the 3 paused
        // seconds add nothing, and 1 more second reads "00 : 02".
        Assert.Equal("00 : 01", TextOf("Time"));
        Run("tap Resume", "wait 1");
        Assert.Equal("00 : 02", TextOf("Time"));
    }

    [Fact]
    public void Open1StaysOnWhileOneOfTwoStandsOnIt()
    {
        ToLevel1();
        // With both runners on Plate1 and one leaving, Open1 stays on Show until the second runner
        // leaves too.
        Run("touch Plate1", "tap Swap", "touch Plate1", "leave Plate1");
        Assert.True(Playing("Open1", "Show"));
        Run("tap Swap", "leave Plate1");
        Assert.True(Playing("Open1", "Hide"));
    }

    [Fact]
    public void Open3StartsTheProps10SecondsOnLeaving()
    {
        ToLevel1();
        Run("touch Plate3");
        Assert.True(Playing("Fan", "Show"));
        Run("leave Plate3", "wait 9.8");
        Assert.True(Playing("Fan", "Show"));
        Run("wait 0.3");
        Assert.True(Playing("Fan", "Hide"));
    }

    [Fact]
    public void EachTransporterEndSendsToItsPair()
    {
        ToLevel1();
        // Ends 2, 3 and 4 land on Pos1, Pos4 and Pos3. End 1 sends the Box to (3, 4), moving at
        // (-3, 0).
        foreach (var (end, x, y) in new[] { ("2", -3, 4), ("3", 3, 7), ("4", -3, 7) })
        {
            Run("touch " + end, "leave " + end);
            Assert.Equal(new Vector2(x, y), (Vector2)UI.curPlayer.transform.position);
        }
        Run("touch 1 Box");
        Assert.Equal(new Vector2(3, 4), (Vector2)GameObject.Find("Box").transform.position);
        Assert.Equal(new Vector2(-3, 0), GameObject.Find("Box").GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void AdTypeOffAndroidGivesNoReward()
    {
        Run("wait 2.1");
        // With the SDK type set to AD, GetLife is expected to add no life and leave the shop open.
        SDKManager.Instance.m_SDKType = SDKType.AD;
        Run("tap Life", "tap GetLife");
        Assert.Equal(60, Data.curLife);
        Assert.True(Shown("LifeShop"));
    }
}
