/*
 * Flies a homing dragon shot at the first enemy, or at the first player when isForBoss is set.
 * Start caches both targets and runs two coroutines. The first picks a random point near the
 * target, while Update moves the shot forward along its facing, turns it toward that point and
 * chooses a new one when it gets close or 0.5 s pass. After 1.4 s the second coroutine stops the
 * first, sets isOut to end retargeting, tweens the shot to a point beyond the target, then
 * destroys it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Core.Model;
using Core.Util;

//damage skill use for Dragon
//damage skill use for Boss

public class DragonSkillShot : MonoBehaviour
{

	[SerializeField] float flySpeed = 3f;
	/// <summary>
	/// FindTarget sets it to flySpeed times the distance, so a point 4 units off at flySpeed 3
	/// gives 12 units per second, reaching it in about a third of a second.
	/// </summary>
	private float currentSpeed;

	[SerializeField] float currentRotateSpeed = 10f;

	[SerializeField] float timeToReachTarget = 0.5f;

	private Transform trans;
	private Vector3 target;

	[SerializeField] float disapearY;
	private Transform camTrans;

	IEnumerator appearCoroutine;
	IEnumerator disappearCoroutine;

    
    
    public GameObject lstPlayer;
    public GameObject lstEnemy;

    GameView _gameView;
	Transform playerTrans;
	GameObject obj_enemy;
	GameObject obj_Player;
	bool isOut;
	public bool isForBoss = false;

	[SerializeField] AudioSource audioSource;


	Vector3 posNew;
	void Start () {
		_gameView = GameView.instance;
		if (_gameView.obj_LstEnemy != null && _gameView.obj_LstEnemy.transform.childCount > 0)
		{
			obj_enemy = _gameView.obj_LstEnemy.transform.GetChild(0).gameObject;
		}
		if (_gameView.obj_LstPlayer.transform.childCount > 0)
		{
			obj_Player = _gameView.obj_LstPlayer.transform.GetChild(0).gameObject;
		}
		Init();
		appearCoroutine = DoAppearDragon();
		StartCoroutine(appearCoroutine);
		StartCoroutine(DoDisAppearDragon());
		SoundManager.PlaySound(audioSource);
	}
    public void Init()
    {

        trans = this.transform;
        camTrans = GameObject.Find("Main Camera").transform;

        trans.parent = null;

        TrailRenderer trail = GetComponentInChildren<TrailRenderer>();

        if (trail != null)
        {
            trail.sortingLayerName = "Main";
		    trail.sortingOrder = 2;
        }

    }

	void Update () {

		Debug.DrawLine(trans.position,target,Color.red);
		// Travels along local right, which LookAtPos keeps turning toward target, so the path
		// curves rather than heading straight there.
		trans.Translate(Vector3.right *currentSpeed*Time.deltaTime);

		LookAtPos();

		if(!isOut)
		{
			// Within half a unit, or once the 0.5 s countdown runs out, a new random point is
			// chosen.
			if(RangleToTarget()<0.5f)
			{
				FindTarget();
				return;
			}

			timeToReachTarget -= Time.deltaTime;
			if(timeToReachTarget<0)
			{
				FindTarget();
				return;
			}
		}
	}


	IEnumerator DoAppearDragon()
	{
		yield return new WaitForSeconds(0.01f);
		FindTarget();
		MoveToTarget();
		while (trans.position != target)
		{
			MoveToTarget();
			yield return new WaitForSeconds(0.5f);
		}
	}


	IEnumerator DoDisAppearDragon()
	{
		yield return new WaitForSeconds(1.4f);
		isOut = true;
		if (appearCoroutine != null)
		{
			StopCoroutine(appearCoroutine);
		}
		float timeMoveDir = 0;
		if(!isForBoss)
		{
			float ypos;
			if(GameView.instance.obj_LstEnemy.transform.childCount!=0)
			{
				// Exit point is 4 units right of the first enemy on the line from the player view
				// through it; with no enemy, lstPosEnemy[0] is used.
				ypos = Utils.GetYInVectorIntoTwoPoint (_gameView.playerView.transform.position, _gameView.obj_LstEnemy.transform.GetChild(0).transform.position	, (_gameView.obj_LstEnemy.transform.GetChild(0).transform.position.x+4));
				posNew = new Vector3 (_gameView.obj_LstEnemy.transform.GetChild(0).transform.position.x + 4, ypos);
			}
			else
			{
				ypos = Utils.GetYInVectorIntoTwoPoint (_gameView.playerView.transform.position, _gameView.lstPosEnemy[0], _gameView.lstPosEnemy[0].x + 4);
				posNew = new Vector3 (_gameView.lstPosEnemy[0].x + 4, ypos);
			}
			timeMoveDir = 0.05f;
		}
		else
		{
			if(GameView.instance.obj_LstPlayer.transform.childCount!=0)
			{
				// Boss shots aim 4 units left of the first player on the line from the shot
				// through it, or through posStartPlayer.
				float ypos = Utils.GetYInVectorIntoTwoPoint (trans.position, _gameView.obj_LstPlayer.transform.GetChild(0).transform.position	, (_gameView.obj_LstPlayer.transform.GetChild(0).transform.position.x-4));
				posNew = new Vector3 (_gameView.obj_LstPlayer.transform.GetChild(0).transform.position.x - 4, ypos);
			}
			else
			{
				float ypos = Utils.GetYInVectorIntoTwoPoint (trans.position, _gameView.gameManager.posStartPlayer, _gameView.gameManager.posStartPlayer.x - 4);
				posNew = new Vector3 (_gameView.gameManager.posStartPlayer.x - 4, ypos);
			}
			timeMoveDir = 0.02f;
		}

		target = posNew;
		float distance = Vector3.Distance (trans.position, target);
		// Duration grows with distance: 20 units at 0.05 s per unit is a 1 s tween, or 0.4 s at
		// the boss rate of 0.02.
		trans.DOMove(target,timeMoveDir*distance)
			.SetEase (Ease.Linear)
			.OnComplete (delegate {
				Destroy (this.gameObject);
			});
	}

	void LookAtPos()
	{
		Vector3 dir = new Vector3(target.x - trans.position.x,target.y - trans.position.y, 0);

		float angle = Mathf.Atan2(dir.y,dir.x)*Mathf.Rad2Deg;

		var newRotation = Quaternion.AngleAxis(angle,Vector3.forward);
		trans.rotation = Quaternion.Slerp(trans.rotation,newRotation,Time.deltaTime*currentRotateSpeed);
	}

	void FindTarget()
	{
		if(!isForBoss)
		{
			if(obj_enemy != null)
			{

				// Integer Random.Range(-4, 4) excludes 4, so y moves in whole steps from -4 to 3;
				// x varies by -3.26 to 2.5.
				target = new Vector3(obj_enemy.transform.position.x + Random.Range(-3.26f, 2.5f),
					obj_enemy.transform.position.y + Random.Range(-4, 4), 
					0);
			}
			else
			{
				target = new Vector3(
					camTrans.position.x -5 + Random.Range(-3.26f, 2.5f), 
					camTrans.position.y + Random.Range(-4, 4),  
					0);
			}
		}
		else
		{
			if(obj_Player != null)
			{
				target = new Vector3(obj_Player.transform.position.x + Random.Range(-3.26f, 2.5f),
					obj_Player.transform.position.y + Random.Range(-4, 4), 
					0);
			}
			else
			{
				target = new Vector3(
					camTrans.position.x -5 + Random.Range(-3.26f, 2.5f), 
					camTrans.position.y + Random.Range(-4, 4),  
					0);
			}
		}
			

		currentSpeed = flySpeed*RangleToTarget ();
		timeToReachTarget = 0.5f;
	}

	private float RangleToTarget () {
		return new Vector3(target.x - trans.position.x,target.y - trans.position.y,0).magnitude;
	}

	void MoveToTarget()
	{
		trans.position = Vector3.MoveTowards(trans.position, target, currentSpeed*Time.deltaTime);
	}

}
