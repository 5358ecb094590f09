/*
 * Keeps its object alive across scene loads and forwards app pause, resume and quit events to the
 * Umeng analytics SDK.
 */
using UnityEngine;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour {

    void Awake()
    {
        // Without this, changing scenes would destroy the object and later lifecycle events would
        // not be reported.
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
