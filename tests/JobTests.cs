/*
 * Drives the program through Host.Do as a person would, then checks the active scene, objects,
 * sprites, texts, audio and the console log. The constructor redirects Console to a StringWriter,
 * so Debug.Log output and exceptions caught by the engine can be searched, and calls Host.Start,
 * which resets the shared static Engine and loads Intro, so each test begins on a fresh Intro
 * frame. Helpers chain lines: ToMain presses a key, waits past the intro screen's delay and
 * presses again; ToCredits adds escape; Calc fills both fields and clicks done; Book and Icons
 * join texts and sprite names for one comparison.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test runs the program through the host's scenes and typed lines.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test reads only its own output.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        Host.Start();
    }

    static void Do(params string[] lines)
    {
        // The line is the failure message, so a line Host.Do rejects names itself.
        foreach (var line in lines) Assert.True(Host.Do(line), line);
    }

    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Finds active objects only and throws when the name is missing.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static void ToMain() => Do("key", "wait 1.1", "key");
    static void ToCredits() => Do("key", "wait 1.1", "key", "escape");
    static void Calc(string stack, string hp) => Do("type i_StackSize " + stack, "type i_UnitHp " + hp, "click done");
    /// <summary>
    /// The two inputs are InputFields and the five results Texts, so each name tries Text first.
    /// </summary>
    static string Book() => string.Join(" ", new[] { "i_StackSize", "i_UnitHp", "o_StackHp", "o_DemonCount", "o_TotalHp", "o_Waste", "o_Dpu" }
        .Select(n => Get<Text>(n)?.text ?? Get<InputField>(n).text));
    static string Icons() => string.Join(" ", new[] { "rov", "rol", "vob", "eol" }.Select(n => Get<Button>(n).image.sprite.name));

    [Fact]
    public void KeyShowsIntroScreenOneSecondLater()
    {
        // The intro screen appears between 0.9 and 1.1 seconds after the key's frame.
        Do("key", "wait 0.9");
        Assert.DoesNotContain("introScreen", Host.Screen());
        Do("wait 0.2");
        Assert.Contains("introScreen", Host.Screen());
    }

    [Fact]
    public void KeyOnIntroScreenLoadsMain()
    {
        // The first key only schedules the screen; a key while it is shown loads Main within that
        // same frame.
        Do("key", "wait 1.1");
        Assert.Equal("Intro", Scene);
        Do("key");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void MusicEasesInAndOneGameManagerLivesOn()
    {
        // The volume starts at 0 from BuildIntro, eases above 0.9 within 11 s, then stays fixed.
        var manager = GameObject.FindGameObjectWithTag("GameManager");
        var music = manager.GetComponent<AudioSource>();
        Do("wait 1");
        Assert.True(music.isPlaying);
        Assert.InRange(music.volume, 0.01f, 0.9f);
        Do("wait 10");
        var eased = music.volume;
        Assert.True(eased > 0.9f);
        Do("wait 1");
        Assert.Equal(eased, music.volume);
        ToCredits();
        // One GameManager survives each load, and the copy BuildIntro makes again is gone within
        // the frame that loads Intro.
        Assert.Same(manager, Assert.Single(Engine.objects, o => o.tag == "GameManager"));
        SceneManager.LoadScene("Intro");
        Engine.Frame();
        Assert.Same(manager, Assert.Single(Engine.objects, o => o.tag == "GameManager"));
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void EscapeOrQuitLoadsCreditsOnlyFromMain()
    {
        // In Intro, escape and quit change nothing; Host.Start later resets so quit can be tried
        // from a fresh Main.
        Do("escape", "click quit");
        Assert.Equal("Intro", Scene);
        ToMain();
        Do("escape");
        Assert.Equal("Credits", Scene);
        Host.Start();
        ToMain();
        Do("click quit");
        Assert.Equal("Credits", Scene);
    }

    [Fact]
    public void SoundButtonPausesAndPlaysAndSliderSetsVolume()
    {
        Do("wait 10");
        ToMain();
        var music = GameObject.FindGameObjectWithTag("GameManager").GetComponent<AudioSource>();
        var soundSwitch = Get<Button>("soundSwitch").image;
        // While paused the switch shows soundOn; playing again shows soundOff.
        Do("click sound");
        Assert.False(music.isPlaying);
        Assert.Equal("soundOn", soundSwitch.sprite.name);
        Do("click sound");
        Assert.True(music.isPlaying);
        Assert.Equal("soundOff", soundSwitch.sprite.name);
        Do("volume 0.3");
        Assert.Equal(0.3f, music.volume);
    }

    [Fact]
    public void BookAnimationPlaysTwoSecondsAfterMainOpens()
    {
        ToMain();
        var book = Get<Animator>("Book");
        // The animator stays off for about 2 s after Main opens, then plays the state book.
        Do("wait 1.9");
        Assert.False(book.enabled);
        Do("wait 0.2");
        Assert.True(book.enabled);
        Assert.Equal("book", book.state);
    }

    [Fact]
    public void DoneShowsTheDemonsWithAClick()
    {
        ToMain();
        Calc("10", "10");
        // Done plays Book's sound, and clicking it again with the same inputs keeps the same
        // figures.
        Assert.Equal("10 10 100 2.86 100 30 3.50", Book());
        Assert.True(Get<AudioSource>("Book").isPlaying);
        Do("click done");
        Assert.Equal("10 10 100 2.86 100 30 3.50", Book());
    }

    [Fact]
    public void EachArtifactCountsOnceUntilReset()
    {
        ToMain();
        // Repeat clicks add nothing: with three artifacts, 10 and 10 give 140 rather than 100, and
        // after reset one vitality gives 110.
        Do("click vitality", "click vitality", "click life", "click vial", "click vial");
        Assert.Equal("vitality life vial elixirFade", Icons());
        Calc("10", "10");
        Do("click done");
        Assert.Equal("10 10 140 4.00 140 0 2.50", Book());
        Do("click reset");
        Assert.Equal("0   0 0.00 0 0 0.00", Book());
        Assert.Equal("vitalityFade lifeFade vialFade elixirFade", Icons());
        Do("click vitality");
        Calc("10", "10");
        Assert.Equal("10 10 110 3.14 110 5 3.18", Book());
    }

    [Fact]
    public void ElixirReplacesTheFlatBonusAndFadesTheOtherIcons()
    {
        ToMain();
        // Choosing elixir fades the icons picked before it, and unit HP 8 with elixir gives the
        // same figures as HP 10 with none.
        Do("click vitality", "click vial", "click elixir");
        Assert.Equal("vitalityFade lifeFade vialFade elixir", Icons());
        Calc("10", "8");
        Do("click done");
        Assert.Equal("10 8 100 2.86 100 30 3.50", Book());
    }

    [Fact]
    public void BlankFieldIsLoggedAndTheProgramGoesOn()
    {
        ToMain();
        // A blank stack size throws FormatException inside the click, which Catch logs; the next
        // calculation is unaffected.
        Calc("", "10");
        Assert.Contains("FormatException", log.ToString());
        Calc("10", "10");
        Assert.Equal("10 10 100 2.86 100 30 3.50", Book());
    }

    [Fact]
    public void OlderCalculatorLogsTheDemonsAndShowsUnitsPerDemon()
    {
        ToMain();
        // The older calculator reads fields named with other casing and logs its results; for 10
        // and 10 its per-unit figure agrees with Book's.
        Do("type i_stackSize 10", "type i_unitHP 10", "click test");
        Assert.Contains("Demon count: 2\nDemon remaining HP: 30\n1 demon per 10 units.\n", log.ToString());
        Assert.Equal("3.5", Get<Text>("demonPerUnit").text);
    }

    static string CreditsShown()
    {
        var credits = Get<Credits>("Credits");
        // The animator state, then which credit texts are shown.
        return credits.animTy.state + (credits.thanksText.activeSelf ? ", thanks" : "") + (credits.aboutText.activeSelf ? ", about" : "");
    }

    [Fact]
    public void CreditsRunOnTheirTimingsThenQuit()
    {
        ToCredits();
        // Each pair of waits brackets one change: for example, the state turns to thanks fading
        // out between 6.3 and 6.5 s after Credits loads, and the last pair brackets the about text
        // hiding near 17.5 s.
        var steps = new[]
        {
            ("wait 6.3", "thanks fading in, thanks"), ("wait 0.2", "thanks fading out, thanks"),
            ("wait 1.8", "thanks fading out, thanks"), ("wait 0.2", "thanks fading out"),
            ("wait 0.8", "thanks fading out"), ("wait 0.2", "thanks about, about"),
            ("wait 5.8", "thanks about, about"), ("wait 0.2", "thanks about out, about"),
            ("wait 1.8", "thanks about out, about"), ("wait 0.2", "thanks about out"),
        };
        Assert.Equal("thanks fading in, thanks", CreditsShown());
        foreach (var (wait, shown) in steps)
        {
            Do(wait);
            Assert.Equal(shown, CreditsShown());
        }
        // Quit comes between 18.8 and 19 s.
        Do("wait 1.3");
        Assert.False(Engine.quit);
        Do("wait 0.2");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CreditsEscapeSkipsToAboutThenQuitsAndTouchQuits()
    {
        ToCredits();
        // The first escape skips to the about part, and the second quits; a touch quits at once.
        Do("escape");
        Assert.Equal("thanks about, about", CreditsShown());
        Assert.False(Engine.quit);
        Do("escape");
        Assert.True(Engine.quit);
        Host.Start();
        ToCredits();
        Do("touch");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AudioControlEasesVolumeTowardOne()
    {
        ToCredits();
        var audio = Get<AudioSource>("AudioControl");
        Do("wait 1");
        var first = audio.volume;
        Do("wait 15");
        // The volume rises from 0, is still rising after 1 s, then settles between 0.9 and 1.
        Assert.InRange(first, 0.01f, audio.volume - 0.01f);
        Assert.InRange(audio.volume, 0.9f, 1f);
    }
}
