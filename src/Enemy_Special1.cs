/*
 * Animates a beam: after 0.01 s the line's first point moves back along z by 0.9 every 0.01 s
 * until it is no longer above -36, while the box collider's x offset shifts left by 0.7 each step
 * until it passes -30. After another 0.4 s the end width shrinks by 0.06 per step until it reaches
 * zero or below. When isTarget is set, the object is first turned toward the player.
 */
using System.Collections;
using UnityEngine;
using Core.Util;

public class Enemy_Special1 : MonoBehaviour
{
    private LineRenderer line;
    private float maxZ = -36;
    private float value_crease = 0.9f;
    public BoxCollider2D boxColl;
    public float dame;
    public bool isTarget;
    GameView gameView;


    void Start()
    {
        gameView = GameObject.Find("GameManager").GetComponent<GameView>();
        line = gameObject.transform.GetChild(1).GetComponent<LineRenderer>();
        StartCoroutine(IEDrawLine(0.01f));
        if(isTarget)
        {
            float angle = Utils.GetAngleFromTwoPosition(transform, gameView.thePlayer.transform, Utils.AXIS.X_AND_Y);
            // For 100 this gives |270-100| = 170; for -300, -|300-270| = -30.
            angle = angle > -270 ? Mathf.Abs(270 - Mathf.Abs(angle)) : -Mathf.Abs(Mathf.Abs(angle) - 270);
            transform.localEulerAngles = new Vector3(0, 0, angle);
        }
    }

    IEnumerator IEDrawLine(float t)
    {

        yield return new WaitForSeconds(t);

        line.SetPosition(1, new Vector3(0, 0, 1.2f));
        while (line.GetPosition(0).z > maxZ)
        {
            if (boxColl != null)
            {
                if (boxColl.offset.x > -30)
                {
                    boxColl.offset = new Vector2(boxColl.offset.x - 0.7f, boxColl.offset.y);
                }
            }
            line.SetPosition(0, new Vector3(line.GetPosition(0).x, line.GetPosition(0).y, line.GetPosition(0).z - value_crease));
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.4f);
        while (line.endWidth > 0)
        {
            line.endWidth -= 0.06f;
            line.SetWidth(line.endWidth, line.endWidth);
            yield return new WaitForSeconds(0.01f);
        }


    }
}
