/*
 * Handles the game-over panel's buttons. Each button plays a click sound, hides the panel and then
 * replays the level, moves to the next one, picks a random map and level, or returns home. Home
 * and random play also add one to the saved game count and show it. An ad is requested every time
 * the panel is shown.
 */
using UnityEngine;

public class GameOverPanelLLK : MonoBehaviour
{
    public GameObject nextLevelButton;
    public GameObject chooseGroup;
    public GameObject randomGroup;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Runs on each activation, not just the first, so every finished level shows an ad.
        MainGameManager.ShowAd();
    }

    public void OnRestartButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        gameObject.SetActive(false);
        GameManagerLLK.gameManagerInstace.gamePanel.gameObject.SetActive(true);
        GameManagerLLK.gameManagerInstace.DoGameStart();
    }

    public void OnNextLevelButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        gameObject.SetActive(false);
        GameManagerLLK.gameManagerInstace.gamePanel.gameObject.SetActive(true);
        // The level is raised before DoGameStart reads it. nextLevelButtonShow hides this button
        // on a map's last level, so the number stays within the map.
        CommonDefineLLK.levelCount++;
        GameManagerLLK.gameManagerInstace.DoGameStart();
    }

    public void OnNextRandomLevelClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        gameObject.SetActive(false);

        // The int overload of Range excludes its maximum, giving map sizes 5 to 9 and levels 1 to
        // that map's level count.
        CommonDefineLLK.mapCount = UnityEngine.Random.Range(5, 10);
        CommonDefineLLK.levelCount = UnityEngine.Random.Range(1, CommonDefineLLK.GetLevelNumber(CommonDefineLLK.mapCount) + 1);

        GameManagerLLK.gameManagerInstace.gamePanel.gameObject.SetActive(true);
        GameManagerLLK.gameManagerInstace.DoGameStart();
        CommonDefineLLK.SaveGameCount();
        GameManagerLLK.gameManagerInstace.levelPanel.randomLevelPassText.text = CommonDefineLLK.GetGameCount().ToString();
    }

    public void OnHomeButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        GameManagerLLK.gameManagerInstace.gameOverPanel.randomGroup.SetActive(false);
        GameManagerLLK.gameManagerInstace.gameOverPanel.chooseGroup.SetActive(false);
        gameObject.SetActive(false);

        // Hides the result groups without restarting a level, resets isCorGoing, and counts one
        // more game in the label.
        CommonDefineLLK.isCorGoing = true;
        CommonDefineLLK.SaveGameCount();
        GameManagerLLK.gameManagerInstace.levelPanel.randomLevelPassText.text = CommonDefineLLK.GetGameCount().ToString();
    }

    public void OnReturnButtonClick()
    {
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        GameManagerLLK.gameManagerInstace.gameOverPanel.randomGroup.SetActive(false);
        GameManagerLLK.gameManagerInstace.gameOverPanel.chooseGroup.SetActive(false);
        // Same as the home button, except that it leaves isCorGoing and the game count unchanged.
        gameObject.SetActive(false);
    }

    public void nextLevelButtonShow()
    {
        // Hidden when the current level equals the map's level count, i.e. it is the last level.
        if (CommonDefineLLK.levelCount == CommonDefineLLK.GetLevelNumber(CommonDefineLLK.mapCount))
        {
            nextLevelButton.SetActive(false);
        }
        else
        {
            nextLevelButton.SetActive(true);
        }
    }
}
