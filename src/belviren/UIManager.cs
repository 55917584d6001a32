using System;
using UnityEngine;

namespace belviren
{
    /// <summary>
    /// On the UI root: the start of the UI. It inits every page with its panel, hands each click
    /// to every page and raises k_onUiUpdate each frame.
    /// </summary>
    public class UIManager : SingletonObject<UIManager>
    {
        public event Action k_onUiUpdate;
        public bool isNeedUpgrade;
        private event Action<NGUIClick> k_onClick;
        private GameObject topBackBtn;

        void Start()
        {
            topBackBtn = transform.Find("TopBackBtn").gameObject;
            InitPage(Singleton<UIMainPage>.Instance, "UIMainPage");
            InitPage(Singleton<UIConclusion>.Instance, "UIConclusion");
            InitPage(Singleton<UILoading>.Instance, "UILoading");
            InitPage(Singleton<UIPause>.Instance, "UIPause");
            InitPage(Singleton<UIExitGame>.Instance, "UIExitGame");
            InitPage(Singleton<UIGarage>.Instance, UIPage.CarDealerPage.ToString());
            InitPage(Singleton<UIMode>.Instance, UIPage.RacingModePage.ToString());
            InitPage(Singleton<UIRacing>.Instance, "UIRacing");
            InitPage(Singleton<UIShop>.Instance, "UIShop");
            InitPage(Singleton<UICarInfo>.Instance, "UICarInfo");
            InitPage(Singleton<UIPrompt>.Instance, "UIPrompt");
            InitPage(Singleton<UICourse>.Instance, "UICourse");
            Singleton<UIMainPage>.Instance.Show();
        }

        private void InitPage<T>(UIBase<T> page, string panel) where T : class, new()
        {
            page.Init(transform.Find(panel).gameObject);
            k_onClick += page.HandleAction;
        }

        void Update()
        {
            if (k_onUiUpdate != null)
            {
                k_onUiUpdate();
            }
        }

        public void HandleClick(NGUIClick uiEvent)
        {
            k_onClick(uiEvent);
        }

        /// <summary>
        /// The main page gives way to the page's panel, named after the page, and the back button.
        /// </summary>
        public void OpenPage(UIPage page)
        {
            Singleton<UIMainPage>.Instance.Hide();
            transform.Find(page.ToString()).gameObject.SetActiveRecursively(true);
            topBackBtn.SetActiveRecursively(true);
        }

        public void HideTopBackBtn()
        {
            topBackBtn.SetActiveRecursively(false);
        }

        public void OnQuitGame()
        {
            SingletonObject<GameManager>.Instance.ReturnMainPageScene();
        }
    }
}
