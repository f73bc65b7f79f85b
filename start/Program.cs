// The start: plays the engine's part for the game's scripts. It loads the first scene, then turns
// each typed line into key presses and UI events, one a frame, and lets the frames run on.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public static class Program
{
    public const float Step = 0.1f;
    // The frames after each line: enough for the intro film and the countdowns to play out.
    const int Settle = 40;

    static void Main()
    {
        Boot();
        string Line;
        while (Host.Running && (Line = System.Console.ReadLine()) != null) Enter(Line);
    }

    public static void Boot()
    {
        Scenes.Boot();
        Idle();
    }

    public static void Idle()
    {
        for (int i = 0; i < Settle && Host.Running; i++) Host.Frame(Step);
    }

    // Letters and spaces are keys, "<name argument>" is a token; the line ends with Return unless
    // it ends with a token.
    public static void Enter(string Line)
    {
        foreach (Match Part in Regex.Matches(Line, @"<(\w+) ?([^>]*)>|[A-Za-z ]"))
        {
            if (!Host.Running) return;
            if (Part.Value == " ") Host.Frame(Step, KeyCode.Space);
            else if (Part.Length == 1) Host.Frame(Step, KeyCode.A + (char.ToLower(Part.Value[0]) - 'a'));
            else Token(Part.Groups[1].Value, Part.Groups[2].Value);
        }
        if (Host.Running && !Line.EndsWith(">")) Host.Frame(Step, KeyCode.Return);
        Idle();
    }

    static void Token(string Name, string Argument)
    {
        switch (Name)
        {
            case "backspace": Host.Frame(Step, KeyCode.Backspace); return;
            case "left": Host.Frame(Step, KeyCode.LeftArrow); return;
            case "right": Host.Frame(Step, KeyCode.RightArrow); return;
            case "esc": Host.Frame(Step, KeyCode.Escape); return;
            case "click": Click(int.Parse(Argument)); break;
            case "sound": Find<VolumeController>()?.SoundSlider.value = float.Parse(Argument, CultureInfo.InvariantCulture); break;
            case "music": Find<VolumeController>()?.MusicSlider.value = float.Parse(Argument, CultureInfo.InvariantCulture); break;
            case "play": Find<SceneLoader>()?.LoadGame(); break;
            case "quit": Find<SceneLoader>()?.QuitGame(); break;
            case "settings": Find<Settings>()?.ToggleSettings(); break;
            case "level": Find<Settings>()?.LoadLevel(Argument); break;
        }
        // The event system's pointer events on the button of that name.
        PointerEventData Pointer = new PointerEventData();
        foreach (Component Button in Host.Find<Component>().FindAll(Button => Button.gameObject.name == Argument))
        {
            if (Name == "enter") (Button as IPointerEnterHandler)?.OnPointerEnter(Pointer);
            if (Name == "exit") (Button as IPointerExitHandler)?.OnPointerExit(Pointer);
            if (Name == "down") (Button as IPointerDownHandler)?.OnPointerDown(Pointer);
        }
        Host.Frame(Step);
    }

    // The mouse goes to that column of the typed text, and the click reaches the text's handler.
    static void Click(int Column)
    {
        TypeScript Typing = Find<TypeScript>();
        Input.mousePosition = Typing.DisplayText.transform.TransformPoint(new Vector3(Column * TextMeshProUGUI.advance, 0, 0));
        Typing.InputTextClicked();
    }

    static T Find<T>() => Object.FindObjectOfType<T>();
}
