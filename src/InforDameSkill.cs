using UnityEngine;

public class InforDameSkill : MonoBehaviour,IGetDamages {
	
	public float damage;
	public bool isForPlayer;
	// if is for player :True else is for enemy :False;
    public void GetDame(float dame)
    {
        // Replaces the stored damage instead of adding to it.
        damage = dame;
    }
}
