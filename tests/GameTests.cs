using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the example's own scenes through the engine stand-in, whose state is global; the tests of
/// this one class run one at a time.
/// </summary>
public class GameTests
{
    private static readonly string[] panels = { "Options", "Controls", "About" };

    public GameTests() => Host.Start();

    [Theory]
    [InlineData("pt-BR", "Jogar", "Controles", "Truque Mental")]
    [InlineData("es-ES", "Comenzar", "Controles", "Truco Mental")]
    [InlineData("de-DE", "Play", "Controls", "Mind Trick")]
    public void MenuSpeaksTheSystemLanguage(string culture, string start, string controls, string mindTrick)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Host.Start();
        Assert.Equal(start, Label("StartButton"));
        Assert.Equal(controls, Label("ControlsButton"));
        // These two labels are checked against LanguageScript's own static strings rather than
        // literals.
        Assert.Equal(LanguageScript.aboutButton, Label("AboutButton"));
        Assert.Equal(LanguageScript.optionButton, Label("OptionsButton"));
        Frame("Controls");
        Assert.Equal(mindTrick, Label("MindTrick"));
        Frame("Options");
        Assert.Equal("Audio", Label("Music"));
        Assert.True(Playing("menuTrack"));
    }

    [Fact]
    public void MenuButtonsShowOnePanelAtATimeWithAClick()
    {
        foreach (string panel in panels)
        {
            // A click shows up as the printed line of a cloned buttonClick source.
            Assert.Contains("buttonClick(Clone): sound played", Frame(panel));
            Assert.Equal(new[] { panel }, panels.Where(Shown));
        }
        Assert.Contains("buttonClick(Clone): sound played", Frame("Back"));
        Assert.DoesNotContain(panels, Shown);
    }

    [Fact]
    public void SlidersSetTheMixerInDecibels()
    {
        Frame("Options");
        // One line sets all three sliders in the same frame, each followed by its level;
        // Assert.Equal with precision 2 compares to two decimals.
        Frame("Master 0.5 Music 1 Sfx 0");
        Assert.Equal(-12.04, Mixer("masterVolume"), 2);
        Assert.Equal(0, Mixer("musicVolume"), 2);
        Assert.Equal(-120, Mixer("sfxVolume"), 2);
    }

    [Fact]
    public void PlayLoadsTheBattleAndKeepsTheLanguage()
    {
        LanguageScript language = LanguageScript.INSTANCE;
        Frame("Play");
        Assert.Null(GameObject.Find("Menu"));
        Assert.True(Playing("battleTrack"));
        // The scene load keeps the menu's LanguageScript alive, and it is still the singleton.
        Assert.Same(language, LanguageScript.INSTANCE);
        Assert.True((bool)language);
    }

    [Fact]
    public void RoundHarmsTheSkillThatLoses()
    {
        Frame("Play");
        Frame("A");
        Assert.True(Shown("Player1 Ready") && !Shown("Player1 Waiting"));
        Assert.True(Shown("Player2 Waiting") && !Shown("Player2 Ready"));
        // Player1 chose A in the frame before, and L completes the round: Player1's HP drops from
        // 20 to 16, so its bar fills 16/20 = 0.8, each mana bar shows 39/40 = 0.975, and both
        // players wait again.
        Frame("L");
        Assert.Equal(16, Find<PlayerController>("Player1").getCurrentHp());
        Assert.Equal(16, Find<HpBarController>("Player1 HP").getPoints());
        Assert.Equal(0.8, Find<Image>("Player1 HP").fillAmount, 3);
        Assert.Equal(1, Find<Image>("Player2 HP").fillAmount, 3);
        Assert.Equal(0.975, Find<Image>("Player1 Mana").fillAmount, 3);
        Assert.Equal(0.975, Find<Image>("Player2 Mana").fillAmount, 3);
        Assert.Equal("MindTrick", Animation("Player1"));
        Assert.Equal("Flinch", Animation("Player2"));
        Assert.True(Shown("Player1 Waiting") && Shown("Player2 Waiting"));
        Assert.False(Shown("Player1 Ready") || Shown("Player2 Ready"));

        // A against J leaves both HP unchanged, Q against J takes Player2 from 20 to 5, and Q
        // against O takes Player1 from 16 to 1.
        Frame("A J");
        Assert.Equal(16, Find<PlayerController>("Player1").getCurrentHp());
        Assert.Equal(20, Find<PlayerController>("Player2").getCurrentHp());
        Frame("Q J");
        Assert.Equal(5, Find<PlayerController>("Player2").getCurrentHp());
        Frame("Q O");
        Assert.Equal(1, Find<PlayerController>("Player1").getCurrentHp());
        Assert.Equal(5, Find<PlayerController>("Player2").getCurrentHp());
    }

    [Fact]
    public void ManaCapShrinksByQuarters()
    {
        Frame("Play");
        Frame("Q U");
        Assert.Equal(28, Find<ManaBarController>("Player1 Mana").getPoints());
        Frame("W I");
        Assert.Equal(16, Find<ManaBarController>("Player1 Mana").getPoints());
        // Sixteen of the 40 maximum gives a fill of 16/40 = 0.4.
        Assert.Equal(0.4, Find<Image>("Player1 Mana").fillAmount, 3);
        for (int round = 0; round < 4; round++)
            Frame("A J");
        Assert.Equal(10, Find<ManaBarController>("Player1 Mana").getPoints());
        // With 10 mana left, Player1's Q is not taken, so Player1 still waits while Player2 is
        // ready.
        Frame("Q L");
        Assert.True(Shown("Player1 Waiting") && Shown("Player2 Ready"));
    }

    [Fact]
    public void BattleEndsWithTheWinnerAndReturnsToTheMenu()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
        Host.Start();
        LanguageScript language = LanguageScript.INSTANCE;
        Frame("Play");
        // Two rounds of Q against J take Player2 from 20 to 5 and then below zero, and the Spanish
        // culture picks Player1WinsSpanish.
        Frame("Q J");
        Frame("Q J");
        Assert.Equal("Player1WinsSpanish", Find<SpriteRenderer>("WinMessage").sprite.name);
        Frame("A L");
        Assert.Equal("Win", Animation("Player1"));
        Assert.Equal("Lose", Animation("Player2"));
        Assert.Equal(20, Find<PlayerController>("Player1").getCurrentHp());
        Assert.Null(GameObject.Find("Menu"));
        // The sleep outlasts a real-time wait; a scene load requested during a frame takes place
        // only at the start of the next RunFrame, so the menu is back only after the second empty
        // frame.
        Thread.Sleep(3100);
        Frame("");
        Frame("");
        Assert.NotNull(GameObject.Find("Menu"));
        Assert.Same(language, LanguageScript.INSTANCE);
        Assert.Same(language.gameObject, GameObject.Find("LanguageScript"));
    }

    [Theory]
    [InlineData("A J", true)]
    [InlineData("S K", false)]
    public void ComboChainPlaysTheEasterEgg(string thirdRound, bool plays)
    {
        Frame("Play");
        foreach (string round in new[] { "W I", "Q U", thirdRound })
            Frame(round);
        Frame("E");
        Assert.Equal(plays, Playing("macarenaTrack"));
        Assert.Equal(plays, Animation("Player1") == "Macarena");
        Frame("O");
        Assert.Equal(20, Find<PlayerController>("Player1").getCurrentHp());
    }

    /// <summary>Runs one frame of the example's own input and returns what it printed.</summary>
    private static string Frame(string line)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        // The finally restores the console even if the frame throws, so later output is not lost.
        try
        {
            Host.Frame(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    private static bool Shown(string name) => GameObject.Find(name) != null;

    private static string Label(string name) => Find<Text>(name).text;

    private static string Animation(string player) => Find<Animator>(player).lastState;

    private static bool Playing(string sound) => GameObject.Find(sound + "(Clone)")?.GetComponent<AudioSource>().isPlaying == true;

    /// <summary>
    /// NaN when the mixer never received that parameter, which fails any equality check.
    /// </summary>
    private static float Mixer(string name) => Host.mixer.GetFloat(name, out float value) ? value : float.NaN;
}
