/*
 * Eases the player marker toward the first objective marker each frame while scrolling the minimap
 * panel down 0.8 units per frame.
 */
using UnityEngine.UI;
using UnityEngine;
public class Minimap : MonoBehaviour {
    [SerializeField] private RectTransform[] objetivos;
    [SerializeField] private RectTransform Player;
    [SerializeField] private RectTransform minimap;

    void Start() {
    }

    void Update() {
        Player.anchoredPosition = Vector3.Lerp(Player.anchoredPosition, objetivos[0].anchoredPosition, Time.deltaTime * .0055f);
        minimap.anchoredPosition += new Vector2(0, -.8f);
    }
}
