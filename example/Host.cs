// Console host: does the engine host's part for the scripts in src/. It builds the three scenes in
// code, gives each typed line to the engine stand-in as a person's action and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        // The loop ends when a script quits or input runs out; the for step prints the screen
        // after every line, skipped ones included.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null; Console.WriteLine(Screen()))
            if (!Do(line)) Console.WriteLine("Unknown line, skipped: " + line);
        Console.WriteLine(Engine.quit ? "The application quit." : "End of input.");
    }

    public static void Start()
    {
        Engine.Reset();
        SceneManager.Register("Intro", BuildIntro);
        SceneManager.Register("Main", BuildMain);
        SceneManager.Register("Credits", BuildCredits);
        SceneManager.LoadScene("Intro");
        Engine.Frame();
    }

    public static bool Do(string line)
    {
        // At most three parts, so typed text keeps its spaces: "type i_UnitHp 1 2" gives that
        // field the text "1 2".
        var words = line.Split(' ', 3);
        var name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "key": Input.Press(KeyCode.Space); break;
            case "escape": Input.Press(KeyCode.Escape); break;
            case "touch": Input.Touch(); break;
            // A guarded case that fails, such as a field or button not active in this scene or a
            // number that does not parse, falls to default and the line is reported as unknown.
            case "type" when Find<InputField>(name) is InputField field:
                field.text = words.Length > 2 ? words[2] : "";
                break;
            case "click" when Clicks().TryGetValue(name, out var click):
                // Catch logs an exception from a script's handler so the loop goes on.
                Engine.Catch(click);
                break;
            case "volume" when float.TryParse(name, out var volume) && Find<Buttons>("Buttons") is Buttons buttons:
                Engine.Catch(() => buttons.VolumeSlider(volume));
                break;
            case "wait" when float.TryParse(name, out var seconds):
                // Run advances its own frames of 0.02 s, so wait skips the extra frame: "wait 1.1"
                // runs 55 frames.
                Engine.Run(seconds);
                return true;
            default: return false;
        }
        // This frame lets Update see the pressed key or touch before Input.Clear drops it, and
        // applies any scene load requested during it.
        Engine.Frame();
        return true;
    }

    public static string Screen()
    {
        var shown = Engine.objects.Where(o => o.activeSelf).Select(o => string.Join(" ", new[]
        {
            o.name,
            o.GetComponent<Text>()?.text,
            o.GetComponent<InputField>()?.text,
            o.GetComponent<Button>()?.image.sprite.name,
            o.GetComponent<Animator>() is Animator a && a.enabled ? a.state : null,
            o.GetComponent<AudioSource>() is AudioSource s ? $"volume {s.volume:F2} {(s.isPlaying ? "playing" : "silent")}" : null,
        }.Where(part => part != null)));
        return SceneManager.GetActiveScene().name + ": " + string.Join(" | ", shown);
    }

    // The buttons' onClick, as the scenes would wire them.
    static Dictionary<string, Action> Clicks()
    {
        // Built anew on each click line, since a scene load replaces the scripts these actions
        // point to.
        var clicks = new Dictionary<string, Action>();
        if (Find<Book>("Book") is Book book)
            foreach (var name in new[] { "done", "reset", "vitality", "life", "vial", "elixir" })
                clicks[name] = () =>
                {
                    // Every Book button plays the click sound first; any name besides done and
                    // reset goes to ArtifactBonus unchanged.
                    book.ClickSound();
                    if (name == "done") book.Done();
                    else if (name == "reset") book.Reset();
                    else book.ArtifactBonus(name);
                };
        if (Find<Buttons>("Buttons") is Buttons buttons) clicks["sound"] = buttons.SoundOnOff;
        if (Find<Calculator>("Calculator") is Calculator calculator) clicks["test"] = calculator.Test;
        // Unlike the others this entry is added in every scene, so it needs an active GameManager
        // object whatever scene is loaded.
        clicks["quit"] = Find<GameManager>("GameManager").QuitApp;
        return clicks;
    }

    /// <summary>
    /// GameObject.Find sees only active objects; a missing object or component gives null.
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

    static void BuildIntro()
    {
        var music = Add<AudioSource>("GameManager");
        // The music starts silent and the tests expect it to ease up; the tag is how scripts and
        // tests find this object.
        music.volume = 0;
        music.gameObject.tag = "GameManager";
        music.gameObject.AddComponent<GameManager>();
        var intro = Add<Intro>("Intro");
        // The intro screen starts hidden with the key listener on it.
        intro.introScreen.AddComponent<PressAnyKey>();
        intro.introScreen.SetActive(false);
    }

    static void BuildMain()
    {
        var book = Add<Book>("Book");
        // The book animation stays off until a script enables it, and each icon starts on its
        // faded sprite, named after its field by Add.
        book.gameObject.AddComponent<Animator>().enabled = false;
        book.gameObject.AddComponent<AudioSource>();
        book.rov.image.sprite = book.vitalityFade;
        book.rol.image.sprite = book.lifeFade;
        book.vob.image.sprite = book.vialFade;
        book.eol.image.sprite = book.elixirFade;
        var buttons = Add<Buttons>("Buttons");
        // The switch starts on soundOff, the sprite the tests see while music plays.
        buttons.soundSwitch.image.sprite = buttons.soundOff;
        Add<Calculator>("Calculator");
    }

    static void BuildCredits()
    {
        var credits = Add<Credits>("Credits");
        credits.thanksText.SetActive(false);
        credits.aboutText.SetActive(false);
        var audio = Add<AudioSource>("AudioControl");
        audio.volume = 0;
        audio.gameObject.AddComponent<AudioControl>();
    }

    // Fills the public fields as a scene file would: each with an object named after the field,
    // and each sprite with a blank placeholder of that name.
    static T Add<T>(string name) where T : Component
    {
        var component = new GameObject(name).AddComponent<T>();
        // GetFields with no flags returns public fields only.
        foreach (var field in typeof(T).GetFields())
        {
            // A placeholder sprite carries its field's name, which is what Screen and the tests
            // read to tell an icon's state.
            if (field.FieldType == typeof(Sprite)) field.SetValue(component, new Sprite { name = field.Name });
            else if (field.FieldType == typeof(GameObject)) field.SetValue(component, new GameObject(field.Name));
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
            {
                // Each component field gets its own active object named after the field, so Find
                // and Screen reach it; a button also gets an Image, since its sprite is read
                // through that.
                var part = new GameObject(field.Name).AddComponent(field.FieldType);
                if (part is Button button) button.image = part.gameObject.AddComponent<Image>();
                field.SetValue(component, part);
            }
        }
        return component;
    }
}
