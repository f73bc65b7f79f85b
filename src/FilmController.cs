/*
 * Plays the intro film in stages. When Entrance is prepared, the still image is destroyed, and
 * once Entrance stops, Static is played. When Static is prepared, this object destroys itself, and
 * its OnDestroy activates the game objects, enables typing and picks the first word.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Video;

public class FilmController : MonoBehaviour
{
    public VideoPlayer Entrance;
    public VideoPlayer Static;
    public GameObject Still;
    public GameObject[] ToEnable;


    void Start()
    {
        Entrance.prepareCompleted += (VideoPlayer ctx) => StartIntro();
        Static.prepareCompleted += (VideoPlayer ctx) => Play();
    }

    bool Wait = false;
    public void StartIntro()
    {
        Wait = true;
        Still.GetComponent<SelfDestruct>().Countdown = 0.1f;
    }

    public void Play() // wait till entrance is done then call this
    {
        GetComponent<SelfDestruct>().Countdown = 0.1f;
    }

    private void Update()
    {
        // Wait stays false until Entrance is prepared, so its idle state before then cannot start
        // Static early.
        if (!Entrance.isPlaying && Wait)
        {
            Static.Play();
        }
    }

    /// <summary>
    /// Play hands the end of the intro to SelfDestruct, and the game itself only starts here.
    /// </summary>
    void OnDestroy()
    {
        foreach (GameObject gameObject in ToEnable)
        {
            gameObject.SetActive(true);
        }
        FindObjectOfType<TypeScript>().CanType = true;
        FindObjectOfType<TextController>().PickWord();
    }
}
