/*
 * Tracks three lives shown as heart animators. TextController calls TakeDamage on a wrong answer
 * and GainHealth on a correct difficulty 3 word, and losing the last life runs the game over
 * sequence.
 */
using TMPro;
using UnityEngine;

public class HealthController : MonoBehaviour
{
    public Animator Heart1;
    public Animator Heart2;
    public Animator Heart3;
    private int Health = 3;

    public Canvas GameOverCanvas;
    public GameOverController GOC;


    public Animator AttackingAnimator;

    public void TakeDamage()
    {
        // Hearts are hidden from the third one down: going from 3 to 2 hides Heart3, 2 to 1 hides
        // Heart2, and 1 to 0 hides Heart1. Calls made after Health passes 0 match no branch.
        Health--;
        if (Health == 2)
        {
            Heart3.SetBool("IsEnabled", false);
            AttackingAnimator.SetTrigger("Attack");
        }
        else if (Health == 1)
        {
            Heart2.SetBool("IsEnabled", false);
            AttackingAnimator.SetTrigger("Attack");
        }
        else if (Health == 0)
        {
            Heart1.SetBool("IsEnabled", false);
            GameOverCanvas.enabled = true;
            FindObjectOfType<TypeScript>().CanType = false;
            FindObjectOfType<SpeakScript>().SetVolume(0);
            GOC.CalculatePoints();
            TextController TextController = FindObjectOfType<TextController>();
            // TextController calls this before PickWord, so NextWord is still the missed word. The
            // game over screen shows its spelling at half the screen width and a third of its
            // height.
            GameObject Temp = Instantiate(TextController.CorrectAnswer, new Vector2(Screen.width / 2, Screen.height / 3), Quaternion.identity, GOC.transform);
            Temp.GetComponent<TextMeshProUGUI>().text = TextController.NextWord.Spelling;
            MusicController.Instance.StopSound(0);
            MusicController.Instance.PlaySound(1);
        }
    }

    public void GainHealth()
    {
        // At full health no sound plays, but the check below still passes, so Heart3 is shown
        // again and sound 0 is stopped.
        if (Health < 3)
        {
            Health++;
            MusicController.Instance.PlaySound(8);
            MusicController.Instance.PlaySound(12);
        }
        if (Health == 3)
        {
            Heart3.SetBool("IsEnabled", true);
            MusicController.Instance.StopSound(0);
        }
        else if (Health == 2)
        {
            Heart2.SetBool("IsEnabled", true);
            MusicController.Instance.StopSound(0);
        }
    }
}
