namespace belviren
{
    /// <summary>
    /// The game's texts, from the game data.
    /// </summary>
    public class GameContext : Singleton<GameContext>
    {
        public string txt_tips_1 = DataManager.Instance.tips[0];
        public string txt_tips_2 = DataManager.Instance.tips[1];
        public string txt_tips_3 = DataManager.Instance.tips[2];
        public string txt_tips_4 = DataManager.Instance.tips[3];
        public string txt_tips_5 = DataManager.Instance.tips[4];
    }
}
