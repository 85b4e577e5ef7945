// The start: builds "GameScene 1" and runs it with keys read from standard input, one line "KEYS FRAMES" at a time
// (KEYS: key names joined with +, or - for none). After each line it prints a status line. A scene load prints the
// scene's name; "GameScene 1" is built again, any other scene ends the run, as do the end of input and
// Application.Quit.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

var game = new Game();
// A fixed seed, so that the same keys play the same run.
UnityEngine.Random.InitState(1);
bool quit = false;
Application.quitting += () => quit = true;
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene " + scene.name);
string line;
while (!quit && Game.Scene == "GameScene 1" && (line = Console.ReadLine()) != null)
{
    var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (parts.Length == 0)
    {
        continue;
    }
    int frames = parts.Length > 1 ? int.Parse(parts[1]) : 1;
    for (int i = 0; i < frames && !quit && Game.Scene == "GameScene 1"; i++)
    {
        game.Frame(parts[0]);
    }
    Console.WriteLine(Status(game));
}

static string Status(Game game)
{
    if (!game.Player)
    {
        return $"frame {Time.frameCount} | {Game.Scene}";
    }
    var p = game.Player.transform.position;
    var boar = game.Boar ? $"boar ({game.Boar.transform.position.x:F2}, {game.Boar.transform.position.y:F2}) {game.Boar.animator.stateName} hp {game.Boar.health.nowHealth}" : "boar gone";
    var bag = string.Join(" ", game.Bag.itemList.Select((item, i) => item == null ? null : $"{i}:{item.itemName}x{item.itemCount}").Where(s => s != null));
    var menus = string.Join(",", new[] { game.PauseMenu, game.BagMenu, game.DeadMenu }.Where(m => m.activeSelf).Select(m => m.name));
    return $"frame {Time.frameCount} | {Game.Scene} | player ({p.x:F2}, {p.y:F2}) {game.PlayerAnimator.stateName} hp {game.PlayerState.nowHealth}"
        + $" | {boar} | bag [{bag}] | menus [{menus}]";
}
