/*
 * Twelve seconds after Start, activates the zerou object and deactivates the jogo object.
 */
using UnityEngine;

public class Luzhniki : MonoBehaviour {
    [SerializeField] private GameObject zerou;
    [SerializeField] private GameObject jogo;
    void Start() {
        Invoke("Zerou", 12f);
    }

    void Zerou(){
        zerou.SetActive(true);
        jogo.SetActive(false);
    }
}
