/*
 * The main menu hub. Init caches the badge and video-ad objects, then hides the panel. Show hides
 * the top back button and subscribes updateUI to UIManager.k_onUiUpdate. It then sets the video-ad
 * buttons and badges; Hide removes that subscription. Each update refreshes the upgrade badge and
 * the sale countdown. When the tutorial is finished, a server timestamp in seconds is compared
 * with a stored reference time. That comparison moves a seven-slot daily reward array forward or
 * resets it. The ad-helper callbacks do nothing while the panel is inactive, so Show rebuilds that
 * state through InitVideoState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace belviren
{
    public class UIMainPage : UIBase<UIMainPage>
    {
        private TweenAlpha tweenAlpha;
        private GameObject _FBO3DCameraObj;

        /// <summary>
        /// This is the red dot on the more-games button.
        /// </summary>
        private GameObject moreGameNoticeObj;

        private GameObject ltoSaleTip;
        private GameObject achieveTip;
        private GameObject achieveArea;
        private UILabel ltoTime;

        private GameObject updateRedTip;
        private GameObject dayRewardTip;

        private GameObject videoAds;

        public override void Init(GameObject panel)
        {
            base.Init(panel);
            // RED1, RED2 and the sale tip are all children of MainPage_achieve. Toggling
            // achieveArea recursively therefore switches them too.
            this.dayRewardTip = this.uiPanel.transform.Find("MainPage_MainPage/MainPage_achieve/RED2").gameObject;
            this.updateRedTip = this.uiPanel.transform.Find("MainPage_MainPage/MainPage_upgrade/Red").gameObject;
            this.achieveArea = this.uiPanel.transform.Find("MainPage_MainPage/MainPage_achieve").gameObject;
            this.achieveTip = this.uiPanel.transform.Find("MainPage_MainPage/MainPage_achieve/RED1").gameObject;
            this.ltoSaleTip = panel.transform.Find("MainPage_MainPage/MainPage_achieve/MainPage_TopPanle_sale").gameObject;
            this.ltoTime = this.ltoSaleTip.transform.Find("Time").GetComponent<UILabel>();
            this.moreGameNoticeObj = this.uiPanel.transform.Find("MainPage_MainPage/MainPage_moregame/Red").gameObject;
            this.videoAds = this.uiPanel.transform.Find("VideoAD").gameObject;
            this.uiPanel.SetActiveRecursively(false);
        }

        public void VideoAdsReady()
        {
            // An ad callback that arrives while the page is hidden is ignored; the next Show sets
            // the state again.
            if (!this.uiPanel.active)
            {
                return;
            }
            // Both buttons follow isReady, so this callback can also turn them off.
            this.videoAds.transform.Find("VideoAdsMainPageF").gameObject.active = SingletonObject<UnityAdsHelper>.Instance.isReady;
            this.videoAds.transform.Find("VideoF").gameObject.active = SingletonObject<UnityAdsHelper>.Instance.isReady;
        }

        public void VideoAdsUnReady()
        {
            if (!this.uiPanel.active)
            {
                return;
            }
            // The buttons are hidden only if the helper still reports not ready, so a late notice
            // cannot hide ads that are ready.
            if (!SingletonObject<UnityAdsHelper>.Instance.isReady)
            {
                this.videoAds.transform.Find("VideoAdsMainPageF").gameObject.active = false;
                this.videoAds.transform.Find("VideoF").gameObject.active = false;
            }
        }

        public void VideoAdsError()
        {
            if (!this.uiPanel.active)
            {
                return;
            }
            this.videoAds.transform.Find("VideoAdsMainPageF").gameObject.active = false;
            this.videoAds.transform.Find("VideoF").gameObject.active = false;
        }

        public void VideoAdsPlayFinish()
        {
            // The reward icon and amount depend on FreeGold, so they are recomputed after a video.
            this.RefreshVideAdsState();
        }

        private void InitVideoState()
        {
            // If the platform check fails, the whole video-ad area stays hidden. Otherwise the
            // reward label is set and the buttons are hidden unless an ad is ready.
            if (!AndroidManager.Instance.IsHigherThan23())
            {
                this.videoAds.SetActiveRecursively(false);
            }
            else
            {
                this.RefreshVideAdsState();
                this.VideoAdsUnReady();
            }
        }

        public void RefreshVideAdsState()
        {
            if (!this.uiPanel.active)
            {
                return;
            }
            // Below 3 free gold the offer is +1 gold, and from 3 up it is +200 cash. For example,
            // FreeGold 2 shows icon_gold and "+1". FreeGold goes back to 0 in OnGetServerTime
            // after a gap of two or more days.
            if (LocalDataManager.Instance.FreeGold < 3)
            {
                this.videoAds.transform.Find("Cash").GetComponent<UISprite>().spriteName = "icon_gold";
                this.videoAds.transform.Find("nob").GetComponent<UILabel>().text = "+1";
            }
            else
            {
                this.videoAds.transform.Find("Cash").GetComponent<UISprite>().spriteName = "icon_cash";
                this.videoAds.transform.Find("nob").GetComponent<UILabel>().text = "+200";
            }

        }

        public void HandleDrag(Vector2 delta)
        {
            CameraControlGarage.Instance.OnDrag(delta);
        }

        public override void HandleAction(NGUIClick uiEvent)
        {
            switch (uiEvent.gameObject.name)
            {
                case "VideoAdsMainPageF":

                    // The static readiness check gates the ad, and the string is passed as the ad
                    // placement tag.
                    if (UnityAdsHelper.IsUnityAdsReady())
                    {
                        SingletonObject<UnityAdsHelper>.Instance.ShowUnityAds("Type_GoldOrCashMainPage");
                    }

                    break;
                case "VideoAdsUnFMainPage":
                    if (!SingletonObject<UnityAdsHelper>.Instance.isReady)
                    {
                        UnityAdsHelper.ShowUnityAdsText();
                    }
                    break;
                case "MainPage_moregame03":
                    this.OnMoreGame();
                    break;
                case "MainPage_garage03":
                    SingletonObject<UIManager>.Instance.OpenPage(UIPage.CarDealerPage);
                    break;
                case "MainPage_customize03":
                    SingletonObject<UIManager>.Instance.OpenPage(UIPage.CustomizePage);
                    break;
                case "MainPage_upgrade03":
                    SingletonObject<UIManager>.Instance.OpenPage(UIPage.UpGradePage);
                    break;
                case "MainPage_race02":
                    SingletonObject<UIManager>.Instance.OpenPage(UIPage.RacingModePage);
                    break;
                case "MainPage_TopPanle_achieve1":
                    // While the car info panel is active, the achievement button does nothing:
                    // return leaves before break.
                    if (Singleton<UICarInfo>.Instance.active)
                    {
                        return;
                    }
                    SingletonObject<UIManager>.Instance.OpenPage(UIPage.AchievementPage);
                    break;
                case "MainPage_TopPanle_sale":
                    Singleton<UIShop>.Instance.Show(2);
                    break;
                case "MainPage_TopPanle_achieve2":
                    // This switches the camera, fills and shows the car info panel, then hides the
                    // main buttons through SetButtonState(false).
                    SingletonObject<CameraControlGarage>.Instance.SetGarageCameraState(GarageCameraState.CarInfoCamera);
                    Singleton<UICarInfo>.Instance.RefreshCarInfoData();
                    Singleton<UICarInfo>.Instance.Show();
                    this.SetButtonState(false);
                    break;
                case "MainPage_TopPanle_achieve3":
                    if (DataManager.Instance.dataPlayerInfo.m_IsFinishCourse)
                    {
                        Singleton<UIPrompt>.Instance.ShowDailyBonus();
                    }
                    break;
            }
        }

        /// <summary>
        /// The achieve area is always set to value. The five main buttons use MainPage_customize's
        /// state as a marker and are switched only when it differs. InitState then re-evaluates the
        /// badges, because the more-games dot depends on its parent being active.
        /// </summary>
        public void SetButtonState(bool value)
        {
            this.achieveArea.SetActiveRecursively(value);
            if (this.uiPanel.transform.Find("MainPage_MainPage/MainPage_customize").gameObject.active != value)
            {
                this.uiPanel.transform.Find("MainPage_MainPage/MainPage_customize").gameObject.SetActiveRecursively(value);
                this.uiPanel.transform.Find("MainPage_MainPage/MainPage_garage").gameObject.SetActiveRecursively(value);
                this.uiPanel.transform.Find("MainPage_MainPage/MainPage_moregame").gameObject.SetActiveRecursively(value);
                this.uiPanel.transform.Find("MainPage_MainPage/MainPage_race").gameObject.SetActiveRecursively(value);
                this.uiPanel.transform.Find("MainPage_MainPage/MainPage_upgrade").gameObject.SetActiveRecursively(value);
            }
            this.InitState();
        }

        private void OnMoreGame()
        {
            // Setting ClickMoreGame to 1 keeps InitMoreGameState from showing the dot again.
            this.moreGameNoticeObj.active = false;
            if (LocalDataManager.Instance.ClickMoreGame != 1)
            {
                LocalDataManager.Instance.ClickMoreGame = 1;
            }
        }

        /// <summary>
        /// This returns true if any part in slots 1 to 5 is below its maximum level and one of two
        /// cases holds. Either no install is running and the next level's cash price is affordable,
        /// or an install is running and the player's gold covers the cooldown cost for its
        /// remaining time. Missing dictionary keys throw KeyNotFoundException.
        /// </summary>
        private bool IsHavePartCanUpgrade()
        {
            bool result = false;
            for (int i = 1; i <= 5; i++)
            {
                int maxCount = DataManager.Instance.dataUpgrad.partCount[new KeyValuePair<string, string>(DataManager.Instance.dataVehcile.VehicleNow.m_Vehicle_level, GameDefine.partName[i])];
                if (DataManager.Instance.dataCarInfo.carInfoNow.m_PartNow[i] < maxCount)
                {
                    // A part time of 0 means no install is running. Otherwise it holds the install
                    // start in the same tick units as UTCTime.
                    if (DataManager.Instance.dataCarInfo.carInfoNow.m_PartTime[i] == 0)
                    {
                        int nextLevel = DataManager.Instance.dataCarInfo.carInfoNow.m_PartNow[i] + 1;
                        car_part_level key = new car_part_level(DataManager.Instance.dataVehcile.getOneVehicle(DataManager.Instance.dataCarInfo.carInfoNow.m_Vehicle_ID).m_Vehicle_level, GameDefine.partName[i], nextLevel);
                        DataUpgradOne nextUpgrade = DataManager.Instance.dataUpgrad.upgradInfo[key];
                        if (nextUpgrade.m_Price_cash <= DataManager.Instance.dataPlayerInfo.m_Player_cash)
                        {
                            result = true;
                            break;
                        }
                    }
                    else
                    {
                        long currentTime = LocalDataManager.Instance.UTCTime;
                        long installStartTime = DataManager.Instance.dataCarInfo.carInfoNow.m_PartTime[i];
                        onePart part = DataManager.Instance.partManager.getOnePart(DataManager.Instance.dataCarInfo.carInfoNow.m_Vehicle.m_Vehicle_level, GameDefine.partName[i], DataManager.Instance.dataCarInfo.carInfoNow.m_PartNow[i] + 1);
                        // Install time is in seconds; TimeSpan.TicksPerSecond (10,000,000) ticks
                        // make one second, so a 60 s install spans 600,000,000 ticks.
                        if ((currentTime - installStartTime) < (part.m_Instal_time * TimeSpan.TicksPerSecond))
                        {
                            // For example, a 60 s install started 20 s ago leaves 400,000,000
                            // ticks, which is 40 s. Integer division truncates, so 40.9 s becomes
                            // 40. An install already past its time matches neither branch, so it
                            // never shows the badge.
                            long remainingTicks = (installStartTime + (part.m_Instal_time * TimeSpan.TicksPerSecond)) - currentTime;
                            long remainingSeconds = remainingTicks / TimeSpan.TicksPerSecond;
                            int cooldownCost = DataManager.Instance.dataCoolDown.GetCoolDownCost((int)remainingSeconds);
                            if (DataManager.Instance.dataPlayerInfo.m_Player_gold >= cooldownCost)
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        public override void Show()
        {
            base.Show();
            Debug.Log("UIMainPage=Showing");
            SingletonObject<UIManager>.Instance.HideTopBackBtn();
            // Each Show adds one subscription and each Hide removes one, so two Shows without a
            // Hide would run updateUI twice per update.
            SingletonObject<UIManager>.Instance.k_onUiUpdate += this.updateUI;
            this.InitVideoState();
            this.InitState();
        }

        private void InitState()
        {
            this.InitMoreGameState();
            this.InitAchieveState();
            // The daily dot starts off and is turned on only once reward state is known, which on
            // device is after the server time arrives.
            this.dayRewardTip.active = false;
            if (DataManager.Instance.dataPlayerInfo.m_IsFinishCourse)
            {
                this.InitDailyReward();
            }
        }

        private void InitDailyReward()
        {
            if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
            {
                // In the Windows editor, local UTC ticks are converted to seconds since 1970:
                // ticks minus the 1970 epoch's ticks, divided by 10,000,000. That is the unit
                // OnGetServerTime and DailyBonusLocalTime use.
                this.OnGetServerTime((LocalDataManager.Instance.UTCTime - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond);
            }
            else
            {
                // The time arrives later through onGetServerTime, not as a return value.
                DoodlePlatform.GetTime();
                // The handler is taken off before it is added, so it runs once per server time.
                SingletonObject<UnityHandler>.Instance.onGetServerTime -= this.OnGetServerTime;
                SingletonObject<UnityHandler>.Instance.onGetServerTime += this.OnGetServerTime;
            }
        }

        private void OnGetServerTime(long time)
        {
            // Whole days since the reference time, truncated toward zero. For example, 108,000 s
            // (30 h) gives 1.25, which becomes 1.
            int day = (int)((time - LocalDataManager.Instance.DailyBonusLocalTime) / 86400f);
            // A time before the reference, such as a clock set backward, resets the reference to
            // now without granting anything; a later visit on the same day leaves it.
            if (time < LocalDataManager.Instance.DailyBonusLocalTime)
            {
                LocalDataManager.Instance.DailyBonusLocalTime = time;
            }
            // After one full day, the first slot still at 0 becomes 1 and the reference moves to
            // now. If slot 6 is 2, the cycle restarts with slot 0 at 1 and the rest at 0.
            if ((day < 2) && (day >= 1))
            {
                for (int i = 0; i < 7; i++)
                {
                    if (DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States[i] == 0)
                    {
                        DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States[i] = 1;
                        LocalDataManager.Instance.DailyBonusLocalTime = time;
                        DataManager.Instance.dataPlayerInfo.UpdatePerDay_Reward_State();
                        break;
                    }
                }
                if (DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States[6] == 2)
                {
                    DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States[0] = 1;
                    for (int i = 1; i < 7; i++)
                    {
                        DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States[i] = 0;
                    }
                    LocalDataManager.Instance.DailyBonusLocalTime = time;
                    DataManager.Instance.dataPlayerInfo.UpdatePerDay_Reward_State();
                }
            }
            // After a gap of two days or more, the cycle restarts at slot 0. FreeGold,
            // UpgradeSpeedCount and FixSpeedCount are cleared as well; a one-day gap leaves them
            // as they are.
            if (day >= 2)
            {
                for (int i = 0; i < 7; i++)
                {
                    DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States[i] = 0;
                }
                DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States[0] = 1;
                LocalDataManager.Instance.DailyBonusLocalTime = time;
                DataManager.Instance.dataPlayerInfo.UpdatePerDay_Reward_State();
                LocalDataManager.Instance.FreeGold = 0;
                LocalDataManager.Instance.UpgradeSpeedCount = 0;
                LocalDataManager.Instance.FixSpeedCount = 0;
            }
            // The dot is refreshed on every callback, even when no branch changed any state.
            InitDailyRewardState();
        }

        private void InitAchieveState()
        {
            DataManager.Instance.dataAchievement.GetAchievemnetGroupData();
            this.ltoSaleTip.SetActiveRecursively(false);
        }

        public void InitDailyRewardState()
        {
            // The dot shows exactly when some slot has state 1.
            this.dayRewardTip.active = Array.IndexOf(DataManager.Instance.dataPlayerInfo.m_PerDay_Reward_States, 1) >= 0;
        }

        private void InitMoreGameState()
        {
            this.moreGameNoticeObj.active = false;
            // The dot needs the tutorial finished, no earlier click, and an active parent button,
            // so it stays hidden while SetButtonState(false) is in effect.
            if ((DataManager.Instance.dataPlayerInfo.m_IsFinishCourse && (LocalDataManager.Instance.ClickMoreGame == 0)) && this.moreGameNoticeObj.transform.parent.gameObject.active)
            {
                this.moreGameNoticeObj.active = true;
            }
            // The GameManager flag is set to true right after, so ShowAds is called only once
            // while the flag stays true.
            if (!SingletonObject<GameManager>.Instance.isShowMainPageAds && DataManager.Instance.dataPlayerInfo.m_IsFinishCourse)
            {
                DoodlePlatform.ShowAds();
                SingletonObject<GameManager>.Instance.isShowMainPageAds = true;
            }
        }

        public override void Hide()
        {
            base.Hide();
            SingletonObject<UIManager>.Instance.k_onUiUpdate -= this.updateUI;
        }

        public void updateUI()
        {
            this.achieveTip.active = DataManager.Instance.dataAchievement.IsHaveFinishNoRward && this.achieveArea.active;
            // The upgrade dot needs an upgradable part, a visible achieve area and at least one
            // collected vehicle. IsHavePartCanUpgrade is evaluated first, so it runs on every
            // update.
            this.updateRedTip.active = this.IsHavePartCanUpgrade() && this.achieveArea.active && (DataManager.Instance.dataPlayerInfo.m_Vehicle_Collection > 0);
            this.RefreshLimitTime();
            this.achieveTip.active = false;
        }

        private void RefreshLimitTime()
        {
            // A limit time of 0 means no sale. Once the deadline passes, it is set to 0, saved
            // through UpdateLimitTime, and the tip is hidden.
            long limitTime = DataManager.Instance.dataPlayerInfo.m_LimitTime;
            if (limitTime > 0)
            {
                long currentTime = LocalDataManager.Instance.UTCTime;
                if ((limitTime - currentTime) <= 0)
                {
                    DataManager.Instance.dataPlayerInfo.m_LimitTime = 0;
                    DataManager.Instance.dataPlayerInfo.UpdateLimitTime();
                    if (this.ltoSaleTip.active)
                    {
                        this.ltoSaleTip.SetActiveRecursively(false);
                    }
                }
                else
                {
                    // For example, 5,000 s gives h 1, m 23 and s 20. Hours do not wrap, so 100,000
                    // s shows 27 hours.
                    long remainingSeconds = (limitTime - currentTime) / TimeSpan.TicksPerSecond;
                    int h = (int)(remainingSeconds / 3600L);
                    int m = (int)((remainingSeconds / 60L) % 60L);
                    int s = (int)(remainingSeconds % 60L);
                    this.ltoTime.text = GameDefine.getTimeHMS(h, m, s);
                    // The tip is shown only while the achieve area is visible, because it sits
                    // inside it.
                    if (!this.ltoSaleTip.active && this.achieveArea.active)
                    {
                        this.ltoSaleTip.SetActiveRecursively(true);
                    }
                }
            }
            else if (this.ltoSaleTip.active)
            {
                this.ltoSaleTip.SetActiveRecursively(false);
            }
        }
    }
}
