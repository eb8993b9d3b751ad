/*
 * Keeps an asset's tags in memory and persists them one per line in filePath plus ".tag". When
 * reading fails, TryLoad falls back to GlobalTagManager's tags for that path. SearchHelp loads
 * lazily when the list is empty, then matches any tag that contains the value as a substring.
 */
using System.Collections.Generic;
using System.IO;
using GILES;
using System.Linq;
using System;
using UnityEngine;

public class TagCloud : MonoBehaviour 
{
    public List<string> tags = new List<string>();
    public string filePath;

    public void Save()
    {
        File.WriteAllLines(filePath + ".tag", tags);
    }

    public bool  SearchHelp(string value)
    {
        if (tags.Count == 0)
            TryLoad();
        foreach (var item in tags)
        {
            if (item.Contains(value))return true;
        }
        return false;
    }

    public void Load()
    {
        tags = File.ReadAllLines(filePath + ".tag").ToList();
    }

    public void TryLoad()
    {
        try
        {
            Load();
        }
        catch (Exception)
        {
            tags = pb_MonoBehaviourSingleton<GlobalTagManager>.instance.GetTags(filePath).ToList();
        }
    }
}
