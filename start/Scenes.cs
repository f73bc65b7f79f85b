// The three scenes as the engine would load them: each method builds the objects that its scene
// holds and wires their fields. Placeholders stand for the art, the films and the sounds.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Each builder only creates objects and sets fields; SceneManager.Switch runs it and then sends
/// Awake to every active object, so all wiring here is in place before any script's Awake runs.
/// </summary>
public static class Scenes
{
    // The build order: StartMenu is 0 and the game 1.
    public static void Boot() => Host.Boot(("StartMenu", StartMenu), ("Game", Game), ("TutorialScene", Tutorial));

    static void StartMenu()
    {
        MusicController Music = Make<MusicController>("Music");
        Music.Music = Source(Music.gameObject, "Music");
        // Twenty sources, each with a clip named "Sound" plus its index, so a printed "[sound]
        // Sound19" is sounds[19]; the tests name sounds by these indices.
        Music.sounds = new AudioSource[20];
        for (int i = 0; i < Music.sounds.Length; i++) Music.sounds[i] = Source(Music.gameObject, "Sound" + i);
        Make<AutoTutorialStarter>("TutorialStarter");
        Make<SceneLoader>("Menu");
        Make<ButtonSounds>("Play");
        Make<ButtonSounds>("Quit");
        SettingsMenu();
        Speaker();
        // Both objects get a CanvasResizer but only the Canvas sets IsCanvas; on a 1440 by 1080
        // screen the tests expect a y scale of 4/3 on the Canvas and 3/4 on the Background.
        Make<CanvasResizer>("Canvas").IsCanvas = true;
        Make<CanvasResizer>("Background");
    }

    static void Game()
    {
        // No MusicController is built here, so this scene has one only when an earlier scene's one
        // was marked with DontDestroyOnLoad and so survived the switch.
        Settings Settings = SettingsMenu();
        Speaker();
        TextController Text = Make<TextController>("Player");
        TypeScript Typing = TypingBox(Text.gameObject, Settings);
        HealthController Health = Text.gameObject.AddComponent<HealthController>();
        Text.CurrentWord = Make<TextMeshProUGUI>("Word");
        Text.CurrentAttempt = Typing.DisplayText;
        Text.SuccessField = Make<TextMeshProUGUI>("Success");
        Text.StreakText = Make<TextMeshProUGUI>("Streak");
        Text.StreakText.gameObject.AddComponent<Animator>();
        // As a prefab it stays out of Host.Objects, so it is never woken, updated or rendered;
        // only its Instantiate copies appear, named after their parent, such as
        // "Answers/CorrectAnswer".
        Text.CorrectAnswer = new GameObject("CorrectAnswer", prefab: true);
        Text.CorrectAnswer.AddComponent<TextMeshProUGUI>();
        Text.CorrectAnswerCanvas = new GameObject("Answers");
        Text.ColorSetter = Particles();
        Text.Words = new[]
        {
            Entry("Cat", 1), Entry("Dog", 1), Entry("Sun", 1),
            Entry("Candle", 2), Entry("Shadow", 2), Entry("Temple", 2),
            Entry("Cthulhu", 3), Entry("Necronomicon", 3), Entry("Eldritch", 3),
        };

        Health.Heart1 = Make<Animator>("Heart1");
        Health.Heart2 = Make<Animator>("Heart2");
        Health.Heart3 = Make<Animator>("Heart3");
        Health.AttackingAnimator = Make<Animator>("Priest");
        PriestSound Priest = Health.AttackingAnimator.gameObject.AddComponent<PriestSound>();
        Priest.CultistAnimator = Make<Animator>("Cultist");
        // The stub Animator runs this at once when the Priest's Attack trigger is set, so the
        // scream prints right after "[Priest] Attack" and before the Cultist's Hit line.
        Health.AttackingAnimator.animationEvents["Attack"] = Priest.Scream;
        Health.GOC = Make<GameOverController>("GameOver");
        Health.GOC.TC = Text;
        Health.GOC.ScoreText = Make<TextMeshProUGUI>("Score");
        Health.GOC.HighScoreText = Make<TextMeshProUGUI>("HighScore");
        Health.GameOverCanvas = Health.GOC.gameObject.AddComponent<Canvas>();
        Health.GameOverCanvas.enabled = false;

        RenderParticlesEffect Effect = Make<Camera>("ParticlesCamera").gameObject.AddComponent<RenderParticlesEffect>();
        // The field is private, so it is set by reflection; if it is renamed, GetField returns
        // null and building the scene throws a NullReferenceException.
        typeof(RenderParticlesEffect).GetField("targetImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Effect, Make<RawImage>("ParticlesImage"));

        FilmController Film = Make<FilmController>("Intro");
        // An infinite countdown keeps the object until something sets a finite one; a test sets
        // 0.25 and, at 0.1 seconds a frame, finds the object gone after the third frame.
        Film.gameObject.AddComponent<SelfDestruct>().Countdown = float.PositiveInfinity;
        // Entrance plays on Awake and runs 2 seconds, 20 frames of 0.1; Static waits for a Play
        // call and runs 1 second. The stub starts each one frame after Play.
        Film.Entrance = Video("Entrance", 2, true);
        Film.Static = Video("Static", 1, false);
        Film.Still = Make<SelfDestruct>("Still").gameObject;
        Film.Still.GetComponent<SelfDestruct>().Countdown = float.PositiveInfinity;
        Film.ToEnable = new[] { Text.CurrentWord.gameObject, Typing.DisplayText.gameObject, Typing.BlinkThing.gameObject, Health.Heart1.gameObject, Health.Heart2.gameObject, Health.Heart3.gameObject };
        // They are hidden before the scene is woken, and Host.Wake skips inactive objects, so
        // their Awake waits until SetActive(true).
        foreach (GameObject Thing in Film.ToEnable) Thing.SetActive(false);
    }

    static void Tutorial()
    {
        Settings Settings = SettingsMenu();
        Speaker();
        TutorialTextController Tutor = Make<TutorialTextController>("Player");
        TypeScript Typing = TypingBox(Tutor.gameObject, Settings);
        // This scene has no intro film, so typing is allowed from the first frame.
        Typing.CanType = true;
        Tutor.CurrentWord = Make<TextMeshProUGUI>("Word");
        Tutor.CurrentAttempt = Typing.DisplayText;
        Tutor.SuccessField = Make<TextMeshProUGUI>("Success");
        Tutor.ColorSetter = Particles();
        TextMeshProUGUI Hint = Make<TextMeshProUGUI>("Hint");
        Hint.text = "Press Enter to go on.";
        Tutor.On = new[] { Hint.gameObject };
        Tutor.Off = new[] { Typing.BlinkThing.gameObject };
        // Entries of difficulty 0 are messages; in the tests any Enter moves past them, whatever
        // was typed.
        Tutor.Words = new[]
        {
            Entry("Each word is spoken and shown: type it and press Enter.", 0),
            Entry("Press Space to hear the word again.", 0),
            Entry("Cat", 1), Entry("Cthulhu", 3),
            Entry("Well done! The game is next.", 0),
        };
    }

    static Settings SettingsMenu()
    {
        Settings Settings = Make<Settings>("Settings");
        Settings.anSettings = Settings.gameObject.AddComponent<Animator>();
        VolumeController Volume = Settings.gameObject.AddComponent<VolumeController>();
        Volume.SoundSlider = Make<Slider>("SoundSlider");
        // The slider's value is not passed on: the handlers take none, and the stub Slider raises
        // this only when the clamped value changes.
        Volume.SoundSlider.onValueChanged += Value => Volume.UpdateVolume();
        Volume.SoundText = Make<TextMeshProUGUI>("SoundText");
        Volume.MusicSlider = Make<Slider>("MusicSlider");
        Volume.MusicSlider.onValueChanged += Value => Volume.UpdateMusicVolume();
        Volume.MusicText = Make<TextMeshProUGUI>("MusicText");
        Make<SettingsButtonSounds>("Back");
        Make<SettingsButtonSounds>("MainMenu");
        return Settings;
    }

    static void Speaker()
    {
        SpeakScript Speak = Make<SpeakScript>("Speaker");
        Speak.Speaker = Speak.gameObject.AddComponent<AudioSource>();
        Speak.YouWin = new AudioClip("You Win");
    }

    static TypeScript TypingBox(GameObject Player, Settings Settings)
    {
        TypeScript Typing = Player.AddComponent<TypeScript>();
        Typing.DisplayText = Make<TextMeshProUGUI>("Attempt");
        // A bare object whose transform x is the caret position; in the tests it moves one advance
        // of 20 per column.
        Typing.BlinkThing = new GameObject("Caret").transform;
        Typing.WritingAnimator = Make<Animator>("Quill");
        Typing.Settings = Settings;
        return Typing;
    }

    static ColorSetter Particles()
    {
        ColorSetter Colour = Make<ColorSetter>("Particles");
        Colour.Particle = Colour.gameObject.AddComponent<ParticleSystem>();
        return Colour;
    }

    static VideoPlayer Video(string Name, float Length, bool PlayOnAwake)
    {
        VideoPlayer Film = Make<VideoPlayer>(Name);
        Film.length = Length;
        Film.playOnAwake = PlayOnAwake;
        return Film;
    }

    static AudioSource Source(GameObject Owner, string Clip)
    {
        AudioSource Sound = Owner.AddComponent<AudioSource>();
        Sound.clip = new AudioClip(Clip);
        return Sound;
    }

    /// <summary>
    /// Public so the tests can build word lists; the pronunciation clip is named after the
    /// spelling, so "[sound] Cat" is that word spoken.
    /// </summary>
    public static Word Entry(string Spelling, int Difficulty) =>
        new Word { Spelling = Spelling, Pronunciation = new AudioClip(Spelling), Difficulty = Difficulty };

    static T Make<T>(string Name) where T : Component, new() => new GameObject(Name).AddComponent<T>();
}
