/*
 * Checks the main, pause and dead menus, scene loading, and the door, sign and tag-changer
 * triggers, mostly in a full Game driven by keys and by Game.Hover and Game.Click on named
 * objects. Menu() starts in MenuScene with a potion stack of 3 in the bag and time frozen. That
 * setup shows which entries keep the bag and which reset it, and that starting a game sets the
 * time scale back to 1. AssertHighlight reads a menu entry's Label child: yellow at 1.2× scale
 * when highlighted, white at normal size otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs M1-M7: menus, scene changes, the door, the sign and the tag changer. Hovers and clicks go through the start's
/// Game.Hover and Game.Click.
/// </summary>
public class MenuTests
{
    static void AssertHighlight(Transform entry, bool on)
    {
        var label = entry.Find("Label");
        Assert.Equal((on ? Color.yellow : Color.white, on ? 1.2f : 1f), (label.GetComponent<Text>().color, label.localScale.x));
    }

    static Game Menu()
    {
        var game = new Game("MenuScene");
        game.Frame();
        game.Bag.itemList[0] = game.Potion;
        game.Potion.itemCount = 3;
        Time.timeScale = 0;
        return game;
    }

    [Fact]
    public void M1_MainMenuStartsLoadsQuitsAndHighlights()
    {
        var game = Menu();
        game.Hover("Load");
        AssertHighlight(Game.Active("Load"), true);
        game.Hover("MainMenu");
        AssertHighlight(Game.Active("Load"), false);
        // Loading keeps the bag as it is: the same potion, count 3.
        game.Click("Load");
        Assert.Equal(("GameScene 1", 1f, game.Potion, 3), (Game.Scene, Time.timeScale, game.Bag.itemList[0], game.Potion.itemCount));

        game = Menu();
        // A new game clears slot 0 and resets the shared potion's count to 1.
        game.Click("NewGame");
        Assert.Equal(("GameScene 1", 1f, null, 1), (Game.Scene, Time.timeScale, game.Bag.itemList[0], game.Potion.itemCount));

        game = Menu();
        bool quit = false;
        // Quitting is observed through Application.quitting; Setting must not raise it.
        Application.quitting += () => quit = true;
        game.Click("Setting");
        Assert.False(quit);
        game.Click("Quit");
        Assert.True(quit);
    }

    [Fact]
    public void M2_EscapeAndEOpenAndCloseTheMenus()
    {
        var game = new Game();
        game.Frame("-", 3);
        // Escape pauses and freezes time.
        game.Frame("Escape");
        Assert.Equal((true, 0f), (game.PauseMenu.activeSelf, Time.timeScale));
        game.Frame();
        // Escape again, one plain frame later, resumes.
        game.Frame("Escape");
        Assert.Equal((false, 1f), (game.PauseMenu.activeSelf, Time.timeScale));
        game.Frame("E");
        Assert.Equal((true, 0f), (game.BagMenu.activeSelf, Time.timeScale));
        game.Frame();
        // The slots are counted a frame after the bag opens.
        Assert.Equal(15, game.Inventory.inventorySlot.transform.childCount);
        // Escape closes the bag without opening the pause menu.
        game.Frame("Escape");
        Assert.Equal((false, false, 1f), (game.BagMenu.activeSelf, game.PauseMenu.activeSelf, Time.timeScale));
        game.Frame("E");
        // The bag's Exit button also closes it and resumes time.
        game.Click("Exit");
        Assert.Equal((false, 1f), (game.BagMenu.activeSelf, Time.timeScale));
        // From here the pause menu is open, and E presses do not open the bag over it.
        game.Frame("Escape");
        game.Frame("E");
        game.Frame();
        game.Frame("E");
        Assert.Equal((true, false, 0f), (game.PauseMenu.activeSelf, game.BagMenu.activeSelf, Time.timeScale));
        game.Frame("E");
        // Exit while paused leaves the pause menu open and time still frozen.
        game.Click("Exit");
        Assert.Equal((true, false, 0f), (game.PauseMenu.activeSelf, game.BagMenu.activeSelf, Time.timeScale));
        game.Frame("Escape");
        // Health 0 brings up the dead menu within two frames, and after that neither Escape nor E
        // opens another menu.
        game.PlayerState.nowHealth = 0;
        game.Frame("-", 2);
        Assert.True(game.DeadMenu.activeSelf);
        game.Frame("Escape");
        game.Frame("E");
        Assert.Equal((true, false, false), (game.DeadMenu.activeSelf, game.PauseMenu.activeSelf, game.BagMenu.activeSelf));
    }

    [Fact]
    public void M3_PauseMenuResumesSettlesAndLeaves()
    {
        var game = new Game();
        game.Frame("-", 3);
        game.Frame("Escape");
        game.Frame();
        var setting = Game.Active("SettingInGame");
        // Hovering a pause entry highlights it, and hovering the panel clears the highlight.
        game.Hover("SettingInGame");
        AssertHighlight(setting, true);
        game.Hover("PauseMenu");
        AssertHighlight(setting, false);
        game.Hover("SettingInGame");
        // Clicking the hovered entry leaves its text white.
        game.Click("SettingInGame");
        Assert.Equal(Color.white, setting.GetComponentInChildren<Text>().color);
        game.Click("GameContinue");
        Assert.Equal((false, 1f), (game.PauseMenu.activeSelf, Time.timeScale));
        game.Frame("Escape");
        // Continue also works right after Escape, with no frame between.
        game.Click("GameContinue");
        Assert.Equal((false, 1f), (game.PauseMenu.activeSelf, Time.timeScale));
        game.Frame("Escape");
        game.Click("BackMainMenu");
        Assert.Equal("MenuScene", Game.Scene);
    }

    [Fact]
    public void M4_DeadMenuRestartsOrLeaves()
    {
        var game = new Game();
        // One Game serves all three entries; each round reads game.Player afresh and kills that
        // player by setting health to 0.
        foreach (var (entry, scene) in new[] { ("Restart", "GameScene 1"), ("BackTown", "GameScene 1"), ("BackMainMenu", "MenuScene") })
        {
            var player = game.Player;
            game.Frame("-", 3);
            game.PlayerState.nowHealth = 0;
            game.Frame("-", 3);
            game.Click(entry);
            // Each entry loads its scene (BackTown loads GameScene 1 too), and Unity's bool test
            // on the old reference shows the old player is destroyed.
            Assert.Equal(scene, Game.Scene);
            Assert.False(player);
        }
    }

    [Fact]
    public void M5_DoorLoadsTownWithF()
    {
        var game = new Game();
        game.Frame("-", 3);
        // F away from the door does nothing and Door.F's object stays off.
        game.Frame("F");
        Assert.Equal(("GameScene 1", false), (Game.Scene, game.Door.F.gameObject.activeSelf));
        game.Player.transform.position = new Vector3(50, 0);
        // At x = 50 Door.F's object is on and F loads Town.
        game.Frame("-", 2);
        Assert.True(game.Door.F.gameObject.activeSelf);
        game.Frame("F");
        Assert.Equal("Town", Game.Scene);
    }

    [Fact]
    public void M6_SignBorderShowsInItsTrigger()
    {
        var game = new Game();
        game.Frame("-", 3);
        Assert.False(game.Sign.Border.activeSelf);
        // The border shows while the player is at x = 7 and hides at x = 12, each one frame after
        // the move.
        game.Player.transform.position = new Vector3(7, 0);
        game.Frame();
        Assert.True(game.Sign.Border.activeSelf);
        game.Player.transform.position = new Vector3(12, 0);
        game.Frame();
        Assert.False(game.Sign.Border.activeSelf);
    }

    [Fact]
    public void M7_TagChangerDecidesWhoPicksUp()
    {
        var game = new Game();
        game.Frame("-", 3);
        var changer = game.Player.AddComponent<TagChanger>();
        // Untagged, the player stands on the potion pickup at x = 10 with S held and takes
        // nothing.
        changer.UntaggedTagChanger();
        game.Player.transform.position = new Vector3(10, 0);
        game.Frame("S", 3);
        Assert.Equal(("Untagged", null), (game.Player.tag, game.Bag.itemList[0]));
        // Back on the Player tag, it steps out to 13 and back so it enters the pickup's area
        // again, and then picks up the potion.
        changer.PlayerTagChanger();
        game.Player.transform.position = new Vector3(13, 0);
        game.Frame();
        game.Player.transform.position = new Vector3(10, 0);
        game.Frame("S", 2);
        Assert.Equal(("Player", game.Potion), (game.Player.tag, game.Bag.itemList[0]));
    }
}
