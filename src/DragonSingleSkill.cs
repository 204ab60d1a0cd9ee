/*
 * Spawns a one-shot dragon strike: on start it is turned toward the first enemy and tweened
 * linearly to a random height 3 units left of the camera. After a 0.3 s pause it plays its skill
 * animation and flies to the point past the right screen edge on the line through that enemy,
 * where it is recycled.
 */
using System.Collections;
using Core.Model;
using DG.Tweening;
using UnityEngine;
using Core.Util;

public class DragonSingleSkill : MonoBehaviour
{
	public Animator anim;
	public float time_StartMove =0f;
	public float time_MoveSkill = 0f;

	void Start () {
		float angle = 0;
		GameView gameView = GameView.instance;
		if (gameView.obj_LstEnemy.transform.childCount != 0)
		{
			angle = Utils.GetAngleFromTwoPosition(gameView.thePlayer.transform, gameView.obj_LstEnemy.transform.GetChild(0).transform, Utils.AXIS.X_AND_Y);
		}
		// Maps the angle so 30 gives |90-30| = 60 and -120 gives -|120-90| = -30.
		angle = angle > -90 ? Mathf.Abs (90- Mathf.Abs(angle)) : -Mathf.Abs(Mathf.Abs(angle)-90);
		transform.localEulerAngles = new Vector3(0,0,angle);

		float startY = Random.Range(4,-4);
		float x_wall = Camera.main.transform.position.x - 3f;
		transform.DOMove(new Vector2(x_wall, startY),time_StartMove).SetEase(Ease.Linear).OnComplete(delegate
		{
			StartCoroutine(StartFight());
		});
	}
	IEnumerator StartFight()
	{
		yield return new WaitForSeconds(0.3f);
		anim.Play("skill_dragon");
		float wallR = Camera.main.transform.position.x + CameraShake.CAMERA_WIDTH / 2f + 6;
		// With no enemy left by now the dragon is recycled where it is.
		Transform lstEnemy = GameView.instance.obj_LstEnemy.transform;
		GameObject obj_Enemy = lstEnemy.childCount != 0 ? lstEnemy.GetChild(0).gameObject : null;
		if(obj_Enemy!=null)
		{
			float ypos = Utils.GetYInVectorIntoTwoPoint (transform.position, obj_Enemy.transform.position, wallR);
			Vector2 pos = new Vector2(wallR, ypos);
			transform.DOMove(pos,time_MoveSkill).SetEase(Ease.Linear).OnComplete(delegate
			{
				gameObject.Recycle();
			});
		}
		else
			gameObject.Recycle();
	}
}
