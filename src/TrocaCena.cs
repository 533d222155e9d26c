/*
 * Loads the scene named Menu whenever Menuprincipal is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrocaCena : MonoBehaviour
{
    public void Menuprincipal()
    {
        SceneManager.LoadScene("Menu");
    }
}
