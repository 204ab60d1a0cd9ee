// Stand-in for Unity UI Extensions (UnityEngine.UI.Extensions): a plain stand-in; the page index is only stored.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int StartingScreen;
    }
}
