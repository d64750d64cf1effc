/*
 * xUnit tests for the screens and menus, driven by clicks, the back key and waits, with each
 * visible screen checked as a bracketed name in the show output. They cover pausing, resuming and
 * restarting, how the back key steps through screens and the quit dialog, and link buttons
 * reporting their addresses. They also cover the title gradient, the particle on/off cycle, a
 * scene reload from reset, and the wrapping of the mode and difficulty names.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
    [Fact]
    public void PauseResumeRestartAndMainMenuFromPause()
    {
        Launch("isTutorial=1");
        StartLevel(1);
        Do("tap 1000 300");
        Assert.Contains("[pause]", Do("click pause", "show"));
        // Pausing freezes every axis of the player's body and blocks touch input; resuming sets
        // the constraints back to None.
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Player.GetComponent<Rigidbody2D>().constraints);
        Assert.False(GameManager.isPlayerTouchable);

        Assert.Contains("[gamePlay]", Do("click resume", "show"));
        Assert.Equal(RigidbodyConstraints2D.None, Player.GetComponent<Rigidbody2D>().constraints);
        Assert.True(GameManager.isPlayerTouchable);

        // Restart from pause returns to the tap-to-play screen with no rope left over.
        string restarted = Do("click pause", "click restart", "show");
        Assert.Contains("analytics: Restart {restart=1}", restarted);
        Assert.Contains("[tapToPlay]", restarted);
        Assert.Contains("rope: none", restarted);

        // The 2.1 s wait lets the switch to the main menu finish before the screen is shown.
        Do("click tapToPlay", "wait 4", "click pause", "click pauseMenu", "wait 2.1");
        string menu = Do("show");
        Assert.Contains("[mainMenu]", menu);
        Assert.DoesNotContain("[gamePlay]", menu);
    }

    [Fact]
    public void TheBackKeyClosesTheTopScreenAndOpensTheQuitDialog()
    {
        Launch("isTutorial=1");
        // On the main menu the back key toggles the quit dialog: the first press opens it and the
        // second closes it.
        Assert.Contains("[quit]", Do("back", "show"));
        Assert.DoesNotContain("[quit]", Do("back", "show"));
        Do("click play", "click select");
        Assert.Contains("[character]", Do("back", "show"));
        Assert.DoesNotContain("[character]", Do("back", "show"));

        StartLevel(1);
        // During play, back opens pause and a second back resumes, so it acts on the top screen.
        Assert.Contains("[pause]", Do("back", "show"));
        Assert.Contains("[gamePlay]", Do("back", "show"));
        Assert.Contains("[mainMenu]", Do("click pause", "click pauseMenu", "wait 2.1", "show"));

        string quit = Do("click exit", "click yes");
        Assert.Contains("analytics: quitBtn {exit=True}", quit);
        Assert.Contains("quit", quit);
        // Quitting must go through the host rather than ending the test process.
        Assert.True(host.Quit);
    }

    [Fact]
    public void LinksOpenTheirPagesAndTheAppGoingToTheBackgroundIsReported()
    {
        Launch();
        // Each link button reports a url line, and the home event reports homeBtn analytics with
        // exit=0.
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.gameone", Do("click rateUs"));
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.gametwo", Do("click moreGames"));
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.gamethree", Do("click scooter"));
        Assert.Contains("url: https://privacy.example", Do("click privacy"));
        Assert.Contains("analytics: homeBtn {exit=0}", Do("home"));
    }

    [Fact]
    public void TheGradientColoursItsTextAndTheParticlesRunFiveSecondsOnAndOff()
    {
        Launch();
        Assert.Contains("title: \"ROPE SWING\" gradient #000000 #FFCC00 #FFCC00 #000000", Do("show"));
        // At 4.8 s the particles are off and at 5.1 s on, then off at 10.1 s and on at 15.1 s,
        // which gives five-second phases.
        Assert.Contains("particles: particles off", Do("wait 4.8", "show"));
        Assert.Contains("particles: particles on", Do("wait 0.3", "show"));
        Assert.Contains("particles: particles off", Do("wait 5", "show"));
        Assert.Contains("particles: particles on", Do("wait 5", "show"));
    }

    [Fact]
    public void ResetGameReloadsTheGameScene()
    {
        Launch();
        GameManager before = GameManager.instance;
        Do("click resetGame");
        // After the reload the singleton must be a new object, and the active scene must be build
        // index 1.
        Assert.NotSame(before, GameManager.Instance);
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("[mainMenu]", Do("show"));
    }

    [Fact]
    public void ModeAndDifficultyNamesStepAndWrap()
    {
        Launch("isTutorial=1");
        Do("click play", "click select", "click difficulty");
        Assert.Contains("mode: Free Mode, difficulty: Easy", Do("show"));
        // Stepping back from the first names wraps to the last ones, so the orders are Free Mode,
        // 30 Sec, 60 Sec and Easy, Medium, Hard.
        Assert.Contains("mode: 60 Sec, difficulty: Hard", Do("click previousMode", "click previousDifficulty", "show"));
        Assert.Contains("mode: Free Mode, difficulty: Easy", Do("click nextMode", "click nextDifficulty", "show"));
        Assert.Contains("mode: 30 Sec, difficulty: Medium", Do("click nextMode", "click nextDifficulty", "show"));

        // Choosing hard saves difficultyTypeIndex 2, the same index the analytics event reports.
        Assert.Contains("analytics: Mode_Type {mode=2}", Do("click hard"));
        Assert.Equal(2, Saved("difficultyTypeIndex"));
    }
}
