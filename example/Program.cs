// The start: opens at "MenuScene" and runs it with lines read from standard input, one at a time: "KEYS FRAMES" (KEYS:
// key names joined with +, or - for none) holds keys for frames; "hover NAME", "click NAME", "drag N TARGET" and
// "drag Bag DX DY" work the pointer as Game's methods of those names do, in one frame. After each line it prints a
// status line, and a click on a bag entry also the details that it shows. A line that loads a scene prints the
// scene's name instead; "MenuScene" and "GameScene 1" are built again, any other scene ends the run, as do the end of
// input and Application.Quit.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var game = new Game("MenuScene");
// A fixed seed, so that the same keys play the same run.
UnityEngine.Random.InitState(1);
bool quit = false;
Application.quitting += () => quit = true;
bool loaded = false;
SceneManager.sceneLoaded += (scene, mode) =>
{
    Console.WriteLine("scene " + scene.name);
    loaded = true;
};
bool Running() => !quit && (Game.Scene == "GameScene 1" || Game.Scene == "MenuScene");
string line;
while (Running() && (line = Console.ReadLine()) != null)
{
    var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (parts.Length == 0)
    {
        continue;
    }
    switch (parts[0])
    {
        case "hover":
            game.Hover(parts[1]);
            break;
        case "click":
            game.Click(parts[1]);
            if (int.TryParse(parts[1], out int entry) && game.Icon(entry))
            {
                Console.WriteLine(Details(game.Inventory));
            }
            break;
        case "drag" when parts[1] == "Bag":
            game.DragBag(float.Parse(parts[2]), float.Parse(parts[3]));
            break;
        case "drag":
            game.Drag(int.Parse(parts[1]), parts[2]);
            break;
        default:
            int frames = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            for (int i = 0; i < frames && Running(); i++)
            {
                game.Frame(parts[0]);
            }
            break;
    }
    if (Running() && !loaded)
    {
        Console.WriteLine(Status(game));
    }
    loaded = false;
}

static string Details(InventoryManage bag)
{
    var rows = new[] { (bag.AttackInfo, bag.AttackText), (bag.DefenceInfo, bag.DefenceText), (bag.HealthInfo, bag.HealthText) };
    return $"details {bag.itemName.text} | {bag.itemInfo.text} | "
        + string.Join(" ", rows.Where(r => r.Item1.activeSelf).Select(r => r.Item1.name.Replace("Info", " ") + r.Item2.text));
}

static string Status(Game game)
{
    var label = Array.Find(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == "Label" && t.color.Equals(Color.yellow));
    var highlight = label ? " | highlight " + label.transform.parent.name : "";
    if (!game.Player)
    {
        return $"frame {Time.frameCount} | {Game.Scene}{highlight}";
    }
    var p = game.Player.transform.position;
    var state = game.PlayerState;
    var boar = game.Boar ? $"boar ({game.Boar.transform.position.x:F2}, {game.Boar.transform.position.y:F2}) {game.Boar.animator.stateName} hp {game.Boar.health.nowHealth}" : "boar gone";
    var bag = string.Join(" ", game.Bag.itemList.Select((item, i) => item == null ? null : $"{i}:{item.itemName}x{item.itemCount}").Where(s => s != null));
    var menus = string.Join(",", new[] { game.PauseMenu, game.BagMenu, game.DeadMenu }.Where(m => m.activeSelf).Select(m => m.name));
    return $"frame {Time.frameCount} | {Game.Scene} | player ({p.x:F2}, {p.y:F2}) {game.PlayerAnimator.stateName} hp {state.nowHealth}/{state.maxHealth} atk {state.attackPower} def {state.defence}"
        + $" | {boar} | bag [{bag}] | menus [{menus}]{highlight}";
}
