/*
 * Fires a volley of energy balls: each grows to scale 0.25 on a staggered timer, and the object
 * spins about z whenever isStartFight is false. After 1 s, every 0.25 s the next ball is tweened
 * over 0.6 s to a point past the right screen edge on the line from the first player through the
 * first enemy. The object destroys itself once all balls are sent, at once if no enemy was found,
 * or when a step throws.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Model;
using Core.Util;
using DG.Tweening;
using UnityEngine;

public class FinalSkill : MonoBehaviour
{
    private Vector3 angle;
    public int speedMore;
    public GameObject[] lst_EnergyBall;
    public bool isStartFight;

    public int dir;
    public int count;

    void Start()
    {
        angle = transform.eulerAngles;
        // Needs at least five balls; tweens of 0.2 s to 0.8 s in 0.15 s steps make them swell one
        // after another.
        lst_EnergyBall[0].transform.DOScale(0.25f, 0.2f);
        lst_EnergyBall[1].transform.DOScale(0.25f, 0.35f);
        lst_EnergyBall[2].transform.DOScale(0.25f, 0.5f);
        lst_EnergyBall[3].transform.DOScale(0.25f, 0.65f);
        lst_EnergyBall[4].transform.DOScale(0.25f, 0.8f);
        StartCoroutine(IEStartFight());
    }

    IEnumerator IEStartFight()
    {
        yield return new WaitForSeconds(1);
        isStartFight = false;

        // Target enemy is taken once; with none left the volley ends at once.
        Transform lstEnemy = GameView.instance.obj_LstEnemy.transform;
        GameObject obj_Enemy = lstEnemy.childCount > 0 ? lstEnemy.GetChild(0).gameObject : null;
        float wallR_atk4 = Camera.main.transform.position.x + CameraShake.CAMERA_WIDTH / 2f + 3;

        while (count < lst_EnergyBall.Length)
        {
            try {

                
                    if(obj_Enemy != null)
                    {

                        // GetChild throws when no player remains, and the catch then ends the
                        // volley.
                        GameObject obj_Player = GameView.instance.obj_LstPlayer.transform.GetChild(0).gameObject;
                        if(obj_Player != null)
                        {
                        
                            float ypos = Utils.GetYInVectorIntoTwoPoint(obj_Player.transform.position, obj_Enemy.transform.position, wallR_atk4);
                            
                            if(lst_EnergyBall[count].GetComponent<AudioSource>() != null)
                            {
                                SoundManager.PlaySound(lst_EnergyBall[count].GetComponent<AudioSource>());
                            }
                            lst_EnergyBall[count].transform.DOMove(new Vector2(wallR_atk4, ypos), 0.6f).SetEase(Ease.Linear);
                        
                        }
                    }
                    else {
                        break;
                    }
            }
            catch
            {
                break;
            }
            count++;
        yield return new WaitForSeconds(0.25f);
        }      
        Destroy(this.gameObject);
    }

    void Update()
    {
        if (!isStartFight)
        {
            // speedMore 180 with dir 1 turns half a revolution per second; dir -1 reverses it.
            angle.z += Time.deltaTime * speedMore * dir;
            transform.eulerAngles = angle;
        }
    }

}
