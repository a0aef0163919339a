using UnityEngine;

/// <summary>
/// An item of the game, with its status (ORIGIN, OWNED, PLACED1 to PLACED5, DISPOSED) and its image in the item boxes.
/// </summary>
[System.Serializable]
public class Item {
	public string itemName;
	public int itemStatus;
	public Sprite itemImageSmall;
}
