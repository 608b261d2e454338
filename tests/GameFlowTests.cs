/*
 * Tests for the game's run from the start screen to game over and the pay-out, one behaviour per
 * test. Each test builds a Host (false is the start screen, and Started() also presses start),
 * drives it with commands such as "click StartGame", and lets game time pass with Wait. The test
 * then asserts on Time.timeScale, UI panels, labels, GameManager statics and PlayerPrefs. Because
 * the GameTest constructor resets all of this static state first, the tests run one at a time and
 * each begins from a frozen start screen with empty prefs.
 */
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 7: the run, pause, help, clock, game over and pay-out, coins, leaving and reloading.
/// </summary>
public class GameFlowTests : GameTest
{
    [Fact]
    public void StartingUnfreezesTimeShowsTheHudAndTheHelpOnFirstRunThenGivesControl()
    {
        Host host = new Host(false);
        // The start screen is frozen: time stays at 0 until StartGame is clicked.
        Assert.Equal(0, Time.timeScale);
        host.Run("click StartGame");
        Assert.Equal(1, Time.timeScale);
        Assert.True(host.park.ui.hudPanel.activeSelf);
        // Start restores time and the HUD at once, but control is held back. Only after the 0.2 s
        // wait below are both hasGameStarted and canControl true.
        Assert.False(GameManager.Instance.canControl);
        host.Wait(0.2f);
        Assert.True(GameManager.hasGameStarted && GameManager.Instance.canControl);
        Assert.True(host.park.ui.helpTipsPanel.activeSelf);

        // Reloading keeps PlayerPrefs, because only the GameTest constructor clears them. So a
        // second start counts as a later run, and the help panel must stay hidden.
        host.Run("click ReloadGame");
        host.Run("click StartGame");
        host.Wait(0.2f);
        Assert.False(host.park.ui.helpTipsPanel.activeSelf);
    }

    [Fact]
    public void PauseSlowsTimeAndResumingFromTheStartScreenStartsTheGame()
    {
        Host host = new Host(false);
        host.Run("click PauseGame");
        Assert.True(GameManager.isPaused && host.park.ui.pausePanel.activeSelf);
        // Pause slows time to 0.000001 rather than stopping it at 0.
        Assert.Equal(0.000001f, Time.timeScale);
        host.Run("click UnPauseGame");
        // Unpausing straight from the start screen also starts the game, so hasGameStarted is true
        // after the wait.
        host.Wait(0.2f);
        Assert.False(GameManager.isPaused || host.park.ui.pausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameManager.hasGameStarted);
    }

    [Fact]
    public void HelpTogglesOnAndOff()
    {
        Host host = new Host(false);
        host.Run("click ToggleHelp");
        Assert.True(host.park.ui.helpTipsPanel.activeSelf);
        host.Run("click ToggleHelp");
        Assert.False(host.park.ui.helpTipsPanel.activeSelf);
    }

    [Fact]
    public void TheClockShowsSixtyOneTicksThenEndsTheGame()
    {
        Host host = Started();
        // The label reads 60 at start and 0 after 59.9 s, which is 61 values in all. The game ends
        // within the next second.
        Assert.Equal("Time : 60", host.park.timeLabel.text);
        host.Wait(59.9f);
        Assert.Equal("Time : 0", host.park.timeLabel.text);
        Assert.False(host.park.ui.gameOverPanel.activeSelf);
        host.Wait(1);
        Assert.True(host.park.ui.gameOverPanel.activeSelf);
        Assert.False(host.park.ui.hudPanel.activeSelf);
    }

    [Fact]
    public void AStoredTimeOfOneTurnsTheClockOff()
    {
        // A stored "Time" of 1 must be set before the level starts. With it, the label stays empty
        // and no game over comes even after 62 s.
        PlayerPrefs.SetInt("Time", 1);
        Host host = Started();
        host.Wait(62);
        Assert.Equal("", host.park.timeLabel.text);
        Assert.False(host.park.ui.gameOverPanel.activeSelf);
    }

    [Fact]
    public void GameOverRunsTheInterstitialAndShowsScoreThenMoneyThenButtons()
    {
        // The 100 stored here shows that the pay-out is added to the saved money. A $62 pay-out
        // gives the 162 asserted below.
        PlayerPrefs.SetInt("Money", 100);
        Host host = Started();
        host.park.skater.score = 1030;
        host.Run("click CollectCoinsAndAddCash");
        // Log captures what Console.Error receives during the 61 s wait. In the free version
        // without the unlock, that includes the interstitial being run.
        Assert.Contains("interstitial run", Log(() => host.Wait(61)));
        UIManager ui = host.park.ui;
        Assert.Equal("Score : 1,030", ui.scoreLabelGameOver.text);
        Assert.Equal("", ui.cashLabelGameOver.text);

        // The money label and the buttons are waited for with Thread.Sleep and only a 0.1 s Wait.
        // So they are expected after about 1 s and a further 2 s of real time, not game time.
        Thread.Sleep(1100);
        host.Wait(0.1f);
        Assert.Equal("Money : $62", ui.cashLabelGameOver.text);
        Assert.Equal(162, PlayerPrefs.GetInt("Money"));
        Assert.False(ui.gameOverButtons.activeSelf);
        Thread.Sleep(2000);
        host.Wait(0.1f);
        Assert.True(ui.gameOverButtons.activeSelf);
    }

    [Theory]
    [InlineData(true, 0)]
    [InlineData(false, 1)]
    public void BoughtOrUnlockedPaysAFifthOfTheScoreAndThirtyACoinAndUnlockedSkipsTheInterstitial(bool bought, int unlock)
    {
        // Both rows pay the same. A fifth of the 1030 score is 206, plus 30 for the one coin,
        // which gives $236. Only the row with Unlock set to 1 has no interstitial in the log.
        XPSettings.isBoughtVersion = bought;
        PlayerPrefs.SetInt("Unlock", unlock);
        Host host = Started();
        host.park.skater.score = 1030;
        host.Run("click CollectCoinsAndAddCash");
        Assert.Equal(unlock != 1, Log(() => host.Wait(61)).Contains("interstitial run"));
        Thread.Sleep(1100);
        host.Wait(0.1f);
        Assert.Equal("Money : $236", host.park.ui.cashLabelGameOver.text);
    }

    [Fact]
    public void EachCoinCollectedAddsTenToTheCash()
    {
        Host host = Started();
        host.Run("click CollectCoinsAndAddCash");
        host.Run("click CollectCoinsAndAddCash");
        // Two coin clicks give 2 × 10 = 20 in collectedMoney.
        Assert.Equal(20, GameManager.Instance.collectedMoney);
    }

    [Fact]
    public void ReloadLaysTheLevelOutAfreshTheStoreOpensAndTheMenuOrQuitEndsTheRun()
    {
        Host host = Started();
        Park first = host.park;
        // Reload builds a new Park object, points XPSettings.CurrentLevelToLoad at the park's
        // level, and leaves time frozen at 0.
        host.Run("click ReloadGame");
        Assert.NotSame(first, host.park);
        Assert.Equal(Park.LevelName, XPSettings.CurrentLevelToLoad);
        Assert.Equal(0, Time.timeScale);
        // The store button is checked only through the OpenURL call it writes to Console.Error.
        Assert.Contains("OpenURL https://play.google.com/", Log(() => host.Run("click LoadStore")));
        // With no "score" pref the best score is 0, and it reads 900 as soon as that pref is set.
        Assert.Equal(0, GameManager.Instance.GetBestScore());
        PlayerPrefs.SetInt("score", 900);
        Assert.Equal(900, GameManager.Instance.GetBestScore());

        // Leaving to the menu restores timeScale to 1 and ends the host with the MenuChooseBike
        // level. A new start-screen host is then needed to check the quit button.
        host.Run("click QuitMenu");
        Assert.Equal("level: MenuChooseBike", host.end);
        Assert.Equal(1, Time.timeScale);
        host = new Host(false);
        host.Run("click QuitMac");
        Assert.Equal("quit", host.end);
    }
}
