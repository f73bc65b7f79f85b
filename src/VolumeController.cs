using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VolumeController : MonoBehaviour
{
    public Slider SoundSlider;
    public TextMeshProUGUI SoundText;
    private string SoundTextToDisplay;
    public Slider MusicSlider;
    public TextMeshProUGUI MusicText;
    private string MusicTextToDisplay;
    // Start is called before the first frame update
    void Start()
    {
        // Making sure the volume player pref is set to default if it does not have a set value for it
        if (!PlayerPrefs.HasKey("Volume"))
            PlayerPrefs.SetFloat("Volume", 0.9f);

        // Set the music volume source to our updated value
        MusicController.Instance.Volume = PlayerPrefs.GetFloat("Volume");

        // Set the volume of the "speak" audio source
        SpeakScript.Instance.SetVolume(PlayerPrefs.GetFloat("Volume"));

        // Set the text (Will still update live as the user messes with the slider)
        SoundTextToDisplay = Mathf.Round(SoundSlider.value * 100) + "%";

        // Set the value of the slider when the game starts from the player pref
        SoundSlider.value = PlayerPrefs.GetFloat("Volume");

        // Set our text to whatever the text should now be
        SoundText.text = SoundTextToDisplay;

        //Do it all again for music
        if (!PlayerPrefs.HasKey("MusicVolume"))
            PlayerPrefs.SetFloat("MusicVolume", 0.03f);

        // The music level has its own saved key and default (0.03, shown as 3%), separate from the
        // sound level.
        MusicController.Instance.SetVolume(PlayerPrefs.GetFloat("MusicVolume"));

        MusicTextToDisplay = Mathf.Round(MusicSlider.value * 100) + "%";

        MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume");

        MusicText.text = MusicTextToDisplay;
    }

    /// <summary>
    /// Handler for the sound slider. The new level takes effect at once and is saved, e.g. 0.437
    /// shows as "44%".
    /// </summary>
    public void UpdateVolume()
    {
        SoundTextToDisplay = Mathf.Round(SoundSlider.value * 100) + "%";
        SoundText.text = SoundTextToDisplay;
        // The sound level goes to MusicController.Volume and to the speak source, while the music
        // level goes through SetVolume. Keep the two paths separate.
        MusicController.Instance.Volume = SoundSlider.value;
        SpeakScript.Instance.SetVolume(SoundSlider.value);
        PlayerPrefs.SetFloat("Volume", SoundSlider.value);

        // Only want to save when we change something, not every frame, otherwise lots of lag before the game starts
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Handler for the music slider. It only changes the music level, saved under "MusicVolume".
    /// </summary>
    public void UpdateMusicVolume()
    {
        MusicTextToDisplay = Mathf.Round(MusicSlider.value * 100) + "%";
        MusicText.text = MusicTextToDisplay;
        // Applied before saving, so the player hears the change even if the save stalls.
        MusicController.Instance.SetVolume(MusicSlider.value);
        PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
        // Only want to save when we change something, not every frame, otherwise lots of lag before the game starts
        PlayerPrefs.Save();
    }
}
