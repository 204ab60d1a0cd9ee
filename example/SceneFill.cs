using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The generic part of a scene builder: fills every unassigned serialized reference of the scene's
/// scripts as a scene file would hold it, then hands each script to Scenes.Setup for the values.
/// </summary>
public static class SceneFill
{
    /// <summary>Parent of the forms and popups the filler makes (the scene's canvas).</summary>
    public static Transform Root;

    /// <summary>Sizes of the arrays the scripts index, "Type.field count [component of each element]".</summary>
    const string Sizes = "FormCoins.lstTextOnce 8,FormCoins.lstTextDefault 8,FormCoins.lstTextEarning 8,"
        + "FormCoins.lstImg_Locks 8,FormCoins.LsTextGemOnce 8,FormCoins.lstTextDefault_gem 8,FormCoins.lstTextEarn_Gem 8,"
        + "FormCoins.lstImg_LockGem 8,FormCoins.txtCoinAddbean 6,FormCoins.tabs 4,FormCoins.lstScrolls 4,"
        + "FormHome.lst_ObjPack 3,FormStoryPlay.lstBtnLevel 100,FormStoryPlay.lstBtnLevelVegeta 83,"
        + "FormStoryPlay.lstCats 2,FormStoryPlay.lstEffected 2,PopupLevel.obj_Heroes 2,PopupLevel.lst_frames_Boss 4 Image,"
        + "PopupLevel.lstImgReward 6,PopupLevel.lstImgSetEnemy 3,PopupLevel.lstImgEnemy2 2,PopupLevel.lstImgEnemy4 4,"
        + "RewardSystem.lstButton 7 ItemGift,FormCapsules.obj_Capsules 2 LootBoxPlugin,FormPackIAP.lst_ImgGift 5,"
        + "FormPackIAP.lst_TxtGift 5,FormPackIAP.lst_ExtraPack 3,FormPackIAP.lst_TextOldPrice 3,FormPackIAP.lst_BtnBuy 3,"
        + "PopupGiftPack.lst_ImgFrame 5 Animator,PopupGiftPack.lst_TextGift 5,PopupGift.lstTextGift 3,FormGuide.lst_Btn 3,"
        + "RPS_minigam_Controller.comChoiceDis 3,RPS_minigam_Controller.PlayerChoice 3,GameManager.lstBonus 3,"
        + "GameManager.lstReward 4";

    /// <summary>Objects that start hidden ("Type.field -") or that carry one more component ("Type.field Component").</summary>
    const string Extras = "UIManager.formGiftDay -,UIManager.obj_PageNews -,UIManager.obj_panelIAP -,"
        + "FormCoins.obj_timeWatchVideo_coin -,FormCoins.obj_TimeWatchVideo_Gem -,FormCoins.obj_timewatchVideo_bean -,"
        + "FormCoins.obj_remove -,FormFreeCoins.obj_timeWatchVideo_coin -,FormFreeCoins.obj_timeWatchVideo_gem -,"
        + "FormBuySales.txt_NotCoins -,FormHome.btnSaleHeroes -,FormHome.popup_NotUnlock -,GameManager.loadingIAP -,"
        + "FormGiftReward.txt_Gift Animator,RewardSystem.txt_X2 Animator,FormEndGame.img_chugnnhan Animator,"
        + "FormEndGame.img_chugnnhan -,FormEndGame.btn_VideoCoin -,RPS_minigam_Controller.PanelPlay -,"
        + "RPS_minigam_Controller.notBetPopup -,RPS_minigam_Controller.ResetBtn -,RPS_minigam_Controller.doubleRewardText -,"
        + "FormEndGame.img_Notify -,GameManager.formInfor -,GameManager.btn_SaleHeroes -,FormInfor.obj_NotEnoughMana -,"
        + "EventAnimator.obj_Eff -,PlayerView.eff_khienbaove -,PlayerView.eff_TuSkill -,PlayerView.obj_Tutorial -,"
        + "FormHome.notifi_Vip -,FormHome.notifi_daily -,FormHome.notifi_archivement -,FormHome.pn_runSetting -,"
        + "FormHome.img_FakeBack -,ItemGift.eff_ -,ItemGift.img_Gifted -,RewardSystem.txt_X2 -,"
        + "PopupRemoveDown.btnFreeVip -";

    /// <summary>Asset arrays (sprites, clips) left empty hold this many nulls.</summary>
    const int AssetSlots = 16;

    static readonly Assembly game = typeof(ConfigManager).Assembly;
    static readonly HashSet<MonoBehaviour> done = new HashSet<MonoBehaviour>();
    static readonly Dictionary<string, string[]> sizes = Sizes.Split(',').Select(s => s.Split(' ')).ToDictionary(s => s[0]);
    static readonly string[][] extras = Extras.Split(',').Select(x => x.Split('.', ' ')).ToArray();
    static readonly Dictionary<string, Type> types = game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
        .Where(t => !t.IsGenericType).DistinctBy(t => t.Name).ToDictionary(t => t.Name);
    static bool prefab;

    /// <summary>
    /// Fills the scripts of the loaded scene not filled yet, the ones this creates included.
    /// </summary>
    public static void Fill()
    {
        done.RemoveWhere(m => m == null);
        Walk(PlayerLoop.FindAll<MonoBehaviour>);
    }

    static void Walk(Func<IEnumerable<MonoBehaviour>> scripts)
    {
        for (bool more = true; more;)
        {
            more = false;
            foreach (MonoBehaviour mb in scripts().ToList())
            {
                if (done.Add(mb))
                {
                    FillFields(mb);
                    more = true;
                }
            }
        }
    }

    /// <summary>
    /// Fills a prefab's scripts (new children only, no scene references) and marks it a prefab.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
        prefab = true;
        try { Walk(() => go.GetComponentsInChildren<MonoBehaviour>(true)); }
        finally { prefab = false; }
        return PlayerLoop.Prefab(go);
    }

    /// <summary>A new object under parent (a UI object under a UI parent) with these components.</summary>
    public static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            if (parent is RectTransform) go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
        }
        foreach (Type t in comps)
            if (t != null) go.AddComponent(t);
        return go;
    }

    /// <summary>Child layout read with GetChild: one child per entry, with that component (null: none).</summary>
    public static Transform Kids(Component c, params Type[] comps)
    {
        Transform t = c.transform;
        if (t.childCount == 0)
            for (int i = 0; i < comps.Length; i++) Obj(t.name + "_" + i, t, comps[i]);
        return t;
    }

    static void FillFields(MonoBehaviour mb)
    {
        for (Type t = mb.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    continue;
                object v = f.GetValue(mb);
                Type ft = f.FieldType;
                string[] size;
                sizes.TryGetValue(t.Name + "." + f.Name, out size);
                if (ft == typeof(string) && v == null)
                    f.SetValue(mb, "");
                else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && (object)v == null)
                    f.SetValue(mb, Make(ft, f.Name, mb, false, null));
                else if ((ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) && (v == null || ((IList)v).Count == 0))
                    f.SetValue(mb, Many(ft, f.Name, mb, size));
                else if (Plain(ft) && v == null)
                    f.SetValue(mb, Activator.CreateInstance(ft));
            }
        }
        foreach (string[] e in extras.Where(x => x[0] == mb.GetType().Name))
        {
            object o = mb.GetType().GetField(e[1]).GetValue(mb);
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            if (e[2] == "-") go.SetActive(false);
            else go.AddComponent(TypeOf(e[2]));
        }
        if (!prefab) Scenes.Setup(mb);
    }

    /// <summary>A manager with a static handle to its instance: never made by the filler.</summary>
    static bool Single(Type ft)
    {
        const BindingFlags F = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = ft; t != null; t = t.BaseType)
            if (t.GetFields(F).Any(f => f.FieldType == ft) || t.GetProperties(F).Any(p => p.PropertyType == ft)) return true;
        return false;
    }

    static bool Plain(Type t)
    {
        return t.IsClass && t.Assembly == game && t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null;
    }

    /// <summary>An array or list of the table's size: new objects, nulls for assets, new plain records.</summary>
    static object Many(Type ft, string name, MonoBehaviour mb, string[] size)
    {
        Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
        bool asset = typeof(UnityEngine.Object).IsAssignableFrom(et) && !typeof(Component).IsAssignableFrom(et) && et != typeof(GameObject);
        int n = size != null ? int.Parse(size[1]) : asset ? AssetSlots : 0;
        Type extra = size != null && size.Length > 2 ? TypeOf(size[2]) : null;
        IList list = ft.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(ft);
        for (int i = 0; i < n; i++)
        {
            object e = asset ? null : Plain(et) ? Activator.CreateInstance(et) : typeof(UnityEngine.Object).IsAssignableFrom(et) ? Make(et, name + i, mb, true, extra) : null;
            if (ft.IsArray) list[i] = e; else list.Add(e);
        }
        return list;
    }

    /// <summary>
    /// A reference for a field of type ft: the scene's instance of a game script if there is one (none for
    /// a manager), else a new child of mb (forms and popups: of Root, hidden) with that component; null for assets.
    /// </summary>
    static UnityEngine.Object Make(Type ft, string name, MonoBehaviour mb, bool element, Type extra)
    {
        if (ft.IsAbstract || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour))
            return null;
        if (ft == typeof(CanvasGroup))
            return mb.GetComponent<CanvasGroup>() ?? mb.gameObject.AddComponent<CanvasGroup>();
        bool isGame = ft.Assembly == game;
        if (isGame && !element)
        {
            Component old = prefab ? null : PlayerLoop.FindAll<Component>().FirstOrDefault(c => c.GetType() == ft);
            if (old != null || Single(ft)) return old;
        }
        if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
            return null;
        bool form = typeof(FormBase).IsAssignableFrom(ft) || typeof(PopupBase).IsAssignableFrom(ft);
        GameObject go = Obj(name, form && !prefab && Root != null ? Root : mb.transform,
            ft == typeof(GameObject) ? null : ft, ft == typeof(UnityEngine.UI.Button) ? typeof(UnityEngine.UI.Image) : extra);
        if (form) go.SetActive(false);
        return ft == typeof(GameObject) ? go : go.GetComponent(ft);
    }

    /// <summary>A type of the game or of the stand-ins by its name.</summary>
    public static Type TypeOf(string name)
    {
        Type found;
        return types.TryGetValue(name, out found) ? found : null;
    }
}
