/*
 * Plays interface sounds by index from the shared MusicController when the pointer enters, leaves
 * or presses the element this sits on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSounds : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(16);
    }

    public void OnPointerExit(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(18);
    }

    public void OnPointerDown(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(13);
    }
}
