// Stand-in for the engine's UI, event system, video player and TextMeshPro (Unity is a host these
// machines lack): only the members that src/ calls, plus what the start needs to feed them.
using System;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float Value;
        // Raised when the value changes, as the scenes wire it.
        public event Action<float> onValueChanged;

        public float value
        {
            get => Value;
            set
            {
                value = Math.Clamp(value, 0, 1);
                if (Value == value) return;
                Value = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.Video
{
    // Play prepares the clip on a later frame, then it plays for its length and stops.
    public class VideoPlayer : Behaviour
    {
        public float length;
        public bool playOnAwake;
        public event Action<VideoPlayer> prepareCompleted;
        bool Preparing, Prepared;
        float Left;

        public bool isPlaying => Left > 0;

        public void Play()
        {
            if (!Prepared) Preparing = true;
        }

        void Awake()
        {
            if (playOnAwake) Play();
        }

        void Update()
        {
            if (Preparing)
            {
                Preparing = false;
                Prepared = true;
                Left = length;
                Host.Show($"[{gameObject.name}] plays");
                prepareCompleted?.Invoke(this);
            }
            else if (Left > 0 && (Left -= Time.deltaTime) <= 0) Host.Show($"[{gameObject.name}] ends");
        }
    }
}

namespace TMPro
{
    public struct TMP_CharacterInfo
    {
        public Vector3 bottomLeft, bottomRight;
    }

    public class TMP_TextInfo
    {
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
    }

    public class TextMeshProUGUI : Behaviour
    {
        // Every character takes the same width, from x = 0 in the text's local space.
        public const float advance = 20;
        public string text = "";
        public TMP_TextInfo textInfo = new TMP_TextInfo();
        internal string Shown = "";

        public void ForceMeshUpdate() => textInfo.characterInfo = text.Select((Letter, i) =>
            new TMP_CharacterInfo { bottomLeft = new Vector3(i * advance, 0, 0), bottomRight = new Vector3((i + 1) * advance, 0, 0) }).ToArray();

        // The renderer draws a text when it has changed since the last frame.
        internal void Render()
        {
            if (text == Shown) return;
            Shown = text;
            Host.Show($"[{gameObject.name}] {text}");
        }
    }
}
