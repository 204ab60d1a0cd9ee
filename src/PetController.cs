using UnityEngine;

/// <summary>
/// The hero's pet (no behaviour used by the match).
/// </summary>
public class PetController : MonoBehaviour
{
}
