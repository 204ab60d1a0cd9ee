/*
 * Builds the match scene from code. Shared services and managers come first, then a camera and the
 * canvas. Next is a GameManager whose GameView gets the camera, the Players and Enemies
 * containers, enemy and item prefabs and the player. The move zone, wave settings, skill prefabs
 * and HUD buttons follow. Each helper builds one object, mostly through Fx, which adds the
 * collider and InforDameSkill that every effect needs. The helpers pass it to SceneFill.Prefab,
 * and GameView and ActionSkill keep what that returns. The canvas becomes SceneFill.Root early,
 * and SceneFill.Fill runs only after every reference is assigned.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Layer of the move zone (PlayerView.masklayer).</summary>
    const int MoveLayer = 8;

    /// <summary>
    /// The match scene: GameManager and GameView, camera, player, enemies, skills, move zone, HUD and forms.
    /// </summary>
    public static void GamePlay()
    {
        Services();
        Obj("SetAspectRatio", null, typeof(SetAspectRatio));
        Obj("TimerManager", null, typeof(TimerManager));
        Obj("ListSound", null, typeof(ListSound));
        Obj("ListVoice", null, typeof(ListVoice));
        // The camera sits at z = -10, so objects at z = 0 lie in front of it. Its broken-glass
        // filter is added but disabled, and GameManager keeps a reference to it through
        // camera_Broken.
        GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraShake), typeof(CameraFilterPack_TV_BrokenGlass));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.GetComponent<CameraFilterPack_TV_BrokenGlass>().enabled = false;
        // The canvas transform is also SceneFill.Root. The HUD buttons reach it through the
        // SkillButtons object, which is parented to it.
        Transform canvas = SceneFill.Root = Obj("Canvas", null, typeof(Canvas)).transform;

        GameObject gm = Obj("GameManager", null, typeof(GameManager), typeof(GameView));
        gm.GetComponent<GameManager>().camera_Broken = cam.GetComponent<CameraFilterPack_TV_BrokenGlass>();
        GameView view = gm.GetComponent<GameView>();
        view.cam = cam.GetComponent<Camera>();
        view.obj_LstPlayer = Obj("Players", null);
        view.obj_LstEnemy = Obj("Enemies", null);
        // Four enemy prefabs, enemy0 to enemy3, built by Enemy(id) for id 0 to 3.
        view.lstPrefabEnemy = Enumerable.Range(0, 4).Select(Enemy).ToArray();
        // Each item is tagged with its own name, for example item_khien is tagged item_khien, and
        // carries only a BoxCollider2D.
        view.lstPrefabItem = new[] { "item_rgcoin", "item_rgmana", "item_rghealth", "item_rgall", "item_khien" }.Select(t =>
        {
            GameObject item = Obj(t, null, typeof(BoxCollider2D));
            item.tag = t;
            return SceneFill.Prefab(item);
        }).ToArray();

        // The player is a child of the Players container, placed at (-8, 0, 0) with a 1 by 2
        // capsule.
        GameObject player = view.thePlayer = Obj("Player", view.obj_LstPlayer.transform,
            typeof(PlayerView), typeof(SkeletonAnimation), typeof(HandlerPlayer), typeof(CapsuleCollider2D));
        player.tag = "Player";
        player.transform.position = new Vector3(-8, 0, 0);
        PlayerView pv = view.playerView = player.GetComponent<PlayerView>();
        pv.capsulecoll = player.GetComponent<CapsuleCollider2D>();
        pv.capsulecoll.size = new Vector2(1, 2);
        pv.skeletonAnimation = player.GetComponent<SkeletonAnimation>();
        // The mask and the zone's layer both come from MoveLayer: 1 << 8 = 256 is the bit for
        // layer 8, so this mask selects exactly the layer MoveZone is put on. Changing one without
        // the other makes the mask miss the zone.
        pv.masklayer = 1 << MoveLayer;
        pv.speed_Move = 5;
        // Each string must be the exact name of a public field of PlayerView. GetField gives null
        // for any other name, and the SetValue call then throws.
        foreach (string n in new[] { "coll_HandL", "coll_HandR", "coll_LegL", "collLegR" })
        {
            // Fx does not call Prefab, so these hitboxes are live objects that stay under the
            // player, not templates.
            GameObject c = Fx(n, "player_melee");
            // Passing false keeps the local transform, so the 0.8 offset set next is measured from
            // the player.
            c.transform.SetParent(player.transform, false);
            c.transform.localPosition = new Vector3(0.8f, 0, 0);
            c.SetActive(false);
            typeof(PlayerView).GetField(n).SetValue(pv, c);
        }

        // The zone is a 40 by 20 by 1 BoxCollider, tagged moveZone, put on layer MoveLayer and
        // left without a parent.
        GameObject zone = Obj("MoveZone", null, typeof(BoxCollider));
        zone.tag = "moveZone";
        zone.layer = MoveLayer;
        zone.GetComponent<BoxCollider>().size = new Vector3(40, 20, 1);

        // Wave 1 has two bosses, and waves 2 and 3 have one each. Health rises 500, 800, 1200 and
        // mana 100, 150, 200 across the three waves.
        HealthEnemyManager hm = Obj("HealthEnemyManager", null, typeof(HealthEnemyManager)).GetComponent<HealthEnemyManager>();
        hm.count_BossWave1 = 2;
        hm.count_BossWave2 = hm.count_BossWave3 = 1;
        hm.HealthWave1 = 500;
        hm.HealthWave2 = 800;
        hm.HealthWave3 = 1200;
        hm.ManaWave1 = 100;
        hm.ManaWave2 = 150;
        hm.ManaWave3 = 200;

        ActionSkill skill = Obj("ActionSkill", null, typeof(ActionSkill)).GetComponent<ActionSkill>();
        GameObject[] hero = { Shot("skill_single", "player_skillsingle", false), Shot("skill_multi", "player_skillMuti", false),
            Dragon("skill_dragon", "player_skillspecial1"), Dragon("skill_kame", "player_skillspecial2"), Final() };
        // Both heroes get the same array instance, so replacing an element through one list
        // changes the other. The order is single shot, multi shot, dragon, kame, final.
        skill.lstSkillSongoku = skill.lstSkillVegeta = hero;
        // Enemy skills in order: single shot, beam, down shot. Both shots have isForBoss set.
        skill.lstSkillEnemy1 = new[] { Shot("enemy_single", "enemy_skillsingle", true),
            Beam(), Shot("enemy_down", "enemy_skillmulti", true) };
        skill.lstEffHit_Goku = new[] { Effect("hit_0"), Effect("hit_1"), Effect("hit_dead") };
        skill.eff_transformKid = Effect("eff_transform");
        skill.eff_Teleport = Effect("eff_teleport");
        skill.eff_coins = Effect("eff_coins");
        skill.eff_dau = Effect("eff_dau");

        Transform buttons = Obj("SkillButtons", canvas, typeof(ButtonManager)).transform;
        Type[] kinds = { typeof(ButtonAtkMelee), typeof(ButtonSingleSkill), typeof(ButtonMultiSkill), typeof(ButtonSpecialSkill1),
            typeof(ButtonSpecialSkill2), typeof(ButtonSkillFinal), typeof(ButtonTransform) };
        for (int i = 0; i < kinds.Length; i++)
        {
            // idSkill is the index in kinds, so reordering kinds renumbers the buttons: melee 0 up
            // to transform 6. The ButtonSkillBase cast throws if a type in kinds does not derive
            // from it. Worked positions: i = 0 to 4 give x = 760, 870, 980, 1090, 1200 at y 70; i
            // = 5 gives (1200, 190) and i = 6 gives (1200, 310).
            GameObject b = Obj(kinds[i].Name, buttons, typeof(Button), typeof(Image), kinds[i]);
            ((ButtonSkillBase)b.GetComponent(kinds[i])).idSkill = i;
            // screen pixels: a row along the bottom right, final and transform above its right end
            ((RectTransform)b.transform).anchoredPosition = i < 5 ? new Vector2(760 + 110 * i, 70) : new Vector2(1200, 190 + 120 * (i - 5));
        }
        // Runs only after every field above is set; nothing is created after it.
        SceneFill.Fill();
    }

    /// <summary>A skill effect: tag, collider and InforDameSkill (not yet a prefab).</summary>
    static GameObject Fx(string name, string tag, params Type[] comps)
    {
        // The extra component types come first, then BoxCollider2D and InforDameSkill, so every
        // effect built here has both. The object comes back live, not yet a prefab.
        GameObject go = Obj(name, null, comps.Concat(new[] { typeof(BoxCollider2D), typeof(InforDameSkill) }).ToArray());
        go.tag = tag;
        return go;
    }

    static GameObject Effect(string name)
    {
        // A bare named object with no components, passed straight to Prefab.
        return SceneFill.Prefab(Obj(name, null));
    }

    /// <summary>A shot that flies about its target (the enemy, or the hero for a boss's shot).</summary>
    static GameObject Shot(string name, string tag, bool boss)
    {
        GameObject go = Fx(name, tag, typeof(DragonSkillShot));
        // isForBoss is true only for the shots built for the enemy's skill list.
        go.GetComponent<DragonSkillShot>().isForBoss = boss;
        return SceneFill.Prefab(go);
    }

    /// <summary>The enemy's beam: Enemy_Special1 draws the line of its second child and slides its collider.</summary>
    static GameObject Beam()
    {
        GameObject go = Fx("enemy_points", "enemy_skillspecial", typeof(Enemy_Special1));
        // boxColl points at the BoxCollider2D that Fx added to this same object.
        go.GetComponent<Enemy_Special1>().boxColl = go.GetComponent<BoxCollider2D>();
        SceneFill.Kids(go.GetComponent<Enemy_Special1>(), null, typeof(LineRenderer));
        return SceneFill.Prefab(go);
    }

    /// <summary>A dragon that rises at the left and crosses through the first enemy.</summary>
    static GameObject Dragon(string name, string tag)
    {
        GameObject go = Fx(name, tag, typeof(DragonSingleSkill));
        DragonSingleSkill d = go.GetComponent<DragonSingleSkill>();
        // Both dragons, skill_dragon and skill_kame, get these same two timings.
        d.time_StartMove = 0.3f;
        d.time_MoveSkill = 0.8f;
        return SceneFill.Prefab(go);
    }

    /// <summary>The final skill: a spinning ring of five energy balls fired one by one.</summary>
    static GameObject Final()
    {
        // This is the same tag that skill_kame gets.
        GameObject go = Fx("skill_final", "player_skillspecial2", typeof(FinalSkill));
        FinalSkill f = go.GetComponent<FinalSkill>();
        f.speedMore = 360;
        f.dir = 1;
        // The five balls are made children before Prefab is called, so they belong to the
        // template. Each copies the parent's tag.
        f.lst_EnergyBall = Enumerable.Range(0, 5).Select(i =>
        {
            GameObject ball = Obj("ball" + i, go.transform, typeof(BoxCollider2D));
            ball.tag = go.tag;
            return ball;
        }).ToArray();
        return SceneFill.Prefab(go);
    }

    /// <summary>An enemy prefab: EnemyView, AIStates, its collider and HP bar.</summary>
    static GameObject Enemy(int id)
    {
        // Every enemy gets the Enemy tag and a 1.5 by 2 collider; id only changes the name.
        GameObject go = Obj("enemy" + id, null, typeof(EnemyView), typeof(AIStates), typeof(BoxCollider2D));
        go.tag = "Enemy";
        go.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 2);
        return SceneFill.Prefab(go);
    }
}
