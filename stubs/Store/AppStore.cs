// Stand-in for the in-app purchase store: a plain stand-in; it answers unpaid unless a test calls SetPaidForTest(true).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store
{
    public static class AppStore
    {
        static bool paid;
        static readonly List<int> owned = new List<int>();

        /// The only switch that makes purchases pay; for tests.
        public static void SetPaidForTest(bool value) { paid = value; }

        public static void Purchase(int productId, Action<bool> done)
        {
            Debug.Log("AppStore: purchase request " + productId);
            bool ok = paid;
            PlayerLoop.NextFrame(() =>
            {
                if (ok && (productId == 25 || productId == 26) && !owned.Contains(productId)) owned.Add(productId);
                Debug.Log("AppStore: purchase " + productId + (ok ? " paid" : " unpaid"));
                done(ok);
            });
        }

        /// Answers next frame with the non-consumable ids bought in this process (none while unpaid).
        public static void Restore(Action<int[]> done)
        {
            Debug.Log("AppStore: restore request");
            int[] ids = paid ? owned.ToArray() : new int[0];
            PlayerLoop.NextFrame(() =>
            {
                Debug.Log("AppStore: restore found " + ids.Length + " item(s)");
                done(ids);
            });
        }
    }
}
