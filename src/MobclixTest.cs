/*
 * Gives on-screen buttons that drive an Android ad view: Start reads the static adView object from
 * a Java activity class, and each button calls a Java method on it.
 */
using UnityEngine;

public class MobclixTest : MonoBehaviour
{
	private AndroidJavaObject obj_adView;
	
	private string refreshTime = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		// The class wrapper is disposed after the read; the returned adView reference is kept.
		using (var activity = new AndroidJavaClass("com.unity3d.MobclixTest.MobclixTestActivity"))
		{
			obj_adView = activity.GetStatic<AndroidJavaObject>("adView");
		}
	}
	
	void OnGUI() {
		if (GUI.Button(new Rect(25, 300, 250, 80), "Get Ad"))
		{
			obj_adView.Call("getAd");
		}
		
		refreshTime = GUI.TextField(new Rect(25, 410, 80, 50), refreshTime);
		if (GUI.Button(new Rect(115, 410, 160, 50), "Set refresh time"))
		{
			// Empty or non-numeric text sets no refresh time.
			if (long.TryParse(refreshTime, out long time))
				obj_adView.Call("setRefreshTime", time);
		}
		
		if (GUI.Button(new Rect(25, 480, 160, 50), "Pause"))
		{
			obj_adView.Call("pause");
		}
		
		if (GUI.Button(new Rect(25, 540, 160, 50), "Resume"))
		{
			obj_adView.Call("resume");
		}
	}
}
