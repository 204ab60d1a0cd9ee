using UnityEngine;

/// <summary>
/// Common base of the game's forms and popups.
/// </summary>
public class BaseGameObject : MonoBehaviour
{
}
