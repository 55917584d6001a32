namespace belviren
{
    /// <summary>
    /// The game's state across pages: the race mode and the main page's interstitial.
    /// </summary>
    public class GameManager : SingletonObject<GameManager>
    {
        public RacingMode raceMode;
        public bool isShowMainPageAds;

        /// <summary>
        /// The race pages go and the main page shows, or the upgrade page when the result asked
        /// for it.
        /// </summary>
        public void ReturnMainPageScene()
        {
            Singleton<UIRacing>.Instance.Hide();
            Singleton<UIConclusion>.Instance.Hide();
            Singleton<UIMainPage>.Instance.Show();
            if (SingletonObject<UIManager>.Instance.isNeedUpgrade)
            {
                SingletonObject<UIManager>.Instance.OpenPage(UIPage.UpGradePage);
            }
        }
    }
}
