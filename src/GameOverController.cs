/*
 * Shows the score and high score at game over and returns to the start menu on Return.
 * HealthController calls CalculatePoints, which also enables this component so that Update starts
 * listening.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverController : MonoBehaviour
{
    public TextController TC;
    public TextMeshProUGUI HighScoreText;
    public TextMeshProUGUI ScoreText;
    void Awake()
    {
        // Disabled at load, so Return does nothing here until CalculatePoints runs.
        this.enabled = false;
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("StartMenu");
    }

    public void CalculatePoints()
    {
        // GetInt returns 0 when no high score is stored yet, so any positive score becomes the
        // first high score.
        int CurrentHighScore = PlayerPrefs.GetInt("HighScore");
        if (CurrentHighScore < TC.Score) PlayerPrefs.SetInt("HighScore", TC.Score);
        ScoreText.text = "Score: " + TC.Score;
        HighScoreText.text = "High score: " + PlayerPrefs.GetInt("HighScore");
        this.enabled = true;
        PlayerPrefs.Save();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            this.enabled = false;
            LoadMenu();
        } 
    }
}
