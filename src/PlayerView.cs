/*
 * Drives the player hero through touch-to-move steering, Spine animation switching, toggling of
 * effects and limb colliders, damage intake and item pickups. Awake looks up the GameView on the
 * object named "GameManager", and later methods read it for health, mana, bounds, enemies and
 * game-state flags. FixedUpdate turns a chosen touch into a raycast target and eases the hero
 * toward it inside GameView's bounds. Collisions with enemy skills send damage through TakeDamage,
 * which can end the game and deactivate the hero. Pickups refill health or mana, add coins or
 * start a timed shield, and sendNotification announces each health or mana change.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Model;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerView : cfxNotificationIntegratedReceiver
{

    [HideInInspector]
    public string nameAnimation;
    public LayerMask masklayer;
    public GameObject obj_Tutorial;
    [HideInInspector]
    public SkeletonAnimation skeletonAnimation;
    [HideInInspector]
    public GameView gameView;
    [HideInInspector]
    public ActionSkill actionSkill;
    [HideInInspector]
    public CameraShake camShake;
    public HandlerPlayer handlerPlayer;
    public UnityEngine.AnimationState animationState;

    public CapsuleCollider2D capsulecoll;
    public List<Skill> lstSkill;

    [Header("POS SKILL BONE/ EFFECT / COLLIDER")]
    [Space(10)]
    public GameObject posCenterHand;

    public GameObject posHandSkill, posSkillKi, posSkillFinal;

    public GameObject eff_VanNC, eff_TuSkill, eff_HandL, eff_HandR, eff_lighting;
    public GameObject eff_khienbaove;
    public GameObject coll_HandL, coll_HandR, coll_LegL, collLegR;

    [Header("STATES")]
    [Space(10)]
    public bool isMoving;
    public bool isSpecialSkill, isTransform, isNormalSkill, isAttackMelee;
    public bool isShield;

    [Header("VALUE USES")]
    [Space(10)]
    public int levelTransform;
    public float speed_Move;
    public bool spotted;
    public GameObject skill;

    private Vector3 endPoint;

    /// <summary>
    /// Order matters: ChangeAnimation takes an index into this array, so index 1 is "idle_2", and
    /// inserting a name shifts what every index selects.
    /// </summary>
    [SerializeField]
    private readonly string[] _lstStrAnim = {"idle_1", "idle_2", "move_up", "move_down", "skill_1", "tu_skill_1",
        "skill_2", "skill_3", "skill_melee_1", "skill_melee_2", "skill_melee_3", "transform", "block", "tu_skill_4", "skill_4", "skill_more", "tu_skill_more"};

    private ContactPoint2D[] contacts = new ContactPoint2D[2];

    [HideInInspector]
    public Transform trans;

    public Vector3 posCurrent;

    private float dameHit;

    /// <summary>
    /// Touch limits are set once in Start from the camera's position at that time. A touch is
    /// blocked when it is left of WallR, below WallBottom and right of WallXMin.
    /// </summary>
    private float WallR, WallBottom, WallXMin;

    /// <summary>
    /// The last touch position examined by FixedUpdate and the touch index it chose, serialized so
    /// they show in the Inspector.
    /// </summary>
    [SerializeField] private Vector3 posTouch;
    [SerializeField] private int indexTouch;

    void Awake()
    {
        gameView = GameObject.Find("GameManager").GetComponent<GameView>();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    void Start()
    {
        trans = transform;
        camShake = CameraShake.instance;
        actionSkill = gameView.actionSkill;

        // Slides the hero to its entry point while Start goes on.
        StartCoroutine(MoveOnStartPos());

        // The right strip keeps touches in the rightmost 7 units of the screen from being move
        // targets; the bottom strip is 3 units above the bottom edge.
        float rightStripWidth = 7f;
        float bottomStripHeight = 3f;

        // gan bien wall
        WallR = Camera.main.transform.position.x + CameraShake.CAMERA_WIDTH / 2 - rightStripWidth;
        WallBottom = Camera.main.transform.position.y - CameraShake.CAMERA_HEIGHT / 2 + bottomStripHeight;

        // The blocked corner's left edge is 2.3 units left of the camera centre.
        WallXMin = Camera.main.transform.position.x - 2.3f;

    }

    public override void OnNotification(string notificationName)
    {
        base.OnNotification(notificationName);
    }

    /// <summary>
    /// Plays the clip on track 0, replacing whatever track 0 was playing. An idAnim outside 0 to 16
    /// throws from the array access.
    /// </summary>
    public void ChangeAnimation(int idAnim, bool isLoop)
    {
        nameAnimation = _lstStrAnim[idAnim];
        skeletonAnimation.state.SetAnimation(0, nameAnimation, isLoop);
    }

    IEnumerator MoveOnStartPos()
    {
        // The target is 2 units inside the camera's left edge at y 0. DOMove runs the 0.4 s tween
        // on its own, so the 0.2 s wait only delays the end of the coroutine.
        float clampCamL = Camera.main.transform.position.x - CameraShake.CAMERA_WIDTH / 2 + 2;
        transform.DOMove(new Vector2(clampCamL, 0), 0.4f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.2f);
    }

    void FixedUpdate()
    {
        transform.position = trans.position;

        // Steering runs only while a touch is down and the hero is out of its special-skill and
        // melee states. The game must also be live, with no map change under way and the pointer
        // not over UI; otherwise the else branch pins the target.
        if (!isSpecialSkill && !gameView.gameManager.isEndGame && !gameView.isChangeMap && !isAttackMelee
            && Input.touchCount > 0 && !IsPointerOverUIObject())
        {
            // While the tutorial_trans pref isn't 1 and the new tutorial's guide is below 3,
            // touches don't move the hero.
            if (PlayerPrefs.GetInt("tutorial_trans") != 1)
                if (gameView.gameManager.isNewTutorial && gameView.gameManager.guide_TutNew.idGuide < 3)
                    return;

            // Only the first two touches count, and the last one left of WallR wins. A touch in
            // the blocked corner aborts the step even if another touch qualifies. If none
            // qualifies, the first touch is used.
            indexTouch = 0;
            // Example: if touch 0 is right of WallR and touch 1 is left of it and above
            // WallBottom, indexTouch becomes 1.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (i < 2)
                {
                    Touch _touch = Input.GetTouch(i);

                    posTouch = gameView.cam.ScreenToWorldPoint(_touch.position);
                    if (posTouch.x < WallR)
                    {
                        if (posTouch.y < WallBottom && posTouch.x > WallXMin)
                            return;
                        else
                            indexTouch = i;
                    }

                }

            }

            RaycastHit hit;
            Ray ray = gameView.cam.ScreenPointToRay(Input.GetTouch(indexTouch).position);
            // Only colliders in masklayer are hit, and only one tagged "moveZone" sets a new
            // target. Any other hit, or a miss, keeps the old endPoint.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, masklayer))
            {
                if (hit.collider.gameObject.tag == "moveZone" && hit.collider.gameObject.tag != "Enemy")
                {

                    isMoving = true;
                    endPoint = hit.point;

                }

            }

            if (isMoving)
            {

                if (trans.position != endPoint)
                {
                    // The Lerp fraction shrinks with speed_Move and distance. With a 0.02 s step,
                    // speed_Move 10 and distance 2, t = 0.02*60/(10*2) = 0.06, so the hero covers
                    // 6% of the gap. Once the distance falls to 0.12 or less, t reaches 1, and
                    // Lerp clamps it so the hero lands on endPoint.
                    trans.position = Vector3.Lerp(trans.position, endPoint, Time.deltaTime * 60 / (speed_Move * Vector3.Distance(trans.position, endPoint)));

                    // On the new tutorial at guides 2 to 4, the first movement step sends
                    // "nexttutorial". Setting nextTutorial keeps later steps from sending it again
                    // until something clears the flag.
                    if (PlayerPrefs.GetInt("tutorial_trans") != 1)
                        if (gameView.gameManager.isNewTutorial)
                        {
                            if (gameView.gameManager.guide_TutNew.idGuide < 2)
                                return;
                            if (gameView.gameManager.guide_TutNew.idGuide > 4)
                                return;
                            if (gameView.gameManager.nextTutorial == false)
                            {
                                sendNotification("nexttutorial");
                                gameView.gameManager.nextTutorial = true;
                            }
                        }


                }

            }
            // Keeps the hero inside GameView's rectangle and sets z to 0, since a raycast hit
            // point can carry depth.
            trans.position = new Vector3(Mathf.Clamp(trans.position.x, gameView.xMin, gameView.xMax), Mathf.Clamp(trans.position.y, gameView.yMin, gameView.yMax), 0f);

        }
        else
        {
            // Without steering input, the target collapses to the current position. Because
            // isMoving stays true, this keeps the hero from drifting toward a stale point when
            // input resumes.
            endPoint = transform.position;
        }

    }

    private bool IsPointerOverUIObject()
    {
        // Casts at Input.mousePosition through every EventSystem raycaster. Any UI hit counts, and
        // FixedUpdate then ignores the touch.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    public void ActionSkill(int index)
    {

        handlerPlayer.HandlerSkill(index);

    }

    /// <summary>
    /// Takes the gap between the player's row and the last enemy child's indexPosChange. Player 4
    /// with enemy 2 gives -30, player 3 gives -15 and equal rows give 0; an enemy row above the
    /// player flips the sign. Any gap other than 2, such as 1 or 3, yields 15 in size. At least one
    /// enemy child is needed, because GetChild(childCount - 1) throws when there are none.
    /// </summary>
    public int AngleSkill()
    {
        int angle = 0;

        int indexCountChild = gameView.obj_LstEnemy.transform.childCount;
        int indexChildLast = gameView.obj_LstEnemy.transform.GetChild(indexCountChild - 1).GetComponent<EnemyView>().indexPosChange;
        if (gameView.indexPosPlayer > indexChildLast)
        {
            int _indexTemp = gameView.indexPosPlayer - indexChildLast;
            if (_indexTemp == 2)
            {
                angle = -30;
            }
            else
            {
                angle = -15;
            }
        }
        else if (gameView.indexPosPlayer < indexChildLast)
        {
            int _indexTemp = indexChildLast - gameView.indexPosPlayer;
            if (_indexTemp == 2)
            {
                angle = 30;
            }
            else
            {
                angle = 15;
            }
        }
        else
        {
            angle = 0;
        }
        return angle;
    }

    public void Block(int stt)
    {
        handlerPlayer.HandlerBlockStates(stt);
    }

    /// <summary>
    /// Returns the hero to a neutral state: clears the attack flags, hides the effects and limb
    /// colliders, and loops "idle_2".
    /// </summary>
    public void RebornHero()
    {
        isAttackMelee = false;
        isSpecialSkill = false;
        isNormalSkill = false;
        ControllerEff(false, false, false, false);
        eff_TuSkill.SetActive(false);
        ControlCollision(false, false, false, false);
        ChangeAnimation(1, true);
    }

    /// <summary>
    /// After a 0.1 s delay, shows the shield effect and sets isShield, which makes
    /// OnCollisionEnter2D ignore the three enemy-skill tags for 15 s.
    /// </summary>
    public IEnumerator IEOpenShield()
    {
        yield return new WaitForSeconds(0.1f);
        eff_khienbaove.SetActive(true);
        isShield = true;
        
        yield return new WaitForSeconds(15f);
        isShield = false;
        eff_khienbaove.SetActive(false);
    }


    /// <summary>
    /// eff_lighting may be unassigned and is then skipped; the other three must be set.
    /// </summary>
    public void ControllerEff(bool isEff_handL, bool isEff_handR, bool isEff_VanNC, bool isEff_light)
    {
        eff_HandL.SetActive(isEff_handL);
        eff_HandR.SetActive(isEff_handR);
        eff_VanNC.SetActive(isEff_VanNC);
        if (eff_lighting != null)
            eff_lighting.SetActive(isEff_light);
    }

    public void ControlCollision(bool isHandL, bool isHandR, bool isLegL, bool isLegR)
    {
        coll_HandL.SetActive(isHandL);
        coll_HandR.SetActive(isHandR);
        coll_LegL.SetActive(isLegL);
        collLegR.SetActive(isLegR);
    }

    /// <summary>
    /// Ignored after the game ends or during a map change. Health is lowered only while positive
    /// and floored at 0, and with isTesting set it doesn't change at all. Every accepted call
    /// resets CountCombo.
    /// </summary>
    public void TakeDamage(float dame, Vector2 point, bool isSpecial)
    {
        if (!gameView.gameManager.isEndGame && !gameView.isChangeMap)
        {
            GameObject _effHit = null;

            if (!gameView.gameManager.isTesting)
            {
                if (gameView.Health > 0)
                {
                    gameView.Health -= dame;
                }

                if (gameView.Health < 0)
                {
                    gameView.Health = 0;
                }

            }

            gameView.CountCombo = 0;

            // Example: Health 10 and dame 25 give -15, which is clamped to 0, so this lethal
            // branch runs.
            if (gameView.Health == 0)
            {
                camShake.ShakeCamera(6f, 0.5f);
                gameView.gameManager.PlaySlowMotionEffect(0.4f, 1.25f);
                ListSound.Instance.playSound(ListSound.Instance.soundHit[1]);
                ListVoice.Instance.playSound(ListVoice.Instance.voice_Skill[6]);

                _effHit = Instantiate(gameView.actionSkill.lstEffHit_Goku[2], point, Quaternion.identity);

                // isEndGame is raised before SetEndgame, and it also turns any later TakeDamage
                // call into a no-op.
                gameView.gameManager.isEndGame = true;

                gameView.gameManager.SetEndgame();

                // Deactivating the hero below stops the shield timer, so the shield ends here.
                isShield = false;
                eff_khienbaove.SetActive(false);

                ControllerEff(false, false, false, false);
                gameObject.SetActive(false);

            }
            else
            {
                // A special hit triggers GameView's event animator and uses the second hit effect,
                // while other hits use the first. Either effect is pooled and later returned by
                // IEDestroyEffHit.
                if (isSpecial)
                {
                    gameView.eventAnimator.OnStartEff();
                    _effHit = ObjectPoolExtensions.Spawn(gameView.actionSkill.lstEffHit_Goku[1], point);
                }
                else
                {
                    _effHit = ObjectPoolExtensions.Spawn(gameView.actionSkill.lstEffHit_Goku[0], point);
                }
                StartCoroutine(IEDestroyEffHit(_effHit));

                // The hit sound and voice are skipped while the hero is in its special skill.
                if (!isSpecialSkill)
                {
                    ListSound.Instance.playSound(ListSound.Instance.soundHit[0]);
                    ListVoice.Instance.playSound(ListVoice.Instance.voice_hit[0]);
                }
            }
        }
    }

    /// <summary>
    /// Returns a pooled hit effect to its pool after 0.8 s, but only if the hero is still active.
    /// </summary>
    IEnumerator IEDestroyEffHit(GameObject effHit)
    {
        yield return new WaitForSeconds(0.8f);
        if (gameObject.activeInHierarchy)
        {
            effHit.Recycle();

        }
    }

    /// <summary>
    /// Each tag test is separate, so a collision is checked against every branch. Enemy-skill
    /// damage is read from InforDameSkill on the hit collider, or else from the collider's parent.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {

        // A single-target skill is destroyed on impact unless its name contains one of the listed
        // substrings; those objects stay alive after dealing damage.
        if (coll.gameObject.tag == "enemy_skillsingle" && !gameView.isChangeMap && !isShield)
        {
            dameHit = gameView.EN_dameSkill1 * 0.01f;
            float _dame = 0;

            InforDameSkill infSkill = coll.collider.GetComponent<InforDameSkill>();

            if (infSkill != null)
            {
                _dame = infSkill.damage;

                if (!coll.gameObject.name.Contains("effect7_yamcha")
                    && !coll.gameObject.name.Contains("skill1_broly")
                    && !coll.gameObject.name.Contains("skill1_burter")
                    && !coll.gameObject.name.Contains("skill1_fiza")
                    && !coll.gameObject.name.Contains("skill_1_paipai"))
                {
                    Destroy(coll.gameObject);
                }

            }
            else
            {
                // Without InforDameSkill on the collider, the parent must carry one; a missing
                // parent or component throws here. The whole parent object is then destroyed.
                InforDameSkill infSkill_Parent = coll.transform.parent.GetComponent<InforDameSkill>();
                _dame = infSkill_Parent.damage;
                Destroy(coll.transform.parent.gameObject);

            }

            // isSpecial is passed as false here, so the normal pooled hit effect is shown at
            // contact 0.
            TakeDamage(_dame, coll.contacts[0].point, false);
            sendNotification("changehealth");

        }

        // Multi-hit skills use the same lookup, but objects named skill2_boss1 or dragon2_gokuboss
        // survive the hit.
        if (coll.gameObject.tag == "enemy_skillmulti" && !gameView.isChangeMap && !isShield)
        {

            dameHit = gameView.EN_dameSkill2 * 0.01f;

            float _dame = 0;

            InforDameSkill infSkill = coll.collider.GetComponent<InforDameSkill>();

            if (infSkill != null)
            {

                _dame = infSkill.damage;

                if (!coll.gameObject.name.Contains("skill2_boss1") && !coll.gameObject.name.Contains("dragon2_gokuboss"))
                {
                    Destroy(coll.gameObject);
                }
            }
            else
            {
                InforDameSkill infSkill_Parent = coll.transform.parent.GetComponent<InforDameSkill>();
                _dame = infSkill_Parent.damage;
                Destroy(coll.transform.parent.gameObject);
            }

            // For dragon2_gokuboss, damage replaces the component value with EN_dameSkill2 × 0.01
            // × the first enemy's Mana × decDameBoss, so 200 × 0.01 × 50 × 1 = 100. With no enemy
            // children, the component value stays.
            if (coll.gameObject.name.Contains("dragon2_gokuboss"))
            {
                if (gameView.obj_LstEnemy.transform.childCount > 0)
                {
                    _dame = gameView.EN_dameSkill2 * 0.01f * gameView.obj_LstEnemy.transform.GetChild(0).GetComponent<EnemyView>().Mana * CC_Interface.Current.decDameBoss;
                }
            }

            TakeDamage(_dame, coll.contacts[0].point, false);
            sendNotification("changehealth");
        }

        // Special skills are never destroyed by this hit, neither the collider's object nor its
        // parent.
        if (coll.gameObject.tag == "enemy_skillspecial" && !gameView.isChangeMap && !isShield)
        {

            dameHit = gameView.EN_dameSkill3 * 0.01f;

            float _dame = 0;

            InforDameSkill infSkill = coll.collider.GetComponent<InforDameSkill>();

            if (infSkill != null)
            {
                _dame = infSkill.damage;
            }
            else
            {
                InforDameSkill infSkill_Parent = coll.transform.parent.GetComponent<InforDameSkill>();
                _dame = infSkill_Parent.damage;
            }

            TakeDamage(_dame, coll.contacts[0].point, false);
            sendNotification("changehealth");

        }

        // Pickups are ignored once the game ends or during a map change; the shield doesn't affect
        // them.
        if (coll.gameObject.tag == "item_rgmana" && !gameView.gameManager.isEndGame && !gameView.isChangeMap)
        {
            // Refills to the maximum rather than adding, then notifies listeners of the mana
            // change.
            gameView.Mana = gameView.MaxManaPL;
            sendNotification("changemana");

            gameView.gameManager.soundUI.PlayListSoundUi(4);
            GameObject _effDau = Instantiate(gameView.actionSkill.eff_dau, transform.position, Quaternion.identity);
            Destroy(_effDau, 1f);
            Destroy(coll.gameObject);
        }

        if (coll.gameObject.tag == "item_rghealth" && !gameView.gameManager.isEndGame && !gameView.isChangeMap)
        {
            gameView.Health = gameView.MaxHealth;
            sendNotification("changehealth");


            gameView.gameManager.soundUI.PlayListSoundUi(4);
            GameObject _effDau = Instantiate(gameView.actionSkill.eff_dau, transform.position, Quaternion.identity);
            Destroy(_effDau, 1f);
            Destroy(coll.gameObject);
        }

        if (coll.gameObject.tag == "item_rgall" && !gameView.gameManager.isEndGame && !gameView.isChangeMap)
        {
            // Refills both values and sends a notification for each.
            gameView.Mana = gameView.MaxManaPL;
            gameView.Health = gameView.MaxHealth;


            gameView.gameManager.soundUI.PlayListSoundUi(4);
            sendNotification("changehealth");
            sendNotification("changemana");
            GameObject _effDau = Instantiate(gameView.actionSkill.eff_dau, transform.position, Quaternion.identity);
            Destroy(_effDau, 1f);
            Destroy(coll.gameObject);
        }

        if (coll.gameObject.tag == "item_rgcoin" && !gameView.gameManager.isEndGame && !gameView.isChangeMap)
        {
            // Gold rises by 3 per level: level 10 gives (int)(30 + 30) = 60, and the cast drops
            // any fraction.
            int gold = (int)(30 + 30 * ConfigManager.instance.LevelCurrent * 0.1f);
            gameView.gameManager.AddCoin(gold);
            gameView.gameManager.soundUI.PlayListSoundUi(5);
            gameView.gameManager.UpdateGold();

            GameObject _effCoin = Instantiate(gameView.actionSkill.eff_coins, coll.contacts[0].point, Quaternion.identity);
            Destroy(_effCoin, 1f);
            Destroy(coll.gameObject);
        }
        if (coll.gameObject.tag == "item_khien" && !gameView.gameManager.isEndGame && !gameView.isChangeMap)
        {
            GameObject _effDau = Instantiate(gameView.actionSkill.eff_dau, coll.contacts[0].point, Quaternion.identity);
            gameView.gameManager.soundUI.PlayListSoundUi(4);
            Destroy(_effDau, 1f);
            Destroy(coll.gameObject);
            // Each pickup starts its own shield timer.
            StartCoroutine(IEOpenShield());
        }

    }
}
