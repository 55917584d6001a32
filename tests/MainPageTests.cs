/*
 * Checks the main menu. It covers what Start leaves shown, where each menu button leads, the red
 * dots for more games, the daily bonus and upgrades, and the seven daily reward slots driven by
 * the server time message. It also covers the sale countdown, the video ad offer, the old-device
 * check and the garage camera drag. The tests set player and local data fields, call Start or
 * Frame, click buttons by path and read back what is shown, the label texts and the saved
 * PlayerPrefs values. Log returns the text logged while the given call runs, so ad, shop and quit
 * calls are checked by their log lines.
 */
using System;
using belviren;
using UnityEngine;
using Xunit;

public class MainPageTests : UiTest
{
    const string Main = "UIMainPage/MainPage_MainPage/";
    const string Achieve = Main + "MainPage_achieve/";

    [Fact]
    public void StartShowsTheMainPageAndHidesTheOtherPanels()
    {
        Start();
        Assert.True(Shown("UIMainPage"));
        Assert.True(Shown(Main + "MainPage_race/MainPage_race02"));
        // The panel name is the assertion message, so a failure names the panel that was left
        // shown.
        foreach (string panel in new[] { "UIConclusion", "UIPause", "UIExitGame", "CarDealerPage", "TopBackBtn" })
        {
            Assert.False(Shown(panel), panel);
        }
    }

    [Theory]
    [InlineData("MainPage_garage/MainPage_garage03", "CarDealerPage")]
    [InlineData("MainPage_customize/MainPage_customize03", "CustomizePage")]
    [InlineData("MainPage_upgrade/MainPage_upgrade03", "UpGradePage")]
    [InlineData("MainPage_race/MainPage_race02", "RacingModePage")]
    [InlineData("MainPage_achieve/MainPage_TopPanle_achieve1", "AchievementPage")]
    public void MenuButtonsOpenTheirPages(string button, string page)
    {
        Start();
        // Each menu button hides the main page and opens its own page together with the back
        // button.
        Click(Main + button);
        Assert.True(Shown(page));
        Assert.True(Shown("TopBackBtn"));
        Assert.False(Shown("UIMainPage"));
    }

    [Fact]
    public void CarInfoHidesTheMenuUntilSetButtonStateBringsItBack()
    {
        Start();
        Click(Achieve + "MainPage_TopPanle_achieve2");
        // Car info switches the garage camera and hides the customize area and the achievement
        // button.
        Assert.Equal(GarageCameraState.CarInfoCamera, CameraControlGarage.Instance.state);
        Assert.True(Shown("UICarInfo"));
        Assert.False(Shown(Main + "MainPage_customize"));
        Assert.False(Shown(Achieve + "MainPage_TopPanle_achieve1"));
        // Clicking the hidden achievement button opens nothing.
        Click(Achieve + "MainPage_TopPanle_achieve1");
        Assert.False(Shown("AchievementPage"));

        // SetButtonState(true) shows the menu buttons again.
        Singleton<UIMainPage>.Instance.SetButtonState(true);
        Assert.True(Shown(Main + "MainPage_race"));
        Assert.True(Shown(Achieve + "MainPage_TopPanle_achieve1"));
    }

    [Fact]
    public void DailyBonusOpensOnlyOnceTheCourseIsFinished()
    {
        Start();
        // Before the course is finished the daily bonus button opens no prompt.
        Click(Achieve + "MainPage_TopPanle_achieve3");
        Assert.False(Shown("UIPrompt"));
        Player.m_IsFinishCourse = true;
        Click(Achieve + "MainPage_TopPanle_achieve3");
        Assert.True(Shown("UIPrompt"));
    }

    [Fact]
    public void MoreGamesDotShowsUntilClickedAndTheInterstitialOncePerSession()
    {
        // The finish flag is set before Start, so the first Show already lights the dot and shows
        // the interstitial.
        Player.m_IsFinishCourse = true;
        string log = Log(Start);
        Assert.True(Shown(Main + "MainPage_moregame/Red"));

        Click(Main + "MainPage_moregame/MainPage_moregame03");
        Assert.False(Shown(Main + "MainPage_moregame/Red"));
        // The click is counted once, and the dot stays off even after the page is hidden and shown
        // again.
        Assert.Equal(1, LocalDataManager.Instance.ClickMoreGame);

        log += Log(() => { Singleton<UIMainPage>.Instance.Hide(); Singleton<UIMainPage>.Instance.Show(); });
        Assert.False(Shown(Main + "MainPage_moregame/Red"));
        // Splitting on the call name gives two parts only when it appears exactly once, so across
        // Start and the second Show the interstitial came once.
        Assert.Equal(2, log.Split("DoodlePlatform.ShowAds").Length);
    }

    [Fact]
    public void NoMoreGamesDotNorInterstitialBeforeTheCourseIsFinished()
    {
        string log = Log(Start);
        Assert.False(Shown(Main + "MainPage_moregame/Red"));
        Assert.DoesNotContain("ShowAds", log);
    }

    /// <summary>
    /// One day in seconds, matching the seconds sent as the server time.
    /// </summary>
    const long Day = 86400;

    private void ServerTime(long seconds)
    {
        // The time is sent as a string of seconds, which is how OnServerTime receives it.
        UnityHandler.Instance.gameObject.SendMessage("OnServerTime", seconds.ToString());
    }

    private string States
    {
        // The slots form a comma list such as "1,0,0,0,0,0,0"; 1 marks a claimable day and 2 a
        // claimed one.
        get { return string.Join(",", Player.m_PerDay_Reward_States); }
    }

    [Fact]
    public void ServerTimeMakesTheFirstDayClaimableAndLightsTheDot()
    {
        Player.m_IsFinishCourse = true;
        Start();
        Assert.False(Shown(Achieve + "RED2"));
        // On the first server time, slot 0 becomes claimable and the list is saved. The time is
        // kept as the reference for later visits, and the dot lights.
        ServerTime(1760000000);
        Assert.Equal("1,0,0,0,0,0,0", States);
        Assert.Equal("1,0,0,0,0,0,0", PlayerPrefs.GetString("PerDay_Reward_States", null));
        Assert.Equal(1760000000, LocalDataManager.Instance.DailyBonusLocalTime);
        Assert.True(Shown(Achieve + "RED2"));
    }

    [Fact]
    public void DailyRewardFollowsTheDaysBetweenVisits()
    {
        Player.m_IsFinishCourse = true;
        Start();
        long t = 1760000000;
        ServerTime(t);
        // This marks the first day as claimed, as a claim would.
        Player.m_PerDay_Reward_States[0] = 2;

        // Same day: the reference time stays; nothing is claimable, so the dot goes off.
        ServerTime(t + Day / 2);
        Assert.Equal("2,0,0,0,0,0,0", States);
        Assert.Equal(t, LocalDataManager.Instance.DailyBonusLocalTime);
        Assert.False(Shown(Achieve + "RED2"));

        // A day after the first visit: the next slot becomes claimable and is saved.
        ServerTime(t += Day);
        Assert.Equal("2,1,0,0,0,0,0", PlayerPrefs.GetString("PerDay_Reward_States", null));
        Assert.True(Shown(Achieve + "RED2"));

        // A full week claimed: the next day starts the week again.
        Array.Fill(Player.m_PerDay_Reward_States, 2);
        // With all seven slots at 2, one more day starts again from "1,0,0,0,0,0,0".
        ServerTime(t += Day);
        Assert.Equal("1,0,0,0,0,0,0", States);

        // Two days or more break the streak and clear the daily counters.
        Player.m_PerDay_Reward_States[1] = 1;
        LocalDataManager.Instance.FreeGold = 2;
        LocalDataManager.Instance.UpgradeSpeedCount = 1;
        LocalDataManager.Instance.FixSpeedCount = 1;
        // A gap of two days resets the slots even though slot 1 was still claimable, zeroes the
        // three counters and moves the reference to the new time.
        ServerTime(t += 2 * Day);
        Assert.Equal("1,0,0,0,0,0,0", PlayerPrefs.GetString("PerDay_Reward_States", null));
        Assert.Equal(0, LocalDataManager.Instance.FreeGold + LocalDataManager.Instance.UpgradeSpeedCount + LocalDataManager.Instance.FixSpeedCount);
        Assert.Equal(t, LocalDataManager.Instance.DailyBonusLocalTime);
    }

    [Fact]
    public void UpgradeDotShowsWhenTheNextLevelIsAffordable()
    {
        Start();
        // The dot is only checked after a Frame, so every change to cash or parts is followed by
        // one. Cash of 499 cannot pay for the next level, while the cash Start leaves can.
        Frame();
        Assert.True(Shown(Main + "MainPage_upgrade/Red"));
        Player.m_Player_cash = 499;
        Frame();
        Assert.False(Shown(Main + "MainPage_upgrade/Red"));
    }

    [Fact]
    public void UpgradeDotRules()
    {
        Start();
        DataCarInfoOne car = DataManager.Instance.dataCarInfo.carInfoNow;
        // With no cash, only the gold price of finishing an install can light the dot.
        Player.m_Player_cash = 0;

        // An install that just started on part 1 costs 1 gold to finish.
        car.m_PartTime[1] = LocalDataManager.Instance.UTCTime;
        Player.m_Player_gold = 1;
        Frame();
        Assert.True(Shown(Main + "MainPage_upgrade/Red"));
        Player.m_Player_gold = 0;
        Frame();
        Assert.False(Shown(Main + "MainPage_upgrade/Red"));

        // Every part at its last level: nothing to upgrade, whatever the cash.
        car.m_PartTime[1] = 0;
        Array.Fill(car.m_PartNow, 3);
        Player.m_Player_cash = 100000;
        Frame();
        Assert.False(Shown(Main + "MainPage_upgrade/Red"));

        // A part below its last level lights the dot again, but not with the area hidden nor with no vehicle collected.
        car.m_PartNow[2] = 0;
        Frame();
        Assert.True(Shown(Main + "MainPage_upgrade/Red"));
        // SetButtonState(false) hides the menu area, and the dot goes off with it.
        Singleton<UIMainPage>.Instance.SetButtonState(false);
        Frame();
        Assert.False(Shown(Main + "MainPage_upgrade/Red"));
        Singleton<UIMainPage>.Instance.SetButtonState(true);
        Player.m_Vehicle_Collection = 0;
        Frame();
        Assert.False(Shown(Main + "MainPage_upgrade/Red"));
    }

    [Fact]
    public void SaleCountsDownAndItsButtonOpensTheShopOnTabTwo()
    {
        Start();
        // UTCTime counts ticks. 93784 seconds is 26×3600 + 3×60 + 4, so the label reads 26:03:04,
        // with hours past 24 and no day field. The extra half second stays below a whole second.
        Player.m_LimitTime = LocalDataManager.Instance.UTCTime + (93784 * TimeSpan.TicksPerSecond) + (TimeSpan.TicksPerSecond / 2);
        Frame();
        Assert.True(Shown(Achieve + "MainPage_TopPanle_sale"));
        Assert.Equal("26:03:04", Find(Achieve + "MainPage_TopPanle_sale/Time").GetComponent<UILabel>().text);

        // Clicking the sale opens the shop and logs that it opened on tab 2.
        string log = Log(() => Click(Achieve + "MainPage_TopPanle_sale"));
        Assert.True(Shown("UIShop"));
        Assert.Contains("UIShop tab 2", log);
    }

    [Fact]
    public void SaleEndsWhenItsTimeIsUp()
    {
        Start();
        Player.m_LimitTime = LocalDataManager.Instance.UTCTime + TimeSpan.TicksPerHour;
        Frame();
        // One tick past the end, the sale hides and LimitTime is reset to 0 and saved as "0".
        Player.m_LimitTime = LocalDataManager.Instance.UTCTime - 1;
        Frame();
        Assert.False(Shown(Achieve + "MainPage_TopPanle_sale"));
        Assert.Equal(0, Player.m_LimitTime);
        Assert.Equal("0", PlayerPrefs.GetString("LimitTime", null));
    }

    [Fact]
    public void VideoOfferFollowsTheAdAndItsReward()
    {
        Start();
        // The ad stub starts unready, so only the unready button is live, and it logs the "not
        // ready" text.
        Assert.False(Shown("UIMainPage/VideoAD/VideoAdsMainPageF"));
        Assert.Contains("not ready", Log(() => Click("UIMainPage/VideoAD/VideoAdsUnFMainPage")));

        UnityAdsHelper.Instance.isReady = true;
        Singleton<UIMainPage>.Instance.VideoAdsReady();
        Assert.True(Shown("UIMainPage/VideoAD/VideoAdsMainPageF"));
        Assert.True(Shown("UIMainPage/VideoAD/VideoF"));
        // A ready ad offers +1.
        Assert.Equal("+1", Find("UIMainPage/VideoAD/nob").GetComponent<UILabel>().text);
        Assert.Contains("ShowUnityAds Type_GoldOrCashMainPage", Log(() => Click("UIMainPage/VideoAD/VideoAdsMainPageF")));

        // With FreeGold at 3, the offer after a finished ad changes to 200 cash.
        LocalDataManager.Instance.FreeGold = 3;
        Singleton<UIMainPage>.Instance.VideoAdsPlayFinish();
        Assert.Equal("+200", Find("UIMainPage/VideoAD/nob").GetComponent<UILabel>().text);
        Assert.Equal("icon_cash", Find("UIMainPage/VideoAD/Cash").GetComponent<UISprite>().spriteName);

        // An unready call leaves the offer shown, while an error hides it.
        Singleton<UIMainPage>.Instance.VideoAdsUnReady();
        Assert.True(Shown("UIMainPage/VideoAD/VideoAdsMainPageF"));
        Singleton<UIMainPage>.Instance.VideoAdsError();
        Assert.False(Shown("UIMainPage/VideoAD/VideoAdsMainPageF"));
    }

    [Fact]
    public void VideoOfferIsHiddenOnOldDevices()
    {
        // API level 19 is set before Start, so the whole video area is hidden from the first
        // frame.
        AndroidManager.Instance.apiLevel = 19;
        Start();
        Assert.False(Shown("UIMainPage/VideoAD"));
    }

    [Fact]
    public void DragTurnsTheGarageCamera()
    {
        Start();
        // The drag's x of 30 becomes the camera angle, and the y of 5 leaves it unchanged.
        Find("UIMainPage").SendMessage("OnDrag", new Vector2(30f, 5f));
        Assert.Equal(30f, CameraControlGarage.Instance.angle);
    }
}
