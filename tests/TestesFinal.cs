/*
 * Tests for the scenes after the street stage: the Metro cutscene and its timed switch, the final
 * stage's timed victory, and the results screen's layout, saved settings and way back to the menu.
 * Each test starts over with New, so no saved value or scene carries over from another test. A
 * scene asked for with LoadScene only shows in Engine.sceneName after a later Frame or Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestesFinal : Jogo {
    [Fact]
    public void TheMetroCutsceneLoadsTheFinalStageAfterFourSeconds() {
        New();
        Engine.Load("Metro");
        // Run(3.9f) and then Run(0.2f) bracket the four-second switch: at 3.9 s the scene must
        // still be Metro, and by 4.1 s it must be MoscouPt2.
        Engine.Run(3.9f);
        Assert.Equal("Metro", Engine.sceneName);
        Engine.Run(0.2f);
        Assert.Equal("MoscouPt2", Engine.sceneName);
    }

    [Fact]
    public void TheTrainOpensTheOneTurnstileThatItsGreenArrowMarksAndMovesRight() {
        New();
        Engine.Load("Metro");
        Engine.Frame();
        int aberta = Enumerable.Range(0, 3).Single(i => Find("setaVerde" + i).activeSelf);
        // Each turnstile's collider is enabled exactly when its index differs from the one shown
        // green arrow, so only the marked turnstile has no enabled collider.
        Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(i != aberta, Part<BoxCollider2D>("catraca" + i).enabled));
        Assert.Equal(-9.9f, Find("trem").transform.position.x, 4);
    }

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

    [Fact]
    public void TheResultsScreenAppliesTheSavedLayoutFullscreenAndMusic() {
        New();
        PlayerPrefs.SetString("resolucao", "1024x768");
        PlayerPrefs.SetString("fullscreen", "True");
        PlayerPrefs.SetFloat("volumeTrilha", 0.3f);
        Engine.Load("GameOver");
        Assert.Equal(new Vector3(0.5359226f, 0.7131313f, 1f), Find("child").transform.localScale);
        Assert.Equal(new Vector2(1024f, 768f), Part<CanvasScaler>("Canvas").referenceResolution);
        Assert.Equal((true, 0.3f), (Screen.fullScreen, Part<AudioSource>("trilha").volume));

        // The second half starts fresh with no saved fullscreen, so loading the screen turns off a
        // fullscreen that was on.
        New();
        Screen.fullScreen = true;
        Engine.Load("GameOver");
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void TheResultsScreenGoesBackToTheMenu() {
        New();
        Engine.Load("GameOver");
        Part<TrocaCena>("TrocaCena").Menuprincipal();
        Engine.Frame();
        Assert.Equal("Menu", Engine.sceneName);
    }
}
