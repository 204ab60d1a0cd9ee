using UnityEngine;

/// <summary>
/// Holder of the enemies' voices.
/// </summary>
public class VoiceEnemy : MonoBehaviour
{
}
