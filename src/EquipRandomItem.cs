using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sample script showing how you can equip random items using buttons.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Get the item database
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// Quality is 0–11, because the int Random.Range excludes 12.
		int maxQuality = 12;

		// Random item
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		// The item's position in the list is passed as its ID.
		InvGameItem gameItem = new InvGameItem(index, baseItem);

		// Random quality for this item
		gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

		// Random level for this item
		gameItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip this item
		equipment.Equip(gameItem);
	}
}
