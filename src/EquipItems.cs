using UnityEngine;

/// <summary>
/// Sample script showing how you can equip items directly.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		// The script destroys itself even when no IDs are set.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			
			// Automatically add an equipment component if one is missing
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random.Range with int arguments excludes the maximum, so quality is 0–11.
			int maxQuality = 12;

			// Go through the validated indices
			for (int b = 0, bmax = itemIDs.Length; b < bmax; ++b)
			{
				int index = itemIDs[b];
				InvBaseItem bi = InvDatabase.FindByID(index);

				// Unknown IDs are logged and skipped. The rest are still equipped.
				if (bi != null)
				{
					// Create a new item
					InvGameItem item = new InvGameItem(index, bi);

					// Randomly generate the item's quality
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

					// Random level for this item
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Equip this item
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + index);
			}
		}

		// This script is now unnecessary
		Destroy(this);
	}
}
