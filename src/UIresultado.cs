/*
 * Applies saved display and audio settings when the object wakes. Awake reads the "resolucao"
 * string, which picks a local scale for the child RectTransform and the CanvasScaler's reference
 * resolution. It also reads the "fullscreen" string, which sets Screen.fullScreen, and the
 * "volumeTrilha" float, which becomes the music source's volume. Each scale field pairs with one
 * case in LarguraAltura.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UIresultado : MonoBehaviour
{
    public static float size = 0;

    public static float tamBarra;
    [SerializeField] private RectTransform child;
    [SerializeField] private CanvasScaler escalaCanvas;
    [SerializeField] private AudioSource trilha;

    private static Dictionary<string, int> d;
    /// <summary>
    /// Each Vector3 scales child along x and y for one resolution and keeps z at 1; the 1360 and
    /// 1366 entries hold the same values, and all four 1280-wide entries share an x scale of
    /// 0.6709513.
    /// </summary>
    private Vector3 scale1080p = new Vector3(1, 1, 1);                      //16:9 - 1920x1080
    private Vector3 scale1680 = new Vector3(0.8749899f, 0.9749997f, 1);    //16:10- 1680x1050
    private Vector3 scale1600w = new Vector3(0.8415012f, 0.8514591f, 1);    //16:9 - 1600x900
    private Vector3 scale1536w = new Vector3(0.7999492f, 0.7988993f, 1);    //16:9 - 1536x864
    private Vector3 scale1440w = new Vector3(0.7499478f, 0.8392214f, 1);    //16:10- 1440x900
    private Vector3 scale1366 = new Vector3(0.7124466f, 0.7133272f, 1);     //16:9 - 1366x768
    private Vector3 scale1360 = new Vector3(0.7124466f, 0.7133272f, 1);     //16:9 - 1360x768
    private Vector3 scale1024h = new Vector3(0.6709513f, 0.9525362f, 1);    //5:4  - 1280x1024
    private Vector3 scale800h = new Vector3(0.6709513f, 0.7422042f, 1);     //16:10- 1280x800
    private Vector3 scale1280768 = new Vector3(0.6709513f, 0.7141986f, 1);  //16:9 - 1280x768
    private Vector3 scale720p = new Vector3(0.6709513f, 0.6714438f, 1);     //16:9 - 1280x720
    private Vector3 scale1152 = new Vector3(0.6038538f, 0.80573f, 1);       //4:3  - 1152x864
    private Vector3 scale1024768 = new Vector3(0.5359226f, 0.7131313f, 1);  //4:03 - 1024x768
    private Vector3 scale1024600 = new Vector3(0.5359226f, 0.559591f, 1);   //16:9 - 1024x600
    private Vector3 scale800600 = new Vector3(0.4205389f, 0.559591f, 1);    //4:03 - 800x600
    private Vector3 scale480 = new Vector3(0.3363227f, 0.4476778f, 1);      //4:3  - 640x480

    void Awake()
    {
        // If the string matches no case, child's scale and the reference resolution stay as they
        // were set up in the scene.
        string res = PlayerPrefs.GetString("resolucao");
        LarguraAltura(res);
        DefinirTelaCheia(PlayerPrefs.GetString("fullscreen"));
        // PlayerPrefs.GetFloat returns 0 for a key that was never saved, so the music is silent
        // until a volume is stored.
        float volume = PlayerPrefs.GetFloat("volumeTrilha");
        trilha.volume = volume;
    }

    void DefinirTelaCheia (string fullscreen)
    {
        // Only the exact text "True", which is what bool.ToString gives for true, turns fullscreen
        // on; any other value forces windowed mode.
        if(fullscreen == "True")
        {
            Screen.fullScreen = true;
        }
        else
        {
            Screen.fullScreen = false;
        }
    }
    void LarguraAltura(string resolucao)
    {
        // A key must match exactly in "WxH" form with a lowercase x. For example, "1280x720" sets
        // scale (0.6709513, 0.6714438) and reference resolution 1280×720, which the CanvasScaler
        // uses when its mode scales with screen size.
        switch (resolucao)
        {
            case "640x480":                                                 //4:3
                child.localScale = scale480;
                escalaCanvas.referenceResolution = new Vector2(640, 480);
                break;
            case "800x600":                                                 //4:3
                child.localScale = scale800600;
                escalaCanvas.referenceResolution = new Vector2(800, 600);
                break;
            case "1024x600":                                                //16:9
                child.localScale = scale1024600;
                escalaCanvas.referenceResolution = new Vector2(1024, 600);
                break;
            // The 1024x768 and 1024x600 cases share the x scale 0.5359226 and differ only in y.
            case "1024x768":                                                //4:03
                child.localScale = scale1024768;
                escalaCanvas.referenceResolution = new Vector2(1024, 768);
                break;
            case "1152x864":                                                //4:03
                child.localScale = scale1152;
                escalaCanvas.referenceResolution = new Vector2(1152, 864);
                break;
            case "1280x720":                                                //16:9
                child.localScale = scale720p;
                escalaCanvas.referenceResolution = new Vector2(1280, 720);
                break;
            case "1280x768":                                                //16:9
                child.localScale = scale1280768;
                escalaCanvas.referenceResolution = new Vector2(1280, 768);
                break;
            case "1280x800":                                                //16:10
                child.localScale = scale800h;
                escalaCanvas.referenceResolution = new Vector2(1280, 800);
                break;
            case "1280x1024":                                               //5:4
                child.localScale = scale1024h;
                escalaCanvas.referenceResolution = new Vector2(1280, 1024);
                break;
            case "1360x768":                                                //16:9
                child.localScale = scale1360;
                escalaCanvas.referenceResolution = new Vector2(1360, 768);
                break;
            case "1366x768":                                                //16:9
                child.localScale = scale1366;
                escalaCanvas.referenceResolution = new Vector2(1366, 768);
                break;
            case "1440x900":                                                //16:10
                child.localScale = scale1440w;
                escalaCanvas.referenceResolution = new Vector2(1440, 900);
                break;
            case "1536x864":                                                //16:9
                child.localScale = scale1536w;
                escalaCanvas.referenceResolution = new Vector2(1536, 864);
                break;
            case "1600x900":                                                //16:9
                child.localScale = scale1600w;
                escalaCanvas.referenceResolution = new Vector2(1600, 900);
                break;
            case "1680x1050":                                               //16:10
                child.localScale = scale1680;
                escalaCanvas.referenceResolution = new Vector2(1680, 1050);
                break;
            case "1920x1080":                                               //16:9
                child.localScale = scale1080p;
                escalaCanvas.referenceResolution = new Vector2(1920, 1080);
                break;
        }

    }
}
