/*
 * Opens and closes the settings panel by flipping the animator's IsPaused flag, and loads scenes
 * by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{
    public Animator anSettings;

    public void ToggleSettings()
    {
        anSettings.SetBool("IsPaused", !anSettings.GetBool("IsPaused"));
    }

    public void LoadLevel(string Level)
    {
        SceneManager.LoadScene(Level);
    }
}
