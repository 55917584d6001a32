// Stand-in for the game's UI scene, which the engine would load: the UI root with one panel per
// page, each holding the children that the pages find or that are clicked by name, with the
// components that the pages use. No art; every panel starts inactive.
using System;
using UnityEngine;

namespace belviren
{
    /// <summary>
    /// Builds the UI tree by path. Load makes a root named UIRoot and hands each path to Add, which
    /// splits it on '/', reuses or creates each step under the one before, and puts the listed
    /// component types on the last object. A path that is added twice reuses its objects. When all
    /// paths are built, every top-level panel is deactivated with its children, so a page appears
    /// only once it is shown.
    /// </summary>
    public static class GameScene
    {
        public static GameObject Load()
        {
            GameObject root = new GameObject("UIRoot");
            Type click = typeof(NGUIClick), tween = typeof(TweenAnchor), audio = typeof(AudioSource), label = typeof(UILabel), sprite = typeof(UISprite);

            // The main page's panel is also its drag area.
            Add(root, "UIMainPage", click);
            string main = "UIMainPage/MainPage_MainPage/";
            Add(root, main + "MainPage_achieve/RED1");
            Add(root, main + "MainPage_achieve/RED2");
            Add(root, main + "MainPage_achieve/MainPage_TopPanle_sale", click);
            Add(root, main + "MainPage_achieve/MainPage_TopPanle_sale/Time", label);
            Add(root, main + "MainPage_achieve/MainPage_TopPanle_achieve1", click);
            Add(root, main + "MainPage_achieve/MainPage_TopPanle_achieve2", click);
            Add(root, main + "MainPage_achieve/MainPage_TopPanle_achieve3", click);
            Add(root, main + "MainPage_upgrade/Red");
            Add(root, main + "MainPage_upgrade/MainPage_upgrade03", click);
            Add(root, main + "MainPage_moregame/Red");
            Add(root, main + "MainPage_moregame/MainPage_moregame03", click);
            Add(root, main + "MainPage_garage/MainPage_garage03", click);
            Add(root, main + "MainPage_customize/MainPage_customize03", click);
            Add(root, main + "MainPage_race/MainPage_race02", click);
            Add(root, "UIMainPage/VideoAD/VideoAdsMainPageF", click);
            Add(root, "UIMainPage/VideoAD/VideoF");
            Add(root, "UIMainPage/VideoAD/Cash", sprite);
            Add(root, "UIMainPage/VideoAD/nob", label);
            Add(root, "UIMainPage/VideoAD/VideoAdsUnFMainPage", click);

            string result = "UIConclusion/";
            Add(root, result + "conclusion_bc_panle01/conclusion_nestbtn", tween);
            Add(root, result + "conclusion_bc_panle01/conclusion_nestbtn/conclusion_next02", click);
            Add(root, result + "conclusion_bc_panle01/conclusion_restartbtn", tween);
            Add(root, result + "conclusion_bc_panle01/conclusion_restartbtn/conclusion_restart01", click);
            Add(root, result + "conclusion_bc_panle01/conclusion_upgrade", tween);
            Add(root, result + "conclusion_bc_panle01/conclusion_upgrade/conclusion_upgradebtn", click);
            Add(root, result + "conclusion_bc_panle_02/conclusion_panle02_01/conclusion_bgiconcar01", sprite, tween, audio);
            Add(root, result + "conclusion_bc_panle_02/conclusion_panle02_01/conclusion_bgiconcar02", sprite, tween, audio);
            Add(root, result + "conclusion_bc_panle_02/conclusion_panle02_02/conclusion_PlayerName", label, tween, audio);
            Add(root, result + "conclusion_bc_panle_02/conclusion_panle02_02/conclusion_CompetitorName", label, tween, audio);
            string time = result + "conclusion_bc_panle_02/conclusion_panle02_03/conclusion_Total_Time";
            Add(root, time, tween, audio);
            Add(root, time + "/conclusion_ourpart01", label);
            Add(root, time + "/conclusion_otpart01", label);
            Add(root, time + "/conclusion_icontri01");
            Add(root, time + "/conclusion_icontri02");
            string speed = result + "conclusion_bc_panle_02/conclusion_panle02_03/conclusion_Top_Speed";
            Add(root, speed, tween, audio);
            Add(root, speed + "/conclusion_ourpart03", label);
            Add(root, speed + "/conclusion_otpart03", label);
            Add(root, speed + "/conclusion_icontri05");
            Add(root, speed + "/conclusion_icontri06");
            string[] rewards = { "winner", "PerfectLaunch", "PerfectShift", "GoodShift", "Assistant" };
            for (int i = 0; i < rewards.Length; i++)
            {
                Add(root, result + "conclusion_bc_panle_03/conclusion_" + rewards[i], typeof(UIWidget), tween, audio);
                Add(root, result + "conclusion_bc_panle_03/conclusion_" + rewards[i] + "/conclusion_itotalcash0" + (i + 1), label);
            }
            Add(root, result + "conclusion_bc_panle_03/conclusion_Total", tween);
            Add(root, result + "conclusion_bc_panle_03/conclusion_Total/conclusion_itotalcash06", label);
            Add(root, result + "conclusion_bc_panle_04", tween);
            Add(root, result + "conclusion_bc_panle_04/conclusion_panleyouwin");
            Add(root, result + "conclusion_bc_panle_04/conclusion_panleyoulose");

            string loading = "UILoading/Loading_L_RM/";
            Add(root, loading + "Loading_L_levelS", label);
            Add(root, loading + "Loading_L_tips", label);
            Add(root, loading + "Loading_L_racingmode", label);
            Add(root, loading + "Loading_L_miles/Loading_L_ahalf", label);
            Add(root, loading + "Loading_L_miles/Loading_L_progressbar", sprite);
            Add(root, loading + "Loading_L_miles/Loading_L_progressbar_b", sprite);

            Add(root, "UIPause/pause_prompt_pause_t1", tween);
            Add(root, "UIPause/pause_prompt_pause_bt_continue", tween, click);
            Add(root, "UIPause/pause_prompt_pause_bt_restart", tween, click);
            Add(root, "UIPause/pause_prompt_pause_bt_quit", tween, click);

            Add(root, "UIExitGame/MoreGame", tween, click);
            Add(root, "UIExitGame/No", tween, click);
            Add(root, "UIExitGame/Yes", tween, click);
            Add(root, "UIExitGame/Statement", tween);

            // The pages that UIManager.OpenPage opens carry the names of their UIPage values.
            foreach (string page in Enum.GetNames(typeof(UIPage)))
            {
                Add(root, page);
            }
            Add(root, "UIRacing/Racing-lauch_ybp_Pause", click);
            Add(root, "UIShop");
            Add(root, "UICarInfo");
            Add(root, "UIPrompt");
            Add(root, "UICourse");
            Add(root, "TopBackBtn");

            foreach (Transform panel in root.transform.children)
            {
                panel.gameObject.SetActiveRecursively(false);
            }
            return root;
        }

        /// <summary>Adds the object at that path under the root, making the objects on the way.</summary>
        private static void Add(GameObject root, string path, params Type[] components)
        {
            Transform node = root.transform;
            foreach (string name in path.Split('/'))
            {
                Transform child = node.Find(name);
                if (child == null)
                {
                    child = new GameObject(name).transform;
                    child.parent = node;
                }
                node = child;
            }
            foreach (Type type in components)
            {
                node.gameObject.AddComponent(type);
            }
        }
    }
}
