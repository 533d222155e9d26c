using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a display of the given size, with nothing saved.</summary>
public abstract class Jogo {
    protected static void New(int width = 1920, int height = 1080) {
        Engine.Reset();
        Engine.log = TextWriter.Null;
        Screen.currentResolution = new Resolution { width = width, height = height };
        Screen.SetResolution(width, height, false);
        Scenes.Register();
        Player.posNoAsfalto = 0;
    }

    /// <summary>MoscouPt1 with the street held still and no traffic, so that the test brings each thing to the runner.</summary>
    protected static void Rua() {
        New();
        Engine.Load("MoscouPt1");
        Part<ControleFase>("ControleFase").enabled = false;
        Find("RandomMoscou").SetActive(false);
        Engine.Frame();
    }

    protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    protected static T Part<T>(string name) => Find(name).GetComponent<T>();

    protected static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    protected static GameObject Carro(int i = 0, float y = -3f) => Object.Instantiate(Field<GameObject[]>(Part<RandomMoscou>("RandomMoscou"), "imgCarro")[i], new Vector3(10f, y, 0f), Quaternion.identity);

    /// <summary>Puts the thing on the runner and returns the breath shown after it, if the stage goes on.</summary>
    protected static string Meet(GameObject thing) {
        thing.transform.position = Find("Player").transform.position;
        Engine.Frame();
        Engine.Frame();
        return Engine.objects.FirstOrDefault(o => o.name == "folego")?.GetComponent<Text>().text;
    }

    /// <summary>The clips that the source played since the last call.</summary>
    protected static string Clips(string source) {
        var played = Part<AudioSource>(source).played;
        var names = string.Join(", ", played.Select(c => c.name));
        played.Clear();
        return names;
    }
}
