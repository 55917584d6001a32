/*
 * Drives the end-of-race results panel, which shows each car's total time and top speed, reward
 * cash and the action buttons. Init must run first: it resolves every label, arrow, button and
 * reward label under the panel by fixed child paths, then hides the panel. Show colors and fills
 * the comparison for the result, decides which buttons stay visible from race mode, course
 * progress and guide flags, sets the better-value arrows, and replays the entry tweens with their
 * delayed sounds. SetPlayerCarID and SetOtherCarID feed the car icon sprites used during that
 * replay, and RefreshRewardData fills the cash labels and their total. HandleAction routes button
 * clicks to restarting the race, moving to the next course or returning to the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using belviren;

namespace belviren
{
	public class UIConclusion :UIBase<UIConclusion>
	{   
	    
        GameObject nextBtn;
        GameObject restartBtn;
        GameObject upgradeBtn;
		public UILabel playerName;
		public UILabel competitorName;
        public UILabel overEndTime;
        public UILabel overMaxV;
        public UILabel otherCarOverEndTime;
        public UILabel otherCarOverMaxV;
        GameObject _playerTimeArrow;
        GameObject _otherTimeArrow;
        GameObject _playerSpeedArrow;
        GameObject _otherSpeedArrow;
        public GameObject win;
        public GameObject lose;    
        /// <summary>
        /// Slot order is race prize, perfect launch, perfect shift, good shift, assist;
        /// RefreshRewardData, ReplayTweenAnim and StopTweenSoundWhenRestart all rely on Init
        /// filling all five slots.
        /// </summary>
        UILabel[] rewards = new UILabel[5];
        GameObject rewardAll;
        private string playerCarId;
        private string otherCarId;
		private Color colorWin;
		private Color colorLose;
        private bool isWin = false;
        /// <summary>
        /// ReplayTweenAnim uses this id as the sprite name of the player car icon, so it should be
        /// set before Show.
        /// </summary>
        public void SetPlayerCarID(string carID)
        {
            playerCarId = carID;
        }

        public void SetOtherCarID(string carID)
        {
            otherCarId = carID;
        }

		
		/// <summary>
		/// Transform.Find returns null when a path is missing, and the member access that follows
		/// then throws, so these strings must match the panel's hierarchy exactly.
		/// </summary>
		public override void Init (GameObject panel)
        {
			uiPanel = panel;
		
			colorWin = Color.green;
			colorLose = Color.red;
			
            nextBtn = uiPanel.transform.Find("conclusion_bc_panle01/conclusion_nestbtn").gameObject;
            restartBtn = uiPanel.transform.Find("conclusion_bc_panle01/conclusion_restartbtn").gameObject;
            upgradeBtn = uiPanel.transform.Find("conclusion_bc_panle01/conclusion_upgrade").gameObject;


			playerName = uiPanel.transform.Find ("conclusion_bc_panle_02/conclusion_panle02_02/conclusion_PlayerName").GetComponent<UILabel>();
		    competitorName = uiPanel.transform.Find ("conclusion_bc_panle_02/conclusion_panle02_02/conclusion_CompetitorName").GetComponent<UILabel>();


            overEndTime = uiPanel.transform.Find("conclusion_bc_panle_02").Find("conclusion_panle02_03").Find("conclusion_Total_Time").Find("conclusion_ourpart01").gameObject.GetComponent<UILabel>();


            overMaxV = uiPanel.transform.Find("conclusion_bc_panle_02").Find("conclusion_panle02_03").Find("conclusion_Top_Speed").Find("conclusion_ourpart03").gameObject.GetComponent<UILabel>();

            otherCarOverEndTime = uiPanel.transform.Find("conclusion_bc_panle_02")
                                                      .Find("conclusion_panle02_03")
                                                      .Find("conclusion_Total_Time")
                                                      .Find("conclusion_otpart01").gameObject.GetComponent<UILabel>();

            otherCarOverMaxV = uiPanel.transform.Find("conclusion_bc_panle_02")
                                                .Find("conclusion_panle02_03")
                                                .Find("conclusion_Top_Speed")
                                                .Find("conclusion_otpart03").gameObject.GetComponent<UILabel>();

            win = uiPanel.transform.Find("conclusion_bc_panle_04").Find("conclusion_panleyouwin").gameObject;
            lose = uiPanel.transform.Find("conclusion_bc_panle_04").Find("conclusion_panleyoulose").gameObject;

           

            _playerTimeArrow = uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_03/conclusion_Total_Time/conclusion_icontri01").gameObject;
            _otherTimeArrow =  uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_03/conclusion_Total_Time/conclusion_icontri02").gameObject;
            _playerSpeedArrow = uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_03/conclusion_Top_Speed/conclusion_icontri05").gameObject;
            _otherSpeedArrow = uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_03/conclusion_Top_Speed/conclusion_icontri06").gameObject;

            Transform rewardTra = uiPanel.transform.Find("conclusion_bc_panle_03");
            rewards[0] = rewardTra.Find("conclusion_winner").Find("conclusion_itotalcash01").gameObject.GetComponent<UILabel>();
            rewards[1] = rewardTra.Find("conclusion_PerfectLaunch").Find("conclusion_itotalcash02").gameObject.GetComponent<UILabel>();
            rewards[2] = rewardTra.Find("conclusion_PerfectShift").Find("conclusion_itotalcash03").gameObject.GetComponent<UILabel>();
            rewards[3] = rewardTra.Find("conclusion_GoodShift").Find("conclusion_itotalcash04").gameObject.GetComponent<UILabel>();
            rewards[4] = rewardTra.Find("conclusion_Assistant").Find("conclusion_itotalcash05").gameObject.GetComponent<UILabel>();
            rewardAll = rewardTra.Find("conclusion_Total").Find("conclusion_itotalcash06").gameObject;
		
			// Deactivates the panel and all of its children; Show makes it visible again.
			uiPanel.SetActiveRecursively (false);
		}
	
		/// <summary>
		/// Dispatches on the clicked object's name; a name with no matching case is ignored.
		/// </summary>
		public override void HandleAction(NGUIClick uiEvent)
		{   
		    switch (uiEvent.gameObject.name)
			{ 			  
					case "conclusion_upgradebtn":
                        OnUpgrade();
						break;   
 			        case "conclusion_restart01":
                        // Damage above 90 returns to the main scene instead of restarting; at
                        // exactly 90 the race still restarts.
                        if (DataManager.Instance.dataCarInfo.carInfoNow.m_Damage > 90f)
				        {
				            GameManager.Instance.ReturnMainPageScene();
				        }
				        else
				        {
				            CarManager.Instance.InitRacingCarInfo();
                            // Stops and disables the panel's tween sounds so none keeps playing
                            // into the restarted race.
                            StopTweenSoundWhenRestart();
				        }

                        // Runs on both branches, so the panel always closes after a restart click.
                        Hide();


				    break;				
    				case "conclusion_next02":
                        // The next course opens only while the course is unfinished and its index
                        // is exactly 5; any other index, or a finished course, returns to the main
                        // scene.
                        if (!DataManager.Instance.dataPlayerInfo.m_IsFinishCourse)
                        {
                            if (DataManager.Instance.dataPlayerInfo.m_CourseIndex == 5)
                            {
                                Singleton<UICourse>.Instance.ShowNextCourse();
                            }
                            else
                            {
                                GameManager.Instance.ReturnMainPageScene();  
                            }
                          
                        }
                        else
                        {
                            GameManager.Instance.ReturnMainPageScene();
                        }
					break;								
			}	
		}

        private void OnUpgrade()
        {
            // Show resets this flag to false, so it reaches the main scene as true only after an
            // upgrade click.
            UIManager.Instance.isNeedUpgrade = true;
            GameManager.Instance.ReturnMainPageScene();
        }

        public override void  Hide()
        {
            DoodlePlatform.HideFeatureview(); 
            base.Hide();
        }

        /// <summary>
        /// A Win colors the player green and the competitor red; every other result, Quit included,
        /// swaps the colors.
        /// </summary>
        public void SetName(RacingConclusion conclusionType ,string player,string competitor)
        {
            if (conclusionType == RacingConclusion.Win)
            {
                playerName.color = colorWin;
                competitorName.color = colorLose;
            }
            else
            {
                playerName.color = colorLose;
                competitorName.color = colorWin;
            }

            playerName.text = player;
            competitorName.text = competitor;
        }


        /// <summary>
        /// Steps run in a fixed order: sounds muted, panel shown, ads, result colors and buttons,
        /// guide and course rules, values and arrows, then tween replay. The later button rules can
        /// only hide buttons that the result step left visible.
        /// </summary>
        public void Show(float playerUsedTime, float matchUsedTime,float playerMaxV,float matchMaxV, int racingType,RacingConclusion conclusionType)
		{
            Debug.Log("UIConclusion=Showing");
            DoodlePlatform.ShowExitAds();

            UIManager.Instance.isNeedUpgrade = false;
            
           // Child audio sources, inactive ones included, are disabled first so the panel's
           // sounds stay silent on activation; ReplayTweenAnim re-enables them one by one with
           // their tween delay.
           AudioSource[] sources = this.uiPanel.GetComponentsInChildren<AudioSource>(true);
           for (int i = 0; i < sources.Length; i++)
           {
               sources[i].enabled = false;
           }
            base.Show();
            // The full-screen ad needs both more than one race and a finished course.
            if (DataManager.Instance.dataPlayerInfo.m_RaceCount > 1)
            {
                if (DataManager.Instance.dataPlayerInfo.m_IsFinishCourse)
                {
                    DoodlePlatform.ShowAds(); 
                }
            }
            DoodlePlatform.ShowFeatureviewRect(DoodlePlatform.LAND_BOTTOM);
            // A win hides restart and upgrade; on a loss, Underground mode hides restart and Daily
            // mode hides both.
            if (conclusionType == RacingConclusion.Win)
            {
            	overEndTime.color = colorWin;
            	overMaxV.color = colorWin;
            	otherCarOverEndTime.color = colorLose;
            	otherCarOverMaxV.color = colorLose;
                isWin = true;
            	win.active = true;
            	lose.active = false;
                restartBtn.SetActiveRecursively(false);
                upgradeBtn.SetActiveRecursively(false);
				
            }
            else
            {
            	overEndTime.color = colorLose;
            	overMaxV.color = colorLose;
            	otherCarOverEndTime.color = colorWin;
            	otherCarOverMaxV.color = colorWin;
            	win.active = false;
            	lose.active = true;
				if(GameManager.Instance.raceMode==RacingMode.Underground)
				{
					restartBtn.SetActiveRecursively(false);
				}
                
                if (GameManager.Instance.raceMode == RacingMode.Daily)
                {
                    restartBtn.SetActiveRecursively(false);
                    upgradeBtn.SetActiveRecursively(false);
                }
                
				
            }

            // Each guide flag moves from 2 to 3 only once; after the first Regular guide result
            // the restart button is also hidden that time.
            if (LocalDataManager.Instance.IsFinishRegularModeGuid == 2 && GameManager.Instance.raceMode == RacingMode.Regular)
            {
                LocalDataManager.Instance.IsFinishRegularModeGuid = 3;
                restartBtn.SetActiveRecursively(false);
            }

            if (LocalDataManager.Instance.IsFinishDailyModeGuid == 2 && GameManager.Instance.raceMode == RacingMode.Daily)
            {
                LocalDataManager.Instance.IsFinishDailyModeGuid = 3;
            }

            // At course index 15 the course is marked finished and persisted, so the check below
            // already sees it as finished and leaves the upgrade button as set above.
            if (!DataManager.Instance.dataPlayerInfo.m_IsFinishCourse)
            {
                if (DataManager.Instance.dataPlayerInfo.m_CourseIndex == 15)
                {
                    DoodlePlatform.ShowAds();
                    DataManager.Instance.dataPlayerInfo.m_IsFinishCourse = true;
                    GameManager.Instance.isShowMainPageAds = true;
                    DataManager.Instance.dataPlayerInfo.UpdateIsFinishCourse();
                }

                // Course indices 0 to 7 hide restart whatever the result.
                if (DataManager.Instance.dataPlayerInfo.m_CourseIndex < 8)
                {
                    restartBtn.SetActiveRecursively(false);
                }
            }
            else
            {
                // Counts up to a cap of 3: 0, 1, 2, 3, then stays at 3.
                if (LocalDataManager.Instance.RaceCountAfterFinishCoursh < 3)
                {
                    LocalDataManager.Instance.RaceCountAfterFinishCoursh++;
                }
            }

            // While the course is unfinished, upgrade is hidden even after a loss in a mode that
            // would otherwise show it.
            if (!DataManager.Instance.dataPlayerInfo.m_IsFinishCourse)
            {
                if (upgradeBtn.active)
                {
                    upgradeBtn.SetActiveRecursively(false);
                }
            }
            if (conclusionType == RacingConclusion.Quit)
            {
                overEndTime.text = "---";
            }
            else
            {
                // Three decimals, e.g. 12.3456 becomes "12.346".
                overEndTime.text = playerUsedTime.ToString("f3");
            }
            overMaxV.text = playerMaxV.ToString("f3");
            otherCarOverEndTime.text = matchUsedTime.ToString("f3");
            otherCarOverMaxV.text = matchMaxV.ToString("f3");
            // A quit race compares with a player time of 1000, so with an opponent time of 14.2
            // the opponent's arrow shows.
            if (conclusionType == RacingConclusion.Quit)
            {
                ShowTimeArrow(1000f, matchUsedTime);
            }
            else
            {
                ShowTimeArrow(playerUsedTime, matchUsedTime);
            }
            ShowSpeedArrow(playerMaxV, matchMaxV);
			// Runs after the button rules, but it replays the tweens of all three buttons,
			// including hidden ones.
			ReplayTweenAnim();
		
			UIManager.Instance.StartCoroutine(FinishAnim());
			
		}
		
		IEnumerator FinishAnim()
		{
			yield return new WaitForSeconds(5);
		}

		
		/// <summary>
		/// The total is the plain sum of the five values, e.g. 500 + 100 + 50 + 20 + 0 = 570.
		/// </summary>
		public void RefreshRewardData(int racingPrize, int perfectLaunchCash, int perfectShiftCash,int goodShiftCash,int assistCash)
		{
			rewards[0].text = racingPrize.ToString(); 
			rewards[1].text = perfectLaunchCash.ToString(); 
			rewards[2].text = perfectShiftCash.ToString(); 
			rewards[3].text = goodShiftCash.ToString(); 
			rewards[4].text = assistCash.ToString(); 
			int sum=racingPrize+perfectLaunchCash+perfectShiftCash+goodShiftCash+assistCash;
			rewardAll.GetComponent<UILabel>().text=sum.ToString();
		}
		
		
		/// <summary>
		/// When sound is off it returns early, leaving the source disabled by Show. Otherwise it
		/// enables the source and schedules Play after the object's TweenAnchor delay, so any
		/// object with an AudioSource here must also carry a TweenAnchor.
		/// </summary>
		void RePlayAudiosource(GameObject obj)
		{
			if(!AudioManager.Instance.isOpenSound)
			{
				return;
			}
			if(obj.GetComponent<AudioSource>()!=null)
			{
							if(obj.GetComponent<AudioSource>().enabled==false)
					{
						obj.GetComponent<AudioSource>().enabled=true;
					}
					
	
				UIManager.Instance.StartCoroutine(SoundDelay(obj.GetComponent<TweenAnchor>().delay,obj.GetComponent<AudioSource>()));
			}
		}
	
	    /// <summary>
	    /// The checks after the wait skip Play when the source was disabled in the meantime, e.g.
	    /// by StopSound during a restart.
	    /// </summary>
	    IEnumerator SoundDelay(float time,AudioSource audio)
		{
			yield return new WaitForSeconds(time);
			if(audio!=null&&audio.enabled&&active)
			{
				audio.Play();
			}
			
		}
		/// <summary>
		/// Only an enabled source is stopped and then disabled; a disabled one is left as it is.
		/// </summary>
		void StopSound(GameObject obj)
		{
			if(obj.GetComponent<AudioSource>()!=null)
			{
				if(obj.GetComponent<AudioSource>().enabled)
				{
					obj.GetComponent<AudioSource>().Stop();
					obj.GetComponent<AudioSource>().enabled=false;
				}
			}
		}
        /// <summary>
        /// Covers the objects whose sounds ReplayTweenAnim schedules, so any pending SoundDelay
        /// finds its source disabled and does not play.
        /// </summary>
        void StopTweenSoundWhenRestart()
        {
            StopSound(competitorName.gameObject);
            StopSound(playerName.gameObject);
            StopSound(overMaxV.transform.parent.gameObject);
            StopSound(overEndTime.transform.parent.gameObject);
            for (int i = 0; i < rewards.Length; i++)
            {
                 StopSound( rewards[i].parent.gameObject);
            }
            StopSound(rewardAll.transform.parent.gameObject);

            GameObject otherCar = uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_01/conclusion_bgiconcar01").gameObject;
            StopSound(otherCar);
            GameObject playerCar = uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_01/conclusion_bgiconcar02").gameObject;
            StopSound(playerCar);
        }
        /// <summary>
        /// Each object's tween is replayed before its sound is scheduled, so the sound follows the
        /// tween's delay. The car icons get their sprite names from the stored ids first. The
        /// total, the result banner and the buttons replay tweens without sound.
        /// </summary>
        void ReplayTweenAnim()
        {


            GameDefine.RePlayTweenAnim(competitorName.gameObject);
            RePlayAudiosource(competitorName.gameObject);
            GameDefine.RePlayTweenAnim(playerName.gameObject);
            RePlayAudiosource(playerName.gameObject);
            GameDefine.RePlayTweenAnim(overMaxV.transform.parent.gameObject);//最快速度
            GameDefine.RePlayTweenAnim(overEndTime.transform.parent.gameObject);//总时间
            RePlayAudiosource(overMaxV.transform.parent.gameObject);//最快速度
            RePlayAudiosource(overEndTime.transform.parent.gameObject);//总时间
            for (int i = 0; i < rewards.Length;i++ )
            {
                GameDefine.RePlayTweenAnim(rewards[i].parent.gameObject);
                RePlayAudiosource(rewards[i].parent.gameObject);
            }

            GameDefine.RePlayTweenAnim(rewardAll.transform.parent.gameObject);
            GameObject otherCar = uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_01/conclusion_bgiconcar01").gameObject;
            // Uses whatever SetOtherCarID last stored.
            otherCar.GetComponent<UISprite>().spriteName = otherCarId;
            
            GameDefine.RePlayTweenAnim(otherCar);
            RePlayAudiosource(otherCar);
            GameObject playerCar = uiPanel.transform.Find("conclusion_bc_panle_02/conclusion_panle02_01/conclusion_bgiconcar02").gameObject;
            playerCar.GetComponent<UISprite>().spriteName = playerCarId;
            GameDefine.RePlayTweenAnim(playerCar);
            RePlayAudiosource(playerCar);

            GameDefine.RePlayTweenAnim(win.transform.parent.gameObject);
            GameDefine.RePlayTweenAnim(nextBtn);
            GameDefine.RePlayTweenAnim(restartBtn);
            GameDefine.RePlayTweenAnim(upgradeBtn);
            
        }
        /// <summary>
        /// Lower time is better; on a tie only the player's arrow shows. For example, 12.5 against
        /// 13.0 shows the player's arrow.
        /// </summary>
        public void ShowTimeArrow(float playerTime, float otherTime)
        {
            bool otherIsBetterTime = playerTime > otherTime;
            _playerTimeArrow.active = !otherIsBetterTime;
            _otherTimeArrow.active = otherIsBetterTime;
        }

        /// <summary>
        /// Higher speed is better; on a tie only the opponent's arrow shows. For example, 180
        /// against 175 shows the player's arrow.
        /// </summary>
        public void ShowSpeedArrow(float playerSpeed, float otherSpeed)
        {
            bool playerIsBetterSpeed = playerSpeed > otherSpeed;
            _playerSpeedArrow.active = playerIsBetterSpeed;
            _otherSpeedArrow.active = !playerIsBetterSpeed;
        }
    }
    
    
}
