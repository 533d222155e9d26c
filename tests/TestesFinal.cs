using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestesFinal : Jogo {
    [Fact]
    public void LuzhnikiShowsTheVictoryAndHidesTheGameAfterTwelveSeconds() {
        New();
        PlayerPrefs.SetInt("folegoPlayer", 100);
        Engine.Load("MoscouPt2");
        Find("RandomMoscou").SetActive(false);
        Engine.Run(11.9f);
        Assert.Equal((false, true), (Find("zerou").activeSelf, Find("jogo").activeSelf));
        Engine.Run(0.2f);
        Assert.Equal((true, false), (Find("zerou").activeSelf, Find("jogo").activeSelf));
    }
}
