using System.Collections.Generic;
using System.IO;
using System.Linq;
using GILES;
using UnityEngine;

/// <summary>
/// Tags shared by all users, for assets without a ".tag" file. Read once from tagFile in
/// StreamingAssets, one asset a line: "file name;tag;tag".
/// </summary>
public class GlobalTagManager : pb_MonoBehaviourSingleton<GlobalTagManager>
{
    public string tagFile = "global.tags";

    private Dictionary<string, List<string>> globalTags;

    public IEnumerable<string> GetTags(string path)
    {
        if (globalTags == null)
        {
            globalTags = new Dictionary<string, List<string>>();
            string file = Path.Combine(Application.streamingAssetsPath, tagFile);
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split(';');
                    globalTags[parts[0]] = parts.Skip(1).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
                }
            }
        }
        List<string> tags;
        return globalTags.TryGetValue(Path.GetFileName(path ?? ""), out tags) ? tags : new List<string>();
    }
}
