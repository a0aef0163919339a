using UnityEngine;

/// <summary>
/// Marks a screen-wide image of the game (the fading mask, the thank-you image, the information window, the alert).
/// </summary>
public class Scene : MonoBehaviour {
}
