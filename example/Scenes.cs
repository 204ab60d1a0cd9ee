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
    /// The title menu scene: services, UIManager with its forms, capsules, cheat panel, rock-paper-scissors.
    /// </summary>
    public static void Menu()
    {
        Services();
        Obj("SetAspectRatio", null, typeof(SetAspectRatio));
        Obj("SoundOnMenu", null, typeof(SoundOnMenu));
        Obj("FPSDisplay", null, typeof(FPSDisplay));
        Transform canvas = SceneFill.Root = Obj("Canvas", null, typeof(Canvas), typeof(UIManager)).transform;
        Obj("FormCapsules", canvas, typeof(FormCapsules));
        Obj("FormCheat", canvas, typeof(FormCheat));
        Transform rps = Obj("RPS", canvas, typeof(RPS_minigam_Controller)).transform;
        Obj("BetCoin", rps, typeof(RPS_minigame));
        Obj("BetGem", rps, typeof(RPS_minigame)).GetComponent<RPS_minigame>().TypeCurrency = RPS_minigame.typeCurrency.Gem;
        SceneFill.Fill();
    }

    static int[] Costs()
    {
        return Enumerable.Range(0, 20).Select(i => i * i * 1000).ToArray();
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
                break;
            case FormCoins f:
                f.lstGold = new[] { 1000, 3000, 6500, 14000, 30000, 65000, 140000, 300000 };
                f.lstGem = new[] { 10, 30, 65, 140, 300, 650, 1400, 3000 };
                f.lstBeansAdd = new[] { 1, 3, 6, 14, 30, 65 };
                f.lstGoldAddbeans = new[] { 500, 1500, 3000, 7000, 15000, 32000 };
                break;
            case FormShop f:
                f.lstCostGoku = Costs();
                break;
            case FormBuySales f:
                f.lstCostGoku = Costs();
                break;
            case FormHome f:
                SceneFill.Kids(f.btn_Goku, I, null, null, null, null, null, null);
                SceneFill.Kids(f.btn_Vegeta, I, null, null, null, null, null, null);
                break;
            case FormTab f:
                SceneFill.Kids(f.btnBack, null, null);
                break;
            case FormDailyReward f:
                for (int i = 0; i < 6; i++)
                    SceneFill.Kids(SceneFill.Kids(Obj("item" + i, f.lstItems.transform).transform, null, I, T, I, T, null, null).GetChild(3), T, typeof(Button));
                break;
            case PopupLevel p:
                foreach (GameObject g in p.lst_frames_Boss) SceneFill.Kids(g.transform, I, null);
                foreach (Image g in p.lstImgReward) SceneFill.Kids(g, T);
                SceneFill.Kids(p.check_Booster1.transform, I);
                SceneFill.Kids(p.check_Booster2.transform, I);
                SceneFill.Kids(p.img_GiftFirstBonus, T);
                break;
            case ItemGift g:
                int day = g.transform.GetSiblingIndex();
                g.gold = 100 * (day + 1);
                g.gem = day == 6 ? 10 : 0;
                break;
            case FormCapsules c:
                foreach (LootBoxPlugin p in c.GetComponentsInChildren<LootBoxPlugin>(true)) p.onReward.AddListener(c.OnrewardCallBack);
                c.pluginBox = c.obj_Capsules[0].GetComponent<LootBoxPlugin>();
                break;
            case GameManager g:
                g.lstCostGoku = Costs();
                foreach (GameObject r in g.lstReward) SceneFill.Kids(r.transform, null, T);
                g.lstBonus[1].AddComponent<Text>();
                SceneFill.Kids(g.lstBonus[2].transform, I);
                break;
        }
    }
}
