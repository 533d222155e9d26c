/*
 * Waits four seconds after Start, then loads the MoscouPt2 scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
public class ControleCutsceneMetro : MonoBehaviour {
    void Start() {
        Invoke("MoscouFinal", 4f);
    }

    void MoscouFinal() {
        SceneManager.LoadScene("MoscouPt2");
    }
}
