using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestesRua : Jogo {
    [Fact]
    public void BreathAtZeroEndsTheRunAndTheNextRunIsHitAgain() {
        Rua();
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
    public void TrafficSpawnsCarsUnderTheRoadAtItsSpawnPointsRarelyRepeatingOne() {
        New();
        Engine.Load("MoscouPt1");
        Find("Player").SetActive(false);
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
        Assert.InRange(carros.Zip(carros.Skip(1)).Count(p => p.First == p.Second) / (carros.Count - 1.0), 0.0, 0.2);
    }
}
