// Stand-in for the Unity engine: input, animation, sprites, sound, colours, maths, the system's
// language and real-time waits, as far as the scripts in src/ call them.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Only twelve keys exist here, whereas Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode { A, S, D, Q, W, E, J, K, L, U, I, O }

    public static class Input
    {
        internal static KeyCode[] keysDown = new KeyCode[0];

        /// <summary>True in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => Array.IndexOf(keysDown, key) >= 0;
    }

    public class Animator : Component
    {
        /// <summary>The state played last.</summary>
        public string lastState { get; private set; }

        public void Play(string stateName)
        {
            lastState = stateName;
            PlayerLoop.Show(gameObject.name, "plays " + stateName);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        private Sprite shown;

        public Sprite sprite
        {
            get => shown;
            set
            {
                shown = value;
                PlayerLoop.Show(gameObject.name, "sprite " + value.name);
            }
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying never turns false here; in Unity it does once the clip ends or the source
            // stops.
            isPlaying = true;
            PlayerLoop.Show(gameObject.name, "sound played");
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f);
        public static Color magenta => new Color(1f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f);
        public static Color cyan => new Color(0f, 1f, 1f);

        /// <summary>From a at t = 0 to b at t = 1, t clamped to that range.</summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})");
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)Math.Log10(f);
    }

    /// <summary>
    /// Languages other than these three read as Unknown here, whereas Unity names many more, German
    /// among them.
    /// </summary>
    public enum SystemLanguage { English, Portuguese, Spanish, Unknown }

    public static class Application
    {
        /// <summary>Read from the system's UI culture.</summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "pt" => SystemLanguage.Portuguese,
            "es" => SystemLanguage.Spanish,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };
    }

    public class WaitForSecondsRealtime
    {
        private readonly DateTime until;

        public WaitForSecondsRealtime(float time) => until = DateTime.UtcNow.AddSeconds(time);

        internal bool keepWaiting => DateTime.UtcNow < until;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        private float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set
            {
                fill = value;
                PlayerLoop.Show(gameObject.name, FormattableString.Invariant($"fill {value:0.###}"));
            }
        }

        public Color color
        {
            set => PlayerLoop.Show(gameObject.name, "colour " + value);
        }
    }

    public class Text : Component
    {
        private string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                PlayerLoop.Show(gameObject.name, "text \"" + value + "\"");
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, float> values =
            new System.Collections.Generic.Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            PlayerLoop.Show(this.name, FormattableString.Invariant($"{name} {value:0.00} dB"));
            // Always true here, and GetFloat finds only values set before; Unity's SetFloat
            // returns false for a parameter that is not exposed, and its GetFloat reads any
            // exposed one.
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load takes effect at the start of the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(PlayerLoop.scenes.FindIndex(s => s.name == sceneName));
    }
}
