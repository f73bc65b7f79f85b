/*
 * Settings version of ButtonSounds. Hovering plays sound 18, which ButtonSounds uses on exit,
 * pressing plays 13, and leaving plays nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingsButtonSounds : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(18);
    }

    public void OnPointerExit(PointerEventData ped)
    {
    }

    public void OnPointerDown(PointerEventData ped)
    {
        MusicController.Instance.PlaySound(13);
    }
}
