/*
 * Keeps one instance alive across scene loads and sends the player to the tutorial on the first
 * launch only. CompleteTutorial, which the tutorial calls when it runs out of words, records
 * completion and opens the start menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoTutorialStarter : MonoBehaviour
{
    public static AutoTutorialStarter Instance { get; private set; }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // Only the key's presence is checked, so writing 0 right after the load makes every
            // later launch skip the tutorial, even if this one is left unfinished.
            if (!PlayerPrefs.HasKey("TutorialCompleted"))
            {
                SceneManager.LoadScene("TutorialScene");
                PlayerPrefs.SetInt("TutorialCompleted", 0);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void CompleteTutorial()
    {
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        SceneManager.LoadScene("StartMenu");
    }
}
