// Stands in for Unity's engine API: UnityEngine.UI components and UnityEngine.EventSystems.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    /// Always present; RaycastAll hits the active Graphics whose screen rect (position ± sizeDelta / 2) holds the point.
    public class EventSystem : UIBehaviour
    {
        static EventSystem cur;
        public static EventSystem current { get { return cur ?? (cur = new EventSystem()); } }
        /// <summary>
        /// Each hit here is an empty RaycastResult, with no GameObject or distance and in no order,
        /// whereas Unity fills these in, so callers can only count the hits.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (UI.Graphic g in PlayerLoop.FindAll<UI.Graphic>())
            {
                RectTransform r = g.transform as RectTransform;
                if (r == null || !g.isActiveAndEnabled) continue;
                Vector3 d = (Vector3)eventData.position - r.position, s = r.lossyScale;
                if (Mathf.Abs(d.x) * 2 <= r.sizeDelta.x * Mathf.Abs(s.x) && Mathf.Abs(d.y) * 2 <= r.sizeDelta.y * Mathf.Abs(s.y))
                    raycastResults.Add(new RaycastResult());
            }
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite overrideSprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
