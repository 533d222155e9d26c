/*
 * Picks one of three turnstiles at random, shows its green arrow and disables its BoxCollider2D,
 * then moves the train right every frame.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class CutsceneTrem : MonoBehaviour {
    [SerializeField] private float Velocidadetrem;
    [SerializeField] GameObject Player;
    [SerializeField] GameObject PosFinalPlayer;
    [SerializeField] GameObject[] setasVerdes;
    [SerializeField] GameObject[] Catracas;
    int rndCatraca;


    void Start() {
        // The integer Range excludes 3, giving 0, 1 or 2, so both arrays need at least three
        // entries.
        rndCatraca = Random.Range(0, 3);
        setasVerdes[rndCatraca].SetActive(true);
        BoxCollider2D ativa = Catracas[rndCatraca].GetComponent<BoxCollider2D>();
        ativa.enabled = false;
    }

    void Update() {
        transform.position -= new Vector3(-Velocidadetrem, 0f, 0f);
    }
}
