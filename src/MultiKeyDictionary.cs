/*
 * Maps a first key to an inner dictionary keyed by a second key, giving a two-level lookup.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public MultiKeyDictionary() : base() { }

    /// <summary>
    /// Reading a missing first key adds and returns an empty inner dictionary, so d[a][b] = v needs
    /// no setup.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {

            if (!this.ContainsKey(key)) {
              this.Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> inner;

            this.TryGetValue(key, out inner);

            return inner;
        }
        
    }

    
    /// <summary>
    /// Returns false for an absent first key without adding an inner entry.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
            Dictionary<T2, T3> inner;

            this.TryGetValue(key1, out inner);

            if (inner == null)
            {
                return false;
            }

            return inner.ContainsKey(key2);


    }
}
