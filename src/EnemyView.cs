using UnityEngine;

/// <summary>
/// An enemy: hero skill effects that touch it (tag "player_...", damage on the effect's
/// InforDameSkill or its parent's) lower its health, its HPBar and GameView.HealthEnemy. At zero it
/// leaves and drops an item inside the hero's bounds; the last of a wave brings the next wave, the
/// last of the match ends it as a win.
/// </summary>
public class EnemyView : MonoBehaviour
{
    public int Wave;
    public int idEnemy;
    public float Mana;
    public float Health, MaxHealth;
    public int indexPosChange;
    public Vector3 posTarget;
    public HPBar hpBar;

    void OnCollisionEnter2D(Collision2D coll)
    {
        GameView gameView = GameView.instance;
        string tag = coll.gameObject.tag;
        if (!tag.StartsWith("player_") || Health <= 0 || gameView.isChangeMap || gameView.gameManager.isEndGame)
        {
            return;
        }
        InforDameSkill infSkill = coll.collider.GetComponent<InforDameSkill>();
        if (infSkill == null && coll.transform.parent != null)
        {
            infSkill = coll.transform.parent.GetComponent<InforDameSkill>();
        }
        if (infSkill == null)
        {
            return;
        }
        // Single and multi shots end on the first enemy they hit; specials and melee go on.
        if (tag == "player_skillsingle" || tag == "player_skillMuti")
        {
            Destroy(coll.gameObject);
        }
        TakeDamage(infSkill.damage);
    }

    public void TakeDamage(float dame)
    {
        GameView gameView = GameView.instance;
        dame = Mathf.Min(dame, Health);
        Health -= dame;
        gameView.HealthEnemy = Mathf.Max(0, gameView.HealthEnemy - dame);
        gameView.CountCombo++;
        hpBar.SetCurrentPercentHP(Health / MaxHealth * 100f);
        if (Health > 0)
        {
            return;
        }
        transform.SetParent(null);
        Destroy(gameObject);
        Vector3 pos = transform.position;
        gameView.gameManager.InstanceCoins(gameView.lstPrefabItem[Random.Range(0, gameView.lstPrefabItem.Length)],
            new Vector3(Mathf.Clamp(pos.x, gameView.xMin, gameView.xMax), Mathf.Clamp(pos.y, gameView.yMin, gameView.yMax), 0), 0, 10);
        if (gameView.obj_LstEnemy.transform.childCount > 0)
        {
            return;
        }
        if (!gameView.IsLastWave())
        {
            gameView.NextWave();
            return;
        }
        gameView.HealthEnemy = 0;
        gameView.gameManager.isEndGame = true;
        gameView.gameManager.SetEndgame();
    }
}
