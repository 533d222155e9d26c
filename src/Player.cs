/*
 * Runs a three-lane runner character. Each frame it eases the ground collider toward the current
 * lane's offset and size, checks ground contact, turns arrow keys into lane changes, jumps and
 * slides, and shows stamina out of 100. Contact with tagged triggers costs or restores stamina,
 * enables the helicopter object, or loads another scene. A hit that leaves stamina above zero
 * calls PerdeFolego and schedules RetornarCorrida 0.8 s later; a hit that leaves none calls
 * Cansou. Stamina reaches the next scene through the PlayerPrefs key "folegoPlayer".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [SerializeField] private BoxCollider2D asfaltoColisor;
    [SerializeField] private LayerMask asfalto;
    [SerializeField] private Text txtfolego;
    [SerializeField] private GameObject Helicopteros;
    [SerializeField] private GameObject zerou;
    [SerializeField] private bool faseFinal;

    private Rigidbody2D rigPlayer;
    private Rigidbody2D pracaVermelha;
    private Transform pivo;
    private Animator ani;
    private bool escorregou = false;
    private bool estaNaPlataforma;
    private bool colidiu;
    private SpriteRenderer s;
    /// <summary>
    /// Offset and size pairs for the lane collider: lane n uses entry 2n as offset and entry 2n+1
    /// as size, so lane 1 eases toward offset (0, 0.2757777) and size (12.8, 0.5515553).
    /// </summary>
    private Vector2[] posAsfaltoMov = new Vector2[] {
        new Vector2(0f, 0.5351421f),
        new Vector2(12.8f, 1.070284f),
        new Vector2(0f, 0.2757777f),
        new Vector2(12.8f, 0.5515553f),
        new Vector2(0f, 0.04290525f),
        new Vector2(12.8f, 0.0858105f),
    };
    private int folegoPlayer = 100;
    /// <summary>
    /// Static, so every Player shares the lane index and it lives on across scene loads; the key
    /// handlers keep it between 0 and 2.
    /// </summary>
    public static int posNoAsfalto = 0;
    void Awake()
    {
        rigPlayer = GetComponent<Rigidbody2D>();
        ani = GetComponent<Animator>();
        pivo = transform.Find("pivo");
        s = GetComponent<SpriteRenderer>();

        // Only a Player with faseFinal set resumes the saved stamina; any other starts at 100.
        if (faseFinal)
        {
            folegoPlayer = PlayerPrefs.GetInt("folegoPlayer");
        }
        PlayerPrefs.SetInt("jogou", 1);
        // The layer setting is global and outlives scenes, so each run starts with 10 and 11 colliding.
        Physics2D.IgnoreLayerCollision(10, 11, false);
    }
    void Update()
    {
        if(posNoAsfalto == 1 || posNoAsfalto == 2)
        {
            print(true);
            s.sortingOrder = 3;
        }
        else
        {
            print(false);
            s.sortingOrder = 1;
        }
        switch (posNoAsfalto)
        {
            case 0:
                // With t = deltaTime × 5, at 60 fps each frame closes about 8% of the remaining
                // gap (5/60 ≈ 0.083), so the collider covers most of the way within half a second
                // instead of snapping.
                asfaltoColisor.offset = Vector2.Lerp(asfaltoColisor.offset, posAsfaltoMov[0], Time.deltaTime * 5);
                asfaltoColisor.size = Vector2.Lerp(asfaltoColisor.size, posAsfaltoMov[1], Time.deltaTime * 5);
                break;
            case 1:
                asfaltoColisor.offset = Vector2.Lerp(asfaltoColisor.offset, posAsfaltoMov[2], Time.deltaTime * 5);
                asfaltoColisor.size = Vector2.Lerp(asfaltoColisor.size, posAsfaltoMov[3], Time.deltaTime * 5);
                break;
            case 2:
                asfaltoColisor.offset = Vector2.Lerp(asfaltoColisor.offset, posAsfaltoMov[4], Time.deltaTime * 5);
                asfaltoColisor.size = Vector2.Lerp(asfaltoColisor.size, posAsfaltoMov[5], Time.deltaTime * 5);
                break;
        }
        // Ground contact means an asfalto-layer collider within 0.2 units of the pivo child; the
        // result gates lane changes and jumps.
        estaNaPlataforma = Physics2D.OverlapCircle(pivo.position, 0.2f, asfalto);

        // Lane changes are gated on this frame's ground check, so none happens in mid-air.
        if (Input.GetKeyDown(KeyCode.RightArrow) && estaNaPlataforma == true)
        {
            ControleUI.Instance.TocarEfeitoPlayer(3);
            posNoAsfalto += 1;
            if (posNoAsfalto > 2)
            {
                posNoAsfalto = 2;
            }
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) && estaNaPlataforma == true)
        {
            ControleUI.Instance.TocarEfeitoPlayer(3);
            posNoAsfalto -= 1;
            if (posNoAsfalto < 0)
            {
                posNoAsfalto = 0;
            }
        }
        // A jump is refused while the animator's slide flag is set; whenever no jump starts, the
        // else branch sets "estaNaPlataforma" back to true, so it is false only on the frame the
        // jump begins.
        if (Input.GetKeyDown(KeyCode.UpArrow) && estaNaPlataforma == true && ani.GetBool("escorregou") == false)
        {
            ControleUI.Instance.TocarEfeitoPlayer(2);
            ani.SetBool("estaNaPlataforma", false);
            rigPlayer.AddForce(new Vector2(0f, 200f));
        }
        else
        {
            ani.SetBool("estaNaPlataforma", true);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (rigPlayer.velocity.y == 0f)
            {
                ControleUI.Instance.TocarEfeitoPlayer(1);
                escorregou = true;
                Invoke("VoltarACorrer", 1f);
            }
        }
        ani.SetBool("escorregou", escorregou);

        txtfolego.text = folegoPlayer.ToString() + "/100";
    }
    void VoltarACorrer()
    {
        escorregou = false;
    }
    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "carro")
        {
            ControleUI.Instance.TocarEfeitoPlayer(4);
            // Worked example: from 100, a car leaves 60, a barrier 40, and a second car 0, which
            // is not above zero and so ends the run. The object that was hit is destroyed in both
            // outcomes.
            folegoPlayer -= 40;
            if (folegoPlayer > 0)
            {
                PerdeFolego();
                Invoke("RetornarCorrida", .8f);
            }
            else
            {
                Cansou();
            }
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "barreira")
        {
            ControleUI.Instance.TocarEfeitoPlayer(4);
            folegoPlayer -= 20;
            if (folegoPlayer > 0)
            {
                PerdeFolego();
                Invoke("RetornarCorrida", .8f);
            }
            else
            {
                Cansou();
            }
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "blini")
        {
            ControleUI.Instance.TocarEfeitoPlayer(4);
            // A pickup only adds stamina when the total would stay at or below 100: a blini at 85
            // gives 100, while at 86 it gives nothing.
            if (folegoPlayer <= 85)
            {
                folegoPlayer += 15;
            }
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "chachliki")
        {
            ControleUI.Instance.TocarEfeitoPlayer(4);
            if (folegoPlayer <= 75)
            {
                folegoPlayer += 25;
            }
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "solyanka")
        {
            ControleUI.Instance.TocarEfeitoPlayer(4);
            if (folegoPlayer <= 50)
            {
                folegoPlayer += 50;
            }
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "kvas")
        {
            ControleUI.Instance.TocarEfeitoPlayer(4);
            if (folegoPlayer <= 60)
            {
                folegoPlayer += 40;
            }
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "yessentuki")
        {
            ControleUI.Instance.TocarEfeitoPlayer(4);
            if (folegoPlayer <= 70)
            {
                folegoPlayer += 30;
            }
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "checkPointMetro")
        {
            // Stamina is saved before Metro loads so that an Awake with faseFinal set can read it
            // back.
            PlayerPrefs.SetInt("folegoPlayer", folegoPlayer);
            SceneManager.LoadScene("Metro");
        }
        if (obj.gameObject.tag == "helicoptero")
        {
            Helicopteros.SetActive(true);
        }
    }
    private void Cansou()
    {
        // Turning off the collider and physics simulation stops further triggers and movement
        // while the scene changes.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        rigPlayer.simulated = false;
        // Ignored until GameOver loads; the next Player's Awake makes the layers collide again.
        Physics2D.IgnoreLayerCollision(10, 11, true);
        SceneManager.LoadScene("GameOver");
    }

    void Caiu()
    {
        // Raises animator layer 2 to full weight, then ends the run half a second later through
        // Cansou.
        ani.SetLayerWeight(2, 1);
        Invoke("Cansou", 0.5f);
    }

    private void PerdeFolego()
    {
        // Layers 10 and 11 ignore each other and animator layer 1 plays at full weight until
        // RetornarCorrida reverses both.
        Physics2D.IgnoreLayerCollision(10, 11, true);
        ani.SetLayerWeight(1, 1);
    }

    private void RetornarCorrida()
    {
        Physics2D.IgnoreLayerCollision(10, 11, false);
        ani.SetLayerWeight(1, 0);
    }
}
