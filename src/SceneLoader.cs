using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void LoadGame()
    {
        // Requires another scene after this one in build settings; the last scene has no next
        // index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); // This will load the next scene in the build settings
    }

    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("You have quit the game.");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Disabled so holding Return cannot trigger a second load.
            this.enabled = false;
            LoadGame();
        }
    }
}
