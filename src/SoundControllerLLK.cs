/*
 * Plays the button and level-pass sounds as one-shots on a shared AudioSource. Its volume is set
 * once at Start, to full or silent, from the saved sound setting.
 */
using UnityEngine;

public class SoundControllerLLK : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip buttonAudioClip;   //按钮音效
    public AudioClip passAudioClip;     //过关音效

    // Start is called before the first frame update
    void Start()
    {
        //音量跟随保存的声音开关
        audioSource.volume = MainGameManager.GetSound() ? 1 : 0;
    }

    public void PlayButtonAudio()
    {
        audioSource.PlayOneShot(buttonAudioClip);
    }

    public void PlayPassAudio()
    {
        audioSource.PlayOneShot(passAudioClip);
    }
}
