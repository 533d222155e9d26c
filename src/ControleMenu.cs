/*
 * Runs the main menu. On Awake it reads the display's current resolution, picks a matching UI
 * scale, forces fullscreen at that size and saves the choice, then restores saved volumes if the
 * "jogou" flag is set. Button handlers play a click through the effects source and swap which
 * panels are active, with the story moving from Menu to Historia to Historia2 to guia. ComecarJogo
 * writes both volumes to PlayerPrefs before loading the first level, and the "resolucao" key
 * written here is the one ControleUI reads in its Awake.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine;

public class ControleMenu : MonoBehaviour {
    /// <summary>
    /// Panel whose localScale is set from the per-resolution table below.
    /// </summary>
    [SerializeField] private RectTransform child;
    [SerializeField] private CanvasScaler escalaCanvas;
    [SerializeField] private GameObject creditos;
    [SerializeField] private GameObject Historia;
    [SerializeField] private GameObject Historia2;
    [SerializeField] private GameObject guia;
    [SerializeField] private GameObject Menu;
    [SerializeField] private GameObject OpcoesUI;
    [SerializeField] private GameObject btnsUI;
    [SerializeField] private Slider opTrilha;
    [SerializeField] private Slider opEfeitos;
    [SerializeField] private Toggle tgTelaCheia;
    [SerializeField] private Text txtsPorcenEfeitos;
    [SerializeField] private Text txtsPorcenTrilha;
    /// <summary>
    /// Music source; its volume mirrors opTrilha and the "volumeTrilha" key.
    /// </summary>
    [SerializeField] AudioSource trilha;
    [SerializeField] AudioSource efeitos;
    [SerializeField] AudioClip clique;
    /// <summary>
    /// Per-resolution scale for child; only the 1920x1080 entry is identity, and the 1366x768 and
    /// 1360x768 entries hold the same values.
    /// </summary>
    Vector3 scale1080p = new Vector3(1f, 1f, 1f);
    Vector3 scale1680 = new Vector3(0.8749899f, 0.9749997f, 1f);
    Vector3 scale1600w = new Vector3(0.8415012f, 0.8514591f, 1f);
    Vector3 scale1536w = new Vector3(0.7999492f, 0.7988993f, 1f);
    Vector3 scale1440w = new Vector3(0.7499478f, 0.8392214f, 1f);
    Vector3 scale1366 = new Vector3(0.7124466f, 0.7133272f, 1f);
    Vector3 scale1360 = new Vector3(0.7124466f, 0.7133272f, 1f);
    Vector3 scale1024h = new Vector3(0.6709513f, 0.9525362f, 1f);
    Vector3 scale800h = new Vector3(0.6709513f, 0.7422042f, 1f);
    Vector3 scale1280768 = new Vector3(0.6709513f, 0.7141986f, 1f);
    Vector3 scale720p = new Vector3(0.6709513f, 0.6714438f, 1f);
    Vector3 scale1152 = new Vector3(0.6038538f, 0.80573f, 1f);
    Vector3 scale1024768 = new Vector3(0.5359226f, 0.7131313f, 1f);
    Vector3 scale1024600 = new Vector3(0.5359226f, 0.559591f, 1f);
    Vector3 scale800600 = new Vector3(0.4205389f, 0.559591f, 1f);
    Vector3 scale480 = new Vector3(0.3363227f, 0.4476778f, 1f);
    /// <summary>
    /// Last resolution applied by LarguraAltura, in the same "WxH" form stored under "resolucao".
    /// </summary>
    string resolucaoNativa = String.Empty;

    private void Awake() {
        // Builds a key like "1366x768" from the display's current mode; it must match a case label
        // exactly or LarguraAltura takes its 640x480 fallback.
        string resolução = Screen.currentResolution.width.ToString() + "x" + Screen.currentResolution.height.ToString();
        LarguraAltura(resolução);

        // Saved volumes are restored only when "jogou" holds 1; a missing key reads as 0, so the
        // sources and sliders keep their scene values.
        if (PlayerPrefs.GetInt("jogou") == 1) {
            float valorSliderTrilha = PlayerPrefs.GetFloat("volumeTrilha");
            trilha.volume = valorSliderTrilha;
            opTrilha.value = valorSliderTrilha;
            // Shows the volume as a whole percentage, e.g. 0.75 becomes 75 and the label reads
            // "75%".
            txtsPorcenTrilha.text = Convert.ToInt32(valorSliderTrilha * 100).ToString() + "%";

            float valorSliderEfeitos = PlayerPrefs.GetFloat("volumeEfeitos");
            efeitos.volume = valorSliderEfeitos;
            opEfeitos.value = valorSliderEfeitos;
            txtsPorcenEfeitos.text = Convert.ToInt32(valorSliderEfeitos * 100).ToString() + "%";
        }
    }

    /// <summary>
    /// Each case applies the same four steps for its resolution: scale child, set the CanvasScaler
    /// reference resolution, switch the screen to that size in fullscreen, and save the string
    /// under "resolucao".
    /// </summary>
    public void LarguraAltura(string resolucao) {
        switch (resolucao) {
            case "640x480":
                child.localScale = scale480;
                escalaCanvas.referenceResolution = new Vector2(640, 480);
                Screen.SetResolution(640, 480, true);
                resolucaoNativa = "640x480";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "800x600":
                child.localScale = scale800600;
                escalaCanvas.referenceResolution = new Vector2(800, 600);
                Screen.SetResolution(800, 600, true);
                resolucaoNativa = "800x600";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1024x600":
                child.localScale = scale1024600;
                escalaCanvas.referenceResolution = new Vector2(1024, 600);
                Screen.SetResolution(1024, 600, true);
                resolucaoNativa = "1024x600";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1024x768":
                child.localScale = scale1024768;
                escalaCanvas.referenceResolution = new Vector2(1024, 768);
                Screen.SetResolution(1024, 768, true);
                resolucaoNativa = "1024x768";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1152x864":
                child.localScale = scale1152;
                escalaCanvas.referenceResolution = new Vector2(1152, 864);
                Screen.SetResolution(1152, 864, true);
                resolucaoNativa = "1152x864";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1280x720":
                child.localScale = scale720p;
                escalaCanvas.referenceResolution = new Vector2(1280, 720);
                Screen.SetResolution(1280, 720, true);
                resolucaoNativa = "1280x720";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1280x768":
                child.localScale = scale1280768;
                escalaCanvas.referenceResolution = new Vector2(1280, 768);
                Screen.SetResolution(1280, 768, true);
                resolucaoNativa = "1280x768";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1280x800":
                child.localScale = scale800h;
                escalaCanvas.referenceResolution = new Vector2(1280, 800);
                Screen.SetResolution(1280, 800, true);
                resolucaoNativa = "1280x800";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1280x1024":
                child.localScale = scale1024h;
                escalaCanvas.referenceResolution = new Vector2(1280, 1024);
                Screen.SetResolution(1280, 1024, true);
                resolucaoNativa = "1280x1024";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1360x768":
                child.localScale = scale1360;
                escalaCanvas.referenceResolution = new Vector2(1360, 768);
                Screen.SetResolution(1360, 768, true);
                resolucaoNativa = "1360x768";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1366x768":
                child.localScale = scale1366;
                escalaCanvas.referenceResolution = new Vector2(1366, 768);
                Screen.SetResolution(1366, 768, true);
                resolucaoNativa = "1366x768";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1440x900":
                child.localScale = scale1440w;
                escalaCanvas.referenceResolution = new Vector2(1440, 900);
                Screen.SetResolution(1440, 900, true);
                resolucaoNativa = "1440x900";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1536x864":
                child.localScale = scale1536w;
                escalaCanvas.referenceResolution = new Vector2(1536, 864);
                Screen.SetResolution(1536, 864, true);
                resolucaoNativa = "1536x864";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1600x900":
                child.localScale = scale1600w;
                escalaCanvas.referenceResolution = new Vector2(1600, 900);
                Screen.SetResolution(1600, 900, true);
                resolucaoNativa = "1600x900";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1680x1050":
                child.localScale = scale1680;
                escalaCanvas.referenceResolution = new Vector2(1680, 1050);
                Screen.SetResolution(1680, 1050, true);
                resolucaoNativa = "1680x1050";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;

            case "1920x1080":
                child.localScale = scale1080p;
                escalaCanvas.referenceResolution = new Vector2(1920, 1080);
                Screen.SetResolution(1920, 1080, true);
                resolucaoNativa = "1920x1080";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;
            // Unlisted resolutions such as 2560x1440 get the 640x480 layout and are saved as
            // "640x480", but SetResolution is not called, so the display keeps its mode.
            default:
                child.localScale = scale480;
                escalaCanvas.referenceResolution = new Vector2(640, 480);
                resolucaoNativa = "640x480";
                PlayerPrefs.SetString("resolucao", resolucaoNativa);
                break;
        }

        // Runs after every branch, so fullscreen is forced and "fullscreen" is stored as "True"
        // whichever case matched.
        Screen.fullScreen = true;
        PlayerPrefs.SetString("fullscreen", true.ToString());
    }

    /// <summary>
    /// Clicks go through efeitos with PlayOneShot, so they follow the effects volume and overlap
    /// rather than replace a playing clip.
    /// </summary>
    public void HistoriaUI() {
        efeitos.PlayOneShot(clique);
        Menu.SetActive(false);
        Historia.SetActive(true);
    }

    /// <summary>
    /// Middle step of the story sequence; it hides only Historia, so it relies on HistoriaUI having
    /// already hidden Menu.
    /// </summary>
    public void FinalHistoriaUI() {
        efeitos.PlayOneShot(clique);
        Historia.SetActive(false);
        Historia2.SetActive(true);
    }

    /// <summary>
    /// Final story step before play; guia stays active until a handler such as ComecarJogo loads
    /// the level.
    /// </summary>
    public void Guia() {
        efeitos.PlayOneShot(clique);
        Historia2.SetActive(false);
        guia.SetActive(true);
    }

    /// <summary>
    /// Saves both current volumes before loading MoscouPt1; ControleUI's Awake reads these keys
    /// with no "jogou" check, and a missing key would give it volume 0.
    /// </summary>
    public void ComecarJogo() {
        efeitos.PlayOneShot(clique);

        PlayerPrefs.SetFloat("volumeTrilha", trilha.volume);
        PlayerPrefs.SetFloat("volumeEfeitos", efeitos.volume);

        SceneManager.LoadScene("MoscouPt1");
    }

    /// <summary>
    /// Credits and options use separate swaps: credits replace the whole Menu, while options
    /// replace only the btnsUI group.
    /// </summary>
    public void Creditos() {
        efeitos.PlayOneShot(clique);
        Menu.SetActive(false);
        creditos.SetActive(true);
    }

    /// <summary>
    /// Restores Menu after credits; it relies on Creditos having hidden it.
    /// </summary>
    public void VoltarCreditos() {
        efeitos.PlayOneShot(clique);
        creditos.SetActive(false);
        Menu.SetActive(true);
    }

    public void Opcoes() {
        efeitos.PlayOneShot(clique);
        btnsUI.SetActive(false);
        OpcoesUI.SetActive(true);
    }

    /// <summary>
    /// Returns from options to the button group without touching Menu.
    /// </summary>
    public void VoltarOpcoes() {
        efeitos.PlayOneShot(clique);
        OpcoesUI.SetActive(false);
        btnsUI.SetActive(true);
    }

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor, only in a built player.
    /// </summary>
    public void Sair() {
        efeitos.PlayOneShot(clique);
        Application.Quit();
    }

    /// <summary>
    /// Applies the slider value to the music source, saves it at once rather than waiting for
    /// ComecarJogo, and updates the percentage label.
    /// </summary>
    public void SetarVolumeTrilha() {
        trilha.volume = opTrilha.value;
        PlayerPrefs.SetFloat("volumeTrilha", opTrilha.value);
        txtsPorcenTrilha.text = Convert.ToInt32(trilha.volume * 100).ToString() + "%";
    }

    /// <summary>
    /// Same flow as SetarVolumeTrilha for the effects source, which also plays the menu clicks, so
    /// the new level is heard on the next click.
    /// </summary>
    public void SetarVolumeEfeitos() {
        efeitos.volume = opEfeitos.value;
        PlayerPrefs.SetFloat("volumeEfeitos", opEfeitos.value);
        txtsPorcenEfeitos.text = Convert.ToInt32(efeitos.volume * 100).ToString() + "%";
    }
}
