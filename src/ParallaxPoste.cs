/*
 * Moves this object left by a fixed 0.1 units every frame.
 */
using UnityEngine;

public class ParallaxPoste : MonoBehaviour {
    void Update() {
        transform.position -= new Vector3(.1f, 0f, 0f);
    }
}
