/*
 * Shows and toggles one saved sound setting that drives both the music and the effects buttons:
 * either button flips it, and RefreshSoundFlg mirrors it in both mute pictures and in the sound
 * controller's volume.
 */
using UnityEngine;

public class SettingPanelLLK : MonoBehaviour
{
    public GameObject bgMusicMutePic;
    public GameObject audioMutePic;
    // Use this for initialization
    void Start()
    {
        RefreshSoundFlg();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnReturnButtonClick()
    {

        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        gameObject.SetActive(false);
    }

    public void OnAudioButtonClick()
    {
        // The setting is saved before the refresh, so RefreshSoundFlg reads the new value.
        MainGameManager.SaveSound(!MainGameManager.GetSound());
        GameManagerLLK.gameManagerInstace.soundController.PlayButtonAudio();
        RefreshSoundFlg();
    }

    public void RefreshSoundFlg()
    {
        audioMutePic.SetActive(!MainGameManager.GetSound());
        bgMusicMutePic.SetActive(!MainGameManager.GetSound());
        // Muting sets the volume to 0 rather than stopping the audio source.
        if (MainGameManager.GetSound())
        {
            GameManagerLLK.gameManagerInstace.soundController
                .audioSource.volume = 1;
        }
        else
        {
            GameManagerLLK.gameManagerInstace.soundController
                .audioSource.volume = 0;
        }
    }

    public void OnBgMusicButtonClick()
    {
        OnAudioButtonClick();
    }
}
