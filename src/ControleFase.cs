/*
 * Scrolls the containerPraca transform left each frame and destroys scenery and poles when they
 * exit this object's trigger, replacing each exiting pole with a new one.
 */
using UnityEngine;

public class ControleFase : MonoBehaviour {
    [SerializeField] private GameObject poste;
    [SerializeField] private GameObject posteSpawn;
    [SerializeField] private Transform containerPraca;
    [SerializeField] private Transform containerMetro;
    [SerializeField] private float velocidadePraca;
    [SerializeField] private float velocidadeMetroInicial;

    void Start() {

    }

    void Update() {
        containerPraca.position -= new Vector3(velocidadePraca, 0f, 0f);
    }

    private void OnTriggerExit2D(Collider2D obj) {
        if (obj.gameObject.tag == "cenario") {
            Destroy(obj.gameObject);
        }
        if (obj.gameObject.tag == "poste") {
            Destroy(obj.gameObject);
            // Each destroyed pole spawns exactly one replacement at (10.72, -1.61), so the number
            // of poles stays constant.
            Instantiate(poste, new Vector3(10.72f, -1.61f, 0), new Quaternion(0, 0, 0, 0));
        }
    }
}
