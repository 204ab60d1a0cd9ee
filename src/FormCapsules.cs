/*
 * Switches between two capsule objects and forwards open requests to the LootBoxPlugin on
 * whichever one is active.
 */
using UnityEngine;

public class FormCapsules : FormBase
{
    public Sprite[] sprGift;

    public LootBoxPlugin pluginBox;

    public GameObject[] obj_Capsules;

    public int idCapsuleCurrent;

    public bool isPlaying;

    public override void Open()
    {

        base.Open();
    }


    public override void Close()
    {
        base.Close();
    }


    public void SelectCapsules(int id)
    {
        // Does nothing when id already matches; with the default of 0, a first call with 0 keeps
        // whatever pluginBox was assigned in the inspector. Id 0 activates the first capsule and
        // any other id activates the second.
        if (idCapsuleCurrent != id)
        {
            idCapsuleCurrent = id;
            if (id == 0)
            {
                obj_Capsules[0].SetActive(true);
                obj_Capsules[1].SetActive(false);
                pluginBox = obj_Capsules[0].GetComponent<LootBoxPlugin>();
            }
            else
            {
                obj_Capsules[0].SetActive(false);
                obj_Capsules[1].SetActive(true);
                pluginBox = obj_Capsules[1].GetComponent<LootBoxPlugin>();
            }
        }
    }

    public void OpenCapsule()
    {
        pluginBox.OpenCapsule();
    }


    /// <summary>
    /// Ids 0 to 4 only write a log line; any other id is ignored.
    /// </summary>
    public void OnrewardCallBack(int _idReward)
    {
        switch (_idReward)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                Debug.Log("You got : ");
                break;
        }
    }
}
