// The host's part of Unity: it registers the scenes, loads Menu, passes on the clicks, slider moves,
// keys and waits typed on standard input, and prints what changed after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state is held in static fields: Main drives the engine, Do turns one typed line into one
/// engine action, and Show prints only what differs from its last print.
/// </summary>
public static class Program {
    /// <summary>
    /// Maps a slider command name to the method that is invoked after the slider's value is set, as
    /// if a button were clicked.
    /// </summary>
    static readonly Dictionary<string, string> sliders = new Dictionary<string, string> { ["opTrilha"] = "SetarVolumeTrilha", ["opEfeitos"] = "SetarVolumeEfeitos" };
    /// <summary>
    /// Holds the last printed line for each key: each GameObject, plus typeof(Screen) for the
    /// header.
    /// </summary>
    static Dictionary<object, string> shown = new Dictionary<object, string>();
    static string shownScene;

    public static void Main(string[] args) {
        // The optional argument is WIDTHxHEIGHT, as in "1280x720"; without an x, size[1] throws.
        var size = (args.Length > 0 ? args[0] : "1920x1080").Split('x');
        Screen.currentResolution = new Resolution { width = int.Parse(size[0]), height = int.Parse(size[1]) };
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, false);
        Scenes.Register();
        Engine.Load("Menu");
        Show();
        string line;
        // Stops at the end of input, or once Application.Quit has set Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            // An empty line splits into no words, which Do rejects, so it is reported as unknown.
            if (!Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) Console.WriteLine("unknown command: " + line);
            Show();
        }
    }

    static bool Do(string[] words) {
        float value = 0f;
        // Parses with the invariant culture, so "0.5" reads the same in any locale.
        bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        // Key names are checked first, so they never reach the method search.
        if (words.Length == 1 && Enum.GetNames(typeof(KeyCode)).Contains(words[0])) {
            Engine.Press(Enum.Parse<KeyCode>(words[0]));
            return true;
        }
        // "wait 2" runs Math.Round(2 / deltaTime) frames, which is 120 at 1/60.
        if (number && words[0] == "wait") {
            Engine.Run(value);
            return true;
        }
        // Null when no active object has that name, for example while the options panel is hidden;
        // the two-word command then fails the length check.
        var slider = number && sliders.ContainsKey(words[0]) ? Engine.objects.FirstOrDefault(o => o.name == words[0] && o.activeInHierarchy)?.GetComponent<Slider>() : null;
        if (slider != null) {
            slider.value = value;
            // The command becomes the handler's name, so the search below calls it.
            words = new[] { sliders[words[0]] };
        }
        if (words.Length != 1) return false;
        // Finds the first active behaviour, in object then component order, whose own type
        // declares a public parameterless method of that name; inherited methods are skipped.
        var button = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Select(b => (b, m: b.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
            .FirstOrDefault(t => t.m != null);
        if (button.m == null) return false;
        button.m.Invoke(button.b, null);
        // Runs one frame, so the click's effects, including a pending scene load, appear in the
        // next print.
        Engine.Frame();
        return true;
    }

    /// <summary>Prints the scene, the screen and each active object whose line changed, the objects that
    /// went, and the clips played since the last print.</summary>
    static void Show() {
        // A new scene prints everything afresh, and the old scene's objects are not listed as
        // gone.
        if (Engine.sceneName != shownScene) shown.Clear();
        shownScene = Engine.sceneName;
        var now = new Dictionary<object, string> { [typeof(Screen)] = $"scene {Engine.sceneName}, screen {Screen.width}x{Screen.height}, fullscreen {Screen.fullScreen}" };
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) now[o] = Describe(o);
        foreach (var (key, text) in now) {
            if (!shown.TryGetValue(key, out var old) || old != text) Console.WriteLine(text);
        }
        // Destroyed and deactivated objects both print here. The typeof(Screen) key is always in
        // now, so only GameObject keys reach the cast.
        foreach (var gone in shown.Keys.Where(k => !now.ContainsKey(k))) Console.WriteLine("- " + Path((GameObject)gone));
        // Clearing played makes each clip print only once.
        foreach (var source in Engine.objects.SelectMany(o => o.GetComponents<AudioSource>()).Where(s => s.played.Count > 0)) {
            Console.WriteLine($"{Path(source.gameObject)} plays {string.Join(", ", source.played.Select(c => c.name))}");
            source.played.Clear();
        }
        shown = now;
    }

    static string Describe(GameObject o) {
        var line = new StringBuilder($"{Path(o)} at {o.transform.position} scale {o.transform.localScale}");
        foreach (var part in o.GetComponents<Component>()) {
            // SpriteRenderer is a Renderer, so its arm must come before Renderer's. A plain
            // Transform matches no arm.
            line.Append(part switch {
                Text t => $" | text \"{t.text}\"",
                AudioSource a => $" | volume {a.volume.ToString("0.###", CultureInfo.InvariantCulture)}",
                CanvasScaler c => $" | reference resolution {c.referenceResolution}",
                RectTransform r => $" | anchored {r.anchoredPosition}",
                SpriteRenderer s => $" | sorting order {s.sortingOrder}",
                Renderer r => $" | texture offset {r.material.mainTextureOffset}",
                BoxCollider2D b => $" | box offset {b.offset} size {b.size}{(b.enabled ? "" : " disabled")}",
                Rigidbody2D r => $" | velocity {r.velocity}",
                Animator a => $" | {string.Join(" ", a.bools.Select(p => p.Key + "=" + p.Value))} layer weights {string.Join(" ", a.layerWeights.Select(p => p.Key + "=" + p.Value))}",
                _ => ""
            });
        }
        return line.ToString();
    }

    static string Path(GameObject o) => o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
}
