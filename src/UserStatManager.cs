using System.Text;
using GILES;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The user statistics window: one line per statistic under the user's name.
/// </summary>
public class UserStatManager : pb_MonoBehaviourSingleton<UserStatManager>
{
    public GameObject window;

    public Text statText;

    public void ShowStats(UserManager.User user)
    {
        if (user == null)
        {
            return;
        }
        StringBuilder text = new StringBuilder(user.name);
        foreach (var stat in user.stats)
        {
            text.Append('\n').Append(stat.Key).Append(": ").Append(stat.Value);
        }
        statText.text = text.ToString();
        window.SetActive(true);
    }
}
