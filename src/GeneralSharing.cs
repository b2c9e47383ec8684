/*
 * Saves a screenshot under the app's persistent data path, then builds an Android send intent that
 * carries the file as a stream and shareText as text. It then opens the system chooser from the
 * current Unity activity.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Shares the share text with a screenshot through Android's share sheet.
/// </summary>
public class GeneralSharing : MonoBehaviour
{
    public string shareText;
    public string screenshotName = "screenshot.png";

    public void OnShareTextWithImage()
    {
        string path = Path.Combine(Application.persistentDataPath, screenshotName);
        // Written to the same path that the intent's URI points at below.
        ScreenCapture.CaptureScreenshot(path);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        // A plain file URI built from the saved path.
        AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + path);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
        // The type matches the default .png screenshot name.
        intent.Call<AndroidJavaObject>("setType", "image/png");
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("startActivity", intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Share"));
    }
}
