using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance { get; private set; }

    void Awake()
    {
        // The first instance persists across scenes; later copies from reloaded scenes destroy
        // themselves so the music keeps playing.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Music.Play();
            // The default volume is stored only on first run; after that the saved value is used.
            if (!PlayerPrefs.HasKey("MusicVolume")) PlayerPrefs.SetFloat("MusicVolume", 0.9f);
            SetVolume(PlayerPrefs.GetFloat("MusicVolume"));
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public AudioSource Music;
    public AudioSource[] sounds;
    public float Volume;

    public void PlaySound(int SoundNumber)
    {
        // The volume is reapplied on each call, so a change of the sound level reaches sound
        // effects the next time they play.
        sounds[SoundNumber].volume = Volume;
        sounds[SoundNumber].Play();
    }

    public void StopSound(int SoundNumber)
    {
        sounds[SoundNumber].volume = Volume;
        sounds[SoundNumber].Stop();
    }

    public void SetVolume(float Volume)
    {
        Music.volume = Volume;
    }
}
