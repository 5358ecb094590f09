/*
 * Shows one promoted game chosen at random. The list of promoted games is downloaded once per
 * session into a static list that all instances share. Each list line is parsed into a TuiJianData
 * and its icon is fetched. Clicking the entry opens its Android link and logs an analytics event.
 * Closing hides every instance for the rest of the session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class TuiJianGame : MonoBehaviour
{

    public Image gameIcon;
    public Text gameName;
    static List<TuiJianData> tuiJianList;

    TuiJianData currentTuiJianData;

    // Use this for initialization
    void Start()
    {
        // Stays hidden until the list has loaded; if the download fails, these children are never
        // shown.
        gameIcon.gameObject.SetActive(false);
        gameName.transform.parent.gameObject.SetActive(false);
        if (tuiJianList == null)
        {
            // Only the first instance downloads; later ones reuse the static list.
            StartCoroutine(LoadTuiJian());
        }
        else
        {
            ShowTuiJianGame();
        }
    }

    IEnumerator LoadTuiJian()
    {
        WWW downWWW = new WWW("http://promo.example:8080/TuiJian/mzdx.txt");
        yield return downWWW;
        // Created even when the download fails, so later instances skip the download and, with
        // zero entries, hide themselves.
        tuiJianList = new List<TuiJianData>();
        if (downWWW.error == null)
        {
            List<string> tuijianData = new List<string>(downWWW.text.Split(new string[] { "\r\n" }, StringSplitOptions.None));
            foreach (string item in tuijianData)
            {
                TuiJianData temp = new TuiJianData();
                string[] gameData = item.Split(',');
                // Each line needs four comma-separated fields (name, icon file, App Store link,
                // Android link); shorter lines, including an empty trailing line, are skipped.
                if (gameData.Length < 4)
                {
                    continue;
                }
                temp.gameName = gameData[0];
                string iconUrl = gameData[1];
                temp.appstoreUrl = gameData[2];
                temp.androidUrl = gameData[3];

                downWWW.Dispose();
                downWWW = new WWW("http://promo.example:8080/TuiJian/" + iconUrl);
                // Icons are fetched one at a time. An entry whose icon fails still goes into the
                // list, with a null sprite.
                yield return downWWW;
                if (downWWW.error == null)
                {
                    Texture2D texture = downWWW.texture;
                    temp.gameIcon = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }

                tuiJianList.Add(temp);
            }
            ShowTuiJianGame();
        }
    }

    void Update()
    {

    }

    void ShowTuiJianGame()
    {
        if (isCloseTuiJian || tuiJianList.Count == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameIcon.gameObject.SetActive(true);
            gameName.transform.parent.gameObject.SetActive(true);
            // RandomInt includes both bounds, so Count - 1 keeps the pick inside the list.
            currentTuiJianData = tuiJianList[MainCommonDefine.RandomInt(0, tuiJianList.Count - 1)];
            gameIcon.sprite = currentTuiJianData.gameIcon;
            gameName.text = currentTuiJianData.gameName + "已上线\r\n<点击下载>";
        }
    }

    public void OnTuiJianClick()
    {
        MainGameManager.gameManagerInsta.PlayButtonAudio();
        Application.OpenURL(currentTuiJianData.androidUrl);
        Umeng.Analytics.Event("999");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Static, so closing in one scene keeps every later instance hidden for the session.
    /// </summary>
    static bool isCloseTuiJian;
    public void OnCloseTuiJianClick()
    {
        MainGameManager.gameManagerInsta.PlayButtonAudio();
        isCloseTuiJian = true;
        gameObject.SetActive(false);
    }
}
