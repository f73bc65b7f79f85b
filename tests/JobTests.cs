// One test a job of shared/JOBS.md, then the rules that the jobs rest on.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// The name of the scene the stub SceneManager loaded last.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void FirstRunOpensTheTutorialOnce()
    {
        string Prefs = Path.GetTempFileName();
        Play.Boot(Prefs, TutorialDone: false);
        Assert.Equal("TutorialScene", Scene);
        Assert.True(PlayerPrefs.HasKey("TutorialCompleted"));
        AutoTutorialStarter.Instance.CompleteTutorial();
        Program.Idle();
        Assert.Equal("StartMenu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCompleted"));
        // After returning to StartMenu, the starter from the first boot must still be the only
        // one.
        Assert.Single(Host.Find<AutoTutorialStarter>());
        // Rebooting on the same prefs file, where TutorialCompleted is now 1, must land on
        // StartMenu.
        Play.Boot(Prefs, TutorialDone: false);
        Assert.Equal("StartMenu", Scene);
    }

    [Fact]
    public void StartMenuPlaysAndQuits()
    {
        Play.Boot();
        // On StartMenu an empty line is just Return, which must load build index 1, the game.
        Play.Enter("");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Play.Boot();
        Play.Enter("<quit>");
        Assert.Contains("You have quit the game.", Play.Output());
        Assert.False(Host.Running);
    }

    [Fact]
    public void IntroFilmStartsTheGame()
    {
        TextController Text = Play.Game(Scenes.Entry("Cat", 1));
        string Output = Play.Output();
        Assert.True(Output.IndexOf("[Entrance] plays") < Output.IndexOf("[Static] plays"));
        // The default level of 0.9 prints as 90%; the word is spoken only after both films have
        // started.
        Assert.True(Output.IndexOf("[Static] plays") < Output.IndexOf("[sound] Cat 90%"));
        Assert.Null(Play.Find<FilmController>());
        Assert.Null(Play.Named("Still"));
        Assert.True(Text.CurrentWord.gameObject.activeSelf);
        Assert.True(Play.Find<TypeScript>().CanType);
        Assert.Equal("Cat", Text.CurrentWord.text);
    }

    [Fact]
    public void TypingEditsAtTheCaret()
    {
        TextController Text = Play.Game(Scenes.Entry("Cat", 1));
        TypeScript Typing = Play.Find<TypeScript>();
        // "ca" shows as "Ca"; left puts the caret between C and a, x gives "Cxa", right passes a
        // and backspace removes it, leaving "Cx" with the caret at column 2, x = 40. The line ends
        // with a token, so no Return submits it.
        Play.Enter("ca<left>x<right><backspace>");
        Assert.Equal("Cx", Text.CurrentAttempt.text);
        Assert.Equal(2 * TextMeshProUGUI.advance, Typing.BlinkThing.position.x);
        Play.Enter("<click 0>");
        Assert.Equal(0, Typing.BlinkThing.position.x);
        // Column 1 puts the caret after C, so a gives "Cax".
        Play.Enter("<click 1>a<left>");
        Assert.Equal("Cax", Text.CurrentAttempt.text);
        Play.Output();
        Play.Enter("<esc>");
        Assert.True(Typing.Settings.anSettings.GetBool("IsPaused"));
        // The space replays the word, then Escape closes the menu again.
        Play.Enter(" <esc>");
        Assert.False(Typing.Settings.anSettings.GetBool("IsPaused"));
        Assert.Contains("[sound] Cat", Play.Output());
    }

    [Fact]
    public void AnswersAreCheckedAndTheWordsRunOut()
    {
        TextController Text = Play.Game(Scenes.Entry("Cat", 1));
        Play.Output();
        Play.Enter("dog");
        string Output = Play.Output();
        Assert.Equal(-45, Text.Score);
        Assert.Contains("[Answers/CorrectAnswer] Cat", Output);
        Assert.Contains("[sound] Cat", Output);
        Assert.Contains("[sound] Sound19", Output);
        Assert.Contains(Text.SuccessField.text, new[] { "...", "How did you fail that?" });
        Play.Enter("cat");
        Output = Play.Output();
        // The miss on Cat cost 45 and the hit gains 200: −45 + 200 = 155.
        Assert.Equal(155, Text.Score);
        Assert.Contains(Text.SuccessField.text, new[] { "Alright.", "Fine." });
        Assert.Contains("[sound] Sound10", Output);
        // With its only word used up, the word field shows "You Win".
        Assert.Equal("You Win", Text.CurrentWord.text);
        Assert.Contains("[sound] You Win", Output);
    }

    [Fact]
    public void HeartsGoUntilGameOver()
    {
        TextController Text = Play.Game(Scenes.Entry("Cat", 1));
        HealthController Health = Play.Find<HealthController>();
        Play.Enter("x");
        Assert.False(Health.Heart3.GetBool("IsEnabled"));
        Play.Enter("x");
        Assert.False(Health.Heart2.GetBool("IsEnabled"));
        Assert.False(Health.GameOverCanvas.enabled);
        Play.Output();
        Play.Enter("x");
        string Output = Play.Output();
        Assert.False(Health.Heart1.GetBool("IsEnabled"));
        Assert.True(Health.GameOverCanvas.enabled);
        Assert.False(Play.Find<TypeScript>().CanType);
        Assert.Equal(0, Play.Find<SpeakScript>().Speaker.volume);
        // Three misses on Cat at 45 each give −135.
        Assert.Equal("Score: -135", Health.GOC.ScoreText.text);
        Assert.Contains("[GameOver/CorrectAnswer] Cat", Output);
        Assert.Contains("[sound] Sound0 stops", Output);
        Assert.Contains("[sound] Sound1 ", Output);
    }

    [Fact]
    public void DifficultyThreeHealsAndAddsAHundred()
    {
        TextController Text = Play.Game(Scenes.Entry("Cthulhu", 3), Scenes.Entry("Cthulhu", 3));
        HealthController Health = Play.Find<HealthController>();
        Play.Enter("x");
        Play.Output();
        Play.Enter("cthulhu");
        Assert.True(Health.Heart3.GetBool("IsEnabled"));
        // A miss on Cthulhu costs only 15, and the hit adds 600 plus 100 while restoring the third
        // heart.
        Assert.Equal(-15 + 100 + 600, Text.Score);
        string Output = Play.Output();
        Assert.Contains("[sound] Sound8", Output);
        Assert.Contains("[sound] Sound12", Output);
    }

    [Fact]
    public void GameOverSavesOnlyABeatenHighScore()
    {
        // A saved 50 is beaten by 65 (200 for Cat, minus three misses at 45) and replaced; a saved
        // 100 is kept.
        foreach ((int Saved, int Expected) in new[] { (50, 65), (100, 100) })
        {
            Play.Game(Scenes.Entry("Cat", 1), Scenes.Entry("Cat", 1));
            PlayerPrefs.SetInt("HighScore", Saved);
            Play.Enter("cat");
            for (int i = 0; i < 3; i++) Play.Enter("x");
            GameOverController GameOver = Play.Find<GameOverController>();
            Assert.Equal("Score: 65", GameOver.ScoreText.text);
            Assert.Equal("High score: " + Expected, GameOver.HighScoreText.text);
            Assert.Equal(Expected, PlayerPrefs.GetInt("HighScore"));
        }
        // The last loop's game is over, and Return then goes back to the start menu.
        Play.Enter("");
        Assert.Equal("StartMenu", Scene);
    }

    [Fact]
    public void TutorialRunsInOrderAndCompletes()
    {
        Play.Boot(TutorialDone: false);
        TutorialTextController Tutor = Play.Find<TutorialTextController>();
        ParticleSystem Particles = Tutor.ColorSetter.Particle;
        Assert.True(Tutor.On[0].activeSelf);
        Play.Enter("x");
        Assert.Equal("Press Space to hear the word again.", Tutor.CurrentWord.text);
        Play.Enter("");
        Assert.Equal("Cat", Tutor.CurrentWord.text);
        Assert.False(Tutor.On[0].activeSelf);
        Assert.Equal(Color.green, Particles.main.startColor.color);
        Play.Output();
        Play.Enter("dog");
        Assert.Equal("Incorrect. Try Again!", Tutor.SuccessField.text);
        Assert.Contains("[sound] Cat", Play.Output());
        Play.Enter("cat");
        Assert.Equal("Correct!", Tutor.SuccessField.text);
        // Cthulhu, difficulty 3, is now the word, so the colour is red; difficulty 1 gave green
        // above and difficulty 2 gives yellow in ParticlesTakeTheWordsColour.
        Assert.Equal(Color.red, Particles.main.startColor.color);
        Play.Enter("x");
        Assert.Equal("C'mon! It's spellt Cthulhu!", Tutor.SuccessField.text);
        Play.Enter("cthulhu");
        Assert.Equal(Color.red, Particles.main.startColor.color);
        Play.Enter("");
        Assert.Equal("StartMenu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCompleted"));
    }

    [Fact]
    public void SettingsOpenCloseAndLoadLevels()
    {
        Play.Boot();
        Animator Menu = Play.Find<Settings>().anSettings;
        Play.Enter("<settings>");
        Assert.True(Menu.GetBool("IsPaused"));
        Play.Enter("<settings>");
        Assert.False(Menu.GetBool("IsPaused"));
        Play.Enter("<level TutorialScene>");
        Assert.Equal("TutorialScene", Scene);
    }

    [Fact]
    public void VolumeSlidersApplyAndSave()
    {
        string Prefs = Path.GetTempFileName();
        Play.Boot(Prefs);
        VolumeController Volume = Play.Find<VolumeController>();
        Assert.Equal("90%", Volume.SoundText.text);
        Assert.Equal("90%", Volume.MusicText.text);
        // 0.437 shows as 44%, while the unrounded float reaches both the music controller's sound
        // volume and the speaker.
        Play.Enter("<sound 0.437>");
        Play.Enter("<music 0.2>");
        Assert.Equal("44%", Volume.SoundText.text);
        Assert.Equal("20%", Volume.MusicText.text);
        Assert.Equal(0.437f, MusicController.Instance.Volume);
        Assert.Equal(0.437f, Play.Find<SpeakScript>().Speaker.volume);
        Assert.Equal(0.2f, MusicController.Instance.Music.volume);
        // Rebooting on the same file must read the saved levels back.
        Play.Boot(Prefs);
        Volume = Play.Find<VolumeController>();
        Assert.Equal("44%", Volume.SoundText.text);
        Assert.Equal("20%", Volume.MusicText.text);
        Assert.Equal(0.437f, MusicController.Instance.Volume);
    }

    [Fact]
    public void MusicPlaysOnceAcrossScenes()
    {
        Play.Boot();
        // The first boot leaves MusicVolume at 0.9.
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("MusicVolume"));
        Play.Enter("");
        Play.Enter("<level StartMenu>");
        Assert.Equal("StartMenu", Scene);
        Assert.Single(Host.Find<MusicController>());
        // Across StartMenu, Game and StartMenu again, the music must start once and a single
        // MusicController remain.
        Assert.Single(Regex.Matches(Play.Output(), @"\[sound\] Music "));
    }

    [Fact]
    public void ButtonsPlayTheirSounds()
    {
        Play.Boot();
        Play.Output();
        Play.Enter("<enter Play>");
        Play.Enter("<exit Play>");
        Play.Enter("<down Play>");
        Play.Enter("<enter Back>");
        Play.Enter("<exit Back>");
        Play.Enter("<down Back>");
        // The six pointer events must give exactly these five sounds in this order, so one of them
        // plays nothing.
        Assert.Equal("[sound] Sound16 90%,[sound] Sound18 90%,[sound] Sound13 90%,[sound] Sound18 90%,[sound] Sound13 90%",
            string.Join(",", Play.Output().Split('\n', System.StringSplitOptions.RemoveEmptyEntries)));
    }

    [Fact]
    public void WordsAreSpokenAtTheSoundLevel()
    {
        Play.Game(Scenes.Entry("Cat", 1));
        Play.Enter("<sound 0.5>");
        Play.Output();
        // The space replays the word; ending with a token keeps Return from submitting it.
        Play.Enter(" <left>");
        Assert.Contains("[sound] Cat 50%", Play.Output());
    }

    [Fact]
    public void CanvasFitsTheScreen()
    {
        Screen.width = 1440;
        try
        {
            Play.Boot();
            // 1440 by 1080 gives 4/3; the last argument compares to 4 decimal places.
            Assert.Equal(4f / 3f, Play.Named("Canvas").transform.localScale.y, 4);
            Assert.Equal(3f / 4f, Play.Named("Background").transform.localScale.y, 4);
        }
        finally
        {
            // Screen.width is static, so it is put back for the other tests even when an assertion
            // fails.
            Screen.width = 1920;
        }
    }

    [Fact]
    public void ParticlesTakeTheWordsColour()
    {
        TextController Text = Play.Game(Scenes.Entry("Shadow", 2));
        Assert.Equal(Color.yellow, Text.ColorSetter.Particle.main.startColor.color);
    }

    [Fact]
    public void ParticlesRenderOnTheImage()
    {
        Play.Game(Scenes.Entry("Cat", 1));
        RenderTexture Texture = Play.Find<Camera>().targetTexture;
        Assert.Same(Texture, Play.Find<RawImage>().texture);
        Assert.Equal((256, 256), (Texture.width, Texture.height));
    }

    [Fact]
    public void SelfDestructWaitsForItsCountdown()
    {
        Play.Boot();
        // Return on StartMenu loads the game at the end of this frame.
        Host.Frame(Program.Step, KeyCode.Return);
        Play.Named("Intro").GetComponent<SelfDestruct>().Countdown = 0.25f;
        Host.Frame(Program.Step);
        Host.Frame(Program.Step);
        Assert.NotNull(Play.Find<FilmController>());
        // At 0.1 a frame, 0.25 lasts past two frames and runs out in the third; the Destroy takes
        // effect at that frame's end.
        Host.Frame(Program.Step);
        Assert.Null(Play.Find<FilmController>());
    }

    [Fact]
    public void PriestScreamsWhenHeAttacks()
    {
        Play.Game(Scenes.Entry("Cat", 1));
        Play.Output();
        Play.Enter("x");
        Assert.Matches(@"\[Priest\] Attack\s+\[sound\] Sound2 90%\s+\[Cultist\] Hit", Play.Output());
    }

    [Fact]
    public void ScoreFollowsDifficultyStreakAndPenalty()
    {
        TextController Text = Play.Game(Scenes.Entry("Shadow", 2), Scenes.Entry("Shadow", 2), Scenes.Entry("Shadow", 2));
        Play.Enter("shadow");
        // Shadow, difficulty 2, scores 400, a second in a row 410 more with a x2 streak, and a
        // miss then costs 22 and resets the streak.
        Assert.Equal(400, Text.Score);
        Play.Enter("shadow");
        Assert.Equal(810, Text.Score);
        Assert.Equal("x2 Streak!", Text.StreakText.text);
        Play.Enter("x");
        Assert.Equal(788, Text.Score);
        Assert.Equal(0, Text.Streak);
    }

    [Fact]
    public void WordPickFallsBack()
    {
        TextController Text = Play.Game(Scenes.Entry("Cthulhu", 3), Scenes.Entry("Cthulhu", 3));
        Play.Output();
        // With only difficulty 3 words, a request for 1 falls back, logging for 1 and warning for
        // 2 on the way; with only difficulty 1 words, a request for 3 falls back to 1.
        Assert.Equal(3, Text.WordOfDifficulty(1).Difficulty);
        Assert.Matches(@"Difficulty 1 to pick!\s+Warning: No Words of Difficulty 2", Play.Output());
        Text = Play.Game(Scenes.Entry("Cat", 1), Scenes.Entry("Cat", 1));
        Play.Output();
        Assert.Equal(1, Text.WordOfDifficulty(3).Difficulty);
        Assert.Contains("No Words of Difficulty 3 to pick!", Play.Output());
    }

    [Fact]
    public void CaretClampsAndCapitalises()
    {
        TextController Text = Play.Game(Scenes.Entry("Cat", 1));
        // "ab" shows as "Ab"; three lefts stop at column 0, where backspace deletes nothing.
        Play.Enter("ab<left><left><left><backspace>");
        Assert.Equal("Ab", Text.CurrentAttempt.text);
        // x typed at column 0 becomes the capital first letter, "Xab"; the rights stop at the end,
        // and c gives "Xabc".
        Play.Enter("x<right><right><right>c<left>");
        Assert.Equal("Xabc", Text.CurrentAttempt.text);
    }
}
