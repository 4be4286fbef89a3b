/*
 * Stores values under two keys by nesting dictionaries. Reading the outer indexer with an unknown
 * key creates and keeps an empty inner dictionary.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get 
        {
            if (!this.TryGetValue(key,out var innerDict))
            {
                base[key] = innerDict = new Dictionary<T2, T3>();
            }
            return innerDict;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        // A missing outer key leaves innerDict null, so the result is false and no entry is added.
        this.TryGetValue(key1, out var innerDict);
        return innerDict == null ? false : innerDict.ContainsKey(key2);
    } 
}
