// The host's part of loading a scene: each scene of the game built from placeholder objects (no art,
// and a named AudioClip for each sound), its serialized fields set by name as Unity's loading does.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while Wake is held off, so Awake reaches behaviours only
/// after the whole scene exists and Add has set their fields.
/// </summary>
public static class Scenes {
    /// <summary>The build settings' list of scenes.</summary>
    public static void Register() {
        Engine.scenes["Menu"] = Menu;
        // MoscouPt1 and MoscouPt2 share Rua and differ only in faseFinal.
        Engine.scenes["MoscouPt1"] = () => Rua(false);
        Engine.scenes["Metro"] = Metro;
        Engine.scenes["MoscouPt2"] = () => Rua(true);
        Engine.scenes["GameOver"] = GameOver;
    }

    static void Menu() {
        // Builds a canvas scaled against 1920x1080, with one RectTransform child that holds the UI
        // panels.
        var (escala, child) = Canvas();
        var menu = Obj("Menu", child);
        var opcoes = Panel("OpcoesUI", child);
        // The two sources sit at the root, outside the canvas.
        var trilha = Obj("trilha").AddComponent<AudioSource>();
        var efeitos = Obj("efeitos").AddComponent<AudioSource>();
        // Each pair names a ControleMenu field. The sliders start at 1 and their texts at "100%",
        // so both show full volume at the start.
        Add<ControleMenu>(Obj("ControleMenu"), "child", child.transform, "escalaCanvas", escala,
            "creditos", Panel("creditos", child), "Historia", Panel("Historia", child), "Historia2", Panel("Historia2", child),
            "guia", Panel("guia", child), "Menu", menu, "OpcoesUI", opcoes, "btnsUI", Obj("btnsUI", menu),
            "opTrilha", Add<Slider>(Obj("opTrilha", opcoes), "value", 1f), "opEfeitos", Add<Slider>(Obj("opEfeitos", opcoes), "value", 1f),
            "tgTelaCheia", Obj("tgTelaCheia", opcoes).AddComponent<Toggle>(),
            "txtsPorcenEfeitos", Add<Text>(Obj("txtsPorcenEfeitos", opcoes), "text", "100%"),
            "txtsPorcenTrilha", Add<Text>(Obj("txtsPorcenTrilha", opcoes), "text", "100%"),
            "trilha", trilha, "efeitos", efeitos, "clique", Clip("clique"));
    }

    /// <summary>The street stages. The runner's feet touch the road in every lane; cars, things and posts
    /// come from the right along the runner's row.</summary>
    static void Rua(bool faseFinal) {
        var (escala, child) = Canvas();
        // Five clips in this order; each name is what the host prints when that clip plays.
        Add<ControleUI>(Obj("ControleUI"), "child", child.transform, "escalaCanvas", escala,
            "sfx", new[] { Clip("sfx0"), Clip("escorregar"), Clip("pular"), Clip("trocarFaixa"), Clip("tocar") },
            "trilha", Source("trilha"), "efeitos", Source("efeitos"), "player", Source("player"), "playerEfeitos", Source("playerEfeitos"));
        var jogo = Obj("jogo");
        // The road is on layer 8, the only bit set in the Player's LayerMask 1 << 8 below.
        var asfalto = Obj("asfalto", jogo, 0f, -4f, "asfalto", 8);
        // Taking the offset as the box's centre, the box spans y from -4 to about -2.93, that is
        // 0.535 + 0.535 above the road's origin.
        var estrada = Add<BoxCollider2D>(asfalto, "offset", new Vector2(0f, 0.5351421f), "size", new Vector2(12.8f, 1.070284f));
        var helicopteros = Panel("Helicopteros", jogo);
        // zerou sits outside jogo and starts hidden.
        var zerou = Panel("zerou", null);
        var player = Obj("Player", jogo, -5f, -3f, "Player", 10);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        Add<BoxCollider2D>(player, "size", new Vector2(1f, 2f));
        // pivo sits 0.95 below the player's centre, at world y -3.95.
        Obj("pivo", player, 0f, -0.95f);
        Add<Player>(player, "asfaltoColisor", estrada, "asfalto", (LayerMask)(1 << 8), "txtfolego", Obj("folego", child).AddComponent<Text>(),
            "Helicopteros", helicopteros, "zerou", zerou, "faseFinal", faseFinal);

        var praca = Obj("containerPraca", jogo);
        string[] coisas = { "barreira", "blini", "chachliki", "solyanka", "kvas", "yessentuki", "helicoptero", "checkPointMetro" };
        // Things line up at x = 2 + 6i (barreira at 2, kvas at 26, checkPointMetro at 44), each
        // tagged with its own name. Only barreira gets layer 11, the cars' layer. The final stage
        // stops one short, leaving out checkPointMetro.
        for (int i = 0; i < coisas.Length - (faseFinal ? 1 : 0); i++) Obj(coisas[i], praca, 2f + 6f * i, -3f, coisas[i], i == 0 ? 11 : 0).AddComponent<BoxCollider2D>();
        Add<BoxCollider2D>(Obj("predio", praca, 0f, 2f, "cenario"), "size", new Vector2(2f, 3f));
        // The post template leaves the scene list before its collider and ParallaxPoste are added,
        // so only its copies run.
        var poste = Prefab(Obj("poste", null, 0f, 0f, "poste"));
        Add<BoxCollider2D>(poste, "size", new Vector2(0.3f, 3f));
        poste.AddComponent<ParallaxPoste>();
        // One copy starts in the scene; the rename drops the "(Clone)" that Instantiate appends.
        UnityEngine.Object.Instantiate(poste, new Vector3(10.72f, -1.61f, 0f), Quaternion.identity).name = "poste";
        var area = Obj("ControleFase", jogo);
        Add<BoxCollider2D>(area, "size", new Vector2(24f, 12f));
        Add<ControleFase>(area, "poste", poste, "containerPraca", praca.transform, "velocidadePraca", 0.1f);

        var transito = Obj("RandomMoscou", jogo);
        Add<RandomMoscou>(transito, "imgCarro", new[] { Carro("lada"), Carro("volga"), Carro("taxi") },
            "posSpawnCarro", new[] { Obj("spawn1", transito, 12f, 1f).transform, Obj("spawn2", transito, 12f, 1.5f).transform });
        Add<BoxCollider2D>(Obj("colisaoPos1", jogo, 8f, -3.3f, "colisaoPos1"), "size", new Vector2(1f, 0.4f));
        Add<BoxCollider2D>(Obj("colisaoPos2", jogo, 8f, -2.2f, "colisaoPos2"), "size", new Vector2(1f, 0.4f));
        Add<Parallax>(Obj("ceu", jogo, 0f, 3f).AddComponent<Renderer>().gameObject, "speed", 0.5f);
        Add<Parallax>(Obj("predios", jogo, 0f, 1f).AddComponent<Renderer>().gameObject, "speed", 1f);

        var minimap = Obj("Minimap", child);
        Add<Minimap>(minimap, "objetivos", new[] { Rect("objetivo", minimap, 200f) }, "Player", Rect("marcador", minimap, 0f), "minimap", Rect("mapa", minimap, 0f));
        // Only the final stage adds TrocaCena to the hidden zerou panel, plus a Luzhniki object.
        if (faseFinal) {
            zerou.AddComponent<TrocaCena>();
            Add<Luzhniki>(Obj("Luzhniki"), "zerou", zerou, "jogo", jogo);
        }
    }

    static void Metro() {
        Obj("ControleCutsceneMetro").AddComponent<ControleCutsceneMetro>();
        var setas = new GameObject[3];
        var catracas = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            catracas[i] = Obj("catraca" + i, null, 2f * i - 2f, -2f);
            catracas[i].AddComponent<BoxCollider2D>();
            // Each catraca holds a hidden setaVerde with the same index.
            setas[i] = Panel("setaVerde" + i, catracas[i]);
        }
        Add<CutsceneTrem>(Obj("trem", null, -10f, 0f), "Velocidadetrem", 0.1f, "setasVerdes", setas, "Catracas", catracas);
    }

    static void GameOver() {
        var (escala, child) = Canvas();
        Add<UIresultado>(Obj("UIresultado"), "child", child.transform, "escalaCanvas", escala, "trilha", Source("trilha"));
        Obj("TrocaCena").AddComponent<TrocaCena>();
    }

    static (CanvasScaler, GameObject) Canvas() {
        var canvas = Obj("Canvas");
        // rect: true makes child a RectTransform, whose anchored position the host prints.
        return (Add<CanvasScaler>(canvas, "referenceResolution", new Vector2(1920f, 1080f)), Obj("child", canvas, rect: true));
    }

    /// <summary>A car prefab: a template outside the scene, which runs only as its copies.</summary>
    static GameObject Carro(string name) {
        // Made a prefab before its wheels are added, so Obj's check keeps them out of the scene
        // too. Cars are on layer 11 and tagged carro.
        var carro = Prefab(Obj(name, null, 0f, 0f, "carro", 11));
        carro.AddComponent<SpriteRenderer>();
        Add<BoxCollider2D>(carro, "size", new Vector2(2f, 1f));
        Add<CarroPrefab>(carro, "roda", new[] { Obj("rodaDireita", carro, 0.6f, -0.4f).transform, Obj("rodaEsquerda", carro, -0.6f, -0.4f).transform });
        return carro;
    }

    static GameObject Prefab(GameObject g) {
        // Outside Engine.objects, the template gets no frames, collisions or tag lookups and is
        // not printed. It is still not marked destroyed, so it tests true and can be copied.
        Engine.objects.Remove(g);
        return g;
    }

    /// <summary>A new object at (x, y) in its parent; the child of a prefab stays out of the scene with it.</summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", int layer = 0, bool rect = false) {
        var g = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // The constructor has already added g to Engine.objects; a parent outside the scene list
        // takes it back out, so a prefab's whole tree stays out.
        if (parent != null && !Engine.objects.Contains(parent)) Engine.objects.Remove(g);
        g.tag = tag;
        g.layer = layer;
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = new Vector3(x, y, 0f);
        return g;
    }

    static GameObject Panel(string name, GameObject parent) {
        var g = Obj(name, parent);
        // An inactive object's behaviours get no Awake until SetActive(true) calls Wake.
        g.SetActive(false);
        return g;
    }

    static RectTransform Rect(string name, GameObject parent, float x) {
        var r = (RectTransform)Obj(name, parent, rect: true).transform;
        r.anchoredPosition = new Vector2(x, 0f);
        return r;
    }

    static AudioSource Source(string name) => Obj(name).AddComponent<AudioSource>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>Adds the part and sets its serialized fields, given as pairs of name and value.</summary>
    static T Add<T>(GameObject g, params object[] fields) where T : Component {
        var part = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) {
            // Reads pairs of name and value. GetField sees public and private fields of T itself,
            // but not private fields of its base types. A wrong name gives null and a
            // NullReferenceException, and a value of the wrong type makes SetValue throw
            // ArgumentException.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(part, fields[i + 1]);
        }
        return part;
    }
}
