using UnityEngine;

public class SpeakScript : MonoBehaviour
{
    public static SpeakScript Instance { get; private set; }

    public AudioSource Speaker;
    public AudioClip YouWin;

    void Awake()
    {
        // Each scene holds its own speaker, so the one of the loaded scene speaks.
        Instance = this;
    }

    public void Speak(AudioClip Word)
    {
        // Playing a new clip replaces the word that is still being spoken.
        Speaker.clip = Word;
        Speaker.Play();
    }

    public void SetVolume(float Volume)
    {
        Speaker.volume = Volume;
    }
}
