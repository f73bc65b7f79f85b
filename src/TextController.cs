/*
 * Runs the main spelling round. Start copies Words into the pool WordsLeft, FilmController's
 * OnDestroy calls PickWord to speak the first word, and TypeScript calls CheckAnswer on Return and
 * RepeatWord on Space. CheckAnswer compares the typed attempt with the shown word and updates
 * score, streak, health and feedback. PickWord then draws a word from the pool, weighted by
 * difficulty, shows and speaks it and recolours the particles. Missed words go back into the pool,
 * so the pool only shrinks through correct answers.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
    public TextMeshProUGUI CurrentWord;
    public TextMeshProUGUI CurrentAttempt;
    public TextMeshProUGUI SuccessField;
    public TextMeshProUGUI StreakText;
    private Animator StreakAn;

    public GameObject CorrectAnswer;
    public GameObject CorrectAnswerCanvas;

    public Word[] Words;
    private List<Word> WordsLeft;

    public Word NextWord;

    private HealthController HealthController;
    public ColorSetter ColorSetter;

    public int Score;
    public int Streak;

    // Start is called before the first frame update
    void Start()
    {
        StreakAn = StreakText.GetComponent<Animator>();
        Score = 0;
        HealthController = GetComponent<HealthController>();
        WordsLeft = new List<Word>();
        for (int i = 0; i < Words.Length; i++)
        {
            WordsLeft.Add(Words[i]);
        }
        // NextWord starts as the first entry without leaving the pool, so CheckAnswer and
        // RepeatWord have a word before the first PickWord runs.
        NextWord = WordsLeft[0];
    }

    public void CheckAnswer()
    {
        // The comparison ignores case, so "cthulhu" matches "Cthulhu".
        if (CurrentWord.text.ToUpper() == CurrentAttempt.text.ToUpper())
        {
            if (NextWord.Difficulty == 3) // if correct and difficulty 3, get health
            {
                HealthController.GainHealth();
                // A correct difficulty 3 word earns this 100 on top of the usual score and may
                // restore a life.
                Score += 100;
            }

            Streak++;
            if (Streak >= 2)
            {
                // The streak bonus starts with the second correct answer in a row. A difficulty 2
                // word on a streak of 3 earns 400 + 15 = 415, while a difficulty 3 word at streak
                // 1 earns 100 + 600 = 700.
                Score += (NextWord.Difficulty * 200) + (Streak * 5);
                StreakText.text = "x" + Streak + " Streak!";

            }
            else Score += NextWord.Difficulty * 200;
            Encourage(true, NextWord.Difficulty);
            PickWord();
            MusicController.Instance.PlaySound(10);
        }
        else
        {
            Streak = 0;
            // Integer division makes the penalty smaller for harder words: 45 for difficulty 1, 22
            // for 2 and 15 for 3. Score can go below zero.
            Score -= 45 / NextWord.Difficulty;
            // Damage is applied before PickWord, so a game over still reads the missed word from
            // NextWord.
            HealthController.TakeDamage();
            Encourage(false, NextWord.Difficulty);
            // The missed word goes back into the pool so it can be asked again.
            WordsLeft.Add(NextWord);
            // A copy of the CorrectAnswer prefab shows the right spelling under
            // CorrectAnswerCanvas.
            GameObject Temp = Instantiate(CorrectAnswer, new Vector2(Screen.width/2, Screen.height * 0.45f), Quaternion.identity, CorrectAnswerCanvas.transform);
            Temp.GetComponent<TextMeshProUGUI>().text = NextWord.Spelling;
            PickWord();
            MusicController.Instance.PlaySound(19);
        }
        // After any miss, the animator receives 0.
        StreakAn.SetInteger("StreakCount", Streak);
    }



    /// <summary>
    /// Chooses a difficulty band from one random value: above 0.8 gives 3 unless the current word
    /// is already 3, above 0.4 gives 2, and the rest gives 1, roughly 20, 40 and 40 percent. This
    /// branch never picks 3 twice in a row, but the fallback in WordOfDifficulty can. The chosen
    /// word then leaves the pool.
    /// </summary>
    public void PickWord()
    {
        if (WordsLeft.Count == 0)
        {
            // When the pool is empty, the current word is relabelled with the win message and the
            // win clip, and the lines below show and speak it.
            NextWord.Spelling = "You Win";
            NextWord.Pronunciation = SpeakScript.Instance.YouWin;
        }
        else
        {
            float chance = Random.value;
            if (chance > 0.8f && NextWord.Difficulty != 3)
            {
                NextWord = WordOfDifficulty(3);
            }
            else if (chance > 0.4f)
            {
                NextWord = WordOfDifficulty(2);
            }
            else
            {
                NextWord = WordOfDifficulty(1);
            }
            WordsLeft.Remove(NextWord);
        }

        CurrentWord.text = NextWord.Spelling;
        SpeakScript.Instance.Speak(NextWord.Pronunciation);
        // ColorSetter tints difficulties 1, 2 and 3 as green, yellow and red.
        ColorSetter.SetColor(NextWord.Difficulty);
    }

    public void RepeatWord()
    {
        SpeakScript.Instance.Speak(NextWord.Pronunciation);
    }

    /// <summary>
    /// Gathers the pool words of the requested difficulty and returns one at random. If there are
    /// none, it tries the next harder band, and at difficulty 3 it returns any pool word, so a
    /// request for 1 can end up as 2, 3 or any level. PickWord only calls it when the pool is not
    /// empty.
    /// </summary>
    public Word WordOfDifficulty(int Difficulty)
    {
        List<Word> WordsOfDifficulty = new List<Word>();
        for (int i = 0; i < WordsLeft.Count; i++)
        {
            if (WordsLeft[i].Difficulty == Difficulty)
            {
                WordsOfDifficulty.Add(WordsLeft[i]);
            }
        }
        if (WordsOfDifficulty.Count == 0)
        {
            Debug.LogWarning("No Words of Difficulty " + Difficulty + " to pick!");
            if (Difficulty == 3)
                return WordsLeft[Random.Range(0, WordsLeft.Count)]; // no words of difficulty 3 left, so pick any remaining word
            else
                return WordOfDifficulty(Difficulty + 1);
        }
        else return WordsOfDifficulty[Random.Range(0, WordsOfDifficulty.Count)];
    }

    public void Encourage(bool Correct, int Difficulty)
    {
        // Picks 0 or 1 to choose one of two phrases per difficulty. Random.value can return
        // exactly 1, which gives 2; that matches no inner case and keeps the previous text.
        int NumberChance = Mathf.FloorToInt(Random.value * 2);
        if (Correct)
        {
            switch (Difficulty)
            {
                case 1:
                    switch (NumberChance)
                    {
                        case 0:
                            SuccessField.text = "Alright.";
                            break;
                        case 1:
                            SuccessField.text = "Fine.";
                            break;
                    }
                    break;
                case 2:
                    switch (NumberChance)
                    {
                        case 0:
                            SuccessField.text = "Nice.";
                            break;
                        case 1:
                            SuccessField.text = "Not bad.";
                            break;
                    }
                    break;
                case 3:
                    switch (NumberChance)
                    {
                        case 0:
                            SuccessField.text = "Very Good.";
                            break;
                        case 1:
                            SuccessField.text = "Incredible.";
                            break;
                    }
                    break;
                // Difficulties outside 1 to 3 show "Error".
                default:
                    SuccessField.text = "Error";
                    break;
            }
        }
        else
        {
            switch (Difficulty)
            {
                case 1:
                    switch (NumberChance)
                    {
                        case 0:
                            SuccessField.text = "...";
                            break;
                        case 1:
                            SuccessField.text = "How did you fail that?";
                            break;
                    }
                    break;
                case 2:
                    switch (NumberChance)
                    {
                        case 0:
                            SuccessField.text = "Incorrect.";
                            break;
                        case 1:
                            SuccessField.text = "Try again.";
                            break;
                    }
                    break;
                case 3:
                    switch (NumberChance)
                    {
                        case 0:
                            SuccessField.text = "Believe in yourself.";
                            break;
                        case 1:
                            SuccessField.text = "I wouldn't have know either";
                            break;
                    }
                    break;
                default:
                    SuccessField.text = "Error";
                    break;
            }
        }
        // The typed attempt is cleared after every checked answer, right or wrong.
        CurrentAttempt.text = "";
    }

}
