using System.Collections;
using UnityEngine;

/// <summary>
/// The hero's skills by button id: 0 melee, 1 single, 2 multi, 3 special 1, 4 special 2, 5 final,
/// 6 transform. A skill costs manaSkill[id] % of the max mana and keeps the hero busy for
/// timeSkill[id] seconds; effects come from ActionSkill's list of the hero (0 single, 1 multi,
/// 2 special 1, 3 special 2, 4 final).
/// </summary>
public class HandlerPlayer : MonoBehaviour
{
    public float dameSkillSingle = 100;
    public float dameSkillMuti = 60;
    /// <summary>Special damage in % of MaxManaPL.</summary>
    public float dameSkillSpecial1 = 40;
    public float dameSkillSpecial2 = 40;
    public float dameMelee = 50;
    public float[] manaSkill = { 0, 10, 20, 30, 40, 60, 0 };
    public float[] timeSkill = { 0.4f, 0.5f, 0.8f, 1f, 1f, 1.5f, 1f };
    /// <summary>Seconds a single or multi shot lives when it hits nothing.</summary>
    public float timeLifeShot = 2.5f;
    int countMelee;

    /// <summary>
    /// Ignored before the title ends, at the end, during a map change or another skill; without
    /// enough mana it shows the not-enough-mana notice.
    /// </summary>
    public void HandlerSkill(int index)
    {
        GameView gameView = GameView.instance;
        GameManager gameManager = gameView.gameManager;
        PlayerView playerView = gameView.playerView;
        if (!gameManager.isStartGaming || gameManager.isEndGame || gameView.isChangeMap || gameView.isSkill
            || (index == 6 && (playerView.isTransform || ConfigManager.instance.LvChar == 0)))
        {
            return;
        }
        float mana = manaSkill[index] * 0.01f * gameView.MaxManaPL;
        if (gameView.Mana < mana)
        {
            gameManager.SetNotEnoughMana();
            return;
        }
        gameView.Mana -= mana;
        gameManager.UpdateMana();
        gameView.isSkill = true;
        StartCoroutine(IESkill(index, gameView, playerView));
    }

    IEnumerator IESkill(int index, GameView gameView, PlayerView playerView)
    {
        ActionSkill actionSkill = gameView.actionSkill;
        GuideTutorialInGame guide = gameView.gameManager.guide_TutNew;
        int idHero = ConfigManager.instance.IndexHero;
        Transform enemies = gameView.obj_LstEnemy.transform;
        Vector3 posEnd = enemies.childCount > 0 ? enemies.GetChild(0).position : gameView.lstPosEnemy[1];
        Vector3 posHand = playerView.posHandSkill.transform.position;
        Vector3 posKi = playerView.posSkillKi.transform.position;
        int angle = enemies.childCount > 0 ? playerView.AngleSkill() : 0;
        Vector3 posBack = playerView.trans.position;
        GameObject shot = actionSkill.obj;
        switch (index)
        {
            case 0:
                // Teleports in front of the target, strikes with hands and legs, then comes back.
                playerView.isAttackMelee = true;
                playerView.ChangeAnimation(8 + countMelee++ % 3, false);
                Destroy(Instantiate(actionSkill.eff_Teleport, posBack, Quaternion.identity), 1f);
                playerView.trans.position = posEnd - new Vector3(1.2f, 0, 0);
                foreach (GameObject coll in new[] { playerView.coll_HandL, playerView.coll_HandR, playerView.coll_LegL, playerView.collLegR })
                {
                    coll.GetComponent<InforDameSkill>().GetDame(dameMelee * Mathf.Pow(1.4f, playerView.levelTransform + 1));
                }
                playerView.ControlCollision(true, true, true, true);
                if (gameView.gameManager.isNewTutorial && guide.idGuide == 4)
                {
                    guide.idGuide = 5;
                    playerView.sendNotification("done_tutMeleeAttack");
                }
                break;
            case 1:
                playerView.isNormalSkill = true;
                playerView.ChangeAnimation(4, false);
                actionSkill.ActionSkill1(idHero, 0, posHand, posEnd, 0, timeLifeShot, 1, dameSkillSingle, 0);
                break;
            case 2:
                playerView.isNormalSkill = true;
                playerView.ChangeAnimation(6, false);
                actionSkill.ActionSkill1(idHero, 1, posHand, posEnd, 0, timeLifeShot, 3, dameSkillMuti, 0);
                break;
            case 3:
            case 4:
            case 5:
                playerView.isSpecialSkill = true;
                playerView.ChangeAnimation(index == 3 ? 7 : index == 4 ? 14 : 15, false);
                Vector3 posStart = index == 5 ? playerView.posSkillFinal.transform.position : posKi;
                actionSkill.ActionSkillRotation(idHero, index - 1, posStart, posEnd, 0, timeSkill[index], 1, index == 3 ? dameSkillSpecial1 : dameSkillSpecial2, 0, angle);
                break;
            default:
                playerView.ChangeAnimation(11, false);
                playerView.isTransform = true;
                playerView.levelTransform = ConfigManager.instance.LvChar;
                Destroy(Instantiate(actionSkill.eff_transformKid, playerView.posCenterHand.transform.position, Quaternion.identity), 2f);
                gameView.gameManager.SetNameChar(playerView.levelTransform + 1);
                if (gameView.gameManager.isNewTutorial && guide.idGuide == 6)
                {
                    guide.idGuide = 7;
                    playerView.sendNotification("donetut_Transform");
                }
                break;
        }
        // Shots spawned one by one (ActionSkill.obj) that hit nothing are removed after timeLifeShot.
        for (float t = 0; t < timeSkill[index]; t += Time.deltaTime)
        {
            if (actionSkill.obj != shot)
            {
                shot = actionSkill.obj;
                if (shot != null && (index == 1 || index == 2))
                {
                    Destroy(shot, timeLifeShot);
                }
            }
            yield return null;
        }
        if (index == 0)
        {
            playerView.ControlCollision(false, false, false, false);
            playerView.trans.position = posBack;
        }
        playerView.isAttackMelee = playerView.isNormalSkill = playerView.isSpecialSkill = false;
        playerView.ChangeAnimation(1, true);
        gameView.isSkill = false;
    }

    /// <summary>
    /// 1 raises the block (hits are ignored like under the shield), 0 lowers it.
    /// </summary>
    public void HandlerBlockStates(int stt)
    {
        PlayerView playerView = GameView.instance.playerView;
        if (stt == 1 && !GameView.instance.isSkill)
        {
            playerView.isShield = true;
            playerView.ChangeAnimation(12, true);
        }
        else if (stt == 0)
        {
            playerView.isShield = playerView.eff_khienbaove.activeSelf;
            playerView.ChangeAnimation(1, true);
        }
    }
}
