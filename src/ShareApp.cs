/*
 * Builds an Android ACTION_SEND intent carrying a plain-text subject and body through Unity's Java
 * interop and starts it from the running Unity activity.
 */
using UnityEngine;
public class ShareApp : MonoBehaviour
{
    string subject = "Block City Go!";
    string body = "Be the best monster hunter and show your collection! https://play.google.com/store/apps/details?id=com.example.citygame";
 
    public void shareText()
    {
        // The Intent class supplies the action and extra-key constants as static strings; the
        // object is the intent being filled in.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // startActivity needs an Android activity, which is taken from UnityPlayer's static
        // currentActivity field.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
