// Stand-in for the Unity engine: animation, rendering and sound parts that only keep their state
// (nothing is drawn or heard), input, screen, application and saved preferences.
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>Keeps its parameters and layer weights; no animation plays.</summary>
    public class Animator : Behaviour {
        public readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
        public readonly SortedDictionary<int, float> layerWeights = new SortedDictionary<int, float>();

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
    }

    public class Material {
        public Vector2 mainTextureOffset;

        /// <summary>The one texture of this stand-in is "_MainTex".</summary>
        public void SetTextureOffset(string name, Vector2 value) => mainTextureOffset = value;
    }

    public class Renderer : Component {
        Material own;
        public int sortingOrder;

        /// <summary>This renderer's own material.</summary>
        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Renderer {
    }

    public class AudioClip : Object {
    }

    /// <summary>No sound device: the clips given to PlayOneShot are kept for the host to show.</summary>
    public class AudioSource : Behaviour {
        public float volume = 1f;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public enum KeyCode {
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input {
        /// <summary>True in the one frame in which the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public struct Resolution {
        public int width, height;
    }

    /// <summary>The host sets the display's resolution and the window's starting size.</summary>
    public static class Screen {
        public static Resolution currentResolution;
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Kept in memory for the run; a missing key, or one saved as another type, reads 0 or "".</summary>
    public static class PlayerPrefs {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
    }
}
