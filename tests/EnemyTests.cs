/*
 * Drives the boar of GameScene 1 frame by frame inside a full Game, by placing it and the player
 * and pressing keys. xUnit builds a new EnemyTests, and so a new Game, for each test, and the
 * constructor's five frames let the scene start before any assertion. FramesUntil runs frames
 * until a condition holds and returns how many it took. It stops at 1000 without failing, so
 * callers that need a time bound check the count themselves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs E1-E4: the boar in "GameScene 1" as example/ builds it.
/// </summary>
public class EnemyTests
{
    readonly Game game = new Game();

    public EnemyTests()
    {
        game.Frame("-", 5);
    }

    string Anim => game.Boar.animator.stateName;
    float BoarX => game.Boar.transform.position.x;
    /// <summary>
    /// The boar's hitbox child, which the tests expect on once the boar finds the player and off
    /// once it gives up.
    /// </summary>
    GameObject AttackBox => game.Boar.transform.Find("Attack").gameObject;

    void Place(float player, float boar)
    {
        game.Player.transform.position = new Vector3(player, 0);
        game.Boar.transform.position = new Vector3(boar, 0);
        // Two frames follow every placement before anything is checked.
        game.Frame("-", 2);
    }

    int FramesUntil(System.Func<bool> done, string keys = "-")
    {
        int frames = 0;
        // The condition is tested before each frame, so a result of 0 means it already held.
        for (; frames < 1000 && !done(); frames++)
        {
            game.Frame(keys);
        }
        return frames;
    }

    [Fact]
    public void E1_IdlesTurnsPatrolsAndStopsAtTheWall()
    {
        Assert.Equal("idle", Anim);
        // Idle lasts between 90 and 150 frames before the first walk.
        Assert.InRange(FramesUntil(() => Anim == "walk"), 90, 150);
        // Scale x −1 goes with moving toward +x: ten frames cover 0.3 to 0.4 units.
        Assert.Equal(-1f, game.Boar.transform.localScale.x);
        var x = BoarX;
        game.Frame("-", 10);
        Assert.InRange(BoarX - x, 0.3f, 0.4f);
        // The boar is put near the right wall at 57 and the player far off at 4.
        Place(4, 57);
        FramesUntil(() => Anim == "idle");
        // It stops at about 59, then turns back and scale x flips to 1.
        Assert.InRange(BoarX, 58.8f, 59.2f);
        FramesUntil(() => Anim == "walk");
        Assert.Equal(1f, game.Boar.transform.localScale.x);
    }

    [Fact]
    public void E2_ChargesTheFoundPlayerAndGivesUp()
    {
        // With the player 7 units away, one frame is enough for the boar to switch its attack box
        // on.
        Place(21, 28);
        Assert.Equal("idle", Anim);
        game.Frame();
        Assert.True(AttackBox.activeSelf);
        FramesUntil(() => Anim == "run");
        // The charge starts at about 3 and has passed 8 by the time the boar loses the player.
        Assert.InRange(game.Boar.currentSpeed, 3f, 3.1f);
        FramesUntil(() => !game.Boar.isFoundPlayer);
        Assert.True(game.Boar.currentSpeed > 8);
        FramesUntil(() => Anim == "idle");
        // After giving up it slows to 2 or less before idling, and it still has all 20 health.
        Assert.True(game.Boar.currentSpeed <= 2);
        Assert.Equal(-1f, game.Boar.transform.localScale.x);
        Assert.False(AttackBox.activeSelf);
        Assert.Equal(20, game.Boar.health.nowHealth);

        // With scale reset to 1 and the boar 4 left of the player, it ends up hurt, losing 2 or 3
        // health.
        game.Boar.transform.localScale = Vector3.one;
        Place(10, 6);
        FramesUntil(() => Anim == "hurted");
        Assert.InRange(game.Boar.health.nowHealth, 17, 18);
    }

    [Fact]
    public void E3_PlayerHitsHurtTheBoar()
    {
        Place(26, 28);
        // Player 2 units left of the boar; J makes a normal hit.
        game.Frame("J");
        FramesUntil(() => game.Boar.health.nowHealth < 20);
        // A normal hit takes exactly 1.
        Assert.Equal(19, game.Boar.health.nowHealth);
        Assert.True(game.Boar.health.gameObject.activeSelf);
        // One damage number, showing 1 in dark red, and one blood effect appear.
        var number = Object.FindObjectsOfType<HurtedText>().Single().GetComponentInChildren<Text>();
        Assert.Equal(("1", new Color(0.64705884f, 0.1764706f, 0.1764706f)), (number.text, number.color));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Blood(Clone)");
        game.Frame("-", 2);
        // Two frames after the hit time is stopped, and the next frame it runs again.
        Assert.Equal(0f, Time.timeScale);
        game.Frame();
        Assert.Equal(1f, Time.timeScale);
        game.Frame("-", 4);
        Assert.Equal("hurted", Anim);
        // The boar is pushed away from the player, past 28.2.
        Assert.True(BoarX > 28.2f);
        game.Player.transform.position = new Vector3(4, 0);
        // With the player moved away to 4, it walks again after 50 frames and the blood effect is
        // gone.
        game.Frame("-", 50);
        Assert.Equal("walk", Anim);
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Blood(Clone)");
        // 200 more frames hide the health bar.
        game.Frame("-", 200);
        Assert.False(game.Boar.health.gameObject.activeSelf);

        Place(BoarX - 2, BoarX);
        // Player 2 units to the left again; S+J makes a heavy hit.
        game.Frame("S+J");
        FramesUntil(() => game.Boar.health.nowHealth < 19);
        // The normal hit took 1; the heavy one must take 3 × 3 − 2 = 7, from 19 down to 12.
        Assert.Equal(19 - (3 * 3 - 2), game.Boar.health.nowHealth);
    }

    [Fact]
    public void E4_DiesDropsLootAndGoes()
    {
        // One health left, so the first hit kills.
        game.Boar.health.setHealth(1);
        Place(26, 28);
        game.Frame("J");
        FramesUntil(() => game.Boar.health.nowHealth <= 0);
        // On death the boar's Entity child is switched off at once.
        Assert.False(game.Boar.transform.Find("Entity").gameObject.activeSelf);
        game.Frame("-", 30);
        Assert.Equal("dead", Anim);
        // 30 frames later it plays dead, three potion clones have dropped and no damage number is
        // left.
        Assert.Equal(3, Object.FindObjectsOfType<ItemEntity>().Count(e => e.name == "PotionLoot(Clone)"));
        Assert.Empty(Object.FindObjectsOfType<HurtedText>());
        // The boar object is destroyed 15 to 30 frames after that; !game.Boar is Unity's
        // destroyed-object test.
        Assert.InRange(FramesUntil(() => !game.Boar), 15, 30);
    }
}
