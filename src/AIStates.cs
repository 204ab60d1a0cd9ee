using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// An enemy's AI: moves in to its place, then every timeAttack seconds (not while the map changes,
/// the match is over or the guide is open) attacks in turn with lstSkillEnemy1 0 (a shot from
/// itself), 1 (strikes on two rows at the hero) and 2 (homing shots), then changes row.
/// </summary>
public class AIStates : MonoBehaviour
{
    public float timeAttack = 3f;
    int countAttack;

    public void InitMove()
    {
        EnemyView enemy = GetComponent<EnemyView>();
        GameManager gameManager = GameView.instance.gameManager;
        StartCoroutine(gameManager.MoveObjectTodir(gameObject, enemy.posTarget, enemy.Wave > 1 ? 1 : 0, 1));
        StartCoroutine(IEAttack(enemy));
    }

    IEnumerator IEAttack(EnemyView enemy)
    {
        GameView gameView = GameView.instance;
        GameManager gameManager = gameView.gameManager;
        while (true)
        {
            yield return new WaitForSeconds(timeAttack);
            if (gameView.isChangeMap || gameManager.isEndGame || gameManager.guide_TutNew.isOpened)
            {
                continue;
            }
            ActionSkill actionSkill = gameView.actionSkill;
            Vector3 pos = transform.position;
            switch (countAttack++ % 3)
            {
                case 0:
                    actionSkill.ActionSkillBoss(enemy.idEnemy, 0, pos, 2.5f, 1, enemy);
                    break;
                case 1:
                    float x = gameView.thePlayer.transform.position.x;
                    int row = Random.Range(0, 3);
                    actionSkill.ActionSkill_BossPoints(1, new Vector3(x, gameView.lstPosEnemy[row].y, 0), new Vector3(x, gameView.lstPosEnemy[(row + 1) % 3].y, 0), enemy);
                    break;
                default:
                    actionSkill.ActionSkillBoss_Down(2, 0.3f, 2, pos, enemy);
                    break;
            }
            enemy.indexPosChange = Random.Range(0, 3);
            transform.DOMove(new Vector3(pos.x, gameView.lstPosEnemy[enemy.indexPosChange].y, 0), 0.5f);
        }
    }
}
