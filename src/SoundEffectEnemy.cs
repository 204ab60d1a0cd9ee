using UnityEngine;

/// <summary>
/// Holder of the enemies' sound effects.
/// </summary>
public class SoundEffectEnemy : MonoBehaviour
{
}
