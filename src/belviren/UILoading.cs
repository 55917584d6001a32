/*
 * A loading screen that describes the upcoming race. Init caches six widgets and the info
 * container by fixed child paths, then calls InitRacingInfoData. That method fills in the level,
 * the mode name and a quarter or half length marker from the current race mode, and shows one of
 * five random tips. HideRacingInfo hides the info container, and ShowRacingInfo reactivates the
 * whole panel.
 */
using System;
using UnityEngine;

namespace belviren
{
    public class UILoading : UIBase<UILoading>
    {
        private UILabel _carLevel;
        private UILabel _modeLength;
        private UISprite _progressBar1;
        private UISprite _progressBar2;
        private UILabel _tips;
        private UILabel _modeTypeLabel;
        private GameObject _statementObj;

        public override void Init(UnityEngine.GameObject panel)
        {
            this.uiPanel = panel;
            // Each path must exist under the panel, or Find returns null and GetComponent throws
            // during Init.
            this._carLevel = panel.transform.Find("Loading_L_RM/Loading_L_levelS").GetComponent<UILabel>();
            this._modeLength = panel.transform.Find("Loading_L_RM/Loading_L_miles/Loading_L_ahalf").GetComponent<UILabel>();
            this._tips = panel.transform.Find("Loading_L_RM/Loading_L_tips").GetComponent<UILabel>();
            this._progressBar1 = panel.transform.Find("Loading_L_RM/Loading_L_miles/Loading_L_progressbar").GetComponent<UISprite>();
            this._progressBar2 = panel.transform.Find("Loading_L_RM/Loading_L_miles/Loading_L_progressbar_b").GetComponent<UISprite>();
            this._modeTypeLabel = panel.transform.Find("Loading_L_RM/Loading_L_racingmode").GetComponent<UILabel>();
            // This is the common parent of every info widget, so deactivating it hides them all at
            // once.
            this._statementObj = panel.transform.Find("Loading_L_RM").gameObject;
            this.InitRacingInfoData();
        }

        public void InitRacingInfoData()
        {
            // The level always comes from the current career mode entry, whatever the race mode
            // is.
            this._carLevel.text = DataManager.Instance.dataModeCareer.m_ModeCareerNow.m_Mode_level;

            // The four mode checks are separate ifs, but raceMode holds one value, so at most one
            // runs. For any other mode, the mode and length labels keep their earlier text.
            if (SingletonObject<GameManager>.Instance.raceMode == RacingMode.Career)
            {
                this._modeTypeLabel.text = "Career Mode";

                // Only a length of exactly 400 gives "1/4" with the second bar black. Any other
                // value, such as 800, gives "1/2" with the bar white.
                if (DataManager.Instance.dataModeCareer.m_ModeCareerNow.m_Mode_length == 400)
                {
                    this._progressBar2.color = Color.black;
                    this._modeLength.text = "1/4";
                }
                else
                {
                    this._progressBar2.color = Color.white;
                    this._modeLength.text = "1/2";
                }
            }

            // Underground mode always shows the quarter marker and ignores any length data.
            if (SingletonObject<GameManager>.Instance.raceMode == RacingMode.Underground)
            {
                this._modeTypeLabel.text = "Underground Mode";
                this._modeLength.text = "1/4";
                this._progressBar2.color = Color.black;
            }

            if (SingletonObject<GameManager>.Instance.raceMode == RacingMode.Regular)
            {
                this._modeTypeLabel.text = "Regular Mode";

                // If racingDiff is none of the three levels, this default of 400 stays in place
                // and the label shows "1/4".
                int modeLength = 400;

                if (Singleton<UIMode>.Instance.racingDiff == RacingDifficulty.Easy)
                {
                    modeLength = DataManager.Instance.dataModeRegular.m_ModeRegularEasy.m_Mode_length;
                }
                if (Singleton<UIMode>.Instance.racingDiff == RacingDifficulty.Normal)
                {
                    modeLength = DataManager.Instance.dataModeRegular.m_ModeRegularNormal.m_Mode_length;
                }
                if (Singleton<UIMode>.Instance.racingDiff == RacingDifficulty.Hard)
                {
                    modeLength = DataManager.Instance.dataModeRegular.m_ModeRegularHard.m_Mode_length;
                }

                if (modeLength == 400)
                {
                    this._progressBar2.color = Color.black;
                    this._modeLength.text = "1/4";
                }
                else
                {
                    this._progressBar2.color = Color.white;
                    this._modeLength.text = "1/2";
                }
            }

            if (SingletonObject<GameManager>.Instance.raceMode == RacingMode.Daily)
            {
                this._modeTypeLabel.text = "Daily Mode";

                if (DataManager.Instance.dataModeDaily.m_ModeDailyNow.m_Mode_Length == 400)
                {
                    this._progressBar2.color = Color.black;
                    this._modeLength.text = "1/4";
                }
                else
                {
                    this._progressBar2.color = Color.white;
                    this._modeLength.text = "1/2";
                }
            }

            // The integer Random.Range excludes its upper bound, so index is 1 to 5 and each value
            // picks one tip. The empty default is never left in place.
            int index = UnityEngine.Random.Range(1, 6);
            string tips = string.Empty;
            if (index == 1)
            {
                tips = Singleton<GameContext>.Instance.txt_tips_1;
            }
            if (index == 2)
            {
                tips = Singleton<GameContext>.Instance.txt_tips_2;
            }
            if (index == 3)
            {
                tips = Singleton<GameContext>.Instance.txt_tips_3;
            }
            if (index == 4)
            {
                tips = Singleton<GameContext>.Instance.txt_tips_4;
            }
            if (index == 5)
            {
                tips = Singleton<GameContext>.Instance.txt_tips_5;
            }
            this._tips.text = tips;
        }

        public void HideRacingInfo()
        {
            // Only the info container is hidden; the panel itself stays active.
            this._statementObj.SetActiveRecursively(false);
        }

        public void ShowRacingInfo()
        {
            // Activating the panel recursively also reactivates the container that HideRacingInfo
            // turned off.
            this.uiPanel.SetActiveRecursively(true);
        }
    }
}
