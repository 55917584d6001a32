/*
 * A pause-style exit dialog that starts hidden. Show rewinds and disables the TweenAnchor on four
 * child buttons, passes them to ChangeBtnPos to replay, and sets the time scale to 0. Hide hides
 * exit ads and sets the time scale back to 1. HandleAction dispatches each click by the clicked
 * object's name: it quits, closes the dialog, or opens the platform's more-games page.
 */
namespace belviren
{
    public class UIExitGame : UIBase<UIExitGame>
    {
        public override void Init(UnityEngine.GameObject panel)
        {
            base.Init(panel);
            // The panel and all its children start inactive and appear only through Show.
            panel.SetActiveRecursively(false);
        }

        public override void HandleAction(NGUIClick uiEvent)
        {
            // The dispatch matches scene object names, so a renamed button falls through the
            // switch and does nothing.
            switch (uiEvent.gameObject.name)
            {
                case "Yes":
                    UnityEngine.Application.Quit();
                    break;
                case "No":
                    // This calls this.Hide rather than base.Hide so the time scale is restored to
                    // 1.
                    this.Hide();
                    break;
                case "MoreGame":
                    DoodlePlatform.MoreGames();
                    break;
            }
        }

        public void ChangeBtnPos()
        {
            // Each of the four named children must exist under the panel, or Find returns null and
            // .gameObject throws.
            GameDefine.RePlayTweenAnim(this.uiPanel.transform.Find("MoreGame").gameObject);
            GameDefine.RePlayTweenAnim(this.uiPanel.transform.Find("No").gameObject);
            GameDefine.RePlayTweenAnim(this.uiPanel.transform.Find("Yes").gameObject);
            GameDefine.RePlayTweenAnim(this.uiPanel.transform.Find("Statement").gameObject);
        }

        public override void Show()
        {
            base.Show();
            // Each anchor is rewound to its start and left disabled, so all four are in their
            // starting state when ChangeBtnPos runs.
            this.uiPanel.transform.Find("MoreGame").GetComponent<TweenAnchor>().ResetToBeginning();
            this.uiPanel.transform.Find("MoreGame").GetComponent<TweenAnchor>().enabled = false;
            this.uiPanel.transform.Find("No").GetComponent<TweenAnchor>().ResetToBeginning();
            this.uiPanel.transform.Find("No").GetComponent<TweenAnchor>().enabled = false;
            this.uiPanel.transform.Find("Yes").GetComponent<TweenAnchor>().ResetToBeginning();
            this.uiPanel.transform.Find("Yes").GetComponent<TweenAnchor>().enabled = false;
            this.uiPanel.transform.Find("Statement").GetComponent<TweenAnchor>().ResetToBeginning();
            this.uiPanel.transform.Find("Statement").GetComponent<TweenAnchor>().enabled = false;
            if (!LocalDataManager.Instance.IsNotNeedShowAds && !DoodlePlatform.IsFullScreenSmallIsReady())
            {
            }

            this.ChangeBtnPos();
            // A time scale of 0 freezes time-scaled updates while the dialog is open, and nothing
            // resumes them until Hide runs.
            UnityEngine.Time.timeScale = 0f;
        }

        public override void Hide()
        {
            base.Hide();
            DoodlePlatform.HideExitAds();
            UnityEngine.Time.timeScale = 1f;
        }
    }
}
