/*
 * Tracks the items the player holds in one list and keeps the GUI item slots in step with it. A
 * slot turns on when the first item of a type is added, and turns off when the last item of that
 * type is used or dropped. The slot index is the item type's value minus one. Start creates the
 * list, so it must run before any other call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : Singleton<ItemManager> 
{	
	
	private List<Item> itemList;
	
	void Start()
	{
		itemList = new List<Item>();
	}
	
	public void AddItem(Item item)
	{
		bool setUI = true;
		foreach(Item it in itemList)
		{
			// Null entries are skipped when checking whether an item of this type is already held.
			if(it != null && it.itemType == item.itemType) setUI = false;
		}
		// The slot index is the enum value minus one; for example, a type with value 2 maps to
		// slot 1.
		if(setUI) Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.SetItemActive((int)item.itemType-1, true);

		itemList.Add(item);
	}
	
	public void Useitem(itemType itemType)
	{
		Item itemToActivate = null;
		// Only the first matching item is activated and removed, so any duplicates stay held.
		foreach(Item item in itemList)
		{
			if(item != null && item.itemType == itemType)
			{
				item.Activate();
				itemToActivate = item;
				break;
			}
		}
		
		if(itemToActivate != null)
		{
			// Removed before the recheck, so the slot turns off only when no other item of the
			// same type remains.
			itemList.Remove(itemToActivate);
			bool removeUI = true;
			foreach(Item it in itemList)
			{
				if(it != null && it.itemType == itemToActivate.itemType) removeUI = false;
			}
			if(removeUI) Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.SetItemActive((int)itemToActivate.itemType-1, false);


		}
	}
	
	public void DropItem(Item item)
	{
		// Dropping removes the item without activating it, then applies the same slot check as
		// using it.
		itemList.Remove(item);
		
		bool removeUI = true;
		foreach(Item it in itemList)
		{
			if(it != null && it.itemType == item.itemType) removeUI = false;
		}
		if(removeUI) Singleton<GameManager>.Instance.GetPlayerManager().myGUIManager.SetItemActive((int)item.itemType-1, false);


	}
}
