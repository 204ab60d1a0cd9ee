/*
 * Animation event handlers for an object with an Animator. They return clips to idle states, hide
 * the object or play its AudioSource, and at the end of the start animation they close the title
 * and start the wave 1 enemies moving.
 */
using UnityEngine;
using Core.Model;

public class AnimEvent : MonoBehaviour 
{
	GameManager _gameManager;
	GameView _gameView;

	/// <summary>
	/// Awake copies whatever the singletons hold at that moment. If they have not run their own
	/// Awake yet, these fields stay null.
	/// </summary>
	void Awake(){

		if (_gameManager == null) {
			_gameManager = GameManager.instance;
		}
		if (_gameView == null) {
			_gameView = GameView.instance;
		}
	}
	
	public void EndStartAnim()
	{	
		_gameManager.formTitle.Close ();
		this.GetComponent<Animator>().Play ("IdleTitle");
		_gameManager.isStartGaming = true;

		for (int i = 0; i < _gameView.obj_LstEnemy.transform.childCount; i++) {
			if (_gameView.obj_LstEnemy.transform.GetChild (i).GetComponent<EnemyView> ().Wave == 1) {
				_gameView.obj_LstEnemy.transform.GetChild (i).GetComponent<AIStates> ().InitMove ();
			}
		}
	}

	public void EndScaleHitCombo()
	{
		this.GetComponent<Animator> ().Play ("hitdefault");
	}

	public void EndDecGold()
	{
		this.GetComponent<Animator> ().Play ("DecGoldDefault");
		this.gameObject.SetActive (false);
	}

	public void VoiceStart()
	{
		SoundManager.PlaySound (this.GetComponent<AudioSource> ());
	}
}
