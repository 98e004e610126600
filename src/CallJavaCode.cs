/*
 * Builds a Java wrapper around the current Android activity and asks it to load full-screen ads;
 * it uses Android Java classes, so it can run only in an Android player.
 */
using UnityEngine;

public class CallJavaCode : MonoBehaviour
{
	void Start () 
	{
	
	}

    static void CreatefullScreenAds() //intruction to make leadbol full screen add  Boltsdk Get5001.jar -> assets->resource
    {
        AndroidJavaClass actUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject contextObj = actUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The using block disposes the wrapper's Java reference once the call returns.
        using (AndroidJavaObject jo = new AndroidJavaObject("com.unity3d.wrapper.i.IWrapper", new object[] { contextObj }))
        {
            
            jo.Call("loadLeadboltAds", "YOUR_LEADBOLT_SECTION_ID", 0);
        }
    }
}
