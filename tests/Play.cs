// Plays the start's own scenes through the engine stand-in's frame loop with typed lines, as a
// player would, the saved preferences in a file of their own.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static StringWriter Log;

    // A new run of the program: the scripts' statics are cleared, as a new process has them.
    public static void Boot(string Prefs = null, bool TutorialDone = true)
    {
        foreach (FieldInfo Field in typeof(TextController).Assembly.GetTypes()
            .SelectMany(Type => Type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(Field => !Field.IsInitOnly && !Field.IsLiteral))
            Field.SetValue(null, null);
        PlayerPrefs.path = Prefs ?? Path.GetTempFileName();
        if (TutorialDone) PlayerPrefs.SetInt("TutorialCompleted", 1);
        Console.SetOut(Log = new StringWriter());
        Program.Boot();
    }

    // Return in the menu, the game scene's word list replaced by these before it starts, then the
    // intro plays out.
    public static TextController Game(params Word[] Words)
    {
        Boot();
        Host.Frame(Program.Step, KeyCode.Return);
        Find<TextController>().Words = Words;
        Program.Idle();
        return Find<TextController>();
    }

    public static void Enter(string Line) => Program.Enter(Line);

    public static T Find<T>() => Host.Find<T>().FirstOrDefault();

    public static Component Named(string Name) => Host.Find<Component>().Find(Part => Part.gameObject.name == Name);

    // What the player saw and heard since the last call.
    public static string Output()
    {
        string Text = Log.ToString();
        Log.GetStringBuilder().Clear();
        return Text;
    }
}
