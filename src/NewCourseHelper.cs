/*
 * Handles the confirm button of a new-course form: it locks the form, chooses quality or normal
 * course creation from the isQuality cookie, records that choice on SavedUser, and loads scene
 * index 1 when the creation callback runs.
 */
using GILES;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewCourseHelper : MonoBehaviour
{
    public InputField coureName;
    public InputField courseDesc;
    public Button ok;
    public CanvasGroup cg;

    public void OkClicked()
    {
        // Locked before the request so another click cannot start a second creation; nothing here
        // unlocks them.
        ok.enabled = false;                     // button component disable
        cg.interactable = false;                // group interaction disable
        string isQuality = HttpCookie.GetCookie("isQuality"); // isQuality check
        Debug.Log("New Course with isQuality: "+ isQuality);

        // Only the exact string "true" selects the quality path; a missing, empty or other value
        // uses the normal one.
        if (!string.IsNullOrEmpty(isQuality) && isQuality == "true")
        {
            SavedUser.instance.isQuality = true;
            StartCoroutine(NetworkManager.instance.CreateQualityCourse(coureName.text, courseDesc.text, (NetworkManager.WSCourse course) =>
            {
                SceneManager.LoadScene(1);
            }));
        }
        else
        {
            SavedUser.instance.isQuality = false;
            StartCoroutine(NetworkManager.instance.CreateCourse(coureName.text, courseDesc.text, (NetworkManager.WSCourse course) =>
            {
                SceneManager.LoadScene(1);
            }));
            
        }

        // The creation call already received the text values as arguments, so clearing the fields
        // here does not affect it.
        coureName.text = "";
        courseDesc.text = "";
    }
}
