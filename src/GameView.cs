using System.Collections;
using System.Collections.Generic;
using DragonWarrior2.LevelManager;
using LitJson;
using UnityEngine;

/// <summary>
/// The match state on the "GameManager" object: hero stats, enemy waves and health, play bounds.
/// </summary>
public class GameView : MonoBehaviour
{
    public static GameView instance;

    public GameManager gameManager;
    public PlayerView playerView;
    public ActionSkill actionSkill;
    public EventAnimator eventAnimator;
    public Camera cam;
    public GameObject thePlayer;
    public GameObject obj_LstPlayer;
    public GameObject obj_LstEnemy;
    /// <summary>Enemy prefabs (EnemyView, AIStates, Collider2D) by enemy id.</summary>
    public GameObject[] lstPrefabEnemy;
    /// <summary>Item prefabs (tag "item_...", Collider2D) of which a defeated enemy drops one.</summary>
    public GameObject[] lstPrefabItem;

    [Header("HERO")]
    public float healthHero = 1000;
    public float manaHero = 500;
    public float Health, MaxHealth, Mana, MaxManaPL;
    public int CountCombo;
    public bool isSkill;
    public int indexPosPlayer;
    public float xMin, xMax, yMin, yMax;

    [Header("ENEMY")]
    /// <summary>Enemy skill damage in % of EnemyView.Mana.</summary>
    public float EN_dameSkill1 = 10, EN_dameSkill2 = 8, EN_dameSkill3 = 15;
    public float HealthEnemy, MaxHealthEnemy;
    /// <summary>The three enemy rows, bottom to top.</summary>
    public Vector3[] lstPosEnemy = new Vector3[3];
    public int WaveCurrent;
    public bool isChangeMap;
    public int firstBonusMatch;
    public LevelData levelData = new LevelData();

    List<List<int>> lstWave = new List<List<int>>();
    float[] healthWave, manaWave;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        float y = thePlayer.transform.position.y;
        indexPosPlayer = y < (lstPosEnemy[0].y + lstPosEnemy[1].y) / 2 ? 0 : y < (lstPosEnemy[1].y + lstPosEnemy[2].y) / 2 ? 1 : 2;
    }

    /// <summary>
    /// Sets up the selected level: hero stats from the hero's tier, the level's enemies split into
    /// waves by HealthEnemyManager (health and mana +10% a level), bounds and rows from the camera;
    /// wave 1 waits off screen for the title to end. A first match with a tier runs the guide.
    /// </summary>
    public void GameStart()
    {
        ConfigManager config = ConfigManager.instance;
        HealthEnemyManager hm = HealthEnemyManager.instance;
        TextAsset txt = Resources.Load("leveldata") as TextAsset;
        Level level = new LevelFactory().LoadDataBoss(JsonMapper.ToObject(txt.text), config.LevelSelected, config.ChapterCurrent);
        levelData.soBoss = level.countEnemyInLevel;
        firstBonusMatch = level.FirstBonus;

        float tier = 1 + 0.2f * config.LvChar;
        MaxHealth = Health = healthHero * tier;
        MaxManaPL = Mana = manaHero * tier;
        gameManager.SetNameChar(playerView.levelTransform + 1);

        Vector3 c = cam.transform.position;
        float w = CameraShake.CAMERA_WIDTH / 2, h = CameraShake.CAMERA_HEIGHT / 2;
        xMin = c.x - w + 1;
        xMax = c.x + w - 7;
        yMin = c.y - h + 1;
        yMax = c.y + h - 1;
        for (int i = 0; i < 3; i++)
        {
            lstPosEnemy[i] = new Vector3(c.x + w - 2.5f, c.y + (i - 1) * h / 2, 0);
        }

        float scale = 1 + 0.1f * config.LevelSelected;
        healthWave = new float[] { hm.HealthWave1 * scale, hm.HealthWave2 * scale, hm.HealthWave3 * scale };
        manaWave = new float[] { hm.ManaWave1 * scale, hm.ManaWave2 * scale, hm.ManaWave3 * scale };
        int[] countWave = { hm.count_BossWave1, hm.count_BossWave2, hm.count_BossWave3 };
        int n = level.countEnemyInLevel;
        MaxHealthEnemy = 0;
        for (int k = 0, wave = 0; k < n; wave++)
        {
            int count = wave == 2 ? n - k : Mathf.Clamp(countWave[wave], 1, n - k);
            lstWave.Add(level.lstidEnemy.GetRange(k, count));
            MaxHealthEnemy += count * healthWave[wave];
            k += count;
        }
        HealthEnemy = MaxHealthEnemy;
        WaveCurrent = 0;
        NextWave();

        if (PlayerPrefs.GetInt("tutorial_trans") != 1 && config.LvChar > 0)
        {
            gameManager.isNewTutorial = true;
            StartCoroutine(IEStartGuide());
        }
    }

    /// <summary>
    /// Brings the enemies of the next wave under obj_LstEnemy at their rows, off screen; after
    /// wave 1 they move in at once, with the map changing until they arrive.
    /// </summary>
    public void NextWave()
    {
        WaveCurrent++;
        isChangeMap = WaveCurrent > 1;
        List<int> ids = lstWave[WaveCurrent - 1];
        for (int i = 0; i < ids.Count; i++)
        {
            int row = (i + 1) % 3;
            Vector3 pos = lstPosEnemy[row] + new Vector3(1.5f * (i / 3), 0, 0);
            GameObject obj = Instantiate(lstPrefabEnemy[ids[i] % lstPrefabEnemy.Length], new Vector3(gameManager.PosStartEnemy.x, pos.y, 0), Quaternion.identity, obj_LstEnemy.transform);
            EnemyView enemy = obj.GetComponent<EnemyView>();
            enemy.Wave = WaveCurrent;
            enemy.idEnemy = ids[i];
            enemy.indexPosChange = row;
            enemy.posTarget = pos;
            enemy.MaxHealth = enemy.Health = healthWave[WaveCurrent - 1];
            enemy.Mana = manaWave[WaveCurrent - 1];
            if (WaveCurrent > 1)
            {
                obj.GetComponent<AIStates>().InitMove();
            }
        }
    }

    /// <summary>
    /// True when the cleared wave was the last one.
    /// </summary>
    public bool IsLastWave()
    {
        return WaveCurrent >= lstWave.Count;
    }

    /// <summary>
    /// The transform tutorial starts at step 0 once the title has ended.
    /// </summary>
    IEnumerator IEStartGuide()
    {
        while (!gameManager.isStartGaming)
        {
            yield return null;
        }
        gameManager.guide_TutNew.idGuide = 0;
        gameManager.guide_TutNew.Open();
    }
}
