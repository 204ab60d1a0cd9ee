using System.Collections;
using System.Globalization;
using UnityEngine;

namespace Core.Util
{
    /// <summary>
    /// Small helpers: money text, safe number parsing, angles and lines between points.
    /// </summary>
    public static class Utils
    {
        public enum AXIS
        {
            X_AND_Y
        }

        /// <summary>
        /// "1500" becomes "1,500". Text that is not a number is returned unchanged.
        /// </summary>
        public static string ConvertToMoneyString(string number)
        {
            long value;
            if (!long.TryParse(number, out value))
            {
                return number;
            }
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses typed text; 0 when it is not an int.
        /// </summary>
        public static int GetInt(string s)
        {
            int value;
            return int.TryParse(s, out value) ? value : 0;
        }

        /// <summary>
        /// Angle in degrees (-180..180) of the direction from one transform to the other.
        /// </summary>
        public static float GetAngleFromTwoPosition(Transform from, Transform to, AXIS axis)
        {
            Vector3 d = to.position - from.position;
            return Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// The y at x of the line through a and b (b.y when the line is vertical).
        /// </summary>
        public static float GetYInVectorIntoTwoPoint(Vector3 a, Vector3 b, float x)
        {
            if (b.x == a.x)
            {
                return b.y;
            }
            return a.y + (b.y - a.y) * (x - a.x) / (b.x - a.x);
        }

        /// <summary>
        /// Waits delay seconds, places a copy of prefab at pos and destroys it timeDestroy seconds later.
        /// </summary>
        public static IEnumerator InsObject(float delay, GameObject prefab, Vector3 pos, float timeDestroy)
        {
            yield return new WaitForSeconds(delay);
            GameObject obj = UnityEngine.Object.Instantiate(prefab, pos, Quaternion.identity);
            UnityEngine.Object.Destroy(obj, timeDestroy);
        }
    }
}
