/*
 * Plays sound 2 and fires the cultist's Hit animation trigger together.
 */
using UnityEngine;

public class PriestSound : MonoBehaviour
{
    public Animator CultistAnimator;
    public void Scream()
    {
        MusicController.Instance.PlaySound(2);
        CultistAnimator.SetTrigger("Hit");
    }
}
