// Stand-in for NGUI's example inventory (InvBaseItem, InvGameItem, InvDatabase, InvEquipment), as
// the game's EquipItems and EquipRandomItem use it.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public int id;
	public int minItemLevel = 1, maxItemLevel = 1;
}

public class InvGameItem
{
	// Twelve grades, worst to best (the game draws one of 0-11).
	public enum Quality { Broken, Worn, Plain, Fine, Sturdy, Polished, Superior, Crafted, Enchanted, Rare, Epic, Legendary }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

// Every database registers itself in list when it wakes; list is emptied when the scene unloads.
public class InvDatabase : MonoBehaviour
{
	public static readonly List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	static InvDatabase() { Engine.Unloaded += list.Clear; }

	void Awake() { list.Add(this); }

	// The item with that id in any database, or null.
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	public List<InvGameItem> equippedItems = new List<InvGameItem>();

	public void Equip(InvGameItem item) { equippedItems.Add(item); }
}
