/*
 * Checks the loading, pause and exit screens. It covers the race info on the loading screen by
 * mode and difficulty, and how the pause buttons change the time scale, sound and race state. It
 * also covers the pause tweens replaying when a full-screen ad closes, and the exit dialog's
 * buttons. Time.timeScale and AudioListener.pause are plain static fields in the engine stub, so
 * the tests read them straight after each call.
 */
using belviren;
using UnityEngine;
using Xunit;

public class RaceScreenTests : UiTest
{
    const string Info = "UILoading/Loading_L_RM/";

    [Fact]
    public void LoadingScreenShowsTheRaceInfo()
    {
        Start();
        UILoading loading = Singleton<UILoading>.Instance;
        // After Start the loading info shows Career Mode at level C, with one of the DataManager
        // tips.
        Assert.Equal("Career Mode", Find(Info + "Loading_L_racingmode").GetComponent<UILabel>().text);
        Assert.Equal("C", Find(Info + "Loading_L_levelS").GetComponent<UILabel>().text);
        Assert.Contains(Find(Info + "Loading_L_tips").GetComponent<UILabel>().text, DataManager.Instance.tips);

        // HideRacingInfo hides only the info block and leaves UILoading shown, and ShowRacingInfo
        // brings the length label back.
        loading.ShowRacingInfo();
        loading.HideRacingInfo();
        Assert.True(Shown("UILoading"));
        Assert.False(Shown("UILoading/Loading_L_RM"));
        loading.ShowRacingInfo();
        Assert.True(Shown(Info + "Loading_L_miles/Loading_L_ahalf"));
    }

    [Theory]
    [InlineData(RacingMode.Career, RacingDifficulty.Easy, "1/4")]
    [InlineData(RacingMode.Underground, RacingDifficulty.Hard, "1/4")]
    [InlineData(RacingMode.Regular, RacingDifficulty.Easy, "1/4")]
    [InlineData(RacingMode.Regular, RacingDifficulty.Normal, "1/2")]
    [InlineData(RacingMode.Regular, RacingDifficulty.Hard, "1/2")]
    [InlineData(RacingMode.Daily, RacingDifficulty.Easy, "1/2")]
    public void LoadingLengthByModeAndDifficulty(RacingMode mode, RacingDifficulty difficulty, string length)
    {
        Start();
        GameManager.Instance.raceMode = mode;
        Singleton<UIMode>.Instance.racingDiff = difficulty;
        Singleton<UILoading>.Instance.InitRacingInfoData();
        // The mode label is the enum name followed by " Mode". Career and Underground are always
        // "1/4", Regular is "1/4" only on Easy, and Daily is "1/2" even on Easy. The progress bar
        // is black for "1/4" and white for "1/2".
        Assert.Equal(mode + " Mode", Find(Info + "Loading_L_racingmode").GetComponent<UILabel>().text);
        Assert.Equal(length, Find(Info + "Loading_L_miles/Loading_L_ahalf").GetComponent<UILabel>().text);
        Assert.Equal(length == "1/4" ? Color.black : Color.white, Find(Info + "Loading_L_miles/Loading_L_progressbar_b").GetComponent<UISprite>().color);
    }

    private void PauseTheRace()
    {
        Start();
        Singleton<UIMainPage>.Instance.Hide();
        // The racing car info is set up before the pause button is clicked.
        CarManager.Instance.InitRacingCarInfo();
        Click("UIRacing/Racing-lauch_ybp_Pause");
    }

    [Fact]
    public void PauseButtonStopsTimeAndSoundUntilContinue()
    {
        PauseTheRace();
        Assert.True(Shown("UIPause/pause_prompt_pause_bt_continue"));
        // Pause stops time and sound, and continue gives back a time scale of 1 and unpauses the
        // sound.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);

        Click("UIPause/pause_prompt_pause_bt_continue");
        Assert.False(Shown("UIPause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void PauseRestartRacesAgainAndQuitReturnsToTheMainPage()
    {
        PauseTheRace();
        // The state is cleared first, so the Racing state read after the click comes from the
        // restart.
        CarManager.Instance.GetCarMove.RacingState = RacingState.None;
        Click("UIPause/pause_prompt_pause_bt_restart");
        Assert.False(Shown("UIPause"));
        Assert.True(Shown("UIRacing"));
        Assert.Equal(RacingState.Racing, CarManager.Instance.GetCarMove.RacingState);
        Assert.Equal(1f, Time.timeScale);

        Click("UIRacing/Racing-lauch_ybp_Pause");
        Click("UIPause/pause_prompt_pause_bt_quit");
        Assert.True(Shown("UIMainPage"));
        Assert.False(Shown("UIRacing"));
        Assert.False(Shown("UIPause"));
        // Quit clears the race state and restores time as it returns to the main page.
        Assert.Equal(RacingState.None, CarManager.Instance.GetCarMove.RacingState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseShowReplaysTheButtonsAgainWhenAFullScreenAdCloses()
    {
        Start();
        Singleton<UIPause>.Instance.Show();
        TweenAnchor tween = Find("UIPause/pause_prompt_pause_bt_quit").GetComponent<TweenAnchor>();
        Assert.True(tween.enabled);
        Assert.Equal(0f, Time.timeScale);

        // The tween is turned off by hand, so only the ad-closed message can turn it back on.
        tween.enabled = false;
        UnityHandler.Instance.gameObject.SendMessage("OnMessage", "onFullScreenClosed");
        Assert.True(tween.enabled);
    }

    [Fact]
    public void ExitDialogStopsTimeUntilNoAndQuitsOnYes()
    {
        Start();
        Singleton<UIExitGame>.Instance.Show();
        // Show enables the tween on all four parts and stops time.
        foreach (string part in new[] { "MoreGame", "No", "Yes", "Statement" })
        {
            Assert.True(Find("UIExitGame/" + part).GetComponent<TweenAnchor>().enabled, part);
        }
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("DoodlePlatform.MoreGames", Log(() => Click("UIExitGame/MoreGame")));
        // In the engine stub, Application.Quit only logs its name, so the quit shows up only as
        // that log line.
        Assert.Contains("Application.Quit", Log(() => Click("UIExitGame/Yes")));

        // No closes the dialog and gives back a time scale of 1.
        Click("UIExitGame/No");
        Assert.False(Shown("UIExitGame"));
        Assert.Equal(1f, Time.timeScale);
    }
}
