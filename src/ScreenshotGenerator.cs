/*
 * Renders the main camera off-screen into a numbered 1024x768 PNG in the working directory, hiding
 * chosen objects during the capture. Canvases are hidden by disabling the component, other objects
 * by deactivating them, and both are restored after the write.
 */
using UnityEngine;

public class ScreenshotGenerator : MonoBehaviour
{
    public GameObject[] HideInScreenshots;

    int screenshotCounter = 0;

    public void ScreenshotNow()
    {
        Camera camera = Camera.main;

        foreach (var h in HideInScreenshots)
        {
            if (h.GetComponent<Canvas>())
            {
                h.GetComponent<Canvas>().enabled = false;
            }
            else
            {
                h.SetActive(false);
            }
        }
        // Names run Screenshot0.png, Screenshot1.png and so on; the counter restarts at 0 each
        // run, so files from an earlier run are overwritten.
        System.IO.File.WriteAllBytes("Screenshot" + screenshotCounter + ".png", TakeScreenShot(1024, 768,camera));
        foreach (var h in HideInScreenshots)
        {
            if (h.GetComponent<Canvas>())
            {
                h.GetComponent<Canvas>().enabled = true;
            }
            else
            {
                h.SetActive(true);
            }
        }
        screenshotCounter++;
    }

    public static byte[] TakeScreenShot(int width, int height,Camera camera)
    {
        RenderTexture rt = new RenderTexture(width, height, 24);
        camera.targetTexture = rt;
        camera.Render();
        // ReadPixels copies from RenderTexture.active, so rt must be active first; clearing the
        // camera's target afterwards returns its output to the screen.
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        byte[] png = screenShot.EncodeToPNG();
        Destroy(screenShot);
        return png;
    }
}
