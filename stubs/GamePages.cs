// Stand-ins for the other game screens that these scripts only call into: each is a plain page
// with its own empty panel in the scene stand-in, shown when it is asked for.
using UnityEngine;

namespace belviren
{
    /// <summary>The race HUD; its panel holds the pause button.</summary>
    public class UIRacing : UIBase<UIRacing>
    {
    }

    /// <summary>The racing-mode page, which keeps the chosen difficulty.</summary>
    public class UIMode : UIBase<UIMode>
    {
        public RacingDifficulty racingDiff;
    }

    public class UIShop : UIBase<UIShop>
    {
        public void Show(int tab)
        {
            Debug.Log("UIShop tab " + tab);
            Show();
        }
    }

    public class UICarInfo : UIBase<UICarInfo>
    {
        public void RefreshCarInfoData()
        {
            Debug.Log("UICarInfo.RefreshCarInfoData");
        }
    }

    public class UIPrompt : UIBase<UIPrompt>
    {
        public void ShowDailyBonus()
        {
            Show();
        }
    }

    public class UICourse : UIBase<UICourse>
    {
        public void ShowNextCourse()
        {
            Show();
        }
    }
}
