// The example host: it does the engine's part for the game. It creates the Menu and Battle scenes in
// code, as their scene files would hold them, and runs one frame for each line read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each line read is one frame; reading stops at end of input, and a blank line still runs a frame
// with no keys down.
Host.Start();
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
    Host.Frame(line);

public static class Host
{
    /// <summary>The one mixer asset, the same across scene loads.</summary>
    public static readonly AudioMixer mixer = new AudioMixer { name = "Mixer" };

    /// <summary>
    /// The same two numbers go to each PlayerController and to the maxPoints of its HP and Mana
    /// bars, so the script's maxima and the bars' scales agree.
    /// </summary>
    private const int maxHp = 20, maxMana = 40;

    /// <summary>Puts the scenes in build order, loads the menu and runs a first frame.</summary>
    public static void Start()
    {
        // Clearing first lets Start run again, as each test does, without adding the scenes twice;
        // index 0 is Menu and index 1 is Battle, which goToScene(1) below relies on.
        PlayerLoop.scenes.Clear();
        PlayerLoop.scenes.Add(("Menu", Menu));
        PlayerLoop.scenes.Add(("Battle", Battle));
        // LoadScene only records the index; the frame that follows removes the old roots, builds
        // the Menu and runs Awake, then Start and Update.
        SceneManager.LoadScene(0);
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// One frame: key names in the line go down in it, and menu words call the control shown for
    /// them, as its button or slider would.
    /// </summary>
    public static void Frame(string line)
    {
        var keys = new List<KeyCode>();
        // Find sees only active objects, so menu words work only while the Menu object is loaded
        // and shown, and slider words only while the Options panel is shown; otherwise they fall
        // through to the default case.
        MenuScript menu = GameObject.Find("Menu")?.GetComponent<MenuScript>();
        AudioVolume volume = GameObject.Find("Options")?.GetComponent<AudioVolume>();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < words.Length; i++)
        {
            float value = 0;
            // A slider word needs a next word that parses, in the invariant culture, to a number
            // from 0 to 1: "Master 0.5" sets 0.5 and the i++ below skips the "0.5", while "Master
            // 2" reports both words as skipped.
            bool slider = volume != null && i + 1 < words.Length
                && float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0 && value <= 1;
            switch (words[i])
            {
                case "Play" when menu != null: menu.goToScene(1); break;
                case "Options" when menu != null: menu.popUpOptions(); break;
                case "Controls" when menu != null: menu.popUpControls(); break;
                case "About" when menu != null: menu.popUpAbout(); break;
                case "Back" when menu != null: menu.popUpBack(); break;
                case "Master" when slider: volume.SetMasterVolume(value); i++; break;
                case "Music" when slider: volume.SetMusicVolume(value); i++; break;
                case "Sfx" when slider: volume.SetSfxVolume(value); i++; break;
                default:
                    // IsDefined with a string matches enum names exactly, so "a" or a number is
                    // skipped rather than read as a key.
                    if (Enum.IsDefined(typeof(KeyCode), words[i]))
                        keys.Add(Enum.Parse<KeyCode>(words[i]));
                    else
                        Console.WriteLine(words[i] + ": not a key, nor a control shown here; skipped");
                    break;
            }
        }
        // Every key named in one line goes down in the same frame, so "A J" gives both players a
        // key at once.
        PlayerLoop.RunFrame(keys.ToArray());
    }

    private static void Menu()
    {
        new GameObject("LanguageScript").AddComponent<LanguageScript>();
        GameObject sounds = Sounds();
        GameObject menu = Labels(new GameObject("Menu"), "StartButton", "ControlsButton", "AboutButton", "OptionsButton");
        GameObject options = Labels(new GameObject("Options"), "Music", "SFX");
        options.AddComponent<AudioVolume>().masterMixer = mixer;
        GameObject controls = Labels(new GameObject("Controls"), PlayerController.skillNames.Take(6).ToArray());
        GameObject about = new GameObject("About");
        // The panels start hidden, so Find cannot reach them, or the labels and AudioVolume inside
        // them, until a button shows them.
        foreach (GameObject panel in new[] { options, controls, about })
            panel.SetActive(false);
        Set(menu.AddComponent<MenuScript>(), ("optionCanvas", options), ("controlCanvas", controls),
            ("aboutCanvas", about), ("soundManager", sounds));
    }

    private static void Battle()
    {
        GameObject sounds = Sounds();
        // The six keys pair in order with atk1, atk2, atk3, combo1, combo2 and combo3.
        GameObject player1 = Player("Player1", KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.Q, KeyCode.W, KeyCode.E);
        GameObject player2 = Player("Player2", KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.U, KeyCode.I, KeyCode.O);
        var winMessage = new GameObject("WinMessage");
        winMessage.AddComponent<SpriteRenderer>();
        string[] languages = { "Portuguese", "English", "Spanish" };
        // Six sprites, Player1's first: indices 0 to 2 are Player1Wins in Portuguese, English and
        // Spanish, and 3 to 5 the same for Player2.
        Sprite[] winMessages = new[] { "Player1", "Player2" }
            .SelectMany(player => languages.Select(language => new Sprite { name = player + "Wins" + language })).ToArray();
        Set(new GameObject("GameController").AddComponent<GameController>(), ("player1", player1), ("player2", player2),
            ("winMessages", winMessages), ("winMessage", winMessage), ("soundManager", sounds));
    }

    /// <summary>A SoundManager whose AudioSource fields each get an object of their own.</summary>
    private static GameObject Sounds()
    {
        var holder = new GameObject("SoundManager");
        SoundManager sounds = holder.AddComponent<SoundManager>();
        // Every private instance field that SoundManager itself declares gets a child object named
        // after the field, holding a fresh AudioSource; a field of any other type makes SetValue
        // throw.
        foreach (FieldInfo field in typeof(SoundManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            field.SetValue(sounds, new GameObject(field.Name, holder).AddComponent<AudioSource>());
        return holder;
    }

    private static GameObject Labels(GameObject holder, params string[] tags)
    {
        foreach (string tag in tags)
            new GameObject(tag, holder) { tag = tag }.AddComponent<Text>();
        return holder;
    }

    private static GameObject Player(string name, params KeyCode[] keys)
    {
        var player = new GameObject(name);
        string[] keyFields = { "atk1", "atk2", "atk3", "combo1", "combo2", "combo3" };
        // Zip stops at the shorter list, so keys beyond six would be dropped and fewer than six
        // would leave fields unset.
        Set(player.AddComponent<PlayerController>(), keyFields.Zip(keys, (field, key) => (field, (object)key))
            .Append(("maxHp", maxHp)).Append(("maxMana", maxMana)).ToArray());
        player.AddComponent<Animator>();
        new GameObject(name + " Ready", player) { tag = "Ready" }.AddComponent<SpriteRenderer>();
        new GameObject(name + " Waiting", player) { tag = "Waiting" }.AddComponent<SpriteRenderer>();
        Bar<HpBarController>(new GameObject(name + " HP", player), maxHp);
        Bar<ManaBarController>(new GameObject(name + " Mana", player), maxMana);
        return player;
    }

    private static void Bar<T>(GameObject bar, float maxPoints) where T : MonoBehaviour, new() =>
        Set(bar.AddComponent<T>(), ("maxPoints", maxPoints), ("currentBar", bar.AddComponent<Image>()));

    /// <summary>Sets a script's [SerializeField] fields, as a scene file would.</summary>
    private static void Set<T>(T script, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
