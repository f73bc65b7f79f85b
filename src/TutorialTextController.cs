/*
 * Runs the tutorial. Words are taken in the order of Words, and each one is shown, spoken and
 * coloured as in the main game. Difficulty 0 entries are steps without a quiz; they switch the On
 * objects on and the Off objects off. TypeScript calls CheckAnswer on Return: a correct answer, or
 * any answer on a difficulty 0 step, moves on, while other misses repeat the word. When the list
 * runs out, AutoTutorialStarter ends the tutorial and loads the start menu.
 */
using TMPro;
using UnityEngine;

public class TutorialTextController : MonoBehaviour
{
    public TextMeshProUGUI CurrentWord;
    public TextMeshProUGUI CurrentAttempt;
    public TextMeshProUGUI SuccessField;

    public Word[] Words;
    private System.Collections.Generic.List<Word> WordsLeft;

    private Word NextWord;
    public ColorSetter ColorSetter;

    public GameObject[] On;
    public GameObject[] Off;

    // Start is called before the first frame update
    void Start()
    {
        WordsLeft = new System.Collections.Generic.List<Word>();
        for (int i = 0; i < Words.Length; i++)
        {
            WordsLeft.Add(Words[i]);
        }
        PickWord();
    }

    public void CheckAnswer()
    {
        if (CurrentWord.text.ToUpper() == CurrentAttempt.text.ToUpper())
        {
            SuccessField.text = "Correct!";
            CurrentAttempt.text = "";
            PickWord();
        }
        else
        {
            // On a difficulty 0 step any Return moves on, and the feedback from the previous
            // answer is cleared.
            if (NextWord.Difficulty == 0)
            {
                PickWord();
                SuccessField.text = "";
            }
            else
            {
                // A difficulty 2 miss shows no message and keeps the typed text; only the spoken
                // word repeats.
                if (NextWord.Difficulty == 1)
                {
                    SuccessField.text = "Incorrect. Try Again!";
                    CurrentAttempt.text = "";
                }
                if (NextWord.Difficulty == 3)
                {
                    SuccessField.text = "C'mon! It's spellt Cthulhu!";
                    CurrentAttempt.text = "";
                }
                RepeatWord();
            } 
        }
    }

    public void PickWord()
    {
        if (WordsLeft.Count == 0)
        {
            AutoTutorialStarter.Instance.CompleteTutorial();
        }
        else
        {
            // The head of the list is always taken, so the tutorial follows the order set in the
            // inspector.
            NextWord = WordsLeft[0];
            WordsLeft.Remove(NextWord);
            CurrentWord.text = NextWord.Spelling;
            SpeakScript.Instance.Speak(NextWord.Pronunciation);
            ColorSetter.SetColor(NextWord.Difficulty);
            // Difficulty 0 shows On and hides Off; quiz words do the reverse.
            Quizzing(NextWord.Difficulty == 0);
        }
    }
    
    public void RepeatWord()
    {
        SpeakScript.Instance.Speak(NextWord.Pronunciation);
    }

    public void Quizzing(bool SetTo)
    {
        foreach (GameObject gameObject in On)
        {
            gameObject.SetActive(SetTo);
        }
        foreach (GameObject gameObject in Off)
        {
            gameObject.SetActive(!SetTo);
        }
    }
}
