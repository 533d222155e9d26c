/*
 * Tests for the main menu scene: how it fits the display, restores saved volumes, moves between
 * its panels, and starts or quits the game. Menu looks up the ControleMenu part again on each use,
 * so it always reaches the one in the scene currently loaded. The panel tests call the menu's
 * handler methods directly, as a button would. They then check the panels' activeSelf flags and
 * the clip names that the efeitos source played, which Clips also clears.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestesMenu : Jogo {
    static ControleMenu Menu => Part<ControleMenu>("ControleMenu");

    [Fact]
    public void FitsTheDisplayAndGivesAnUnknownSizeTheSmallestLayout() {
        New(1366, 768);
        Engine.Load("Menu");
        Assert.Equal(new Vector3(0.7124466f, 0.7133272f, 1f), Find("child").transform.localScale);
        Assert.Equal(new Vector2(1366f, 768f), Part<CanvasScaler>("Canvas").referenceResolution);
        Assert.Equal((1366, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal(("1366x768", "True"), (PlayerPrefs.GetString("resolucao"), PlayerPrefs.GetString("fullscreen")));

        // A 1234x567 display matches no known size, so the menu falls back to the 640x480 layout
        // and saves that. The screen itself keeps the display's own size.
        New(1234, 567);
        Engine.Load("Menu");
        Assert.Equal(new Vector3(0.3363227f, 0.4476778f, 1f), Find("child").transform.localScale);
        Assert.Equal(new Vector2(640f, 480f), Part<CanvasScaler>("Canvas").referenceResolution);
        Assert.Equal("640x480", PlayerPrefs.GetString("resolucao"));
        Assert.Equal((1234, 567), (Screen.width, Screen.height));
    }

    [Fact]
    public void RestoresTheSavedVolumesOnceAGameWasPlayed() {
        New();
        PlayerPrefs.SetFloat("volumeTrilha", 0.456f);
        PlayerPrefs.SetFloat("volumeEfeitos", 0.2f);
        Engine.Load("Menu");
        // Without the jogou flag, the saved 0.456 is not applied and the music stays at full
        // volume, shown as 100%.
        Assert.Equal((1f, "100%"), (Part<AudioSource>("trilha").volume, Part<Text>("txtsPorcenTrilha").text));

        PlayerPrefs.SetInt("jogou", 1);
        Engine.Load("Menu");
        // With jogou set, the 0.456 is shown rounded as 46%, while the source and the slider keep
        // the exact value.
        Assert.Equal((0.456f, 0.456f, "46%"), (Part<AudioSource>("trilha").volume, Part<Slider>("opTrilha").value, Part<Text>("txtsPorcenTrilha").text));
        Assert.Equal((0.2f, 0.2f, "20%"), (Part<AudioSource>("efeitos").volume, Part<Slider>("opEfeitos").value, Part<Text>("txtsPorcenEfeitos").text));
    }

    [Fact]
    public void TheStoryShowsEachPanelInTurnWithAClick() {
        New();
        Engine.Load("Menu");
        // Each step calls one handler and then expects the panel it left to be hidden, the next
        // one to be shown, and exactly one clique clip.
        var steps = new (System.Action click, string before, string next)[] {
            (Menu.HistoriaUI, "Menu", "Historia"), (Menu.FinalHistoriaUI, "Historia", "Historia2"), (Menu.Guia, "Historia2", "guia")
        };
        foreach (var (click, before, next) in steps) {
            click();
            Assert.False(Find(before).activeSelf);
            Assert.True(Find(next).activeSelf);
            Assert.Equal("clique", Clips("efeitos"));
        }
    }

    [Fact]
    public void CreditsOpenAndClose() {
        New();
        Engine.Load("Menu");
        Menu.Creditos();
        Assert.Equal((false, true), (Find("Menu").activeSelf, Find("creditos").activeSelf));
        Menu.VoltarCreditos();
        Assert.Equal((true, false), (Find("Menu").activeSelf, Find("creditos").activeSelf));
        Assert.Equal("clique, clique", Clips("efeitos"));
    }

    [Fact]
    public void OptionsOpenAndCloseWithTheMenuBehind() {
        New();
        Engine.Load("Menu");
        Menu.Opcoes();
        Assert.Equal((true, false, true), (Find("Menu").activeSelf, Find("btnsUI").activeSelf, Find("OpcoesUI").activeSelf));
        Menu.VoltarOpcoes();
        Assert.Equal((true, true, false), (Find("Menu").activeSelf, Find("btnsUI").activeSelf, Find("OpcoesUI").activeSelf));
        Assert.Equal("clique, clique", Clips("efeitos"));
    }

    [Fact]
    public void TheSlidersSetSaveAndShowTheirVolume() {
        New();
        Engine.Load("Menu");
        // The handler reads the slider's value, so the value is set before the call; 0.75 then
        // shows as 75% and is saved.
        Part<Slider>("opTrilha").value = 0.75f;
        Menu.SetarVolumeTrilha();
        Part<Slider>("opEfeitos").value = 0.3f;
        Menu.SetarVolumeEfeitos();
        Assert.Equal((0.75f, 0.75f, "75%"), (Part<AudioSource>("trilha").volume, PlayerPrefs.GetFloat("volumeTrilha"), Part<Text>("txtsPorcenTrilha").text));
        Assert.Equal((0.3f, 0.3f, "30%"), (Part<AudioSource>("efeitos").volume, PlayerPrefs.GetFloat("volumeEfeitos"), Part<Text>("txtsPorcenEfeitos").text));
    }

    [Fact]
    public void StartingTheGameSavesBothVolumesAndLoadsTheFirstStage() {
        New();
        Engine.Load("Menu");
        // ComecarJogo saves both volumes even when they were never changed, so the 1f defaults
        // appear in PlayerPrefs. The scene only becomes MoscouPt1 after the following Frame.
        Menu.ComecarJogo();
        Engine.Frame();
        Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("volumeTrilha"), PlayerPrefs.GetFloat("volumeEfeitos")));
        Assert.Equal("MoscouPt1", Engine.sceneName);
    }

    [Fact]
    public void QuitEndsTheGame() {
        New();
        Engine.Load("Menu");
        // Sair only raises Engine.quit; no scene change is checked.
        Menu.Sair();
        Assert.True(Engine.quit);
    }
}
