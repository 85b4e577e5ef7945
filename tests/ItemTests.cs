/*
 * Exercises pickups, the bag window's slots, dragging between slots, equipping, using, dropping,
 * quick-use boxes and the chest, with a fresh Game per test. In Bag, indices 0–14 are the bag's
 * slots and 15–20 the equipment parts Head, Body, Leg, Shoes, Weapon and Accessory. Tests write
 * items straight into that list, open the window with OpenBag so the slots are rebuilt from it,
 * then drive Game.Drag and Game.Click with slot indices or object names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs I1-I10: pickups, the bag window and the chest in "GameScene 1" as example/ builds it. Clicks and drags go
/// through the start's Game.Click, Game.Drag and Game.DragBag.
/// </summary>
public class ItemTests
{
    readonly Game game = new Game();
    /// <summary>
    /// An equippable Head item worth +2 attack, built anew with each test instance.
    /// </summary>
    readonly Item helmet = Game.NewItem("Helmet", "", "Head", equip: true, attack: 2);

    public ItemTests()
    {
        game.Frame("-", 5);
    }

    List<Item> Bag => game.Bag.itemList;
    void OpenBag()
    {
        // E opens the window; the slots exist only from the next frame, as M2 also shows, hence
        // the second frame.
        game.Frame("E");
        game.Frame();
    }

    [Fact]
    public void I1_PickUpStacksOrShowsTheFullBag()
    {
        // A copy of the ground pickup is added at x = 10, where the scene already has one (M7
        // picks that one up there).
        Object.Instantiate(game.GroundItem, new Vector3(10, 0), Quaternion.identity);
        game.Player.transform.position = new Vector3(10, 0);
        game.Frame("-", 2);
        // Standing on the pickups takes nothing without S.
        Assert.All(Bag, Assert.Null);
        game.Frame("S", 2);
        // Both potions stack into slot 0 as one Item with count 2, and no pickup is left in the
        // world.
        Assert.Equal((game.Potion, 2), (Bag[0], Bag[0].itemCount));
        Assert.Null(Bag[1]);
        Assert.Empty(Object.FindObjectsOfType<ItemEntity>());

        // Filling all 21 entries leaves no free slot.
        for (int i = 0; i < 21; i++)
        {
            Bag[i] = Game.NewItem("Stone", "", "Stone");
        }
        var sword = Object.Instantiate(game.Chest.loots[1], new Vector3(10, 0), Quaternion.identity);
        game.Frame("S", 2);
        // A full bag refuses the sword; the pickup shows its max text and sets its animator's
        // isMax instead.
        Assert.True(sword.maxText.gameObject.activeSelf);
        Assert.True(sword.GetComponent<Animator>().GetBool("isMax"));
        Assert.DoesNotContain(game.Sword, Bag);
        // A potion already in the list lets another potion stack even with no free slot: 2 + 1 =
        // 3.
        Bag[20] = game.Potion;
        Object.Instantiate(game.Boar.loots[0], new Vector3(10, 0), Quaternion.identity);
        game.Frame("S", 2);
        Assert.Equal(3, game.Potion.itemCount);
    }

    [Fact]
    public void I2_RefreshBuildsTheSlotsAndStats()
    {
        Bag[19] = game.Sword;
        Bag[15] = helmet;
        Bag[3] = game.Potion;
        OpenBag();
        Assert.Equal(0f, Time.timeScale);
        // 15 bag slots and 6 equipment slots are built, and opening the window freezes time.
        Assert.Equal((15, 6), (game.Inventory.inventorySlot.transform.childCount, game.Inventory.EquipSlot.transform.childCount));
        // Equipment slots keep their part types; for the occupied ones (15, the helmet, and 19,
        // the sword) the expected type is read from the item, so it must equal the part.
        Assert.Equal(new[] { "Head", "Body", "Leg", "Shoes", "Weapon", "Accessory" }.Select((type, i) => i == 0 || i == 4 ? Bag[15 + i].type : type),
            game.Inventory.Slot.Skip(15).Select(s => s.GetComponent<Slot>().type));
        // Only slots holding an item get an icon.
        Assert.NotNull(game.Icon(3));
        Assert.Null(game.Icon(4));
        // Attack 10 is the base 3 (what P9 sees with no gear) plus the sword's 5 and the helmet's
        // 2; defence stays at the base 6.
        Assert.Equal(("10", "6"), (game.Inventory.AttackValue.text, game.Inventory.DefenceValue.text));
        Assert.Equal(10, game.PlayerState.attackPower);
    }

    [Fact]
    public void I3_ClickShowsTheDetailsAndNonZeroStats()
    {
        Bag[0] = game.Sword;
        OpenBag();
        // Clicking slot "0" shows its details, and only the stats the item changes are shown, here
        // attack +5.
        game.Click("0");
        Assert.Equal(("Sword", "A plain blade."), (game.Inventory.itemName.text, game.Inventory.itemInfo.text));
        Assert.Equal((true, "+5"), (game.Inventory.AttackInfo.activeSelf, game.Inventory.AttackText.text));
        Assert.False(game.Inventory.DefenceInfo.activeSelf || game.Inventory.HealthInfo.activeSelf);
    }

    [Fact]
    public void I4_DragSwapsMovesOrReturns()
    {
        Bag[2] = game.Sword;
        Bag[7] = game.Potion;
        OpenBag();
        // The drag is driven by hand to watch the drop marker while hovering: on over Drop, off
        // again over another slot.
        var icon = game.BeginDrag(2, out var data);
        icon.OnDrag(game.Point(data, "Drop"));
        Assert.True(game.Inventory.Drop.GetBool("isDrop"));
        icon.OnDrag(game.Point(data, "7"));
        Assert.False(game.Inventory.Drop.GetBool("isDrop"));
        icon.OnEndDrag(data);
        // Ending over slot 7 swaps the two items; the frame lets the slots refresh.
        game.Frame();
        Assert.Equal((game.Potion, game.Sword), (Bag[2], Bag[7]));
        // Onto an empty slot the item simply moves.
        game.Drag(7, "12");
        Assert.Equal((null, game.Sword), (Bag[7], Bag[12]));
        // Released on the panel itself or outside any UI, the item stays in its slot with its
        // icon, and blocksRaycasts is back on so the icon can be dragged again.
        game.Drag(12, "Bag");
        Assert.Equal(game.Sword, Bag[12]);
        Assert.NotNull(game.Icon(12));
        game.Drag(12, "Off");
        Assert.Equal(game.Sword, Bag[12]);
        Assert.True(game.Icon(12).GetComponent<CanvasGroup>().blocksRaycasts);
    }

    [Fact]
    public void I5_EquipsIntoItsOwnPartOnly()
    {
        var axe = Game.NewItem("Axe", "", "Weapon", equip: true, attack: 7);
        Bag[0] = game.Sword;
        Bag[2] = game.Potion;
        Bag[3] = axe;
        OpenBag();
        // A part takes only an item of its own type: Head (15) refuses the sword and Weapon (19)
        // refuses the potion.
        game.Drag(0, "15");
        game.Drag(2, "19");
        Assert.Equal((game.Sword, game.Potion, null), (Bag[0], Bag[2], Bag[15]));
        game.Drag(0, "19");
        Assert.Equal((null, game.Sword), (Bag[0], Bag[19]));
        // Equipping the sword lifts attack to 3 + 5 = 8.
        Assert.Equal("8", game.Inventory.AttackValue.text);
        // The axe dropped on the occupied Weapon slot swaps: the sword goes to slot 3 and attack
        // is 3 + 7 = 10.
        game.Drag(3, "19");
        Assert.Equal((game.Sword, axe, 10), (Bag[3], Bag[19], game.PlayerState.attackPower));
        // Dragging the weapon back to slot 3 swaps again and restores 8.
        game.Drag(19, "3");
        Assert.Equal((axe, game.Sword, 8), (Bag[3], Bag[19], game.PlayerState.attackPower));
    }

    [Fact]
    public void I6_UsingAnItemHealsAndKeepsItsBonus()
    {
        Bag[0] = game.Potion;
        game.Potion.itemCount = 2;
        game.PlayerState.hurtPower = 11;
        // With base defence 6, a hit of 11 costs 11 − 6 = 5: 100 → 95.
        game.PlayerState.isHurteds();
        Assert.Equal(95, game.PlayerState.nowHealth);
        OpenBag();
        // Dropping a usable item on the character uses one: health is back to 100, attack rises by
        // 2 to 5, and one potion remains.
        game.Drag(0, "Character");
        Assert.Equal((100, 100f, 5, "5", 1), (game.PlayerState.nowHealth, game.PlayerState.Health.Slider.value, game.PlayerState.attackPower, game.Inventory.AttackValue.text, Bag[0].itemCount));
        game.Drag(0, "Character");
        // The second use empties the slot and adds another 2, giving 7.
        Assert.Equal((null, 7), (Bag[0], game.PlayerState.attackPower));
        game.PlayerState.hurtPower = 16;
        // A hit of 16 now costs 16 − 6 = 10, so using the potions left defence at 6.
        game.PlayerState.isHurteds();
        Assert.Equal((90, 90f), (game.PlayerState.nowHealth, game.PlayerState.Health.Slider.value));
    }

    [Fact]
    public void I7_DropDiscardsAndResetsTheCount()
    {
        Bag[0] = game.Potion;
        game.Potion.itemCount = 3;
        OpenBag();
        // Dropping on Drop discards the whole stack and resets the count to 1 on the Potion item,
        // which later pickups put back in the bag as in I1.
        game.Drag(0, "Drop");
        Assert.Equal((null, 1), (Bag[0], game.Potion.itemCount));
        Assert.False(game.Inventory.Drop.GetBool("isDrop"));
    }

    [Fact]
    public void I8_QuickUseBoxesBindOneItemEach()
    {
        var elixir = Game.NewItem("Elixir", "", "Potion", use: true);
        Bag[0] = game.Potion;
        Bag[1] = elixir;
        Bag[2] = game.Sword;
        OpenBag();
        // The Q quick-use box; its ItemOnDrag children are the icons bound to it.
        var box = game.BagMenu.transform.Find("BlackBorderQ");
        game.Drag(0, "BlackBorderQ");
        // Binding marks the item "Q" but leaves it in bag slot 0.
        Assert.Equal(("Q", game.Potion), (game.Potion.QuickUseMark, Bag[0]));
        Assert.Single(box.GetComponentsInChildren<ItemOnDrag>());
        // A box holds one item: binding the elixir unmarks the potion with "NULL" and still leaves
        // one icon.
        game.Drag(1, "BlackBorderQ");
        Assert.Equal(("NULL", "Q"), (game.Potion.QuickUseMark, elixir.QuickUseMark));
        Assert.Single(box.GetComponentsInChildren<ItemOnDrag>());
        // An item moved to another box takes that box's mark.
        game.Drag(0, "BlackBorder2");
        Assert.Equal("2", game.Potion.QuickUseMark);
        // The box refuses the sword, which stays in slot 2 unmarked.
        game.Drag(2, "BlackBorderQ");
        Assert.Equal(("NULL", game.Sword), (game.Sword.QuickUseMark, Bag[2]));
        // An item that is sent home goes with its slot when refreshItem rebuilds the slots.
        var sword = game.Icon(2);
        game.Drag(2, "BlackBorder2");
        Assert.Equal(("NULL", game.Sword), (game.Sword.QuickUseMark, Bag[2]));
        Assert.False(sword);
    }

    [Fact]
    public void I9_DraggingThePanelMovesIt()
    {
        OpenBag();
        var panel = (RectTransform)game.BagMenu.transform;
        var start = panel.anchoredPosition;
        // The panel's anchored position moves by exactly the drag delta.
        game.DragBag(30, -20);
        Assert.Equal(start + new Vector2(30, -20), panel.anchoredPosition);
    }

    [Fact]
    public void I10_ChestOpensAndDropsLootOnce()
    {
        // Counts spawned pickups by their "(Clone)" suffix, so objects placed in the scene are not
        // counted.
        int Loot() => Object.FindObjectsOfType<ItemEntity>().Count(e => e.name.EndsWith("(Clone)"));
        Assert.False(game.Chest.F.gameObject.activeSelf);
        // At x = 42 the player is close enough for Chest.F's object to switch on.
        game.Player.transform.position = new Vector3(42, 0);
        game.Frame("-", 2);
        Assert.True(game.Chest.F.gameObject.activeSelf);
        game.Frame("F");
        // Opening drops 5 pickups at once and 5 more within 30 frames.
        Assert.Equal((true, 5), (game.Chest.anim.GetBool("isOpen"), Loot()));
        game.Frame("-", 30);
        Assert.Equal(10, Loot());
        // Pressing F twice more, a frame apart, neither closes the chest nor drops more loot.
        game.Frame("F");
        game.Frame();
        game.Frame("F");
        game.Frame("-", 30);
        Assert.Equal((true, 10), (game.Chest.anim.GetBool("isOpen"), Loot()));
        // Walking off to 30 switches Chest.F's object off again.
        game.Player.transform.position = new Vector3(30, 0);
        game.Frame("-", 2);
        Assert.False(game.Chest.F.gameObject.activeSelf);
    }
}
