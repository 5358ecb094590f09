/*
 * Opens Android native dialogs from the current activity and hands the pressed button back to one
 * stored callback. The first ShowDialog or ShowPingLun creates the DialogController object, and
 * its Awake caches the activity before the call below is made. Each call replaces the stored
 * callback, so only the latest request is answered.
 */
using UnityEngine;

public delegate void DialogCallBack(int index);

/// <summary>
/// 安卓原生对话框。原生端用UnitySendMessage("DialogController", "DoDialogCallBack", 按钮序号)回调。
/// </summary>
public class DialogController : MonoBehaviour
{
    static AndroidJavaObject mJo = null;
    static DialogCallBack dialogCallBack;

    private static DialogController dialogControllerInsta;
    private static void GetDialogController()
    {
        if (dialogControllerInsta == null)
        {
            GameObject go = new GameObject();
            // The native answer is addressed to the object by this name.
            go.name = "DialogController";
            dialogControllerInsta = go.AddComponent<DialogController>();
        }
    }

    private void Awake()
    {
        AndroidJavaClass mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public static void ShowDialog(string content, string cancelText, string okText, DialogCallBack callBack)
    {
        GetDialogController();
        dialogCallBack = callBack;
        mJo.Call("ShowDialog", new object[] { content, cancelText, okText });
    }

    //评论提示
    public static void ShowPingLun(string appId, DialogCallBack callBack)
    {
        GetDialogController();
        dialogCallBack = callBack;
        mJo.Call("ShowPingLun", new object[] { appId });
    }

    //原生端回调，index为按下的按钮
    public void DoDialogCallBack(string index)
    {
        if (dialogCallBack != null)
        {
            // A reply that is not a whole number throws FormatException here.
            dialogCallBack(int.Parse(index));
        }
    }
}
