/*
 * A component with empty Start and Update bodies; it adds no behavior.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class FinalCampanha : MonoBehaviour {
    void Start() {

    }

    void Update() {

    }
}
