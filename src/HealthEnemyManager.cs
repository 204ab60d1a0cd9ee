/*
 * Public per-wave boss counts and health and mana values, plus a maximum health, reached through a
 * static instance set in Awake.
 */
using UnityEngine;

public class HealthEnemyManager : MonoBehaviour {
	public static HealthEnemyManager instance;
	public int count_BossWave1;
	public int count_BossWave2;
	public int count_BossWave3;

	public float HealthWave1;
	public float  HealthWave2;
	public float HealthWave3;

	public float  ManaWave1;
	public float ManaWave2;
	public float ManaWave3;

	public float HealthMax;

	void Awake(){
		instance = this;
	}
}
