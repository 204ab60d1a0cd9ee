using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The step-by-step transform tutorial of the first match. Next goes on; at 3 (move), 4 (melee) and
/// 6 (transform) the guide hides until the hero does it (GameManager.ChangeTut opens it again).
/// The end writes "tutorial_trans" = 1.
/// </summary>
public class GuideTutorialInGame : FormBase
{
    static readonly string[] lstGuide = { "Welcome, warrior! Let's learn to fight.", "The bars show your health and ki. Skills cost ki.",
        "Touch the screen to move your hero.", "Well done! Now tap the melee button to attack.", "",
        "Great hit! Now tap the transform button to power up.", "", "You are ready. Defeat the enemies!" };
    public int idGuide;
    public Text txt_Guide;

    public override void Open()
    {
        base.Open();
        txt_Guide.text = lstGuide[idGuide];
    }

    public void OnClickNext()
    {
        // A hero that has already transformed skips the transform step.
        idGuide += idGuide == 5 && GameView.instance.playerView.isTransform ? 2 : 1;
        if (idGuide >= lstGuide.Length)
        {
            PlayerPrefs.SetInt("tutorial_trans", 1);
            GameManager.instance.isNewTutorial = false;
            Close();
        }
        else if (idGuide == 3 || idGuide == 4 || idGuide == 6)
        {
            Close();
        }
        else
        {
            Open();
        }
    }
}
