/*
 * Finds the object whose HashHolder carries a hash and caches each hit; a cached object that was
 * destroyed is dropped and the scene is searched again. Misses are not cached and give null.
 */
using System.Collections.Generic;
using GILES;
using UnityEngine;

/// <summary>
/// Finds scene objects by the hash of their HashHolder; found objects are cached until cleared.
/// </summary>
public class HashingManager : pb_MonoBehaviourSingleton<HashingManager>
{
    private readonly Dictionary<string, GameObject> hashTable = new Dictionary<string, GameObject>();

    public GameObject GetGOFromHash(string hash)
    {
        if (string.IsNullOrEmpty(hash))
        {
            return null;
        }
        GameObject go;
        // Unity's destroyed-object check makes a stale entry fall through to the search.
        if (hashTable.TryGetValue(hash, out go) && go)
        {
            return go;
        }
        hashTable.Remove(hash);
        foreach (HashHolder holder in FindObjectsOfType<HashHolder>())
        {
            // With duplicate hashes, the first holder that FindObjectsOfType returns wins.
            if (holder.Hash == hash)
            {
                hashTable[hash] = holder.gameObject;
                return holder.gameObject;
            }
        }
        return null;
    }

    public void ClearHashTable()
    {
        hashTable.Clear();
    }
}
