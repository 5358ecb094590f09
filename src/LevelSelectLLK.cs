/*
 * Starts a chosen level: reads map and level numbers from the parent's and button's names, shows
 * the game-over panel's choose group instead of its random group, and starts the game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public class LevelSelectLLK : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LevelSelectButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        // Both object names must be integer text.
        CommonDefineLLK.mapCount = int.Parse(transform.parent.gameObject.name);
        CommonDefineLLK.levelCount = int.Parse(gameObject.name);
        GameManagerLLK.gameManagerInstace.gameOverPanel.randomGroup.SetActive(false);
        GameManagerLLK.gameManagerInstace.gameOverPanel.chooseGroup.SetActive(true);
        GameManagerLLK.gameManagerInstace.DoGameStart();
    }
}
