using UnityEngine;

/// <summary>
/// One of the seven item boxes: the name of the item it shows, and whether it is the held one.
/// </summary>
public class ItemBox : MonoBehaviour {
	public string itemName;
	public bool isSelected;
}
