/*
 * Scrolls this renderer's own material texture sideways; the offset grows 0.001 per frame and is
 * multiplied by speed.
 */
using UnityEngine;


public class Parallax : MonoBehaviour {
    [SerializeField] private float speed;
    private Material currentMaterial;
    private float offset;

    void Start() {
        currentMaterial = GetComponent<Renderer>().material;
    }

    void Update() {
        offset += 0.001f;
        currentMaterial.SetTextureOffset("_MainTex", new Vector2(offset * speed, 0));
    }
}
