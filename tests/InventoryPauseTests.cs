using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene;

public class InventoryPauseTests
{
	const float dt = 0.125f;

	static void Press(params KeyCode[] keys)
	{
		foreach (KeyCode key in keys)
		{
			EngineHost.PressKey(key);
			EngineHost.Step(dt);
		}
	}

	static string[] Labels(GameObject subMenu)
	{
		return subMenu.GetComponentsInChildren<TextMesh>(true).Select(t => t.text).ToArray();
	}

	[Fact]
	public void TheInventoryOpensByKeyAndItsSlotsActOnTheChosenItem()
	{
		List<string> errors = Fresh();
		ZPlayerPrefs.SetString("Player_Animal", "Owl");
		Player2D player = new GameObject("Player").AddComponent<Player2D>();
		// The inventory as scenes hold it: menu and sub-menu under it, the slots under the sub-menu, items added as copies.
		GameObject inventoryGo = new GameObject("Inventory");
		inventoryGo.AddComponent<ItemDictionary>().allItems = new List<ItemIDObjectPair>();
		var inventory = inventoryGo.AddComponent<Player2DInventory>();
		GameObject menu = Child("Menu", inventory.transform, false), subMenu = Child("SubMenu", inventory.transform, false);
		Set(inventory, "menu", menu);
		Set(inventory, "subMenu", subMenu);
		foreach (string action in new[] { "use", "examine", "cancel" })
		{
			GameObject slot = Child(action, subMenu.transform);
			slot.AddComponent<TextMesh>();
			Set(slot.AddComponent<Player2DSubInventorySlot>(), "buttonAction", action);
		}
		GameObject breakfast = new GameObject("Breakfast"), picture = new GameObject("Picture");
		Talker(breakfast);
		var food = breakfast.AddComponent<Player2DInventoryItem>();
		food.itemName = "Pancakes";
		food.usableDialougeNoObject.AddRange(new[] { Line("Breakfast!"), Line("Yum."), Line("") });
		breakfast.AddComponent<SetBreakfastName>();
		Talker(picture);
		picture.AddComponent<Player2DInventoryItem>().examineDialouge.Add(Line("It's a picture of [AN ANIMAL]."));
		picture.AddComponent<PictureController>();
		inventory.AddInventoryItem(breakfast);
		inventory.AddInventoryItem(picture);
		NPC breakfastItem = inventory.items[0].GetComponent<NPC>(), pictureItem = inventory.items[1].GetComponent<NPC>();

		// Locked, or with the player frozen, it stays shut.
		inventory.locked = true;
		Press(KeyCode.I);
		Assert.False(menu.activeSelf);
		inventory.locked = false;
		player.FreezePlayer();
		Press(KeyCode.I);
		Assert.False(menu.activeSelf);
		player.UnfreezePlayer();

		// Open: the player is held; the arrows choose the picture; Return opens its slots, Down and Return cancel them, I shuts it.
		Press(KeyCode.I, KeyCode.RightArrow, KeyCode.Return);
		Assert.True(menu.activeSelf && player.Frozen());
		Assert.Equal(new[] { ">Use", " Examine", " Cancel" }, Labels(subMenu));
		Press(KeyCode.DownArrow, KeyCode.DownArrow);
		Assert.Equal(new[] { " Use", " Examine", ">Cancel" }, Labels(subMenu));
		Press(KeyCode.Return);
		Assert.True(menu.activeSelf && !subMenu.activeSelf);
		Press(KeyCode.I);
		Assert.False(menu.activeSelf || player.Frozen());
		// Examine shuts the inventory and the picture speaks; the player stays held until its talk ends.
		Press(KeyCode.I, KeyCode.RightArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
		Assert.False(menu.activeSelf);
		Until(pictureItem, "It's a picture of an owl. ", null);
		Assert.True(player.Frozen());
		Press(KeyCode.Return);
		Assert.False(Open(pictureItem) || player.Frozen());

		// Opened again the first item is chosen: Use eats the breakfast.
		Press(KeyCode.I, KeyCode.Return, KeyCode.Return);
		Until(breakfastItem, "Breakfast! ", null);
		Until(breakfastItem, "Yum. ");
		Until(breakfastItem, "You can't use PANCAKES here. ");
		Press(KeyCode.Return);
		Assert.False(Open(breakfastItem) || player.Frozen());
		Assert.Empty(errors);
	}

	[Fact]
	public void EscapePausesTheWorldAndUnpausesItUnlessPausingIsLocked()
	{
		List<string> errors = Fresh();
		Player2D player = new GameObject("Player").AddComponent<Player2D>();
		new GameObject("Pause").AddComponent<PauseController_2D>();
		NPC npc = Talker(new GameObject("Sign"), Line("Hello there."));

		// Paused, the walking player is held and freed again.
		Press(KeyCode.Escape);
		Assert.True(PauseController_2D.paused && player.Frozen());
		Press(KeyCode.Escape);
		Assert.False(PauseController_2D.paused || player.Frozen());

		// A talk stops typing while paused and goes on after; the talk keeps the player held.
		npc.InitiateDialouge();
		Press(KeyCode.Escape);
		string shown = Text(npc);
		EngineHost.Run(3f, dt);
		Assert.Equal(shown, Text(npc));
		Press(KeyCode.Escape);
		Assert.True(player.Frozen());
		Until(npc, "Hello there. ", null);

		PauseController_2D.LockPause();
		Press(KeyCode.Escape);
		Assert.False(PauseController_2D.paused);
		Assert.Empty(errors);
	}
}
