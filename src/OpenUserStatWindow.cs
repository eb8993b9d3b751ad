/*
 * Opens the stats window for the user named by this object's Text content.
 */
using GILES;
using UnityEngine;
using UnityEngine.UI;

public class OpenUserStatWindow : MonoBehaviour
{

    public void Clicked()
    {
        pb_MonoBehaviourSingleton<UserStatManager>.instance.ShowStats(pb_MonoBehaviourSingleton<UserManager>.instance.GetUserByName(GetComponent<Text>().text));
    }
}
