// Stand-in for the LootBoxPlugin capsule asset: a plain stand-in; OpenCapsule draws a reward 0-4 and raises onReward.
using UnityEngine;
using UnityEngine.Events;

public class LootBoxPlugin : MonoBehaviour
{
    /// Raised with the reward id (the scene wires FormCapsules.OnrewardCallBack).
    public UnityEvent<int> onReward = new UnityEvent<int>();

    public void OpenCapsule()
    {
        onReward.Invoke(Random.Range(0, 5));
    }
}
