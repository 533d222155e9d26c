/*
 * Sets up the in-level UI and audio. On Awake it reads the resolution string the menu saved under
 * "resolucao" to rescale the HUD, copies saved music and effects volumes onto four audio sources,
 * and registers itself in the static Instance. Other code can then call
 * ControleUI.Instance.TocarEfeitoPlayer to play a clip by index. Unlike the menu, it never changes
 * the screen resolution; it only adjusts the layout.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class ControleUI : MonoBehaviour {
    [SerializeField] private RectTransform child;
    [SerializeField] private CanvasScaler escalaCanvas;
    [SerializeField] private AudioClip[] sfx;
    [SerializeField] AudioSource trilha;
    [SerializeField] AudioSource efeitos;
    [SerializeField] AudioSource player;
    [SerializeField] AudioSource playerEfeitos;
    bool telaCheia;
    public static float tamBarra;
    public static float size = 0;
    /// <summary>
    /// Set at the end of Awake, so calls made before this component wakes see null; with several
    /// instances, the last one to wake wins.
    /// </summary>
    public static ControleUI Instance;
    /// <summary>
    /// Same scale table as the menu, keyed by the same "WxH" strings.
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
    string resolucaoNativa = string.Empty;
    string valorTelaCheia = string.Empty;

    void Awake() {
        // An absent key returns an empty string, which matches no case below.
        string Prefs_Resolucao = PlayerPrefs.GetString("resolucao");
        LarguraAltura(Prefs_Resolucao);
        // GetFloat returns 0 for a missing key, so without ControleMenu having saved volumes every
        // source here would be silent.
        float volumeTrilha = PlayerPrefs.GetFloat("volumeTrilha");
        trilha.volume = volumeTrilha;
        float volumeEfeitos = PlayerPrefs.GetFloat("volumeEfeitos");
        efeitos.volume = volumeEfeitos;
        // Both player sources follow the effects volume; there is no separate player setting.
        player.volume = volumeEfeitos;
        playerEfeitos.volume = volumeEfeitos;
        Instance = this;
    }

    /// <summary>
    /// posAudio indexes sfx directly; a value outside 0 to sfx.Length - 1 throws
    /// IndexOutOfRangeException. PlayOneShot lets clips overlap.
    /// </summary>
    public void TocarEfeitoPlayer(int posAudio) {
        playerEfeitos.PlayOneShot(sfx[posAudio]);
    }

    /// <summary>
    /// Layout-only counterpart of the menu's LarguraAltura: it sets the child scale and the
    /// CanvasScaler reference resolution, but neither calls Screen.SetResolution nor writes
    /// PlayerPrefs.
    /// </summary>
    void LarguraAltura(string resolucao) {
        // No default case: an unmatched string leaves child and escalaCanvas as set in the scene,
        // unlike the menu's 640x480 fallback.
        switch (resolucao) {
            case "640x480":
                child.localScale = scale480;
                escalaCanvas.referenceResolution = new Vector2(640, 480);
                break;

            case "800x600":
                child.localScale = scale800600;
                escalaCanvas.referenceResolution = new Vector2(800, 600);
                break;

            case "1024x600":
                child.localScale = scale1024600;
                escalaCanvas.referenceResolution = new Vector2(1024, 600);
                break;

            case "1024x768":
                child.localScale = scale1024768;
                escalaCanvas.referenceResolution = new Vector2(1024, 768);
                break;

            case "1152x864":
                child.localScale = scale1152;
                escalaCanvas.referenceResolution = new Vector2(1152, 864);
                break;

            // Example: a saved "1280x720" selects scale720p and a 1280x720 reference resolution.
            case "1280x720":
                child.localScale = scale720p;
                escalaCanvas.referenceResolution = new Vector2(1280, 720);
                break;

            case "1280x768":
                child.localScale = scale1280768;
                escalaCanvas.referenceResolution = new Vector2(1280, 768);
                break;

            case "1280x800":
                child.localScale = scale800h;
                escalaCanvas.referenceResolution = new Vector2(1280, 800);
                break;

            case "1280x1024":
                child.localScale = scale1024h;
                escalaCanvas.referenceResolution = new Vector2(1280, 1024);
                break;

            case "1360x768":
                child.localScale = scale1360;
                escalaCanvas.referenceResolution = new Vector2(1360, 768);
                break;

            case "1366x768":
                child.localScale = scale1366;
                escalaCanvas.referenceResolution = new Vector2(1366, 768);
                break;

            case "1440x900":
                child.localScale = scale1440w;
                escalaCanvas.referenceResolution = new Vector2(1440, 900);
                break;

            case "1536x864":
                child.localScale = scale1536w;
                escalaCanvas.referenceResolution = new Vector2(1536, 864);
                break;

            case "1600x900":
                child.localScale = scale1600w;
                escalaCanvas.referenceResolution = new Vector2(1600, 900);
                break;

            case "1680x1050":
                child.localScale = scale1680;
                escalaCanvas.referenceResolution = new Vector2(1680, 1050);
                break;

            case "1920x1080":
                child.localScale = scale1080p;
                escalaCanvas.referenceResolution = new Vector2(1920, 1080);
                break;
        }
    }
}
