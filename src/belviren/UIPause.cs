/*
 * Runs the in-race pause overlay. Init finds the label and three buttons, then hides the panel.
 * Show freezes game time, mutes sound, subscribes to platform messages and replays the button
 * entry tweens from their start. Hide unsubscribes. Clicks resume, quit or restart the race, and
 * each of these unpauses before the panel is hidden.
 */
using belviren;
using UnityEngine;

namespace belviren
{
	public class UIPause:UIBase<UIPause>{
    GameObject continueBtn;
    GameObject restartBtn;
    GameObject quitBtn;
    GameObject pauseLabel;
    public override void Init (GameObject panel)
        {
		
            // base.Init runs first, because OnPause and Hide use uiPanel, which this method never
            // assigns.
            base.Init(panel);

            pauseLabel=panel.transform.Find("pause_prompt_pause_t1").gameObject;  
            continueBtn = panel.transform.Find("pause_prompt_pause_bt_continue").gameObject;
            restartBtn = panel.transform.Find("pause_prompt_pause_bt_restart").gameObject;
            quitBtn = panel.transform.Find("pause_prompt_pause_bt_quit").gameObject;
			
			Hide();
		}
        public override void HandleAction(NGUIClick uiEvent)
		{
			switch(uiEvent.gameObject.name) 
			{ 
				// This path pauses without calling Show, so it neither subscribes to messages nor
				// resets the tweens.
				case "Racing-lauch_ybp_Pause":
					
					OnPause(true);
					break;
				case "pause_prompt_pause_bt_continue":
					
					OnPause(false);
					Hide();
					break;
				case "pause_prompt_pause_bt_quit":
					OnQuitGame();
					break;
				case "pause_prompt_pause_bt_restart":
					// Restoring the time scale first lets the reinitialised race run at normal
					// speed.
					OnPause(false);
					Hide();
					Singleton<UIRacing>.Instance.Hide();
					CarManager.Instance.InitRacingCarInfo();
					break;
			}
		}

        public void ChangeBtnPos()
        {
            GameDefine.RePlayTweenAnim(continueBtn);
            GameDefine.RePlayTweenAnim(restartBtn);
            GameDefine.RePlayTweenAnim(quitBtn);
            GameDefine.RePlayTweenAnim(pauseLabel);
        }
		private void OnQuitGame()
		{
            UIManager.Instance.OnQuitGame();
			OnPause(false);
			Hide();
			Singleton<UIRacing>.Instance.Hide();
			CarManager.Instance.GetCarMove.RacingState = RacingState.None;
			
		}
		
		/// <summary>
		/// A time scale of 0 stops scaled time while paused, and 1 restores it; game sound is
		/// switched the opposite way from the pause flag.
		/// </summary>
		private void OnPause(bool value)
     	{
    	     uiPanel.SetActiveRecursively(value);
    	     Time.timeScale = value ? 0 : 1;

             if (value && !uiPanel.active)
             {
                 uiPanel.active = true;
             }

             if (value)
             {
                DoodlePlatform.HideExitAds();
             }
             else
             {
                DoodlePlatform.HideExitAds();
             }
             AudioManager.Instance.SetPlaySound(!value);
		}
		
        public override void  Show()
        {
            // Pausing comes before base.Show; each tween is then reset to its start and disabled
            // so that ChangeBtnPos replays it from the beginning.
            OnPause( true );
            base.Show();
            UnityHandler.Instance.onHandle += HandleADSMessage;

            pauseLabel.GetComponent<TweenAnchor>().ResetToBeginning();
            pauseLabel.GetComponent<TweenAnchor>().enabled = false;

			continueBtn.GetComponent<TweenAnchor>().ResetToBeginning();  
			continueBtn.GetComponent<TweenAnchor>().enabled=false;
           
            quitBtn.GetComponent<TweenAnchor>().ResetToBeginning();         
             quitBtn.GetComponent<TweenAnchor>().enabled=false;

             restartBtn.GetComponent<TweenAnchor>().ResetToBeginning();		    
            restartBtn.GetComponent<TweenAnchor>().enabled=false;
             
            ChangeBtnPos();
			
        }
		/// <summary>
		/// Replays the entry tweens when a full-screen ad closes; all other messages are ignored.
		/// </summary>
		void HandleADSMessage(Message message)
		{   
			if(message == Message.onFullScreenClosed) 
			{   
                ChangeBtnPos();
			} 

		}
        
		public override void Hide()
        {
		   
			base.Hide();
			// Removes the handler added in Show, so ad messages no longer touch a hidden panel.
			UnityHandler.Instance.onHandle -= HandleADSMessage;

        }
		
		
		
    }
}
