/*
 * Starts the Umeng analytics SDK with an app key and channel, and turns on its logging only in
 * debug builds.
 */
using UnityEngine;

public class UmengGameExample : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "umeng");//初始化SDK
        Umeng.Analytics.SetLogEnabled(Debug.isDebugBuild);
	}

    private void OnGUI()
    {
    }
}
