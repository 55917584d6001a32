/*
 * Checks the race result screen. Each test calls Start, sets the course index, finish flag or race
 * mode, and then calls Show with the two times, the two top speeds, a zero and the outcome. It
 * then reads back which panels, buttons and arrow icons are shown, the label texts and colours,
 * and where the next, restart and upgrade buttons lead. The screen is reached as the UIConclusion
 * singleton, and the two path prefixes build the button and figure paths.
 */
using belviren;
using UnityEngine;
using Xunit;

public class ConclusionTests : UiTest
{
    const string Buttons = "UIConclusion/conclusion_bc_panle01/";
    const string Figures = "UIConclusion/conclusion_bc_panle_02/conclusion_panle02_03/";

    private UIConclusion Result
    {
        get { return Singleton<UIConclusion>.Instance; }
    }

    private UILabel Label(string path)
    {
        return Find(path).GetComponent<UILabel>();
    }

    /// <summary>Which of next, restart and upgrade are shown, as "nru" with "-" for hidden.</summary>
    private string ButtonsShown()
    {
        // For example, "nru" means all three buttons are shown, and "n-u" means only restart is
        // hidden.
        return (Shown(Buttons + "conclusion_nestbtn") ? "n" : "-") + (Shown(Buttons + "conclusion_restartbtn") ? "r" : "-") + (Shown(Buttons + "conclusion_upgrade") ? "u" : "-");
    }

    [Fact]
    public void ShowFillsTheResultAndReplaysItsSounds()
    {
        Start();
        Player.m_CourseIndex = 15;
        Result.SetPlayerCarID("car_01");
        Result.SetOtherCarID("car_07");
        // Here the player's time is 12.3456 against the rival's 13, and the player's top speed is
        // 200 against the rival's 190, so the player leads in both.
        Result.Show(12.3456f, 13f, 200f, 190f, 0, RacingConclusion.Win);
        Result.SetName(RacingConclusion.Win, "Me", "Rival");
        Result.RefreshRewardData(500, 100, 50, 20, 0);

        Assert.True(Shown("UIConclusion/conclusion_bc_panle_04/conclusion_panleyouwin"));
        Assert.False(Shown("UIConclusion/conclusion_bc_panle_04/conclusion_panleyoulose"));
        Assert.Equal("n--", ButtonsShown());
        // The player's total time is shown with three decimals, so 12.3456 becomes 12.346.
        Assert.Equal("12.346", Label(Figures + "conclusion_Total_Time/conclusion_ourpart01").text);
        // The rival's top speed, 190, gets the same three-decimal format.
        Assert.Equal("190.000", Label(Figures + "conclusion_Top_Speed/conclusion_otpart03").text);
        // icontri01 is the total-time arrow when the player is not slower, and icontri05 is the
        // speed arrow when the player is faster.
        Assert.True(Shown(Figures + "conclusion_Total_Time/conclusion_icontri01"));
        Assert.True(Shown(Figures + "conclusion_Top_Speed/conclusion_icontri05"));
        // The total cash is the sum of the five reward figures: 500 + 100 + 50 + 20 + 0 = 670.
        Assert.Equal("670", Label("UIConclusion/conclusion_bc_panle_03/conclusion_Total/conclusion_itotalcash06").text);
        // The rival's car sprite comes from the id given to SetOtherCarID.
        Assert.Equal("car_07", Find("UIConclusion/conclusion_bc_panle_02/conclusion_panle02_01/conclusion_bgiconcar01").GetComponent<UISprite>().spriteName);

        UILabel player = Label("UIConclusion/conclusion_bc_panle_02/conclusion_panle02_02/conclusion_PlayerName");
        UILabel rival = Label("UIConclusion/conclusion_bc_panle_02/conclusion_panle02_02/conclusion_CompetitorName");
        // Both names are fully opaque but in different colours, and the player's time label takes
        // the player's name colour.
        Assert.Equal(1f, player.color.a);
        Assert.Equal(1f, rival.color.a);
        Assert.NotEqual(player.color, rival.color);
        Assert.Equal(player.color, Label(Figures + "conclusion_Total_Time/conclusion_ourpart01").color);
        // The result sound is the AudioSource on the player name label.
        Assert.True(player.GetComponent<AudioSource>().isPlaying);

        // Course index 15 ends the course, saved; races after it are counted.
        Assert.True(Player.m_IsFinishCourse);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFinishCourse", 0));
        Result.Show(12f, 13f, 200f, 190f, 0, RacingConclusion.Win);
        Assert.Equal(1, LocalDataManager.Instance.RaceCountAfterFinishCoursh);
    }

    [Fact]
    public void ButtonRulesByResultModeAndCourse()
    {
        Start();
        Player.m_IsFinishCourse = true;
        // After a loss with the course finished, in the mode Start leaves set, all three buttons
        // are shown.
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Assert.Equal("nru", ButtonsShown());
        Assert.True(Shown("UIConclusion/conclusion_bc_panle_04/conclusion_panleyoulose"));

        GameManager.Instance.raceMode = RacingMode.Underground;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Assert.Equal("n-u", ButtonsShown());

        GameManager.Instance.raceMode = RacingMode.Daily;
        // Daily mode at guide step 2 hides both restart and upgrade, and it moves the step on to
        // 3.
        LocalDataManager.Instance.IsFinishDailyModeGuid = 2;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Assert.Equal("n--", ButtonsShown());
        Assert.Equal(3, LocalDataManager.Instance.IsFinishDailyModeGuid);

        // The Regular guide's step 2 hides restart once and moves on to step 3.
        GameManager.Instance.raceMode = RacingMode.Regular;
        LocalDataManager.Instance.IsFinishRegularModeGuid = 2;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Assert.Equal("n-u", ButtonsShown());
        Assert.Equal(3, LocalDataManager.Instance.IsFinishRegularModeGuid);
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Assert.Equal("nru", ButtonsShown());

        // Before the course is finished upgrade stays hidden, and so does restart under index 8.
        Player.m_IsFinishCourse = false;
        // With index 7 restart is hidden, while index 8 shows it.
        Player.m_CourseIndex = 7;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Assert.Equal("n--", ButtonsShown());
        Player.m_CourseIndex = 8;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Assert.Equal("nr-", ButtonsShown());
    }

    [Fact]
    public void TiesAndQuitsPointTheArrows()
    {
        Start();
        Result.Show(13f, 13f, 200f, 200f, 0, RacingConclusion.Lose);
        Assert.True(Shown(Figures + "conclusion_Total_Time/conclusion_icontri01"));
        Assert.True(Shown(Figures + "conclusion_Top_Speed/conclusion_icontri06"));
        Assert.False(Shown(Figures + "conclusion_Top_Speed/conclusion_icontri05"));

        Result.Show(0f, 13f, 120f, 200f, 0, RacingConclusion.Quit);
        Assert.Equal("---", Label(Figures + "conclusion_Total_Time/conclusion_ourpart01").text);
        Assert.True(Shown(Figures + "conclusion_Total_Time/conclusion_icontri02"));
        Assert.False(Shown(Figures + "conclusion_Total_Time/conclusion_icontri01"));
    }

    [Fact]
    public void UpgradeReturnsToTheMainPageAndOpensTheUpgradePage()
    {
        Start();
        Player.m_IsFinishCourse = true;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        // Upgrade closes the result screen, opens UpGradePage and shows the back button.
        Click(Buttons + "conclusion_upgrade/conclusion_upgradebtn");
        Assert.False(Shown("UIConclusion"));
        Assert.True(Shown("UpGradePage"));
        Assert.True(Shown("TopBackBtn"));
    }

    [Fact]
    public void RestartRacesAgainWithTheSoundsStoppedUnlessTheCarIsWrecked()
    {
        Start();
        Player.m_IsFinishCourse = true;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Click(Buttons + "conclusion_restartbtn/conclusion_restart01");
        Assert.False(Shown("UIConclusion"));
        Assert.True(Shown("UIRacing"));
        Assert.Equal(RacingState.Racing, CarManager.Instance.GetCarMove.RacingState);
        AudioSource sound = Find("UIConclusion/conclusion_bc_panle_02/conclusion_panle02_02/conclusion_PlayerName").GetComponent<AudioSource>();
        // After a restart the name label's sound is both disabled and stopped.
        Assert.False(sound.enabled || sound.isPlaying);

        // Both pages are hidden first, so the checks after the next click show only where that
        // click leads.
        Singleton<UIMainPage>.Instance.Hide();
        Singleton<UIRacing>.Instance.Hide();
        // With damage at 91, the same restart click goes to the main page instead of a new race.
        DataManager.Instance.dataCarInfo.carInfoNow.m_Damage = 91f;
        Result.Show(14f, 13f, 190f, 200f, 0, RacingConclusion.Lose);
        Click(Buttons + "conclusion_restartbtn/conclusion_restart01");
        Assert.True(Shown("UIMainPage"));
        Assert.False(Shown("UIRacing"));
    }

    [Fact]
    public void NextGoesOnToTheNextCourseAtIndexFiveElseToTheMainPage()
    {
        Start();
        // The main page is hidden first, so its absence after the click shows that next did not
        // open it.
        Singleton<UIMainPage>.Instance.Hide();
        Player.m_CourseIndex = 5;
        Result.Show(12f, 13f, 200f, 190f, 0, RacingConclusion.Win);
        Click(Buttons + "conclusion_nestbtn/conclusion_next02");
        Assert.True(Shown("UICourse"));
        Assert.False(Shown("UIMainPage"));

        // With any other index than 5, next leads to the main page and closes the result screen.
        Player.m_CourseIndex = 6;
        Click(Buttons + "conclusion_nestbtn/conclusion_next02");
        Assert.True(Shown("UIMainPage"));
        Assert.False(Shown("UIConclusion"));
    }
}
