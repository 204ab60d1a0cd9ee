/*
 * Spawns skill effect prefabs for three player heroes and for boss enemies. Each spawned object
 * gets its damage through the IGetDamages component it carries, and IEDestroyObject removes it
 * later. Player damage comes from gameView.playerView.handlerPlayer, scaled by the transform level
 * or taken as a percentage of gameView.MaxManaPL. Boss damage is a percentage of the caster's Mana
 * scaled by CC_Interface.Current.decDameBoss. The spawned object's tag picks the formula.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActionSkill : MonoBehaviour {

	/// <summary>
	/// Supplies the player stats, MaxManaPL and the boss damage percentages that every damage
	/// formula below reads.
	/// </summary>
	public GameView gameView;
	public GameObject eff_transformKid;


	/// <summary>
	/// The hero and enemy prefab tables below are indexed by the indexSkill argument, so an index
	/// outside an array throws when that skill is cast.
	/// </summary>
	[Header("LIST EFFECT SKILL ")]
	[Space(10)]

	public GameObject[] lstSkillKidGoku;
	public GameObject[] lstSkillSongoku;
	public GameObject[] lstSkillVegeta;
	public GameObject[] lstSkillEnemy1;


	[Space(10)]
	public GameObject pet_Dragon;
	public GameObject eff_RegenHealth;

	[Header("LIST EFFECT HIT")]
	[Space(10)]

	public GameObject[] lstEffHit_Goku;
	public GameObject[] lstEffHit_Vegeta;
	public GameObject[] lstHit_EnemyByGoku;
	public GameObject[] lstHit_EnemyByVegeta; 
	public GameObject[] lstEff_Hit;

	[Header("EFFECT DAU/COINS")]
	public GameObject eff_coins;
	public GameObject eff_dau;
	public GameObject eff_Teleport;
	/// <summary>
	/// Latest object spawned by IECreateObj; ActionSkill1 destroys it 1.6 seconds after Vegeta's
	/// skill with index 3 is cast.
	/// </summary>
	public GameObject obj;

	/// <summary>
	/// For idHero 0 one object is spawned, damaged here and destroyed after timeDir seconds. For 1
	/// and 2, IECreateObj spawns and damages the objects, so the local obj stays null, the tag
	/// switch is skipped and IEDestroyObject gets null. Any other idHero spawns nothing.
	/// </summary>
	public void ActionSkill1(int idHero, int indexSkill, Vector3 posStart, Vector3 posEnd, float timeDeplay, float timeDir, float countAction, float dame, int canMove)
	{
		int count = 0;
		GameObject obj = null;
		switch(idHero)
		{
		case 0:
			
			obj = Instantiate(lstSkillKidGoku[indexSkill]);
			obj.transform.position = posStart;
			break;
		case 1:
			StartCoroutine (IECreateObj (obj, lstSkillSongoku, indexSkill, count, countAction, posStart));
			break;
		case 2:
			StartCoroutine (IECreateObj (obj, lstSkillVegeta, indexSkill, count, countAction, posStart));

			// StartCoroutine runs IECreateObj up to its first yield before returning, so this.obj
			// already holds the first object spawned by this cast.
			if (this.obj != null && indexSkill == 3) {
				Destroy (this.obj.gameObject, 1.6f);
			}

			break;
		}


		if (obj != null) {
			IGetDamages dame2 = obj.GetComponent<IGetDamages> ();
			switch (obj.gameObject.tag) {
			case "player_skillsingle":
				// Single-target damage grows by a factor of 1.4 per transform level:
				// dameSkillSingle 100 at levelTransform 1 gives 100 × 1.4² = 196.
				float dameHit = gameView.playerView.handlerPlayer.dameSkillSingle 
					* Mathf.Pow(1.4f, gameView.playerView.levelTransform+1);
				if (dame2 != null) {
					dame2.GetDame (dameHit);
				}
				break;
			case "player_skillMuti":
				// Multi-target damage uses 1.3 instead: dameSkillMuti 100 at levelTransform 0
				// gives 130.
				float dameHit1 = gameView.playerView.handlerPlayer.dameSkillMuti
					* Mathf.Pow(1.3f, gameView.playerView.levelTransform+1);
				if (dame2 != null) {
					dame2.GetDame (dameHit1);
				}
				break;
			case "player_skillspecial1":
				// Special skills treat the stat as a percentage of MaxManaPL: a stat of 50 with
				// MaxManaPL 200 gives 100.
				float dameHit2 = gameView.playerView.handlerPlayer.dameSkillSpecial1 * 0.01f;
				if (dame2 != null) {
					dame2.GetDame (dameHit2 * gameView.MaxManaPL);
				}
				break;
			case "player_skillspecial2":
				float dameHit3 = gameView.playerView.handlerPlayer.dameSkillSpecial2 * 0.01f;
				if (dame2 != null) {
					dame2.GetDame (dameHit3 * gameView.MaxManaPL);
				}
				break;
			}
		}
		StartCoroutine (IEDestroyObject (timeDir, obj));
		count++;

	}

	/// <summary>
	/// Spawns all copies in one frame at posStart, each turned angle degrees about Z (hero 0's
	/// copies are not rotated), with ActionSkill1's tag formulas. An int count against a float
	/// countAction means 2.5 gives three copies. No destroy is scheduled here.
	/// </summary>
	public void ActionSkillRotation(int idHero, int indexSkill, Vector3 posStart, Vector3 posEnd, float timeDeplay, float timeDir, float countAction, float dame, int canMove, float angle)
	{
		int count = 0;
		GameObject obj = null;
		while (count < countAction) {
			switch (idHero) {
			case 0:
				obj = Instantiate (lstSkillKidGoku [indexSkill]);
				obj.transform.position = posStart;
				break;
			case 1:

				obj = Instantiate (lstSkillSongoku [indexSkill], posStart, Quaternion.identity);
				obj.transform.rotation = Quaternion.Euler (0f, 0f, angle);

				break;
			case 2:

				obj = Instantiate (lstSkillVegeta [indexSkill], posStart, Quaternion.identity);
				obj.transform.rotation = Quaternion.Euler (0f, 0f, angle);

				break;
			}


			if (obj != null) {
				IGetDamages dame2 = obj.GetComponent<IGetDamages> ();
				switch (obj.gameObject.tag) {
				case "player_skillsingle":
					float dameHit = gameView.playerView.handlerPlayer.dameSkillSingle 
						* Mathf.Pow(1.4f, gameView.playerView.levelTransform+1);
					if (dame2 != null) {
						dame2.GetDame (dameHit);
					}
					break;
				case "player_skillMuti":
					float dameHit1 = gameView.playerView.handlerPlayer.dameSkillMuti
						* Mathf.Pow(1.3f, gameView.playerView.levelTransform+1);
					if (dame2 != null) {
						dame2.GetDame (dameHit1);
					}
					break;
				case "player_skillspecial1":
					float dameHit2 = gameView.playerView.handlerPlayer.dameSkillSpecial1 * 0.01f;
					if (dame2 != null) {
						dame2.GetDame (dameHit2 * gameView.MaxManaPL);
					}
					break;
				case "player_skillspecial2":
					float dameHit3 = gameView.playerView.handlerPlayer.dameSkillSpecial2 * 0.01f;
					if (dame2 != null) {
						dame2.GetDame (dameHit3 * gameView.MaxManaPL);
					}
					break;
				}
			}

			count++;

		}
	}

	/// <summary>
	/// Spawns countAction copies 0.2 seconds apart, using ObjectPoolExtensions.Spawn for index 2.
	/// Assigning the obj parameter does not reach the caller. Only the single and multi tags get
	/// damage here, cut to an int, so 130.9 becomes 130.
	/// </summary>
	IEnumerator IECreateObj(GameObject obj, GameObject[] lst, int index, int count , float countAction, Vector3 posStart)
	{
		while (count < countAction) {
			if (index != 2) {
				obj = Instantiate (lst [index], posStart, Quaternion.identity);
			} else {
				obj = ObjectPoolExtensions.Spawn (lst[index], posStart);
			}

			this.obj = obj;
			IGetDamages damePL1 = obj.GetComponent<IGetDamages> ();
			if (obj.gameObject.tag == "player_skillMuti") {
				float dameHit1 = gameView.playerView.handlerPlayer.dameSkillMuti
					* Mathf.Pow(1.3f, gameView.playerView.levelTransform+1);
				if (damePL1 != null) {
					damePL1.GetDame ((int)dameHit1);
				}
			}

			if (obj.gameObject.tag == "player_skillsingle") {
				float dameHit = gameView.playerView.handlerPlayer.dameSkillSingle 
					*  Mathf.Pow(1.4f, gameView.playerView.levelTransform+1);
				if (damePL1 != null) {
					damePL1.GetDame ((int)dameHit);
				}
			}
			// Each copy replaces the player's skill reference, so the last copy stays there.
			gameView.playerView.skill = obj;
			count++;
			yield return new WaitForSeconds (0.2f);
		}
	}



	public void ActionMelee(GameObject obj, int indexSkill, Vector3 posStart, Vector3 posEnd, float timeDeplay, float timeDir, float countAction, float dame, int canMove)
	{
		
	}
		

	public void ActionSkill2()
	{
	}

	public void ActionSkillBoss_3(int indexSkill, Vector3 posStart, Vector3 posEnd, float timeDir, float countAction, float dame)
	{
	}

	public void ActionSkillBoss_Down( int indexSkill, float timeIns, int maxSkill, Vector3 posStart, EnemyView eneView)
	{
		StartCoroutine (DownSkill (indexSkill, timeIns, maxSkill, posStart, eneView));
	}

	/// <summary>
	/// Spawns maxSkill copies timeIns seconds apart, none for 0, and leaves them in place. Damage
	/// is EN_dameSkill2 percent of Mana: 20 with Mana 500 and decDameBoss 1 gives 100.
	/// </summary>
	IEnumerator DownSkill(int indexSkill, float timeIns, int maxSkill, Vector3 posStart, EnemyView eneView)
	{
		int count = 0;

		while (count < maxSkill) {
			GameObject Obj_skill = Instantiate(lstSkillEnemy1[indexSkill]);
			float dameHit2 = gameView.EN_dameSkill2 * 0.01f * eneView.Mana * CC_Interface.Current.decDameBoss;
			IGetDamages dame = Obj_skill.GetComponent<IGetDamages>(); 
			if(dame != null){
				dame.GetDame(dameHit2);
			}

			Obj_skill.transform.position = posStart;

			count++;
			yield return new WaitForSeconds(timeIns);
		}
	}

	/// <summary>
	/// Both copies share one damage value from EN_dameSkill3 and are removed after 0.75 seconds.
	/// </summary>
	public void ActionSkill_BossPoints(int indexSkill, Vector3 posSkill1, Vector3 posSkill2, EnemyView eneView)
	{
		GameObject objSkill1 = Instantiate (lstSkillEnemy1[indexSkill], posSkill1, Quaternion.identity);
		IGetDamages dame1 = objSkill1.GetComponent<IGetDamages> ();
		float dameHit2 = gameView.EN_dameSkill3 * 0.01f * eneView.Mana * CC_Interface.Current.decDameBoss;
		if (dame1 != null) {
			dame1.GetDame (dameHit2);
		}

		GameObject objSkill2 = Instantiate (lstSkillEnemy1[indexSkill], posSkill2, Quaternion.identity);
		IGetDamages dame2 = objSkill2.GetComponent<IGetDamages> ();
		if (dame2 != null) {
			dame2.GetDame (dameHit2);
		}

		Destroy (objSkill1, 0.75f);
		Destroy (objSkill2, 0.75f);
	}

	/// <summary>
	/// Tag picks the stat: single and ene_1 use EN_dameSkill1, multi uses EN_dameSkill2, ene_3 and
	/// special use EN_dameSkill3; other tags get no damage. The object is destroyed after timeDir
	/// seconds regardless.
	/// </summary>
	public void ActionSkillBoss(int idEnemy ,int indexSkill, Vector3 posStart, float timeDir, float countAction, EnemyView eneView)
	{
		GameObject obj = Instantiate (lstSkillEnemy1 [indexSkill]);
			obj.transform.position = posStart;

			IGetDamages dame = obj.GetComponent<IGetDamages> ();
			switch (obj.gameObject.tag) {
			case "enemy_skillsingle":
				float dameHit = gameView.EN_dameSkill1 * 0.01f * eneView.Mana* CC_Interface.Current.decDameBoss;
					
				if (dame != null) {
					dame.GetDame (dameHit);
				} else {
					// Without IGetDamages on the spawned root, single and multi look for
					// InforDameSkill on its parent, if there is one.
					if (obj.transform.parent != null) {
						dame = obj.transform.parent.GetComponent<InforDameSkill> ();
					}
					if (dame != null) {
						dame.GetDame (dameHit);
					}
				}

				break;
			case "enemy_skillmulti":
				float dameHit1 = gameView.EN_dameSkill2 * 0.01f * eneView.Mana * CC_Interface.Current.decDameBoss;
				if (dame != null) {
					dame.GetDame (dameHit1);
				} else {
					if (obj.transform.parent != null) {
						dame = obj.transform.parent.GetComponent<InforDameSkill> ();
					}
					if(dame != null) {
						dame.GetDame (dameHit1);

					}
				}
				break;

			case "ene_3":
				float dameHit2 = gameView.EN_dameSkill3 * 0.01f * eneView.Mana * CC_Interface.Current.decDameBoss;
				if (dame != null) {
					dame.GetDame (dameHit2);
				}
				break;
			case "ene_1":
				float dameHit3 = gameView.EN_dameSkill1 * 0.01f * eneView.Mana * CC_Interface.Current.decDameBoss;
				if (dame != null) {
					dame.GetDame (dameHit3);
				}
				break;
			case "enemy_skillspecial":
				float dameHit4 = gameView.EN_dameSkill3 * 0.01f * eneView.Mana * CC_Interface.Current.decDameBoss;
				if (dame != null) {
					dame.GetDame (dameHit4);
				}
				break;
			}
		StartCoroutine (IEDestroyObject (timeDir, obj));
	}


	/// <summary>
	/// Destroyed Unity objects compare equal to null, so one already removed during the wait is
	/// skipped.
	/// </summary>
	IEnumerator IEDestroyObject (float t, GameObject objSkill)
	{
		yield return new WaitForSeconds (t);
		if (objSkill != null) {
			Destroy (objSkill);
		}
	}
}
