/*
 * Checks the character and level selection scenes: stepping through characters with locks and
 * unlocks, the Back and Escape routes, which level buttons open for the saved level, and the
 * loading sequence into gameplay. Each test starts from a new install, so the characters after the
 * first stay locked until their index's Unlock pref is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Levels;

public class SelectionTests : Play
{
    [Fact]
    public void CharacterSelectionShowsSpidermanThenALockedFlyingManAndNextLoadsLevelSelection()
    {
        Open(1);
        PlayerSelection selection = Find<PlayerSelection>("PlayerSelection");
        Assert.True(selection.Spiderman.activeSelf);
        Assert.True(selection.proceed.activeSelf);
        Assert.False(selection.LockImage.activeSelf);

        selection.Right();
        Assert.True(selection.FlyingMan.activeSelf);
        Assert.False(selection.Spiderman.activeSelf);
        Assert.True(selection.LockImage.activeSelf);
        Assert.True(selection.rewardBtn.activeSelf);
        Assert.False(selection.proceed.activeSelf);

        // The medium banner is added directly, to show that Next removes it before loading level
        // 2.
        Showing.Add("medium banner");
        selection.Next();
        Assert.DoesNotContain("medium banner", Showing);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LeftAtTheFirstAndRightAtTheLastStayPutAndAnUnlockedRobotProceeds()
    {
        Open(1);
        PlayerSelection selection = Find<PlayerSelection>("PlayerSelection");
        // The counter stays within 0 to 2: Left at 0 and a third Right at 2 change nothing, and
        // the locked Robot hides proceed.
        selection.Left();
        Assert.Equal(0, PlayerSelection.counter);
        selection.Right();
        selection.Right();
        selection.Right();
        Assert.Equal(2, PlayerSelection.counter);
        Assert.True(selection.Robot.activeSelf);
        Assert.False(selection.proceed.activeSelf);

        // After index 2 is unlocked, Left then Right redraws it: proceed shows, the lock is
        // hidden, and the right button is hidden for the last character.
        PlayerPrefs.SetInt("2Unlock", 1);
        selection.Left();
        selection.Right();
        Assert.True(selection.proceed.activeSelf);
        Assert.False(selection.LockImage.activeSelf);
        Assert.False(selection.rightBtn.activeSelf);
    }

    // Back, then Escape, each from a new load of `level`, open `previous`.
    static void BackAndEscapeOpen(int level, System.Action back, int previous)
    {
        // The scene is loaded again before Escape, so both routes start from the same fresh state.
        Open(level);
        back();
        Assert.Equal(previous, Application.loadedLevel);
        Open(level);
        PlayerLoop.Press(KeyCode.Escape);
        PlayerLoop.Run(0.02f);
        Assert.Equal(previous, Application.loadedLevel);
    }

    [Fact]
    public void BackAndEscapeLeaveCharacterSelectionForTheMenu() =>
        BackAndEscapeOpen(1, () => Find<PlayerSelection>("PlayerSelection").Back(), 0);

    [Fact]
    public void AWatchedVideoUnlocksTheCharacter()
    {
        Open(1);
        PlayerSelection selection = Find<PlayerSelection>("PlayerSelection");
        selection.Right();
        // WatchVideo unlocks the shown character at once, saving 1 under its index.
        selection.WatchVideo();
        Assert.Equal(1, PlayerPrefs.GetInt("1Unlock"));
        Assert.True(selection.proceed.activeSelf);
        Assert.False(selection.LockImage.activeSelf);
    }

    [Theory]
    [InlineData(3, 4)]
    [InlineData(0, 1)]
    [InlineData(10, 10)]
    [InlineData(11, 10)]
    public void LevelSelectionOpensTheButtonsUpToTheCurrentLevel(int currentLevel, int lastOpen)
    {
        // Buttons 02 to 15 are interactable up to CurrentLevel plus one, capped at 10: 3 opens up
        // to 04, 0 opens none of them, and both 10 and 11 open up to 10.
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        Open(2);
        for (int i = 2; i <= 15; i++)
            Assert.Equal(i <= lastOpen, Find<Button>(i.ToString("00")).interactable);
        Assert.Contains("banner", Showing);
    }

    [Fact]
    public void BackAndEscapeLeaveLevelSelectionWithoutTheBanner()
    {
        // Leaving level selection by either route also hides its banner.
        BackAndEscapeOpen(2, () => Find<LevelController>("LevelController").Back(), 1);
        Assert.DoesNotContain("banner", Showing);
    }

    [Fact]
    public void StartingALevelShowsLoadingAndAnInterstitialThenLoadsGamePlay()
    {
        Open(2);
        LevelController levels = Find<LevelController>("LevelController");
        // Measured from the call: the interstitial and loading panel show at once, the banner
        // shows by 0.45 seconds, both ads are gone by 0.55 with level 2 still loaded, and gameplay
        // loads by 0.85.
        levels.LoadLevel(4);
        Assert.Equal(4, LevelController.levelLoaded);
        Assert.Contains("interstitial", Showing);
        Assert.True(levels.Loading.activeSelf);
        PlayerLoop.Run(0.45f);
        Assert.Contains("banner", Showing);
        PlayerLoop.Run(0.1f);
        Assert.DoesNotContain("banner", Showing);
        Assert.DoesNotContain("interstitial", Showing);
        Assert.Equal(2, Application.loadedLevel);
        PlayerLoop.Run(0.3f);
        Assert.Equal(3, Application.loadedLevel);
    }
}
