using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The builders of the game's two scenes, "Menu" and "GamePlay": the root objects and what the
/// scripts read that the generic filler cannot know (values, child layouts, tags, names, colliders).
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Registers both scene builders with the player loop.
    /// </summary>
    public static void Register()
    {
        PlayerLoop.RegisterScene("Menu", Menu);
        PlayerLoop.RegisterScene("GamePlay", GamePlay);
    }

    static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        return SceneFill.Obj(name, parent, comps);
    }

    /// <summary>
    /// The services that survive scene loads, made only when the scene starts without them.
    /// </summary>
    static void Services()
    {
        foreach (Type t in new[] { typeof(ConfigManager), typeof(MissionVIP), typeof(CC_Interface) })
            if (!PlayerLoop.FindAll<Component>().Any(c => c.GetType() == t))
                Obj(t.Name, null, t);
    }

    /// <summary>
    /// The title menu scene: services, UIManager with its forms, capsules, cheat panel and gift dialog (hidden), rock-paper-scissors.
    /// </summary>
    public static void Menu()
    {
        Services();
        Obj("SetAspectRatio", null, typeof(SetAspectRatio));
        Obj("TimerManager", null, typeof(TimerManager));
        Obj("SoundOnMenu", null, typeof(SoundOnMenu));
        Obj("FPSDisplay", null, typeof(FPSDisplay));
        Transform canvas = SceneFill.Root = Obj("Canvas", null, typeof(Canvas), typeof(UIManager)).transform;
        foreach (Type t in new[] { typeof(FormCapsules), typeof(FormCheat), typeof(PopupGift) })
            Obj(t.Name, canvas, t).SetActive(false);
        Transform rps = Obj("RPS", canvas, typeof(RPS_minigam_Controller)).transform;
        Obj("BetCoin", rps, typeof(RPS_minigame));
        Obj("BetGem", rps, typeof(RPS_minigame)).GetComponent<RPS_minigame>().TypeCurrency = RPS_minigame.typeCurrency.Gem;
        SceneFill.Fill();
        FormLeaderBoard board = Obj("FormLeaderBoard", canvas, typeof(FormLeaderBoard)).GetComponent<FormLeaderBoard>();
        board.animBottom = Obj("animBottom", board.transform, typeof(GeAnimBottom)).GetComponent<GeAnimBottom>();
        board.gameObject.SetActive(false);
        SceneFill.Fill();
    }

    static int[] Costs()
    {
        return Enumerable.Range(0, 20).Select(i => i * i * 1000).ToArray();
    }

    /// <summary>The tab a form opened from home puts on the tab bar; Back returns to home (1).</summary>
    static void Tab(FormBase f, int id)
    {
        f.currentTabIndex = id;
        f._selectedTabIndex = 1;
    }

    /// <summary>
    /// Values and layouts set by hand on a script just filled (in either scene).
    /// </summary>
    public static void Setup(MonoBehaviour mb)
    {
        Type I = typeof(Image), T = typeof(Text);
        switch (mb)
        {
            case UIManager u:
                u.formGiftDay.AddComponent<RewardSystem>();
                u.obj_PageNews.AddComponent<PopupPaper>();
                u.formluckyWheel.gameObject.AddComponent<LuckyWheel>();
                u.animPnSetting.gameObject.AddComponent<SettingClip>();
                u.animPnSetting.AddState("CloseSetting", 0.5f, "EndCloseSetting");
                break;
            case FormCoins f:
                f.lstGold = new[] { 1000, 3000, 6500, 14000, 30000, 65000, 140000, 300000 };
                f.lstGem = new[] { 10, 30, 65, 140, 300, 650, 1400, 3000 };
                f.lstBeansAdd = new[] { 1, 3, 6, 14, 30, 65 };
                f.lstGoldAddbeans = new[] { 500, 1500, 3000, 7000, 15000, 32000 };
                break;
            case FormShop f:
                f.lstCostGoku = Costs();
                Tab(f, 3);
                break;
            case FormVip f:
                Tab(f, 6);
                break;
            case FormAchievement f:
                Tab(f, 8);
                break;
            case FormLuckyWheel f:
                Tab(f, 9);
                break;
            case FormBuySales f:
                f.lstCostGoku = Costs();
                f.txt_NotCoins.gameObject.AddComponent<NotCoinsClip>();
                break;
            case FormHome f:
                foreach (Image b in new[] { f.btn_Goku, f.btn_Vegeta })
                    foreach (int k in new[] { 1, 3 })
                        SceneFill.Kids(b, I, null, null, null, null, null, null).GetChild(k).gameObject.SetActive(false);
                break;
            case FormTab f:
                SceneFill.Kids(f.btnBack, null, null);
                break;
            case FormDailyReward f:
                Tab(f, 7);
                for (int i = 0; i < 6; i++)
                {
                    Transform row = SceneFill.Kids(Obj("item" + i, f.lstItems.transform).transform, null, I, T, I, T, null, null);
                    SceneFill.Kids(row.GetChild(3), T, typeof(Button));
                    row.GetChild(5).gameObject.SetActive(false);
                }
                break;
            case PopupLevel p:
                foreach (GameObject g in p.lst_frames_Boss) SceneFill.Kids(g.transform, I, null);
                foreach (Image g in p.lstImgReward) SceneFill.Kids(g, T);
                SceneFill.Kids(p.check_Booster1.transform, I);
                SceneFill.Kids(p.check_Booster2.transform, I);
                SceneFill.Kids(p.img_GiftFirstBonus, T);
                foreach (Component c in p.lstImgReward.Skip(1).Concat(p.lstImgSetEnemy).Concat(p.lstImgEnemy2).Concat(p.lstImgEnemy4)
                    .Concat(new Component[] { p.txt_X2, p.txt_Vs, p.txt_Tips, p.btnSale, p.obj_loading.transform }))
                    c.gameObject.SetActive(false);
                break;
            case ItemGift g:
                int day = g.transform.GetSiblingIndex();
                g.gold = 100 * (day + 1);
                g.gem = day == 6 ? 10 : 0;
                break;
            case FormCapsules c:
                foreach (LootBoxPlugin p in c.GetComponentsInChildren<LootBoxPlugin>(true)) p.onReward.AddListener(c.OnrewardCallBack);
                c.pluginBox = c.obj_Capsules[0].GetComponent<LootBoxPlugin>();
                c.obj_Capsules[1].SetActive(false);
                break;
            case GameManager g:
                g.lstCostGoku = Costs();
                foreach (GameObject r in g.lstReward.Concat(g.lstBonus)) r.SetActive(false);
                foreach (GameObject r in g.lstReward) SceneFill.Kids(r.transform, null, T);
                g.lstBonus[1].AddComponent<Text>();
                SceneFill.Kids(g.lstBonus[2].transform, I);
                break;
            case FormStoryPlay f:
                foreach (ButtonLevel[] path in new[] { f.lstBtnLevel, f.lstBtnLevelVegeta })
                    for (int i = 0; i < path.Length; i++) path[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(150 * i, 0);
                break;
            case FormTitle t:
                t.gameObject.AddComponent<Animator>().AddState("StartTitle", 2f, "EndStartAnim");
                t.gameObject.AddComponent<AnimEvent>();
                break;
        }
    }
}

/// <summary>
/// The end of the settings panel's "CloseSetting" clip: the panel and its backdrop are hidden and home can open it again.
/// </summary>
public class SettingClip : MonoBehaviour
{
    void EndCloseSetting()
    {
        FormHome home = UIManager.instance.formHome;
        home.pn_runSetting.SetActive(false);
        home.img_FakeBack.gameObject.SetActive(false);
        home.isShowSetting = false;
    }
}

/// <summary>
/// The "not enough gold" label's clip: it plays when the label shows, and the label hides itself when it ends.
/// </summary>
public class NotCoinsClip : MonoBehaviour
{
    void OnEnable()
    {
        Invoke("EndClip", 1f);
    }

    void EndClip()
    {
        gameObject.SetActive(false);
    }
}
