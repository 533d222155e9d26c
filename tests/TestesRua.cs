/*
 * Tests for the first street stage: layout, lane changes, jump and slide, breath from hits and
 * food, game over, the metro checkpoint, traffic, scrolling scenery and the minimap. Most tests
 * start from Rua and use Meet to put a thing on the runner and read the breath text two frames
 * later. Breath and the hit flash carry across Meet calls within a test, so some tests wait
 * between hits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestesRua : Jogo {
    [Fact]
    public void TheStageLaysOutForTheSavedResolutionAndVolumes() {
        New();
        PlayerPrefs.SetString("resolucao", "1366x768");
        PlayerPrefs.SetFloat("volumeTrilha", 0.3f);
        PlayerPrefs.SetFloat("volumeEfeitos", 0.6f);
        Engine.Load("MoscouPt1");
        Assert.Equal(new Vector3(0.7124466f, 0.7133272f, 1f), Find("child").transform.localScale);
        Assert.Equal(new Vector2(1366f, 768f), Part<CanvasScaler>("Canvas").referenceResolution);
        // The saved music volume goes only to trilha, and the effects volume goes to each of the
        // three other sources.
        Assert.Equal(new[] { 0.3f, 0.6f, 0.6f, 0.6f }, new[] { "trilha", "efeitos", "player", "playerEfeitos" }.Select(s => Part<AudioSource>(s).volume));
    }

    [Fact]
    public void ArrowsChangeLaneWithinTheThreeLanes() {
        Rua();
        var estrada = Part<BoxCollider2D>("asfalto");
        var sprite = Part<SpriteRenderer>("Player");
        Engine.Press(KeyCode.RightArrow);
        Engine.Frame();
        Assert.Equal((1, 3), (Player.posNoAsfalto, sprite.sortingOrder));
        Engine.Press(KeyCode.RightArrow);
        Engine.Press(KeyCode.RightArrow);
        // Three right presses end on lane 2, so the lane stays within the three lanes, yet each
        // press plays trocarFaixa.
        Engine.Run(2f);
        Assert.Equal((2, 3), (Player.posNoAsfalto, sprite.sortingOrder));
        Assert.Equal(0.04290525f, estrada.offset.y, 3);
        Assert.Equal(0.0858105f, estrada.size.y, 3);
        Assert.Equal("trocarFaixa, trocarFaixa, trocarFaixa", Clips("playerEfeitos"));

        for (int i = 0; i < 3; i++) Engine.Press(KeyCode.LeftArrow);
        Engine.Run(2f);
        Assert.Equal((0, 1), (Player.posNoAsfalto, sprite.sortingOrder));
        Assert.Equal(0.5351421f, estrada.offset.y, 3);
        Assert.Equal(1.070284f, estrada.size.y, 3);

        // With the runner lifted 2 units off the road, a right press leaves the lane unchanged.
        Find("Player").transform.position += new Vector3(0f, 2f, 0f);
        Engine.Press(KeyCode.RightArrow);
        Assert.Equal(0, Player.posNoAsfalto);
    }

    [Fact]
    public void UpArrowJumpsFromTheRoadButNotWhileSlidingAndNoSlideMidJump() {
        Rua();
        var corpo = Part<Rigidbody2D>("Player");
        var runner = Find("Player").transform;
        Engine.Press(KeyCode.DownArrow);
        Engine.Press(KeyCode.UpArrow);
        Assert.Equal(0f, corpo.velocity.y);
        // Run(1.1f) outlasts the one-second slide, so the later jump checks are not blocked by it.
        Engine.Run(1.1f);
        runner.position += new Vector3(0f, 2f, 0f);
        Engine.Press(KeyCode.UpArrow);
        Assert.Equal(0f, corpo.velocity.y);
        runner.position -= new Vector3(0f, 2f, 0f);
        // This call only clears the clips played so far, so the last assertion sees just the jump.
        Clips("playerEfeitos");

        Engine.Press(KeyCode.UpArrow);
        // A jump sets the vertical velocity to 4 at once, with no frame needed, and a slide
        // pressed mid-jump leaves escorregou false.
        Assert.Equal(4f, corpo.velocity.y, 3);
        Engine.Press(KeyCode.DownArrow);
        Assert.False(Part<Animator>("Player").GetBool("escorregou"));
        Assert.Equal("pular", Clips("playerEfeitos"));
    }

    [Fact]
    public void DownArrowSlidesForOneSecond() {
        Rua();
        var animator = Part<Animator>("Player");
        Engine.Press(KeyCode.DownArrow);
        Assert.Equal("escorregar", Clips("playerEfeitos"));
        Engine.Run(0.9f);
        Assert.True(animator.GetBool("escorregou"));
        Engine.Run(0.2f);
        Assert.False(animator.GetBool("escorregou"));
    }

    [Fact]
    public void HitsCostBreathAndTheFlashLetsNoSecondHitCount() {
        Rua();
        var animator = Part<Animator>("Player");
        // A car costs 40 of 100 and sets animator layer 1 to full weight. A second car met during
        // that flash costs nothing, and only the two counted hits play tocar.
        Assert.Equal("60/100", Meet(Carro()));
        Assert.Equal(1f, animator.layerWeights[1]);
        Assert.Equal("60/100", Meet(Carro(1)));
        Engine.Run(0.8f);
        Assert.Equal(0f, animator.layerWeights[1]);
        Assert.Equal("40/100", Meet(Find("barreira")));
        Assert.Equal("tocar, tocar", Clips("playerEfeitos"));
    }

    [Fact]
    public void FoodGivesBreathBackButNeverPastAHundred() {
        Rua();
        // Each Run(1f) lets the flash end before the next hit. Traced: blini takes 60 to 75,
        // barreira to 55, chachliki to 80, a car to 40, and solyanka to 90. Blini at 90 leaves 90,
        // since 15 more would pass 100.
        Assert.Equal("60/100", Meet(Carro()));
        Assert.Equal("75/100", Meet(Object.Instantiate(Find("blini"), new Vector3(), Quaternion.identity)));
        Engine.Run(1f);
        Assert.Equal("55/100", Meet(Find("barreira")));
        Assert.Equal("80/100", Meet(Find("chachliki")));
        Engine.Run(1f);
        Assert.Equal("40/100", Meet(Carro()));
        Assert.Equal("90/100", Meet(Find("solyanka")));
        Assert.Equal("90/100", Meet(Find("blini")));
        Engine.Run(1f);
        Assert.Equal("50/100", Meet(Carro()));
        Assert.Equal("90/100", Meet(Find("kvas")));
        Engine.Run(1f);
        Assert.Equal("50/100", Meet(Carro()));
        Assert.Equal("80/100", Meet(Find("yessentuki")));
    }

    [Fact]
    public void BreathAtZeroEndsTheRunAndTheNextRunIsHitAgain() {
        Rua();
        // Cars take breath from 100 to 60 and then to 20, and the third hit loads GameOver. Going
        // back through the menu and starting again restores full breath, so the next car leaves
        // 60.
        Meet(Carro());
        Engine.Run(1f);
        Assert.Equal("20/100", Meet(Carro()));
        Engine.Run(1f);
        Meet(Carro());
        Assert.Equal("GameOver", Engine.sceneName);

        Part<TrocaCena>("TrocaCena").Menuprincipal();
        Engine.Frame();
        Part<ControleMenu>("ControleMenu").ComecarJogo();
        Engine.Frame();
        Assert.Equal("60/100", Meet(Carro()));
    }

    [Fact]
    public void TheMetroCheckpointCarriesTheBreathIntoTheFinalStage() {
        Rua();
        Assert.Equal("60/100", Meet(Carro()));
        // The checkpoint loads Metro; after the 4.1 s cutscene and one more Frame, the final stage
        // shows the carried 60, and one car then leaves 20.
        Meet(Find("checkPointMetro"));
        Assert.Equal("Metro", Engine.sceneName);
        Engine.Run(4.1f);
        Engine.Frame();
        Assert.Equal("60/100", Part<Text>("folego").text);
        Assert.Equal("20/100", Meet(Carro()));
    }

    [Fact]
    public void TheHelicopterTriggerShowsTheHelicopters() {
        Rua();
        Meet(Find("helicoptero"));
        Assert.True(Find("Helicopteros").activeSelf);
    }

    [Fact]
    public void TrafficSpawnsCarsUnderTheRoadAtItsSpawnPointsRarelyRepeatingOne() {
        New();
        Engine.Load("MoscouPt1");
        Find("Player").SetActive(false);
        // With a quarter-second step, 4000 frames give 1000 s of traffic. The vistos set counts
        // each new child of the road once, and each must sit exactly on one of the two spawn
        // points.
        Engine.deltaTime = 0.25f;
        var estrada = Find("asfalto").transform;
        var pontos = new[] { Find("spawn1").transform.position, Find("spawn2").transform.position };
        var vistos = new HashSet<GameObject>();
        var carros = new List<string>();
        for (int i = 0; i < 4000; i++) {
            Engine.Frame();
            foreach (var carro in Engine.objects.Where(o => o.transform.parent == estrada && vistos.Add(o))) {
                Assert.Contains(carro.transform.localPosition, pontos);
                carros.Add(carro.name);
            }
        }
        Assert.InRange(carros.Count, 250, 4000);
        Assert.All(carros, c => Assert.Contains(c, new[] { "lada(Clone)", "volga(Clone)", "taxi(Clone)" }));
        // Adjacent spawned cars with equal names may make up at most a fifth of all adjacent
        // pairs.
        Assert.InRange(carros.Zip(carros.Skip(1)).Count(p => p.First == p.Second) / (carros.Count - 1.0), 0.0, 0.2);
    }

    [Fact]
    public void ACarDrivesLeftSpinsItsOwnWheelsTakesTheMarkersOrderAndGoesAfterSixSeconds() {
        Rua();
        Find("Player").SetActive(false);
        var baixo = Carro(0, -3f);
        var cima = Carro(1, -2.5f);
        // One Frame moves the lower car from x 10 to 9.8 and turns its own rodaDireita, while the
        // prefab's wheel keeps the identity rotation.
        Engine.Frame();
        Assert.Equal(9.8f, baixo.transform.position.x, 3);
        Assert.NotEqual(Quaternion.identity, baixo.transform.Find("rodaDireita").rotation);
        Assert.Equal(Quaternion.identity, Field<GameObject[]>(Part<RandomMoscou>("RandomMoscou"), "imgCarro")[0].transform.Find("rodaDireita").rotation);
        Engine.Run(1f);
        Assert.Equal((2, 4), (baixo.GetComponent<SpriteRenderer>().sortingOrder, cima.GetComponent<SpriteRenderer>().sortingOrder));
        // The first Frame plus 1 s and 4.85 s keeps the car short of six seconds, and 0.2 s more
        // takes it past; a destroyed GameObject converts to false.
        Engine.Run(4.85f);
        Assert.True(baixo);
        Engine.Run(0.2f);
        Assert.False(baixo);
    }

    [Fact]
    public void TheStreetScrollsAndDropsTheSceneryThatLeavesItReplacingEachPost() {
        New();
        Engine.Load("MoscouPt1");
        Find("Player").SetActive(false);
        Find("RandomMoscou").SetActive(false);
        var (praca, predio, barreira, poste) = (Find("containerPraca").transform, Find("predio"), Find("barreira"), Find("poste"));
        Engine.Frame();
        Assert.Equal(-0.1f, praca.position.x, 4);
        // The frames run until the poste is destroyed, at most 600; predio is gone by then, while
        // barreira is still there.
        for (int i = 0; i < 600 && poste; i++) Engine.Frame();
        Assert.False(predio);
        Assert.True(barreira);
        // Exactly one new object tagged poste appears at (10.72, -1.61) and then scrolls 0.1 per
        // frame.
        var novo = Engine.objects.Single(o => o.tag == "poste").transform;
        Assert.Equal(new Vector3(10.72f, -1.61f, 0f), novo.position);
        Engine.Frame();
        Assert.Equal(10.62f, novo.position.x, 4);
    }

    [Fact]
    public void EachBackgroundLayerScrollsItsOwnMaterialAtItsOwnSpeed() {
        Rua();
        Engine.Run(1f);
        // After one second the sky's material offset is half of the buildings' 0.061.
        Assert.Equal(0.061f * 0.5f, Part<Renderer>("ceu").material.mainTextureOffset.x, 4);
        Assert.Equal(0.061f, Part<Renderer>("predios").material.mainTextureOffset.x, 4);
    }

    [Fact]
    public void TheMinimapMarkerNearsTheObjectiveAsTheMapSlidesDown() {
        Rua();
        var (marcador, mapa) = (Part<RectTransform>("marcador"), Part<RectTransform>("mapa"));
        var antes = marcador.anchoredPosition.x;
        Engine.Frame();
        // One Frame must increase the marker's x and move the map's anchored y to -1.6.
        Assert.InRange(marcador.anchoredPosition.x, antes + 0.001f, 200f);
        Assert.Equal(-1.6f, mapa.anchoredPosition.y, 4);
    }
}
