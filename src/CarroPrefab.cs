/*
 * Moves a car sprite left each frame, spins two wheel transforms, and raises its sorting order on
 * tagged trigger zones; it destroys itself six seconds after Start.
 */
using UnityEngine;

public class CarroPrefab : MonoBehaviour {
    [SerializeField] private Transform[] roda;
    SpriteRenderer s;


    void Start() {
        Destroy(gameObject, 6f);
        s = GetComponent<SpriteRenderer>();
    }

    void Update() {
        Physics2D.IgnoreLayerCollision(8, 11);

        roda[0].Rotate(0f, 0f, Time.deltaTime * 450f);
        roda[1].Rotate(0f, 0f, Time.deltaTime * 450f);

        // A fixed 0.2 units per frame, not scaled by deltaTime.
        transform.position -= new Vector3(.2f, 0f, 0f);
    }

    private void OnTriggerEnter2D(Collider2D obj) {
        if (obj.gameObject.tag == "colisaoPos1") {
            s.sortingOrder = 2;
        }

        if (obj.gameObject.tag == "colisaoPos2") {
            s.sortingOrder = 4;
        }
    }
}
