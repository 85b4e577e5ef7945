/*
 * Drives the player of GameScene 1 with keys and checks its Rigidbody2D velocity, animator state
 * and stats frame by frame. A new PlayerTests, and so a new Game, is built per test; the
 * constructor lets five frames pass and keeps the body for velocity checks. Place puts the player
 * at a position and lets two frames pass. Expected numbers are written as the arithmetic that
 * yields them, such as a base speed plus per-frame ramps or the 0.02 s step.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs P1-P9: the player in "GameScene 1" as example/ builds it, driven by keys.
/// </summary>
public class PlayerTests
{
    readonly Game game = new Game();
    readonly Rigidbody2D body;

    public PlayerTests()
    {
        game.Frame("-", 5);
        body = game.Player.GetComponent<Rigidbody2D>();
    }

    string Anim => game.PlayerAnimator.stateName;

    void Place(float x, float y = 0)
    {
        game.Player.transform.position = new Vector3(x, y);
        game.Frame("-", 2);
    }

    [Fact]
    public void P1_RunRampsFlipsAndBleeds()
    {
        game.Frame("D", 2);
        // Two frames of D start the run at 4.
        Assert.Equal(4f, body.velocity.x, 3);
        Assert.Equal("run", Anim);
        game.Frame("D", 20);
        // Each further frame held adds 0.12: 4 + 20 × 0.12 = 6.4.
        Assert.Equal(4f + 20 * 0.12f, body.velocity.x, 2);
        game.Frame("D", 20);
        // Twenty more frames would reach 8.8, but the speed is capped at 8.
        Assert.Equal(8f, body.velocity.x, 3);
        game.Frame("-", 2);
        // Releasing stops the player at once; the animator's idle state is spelt "idel".
        Assert.Equal(0f, body.velocity.x);
        Assert.Equal("idel", Anim);
        game.Frame("A", 2);
        // Running left starts at −4 and flips scale x to −1.
        Assert.Equal(-4f, body.velocity.x, 3);
        Assert.Equal(-1f, game.Player.transform.localScale.x);
    }

    [Fact]
    public void P2_JumpHoldsUpFallsAndLands()
    {
        game.Frame("Space", 10);
        Assert.Equal("jump", Anim);
        // Ten frames in, the vertical speed is 10 less 9.81 × 4 × 0.02 ≈ 0.78, about 9.22.
        Assert.Equal(10f - 9.81f * 4 * 0.02f, body.velocity.y, 2);
        game.Frame("Space", 20);
        // Twenty frames later it falls even with Space still held, at a height between 2 and 4.
        Assert.Equal("fall", Anim);
        Assert.True(body.velocity.y < 0);
        var peak = game.Player.transform.position.y;
        Assert.InRange(peak, 2f, 4f);
        // Sixty frames later it has landed at y 0 and idles.
        game.Frame("-", 60);
        Assert.Equal(0f, game.Player.transform.position.y, 2);
        Assert.Equal("idel", Anim);
    }

    [Fact]
    public void P3_CatchesTheWallAndJumpsAway()
    {
        // x = 57 is next to the right wall, which the player can catch.
        Place(57);
        game.Frame("D+Space", 5);
        game.Frame("D", 25);
        // Holding D into the wall in the air catches it.
        Assert.Equal("catchWall", Anim);
        var hold = game.Player.transform.position;
        game.Frame("D", 25);
        Assert.Equal("catchWall", Anim);
        // While caught it is held at x = 59.6 and slides down less than a unit over 25 frames.
        Assert.Equal(59.6f, game.Player.transform.position.x, 2);
        Assert.InRange(hold.y - game.Player.transform.position.y, 0f, 1f);
        // Space on the wall jumps away: x speed −5 + 0.8 = −4.2 and y speed above 9.
        game.Frame("D+Space", 3);
        Assert.Equal("jump", Anim);
        Assert.Equal(-5f + 0.8f, body.velocity.x, 2);
        Assert.True(body.velocity.y > 9);

        Place(57);
        game.Frame("D+Space", 5);
        game.Frame("D", 25);
        Assert.Equal("catchWall", Anim);
        // Pressing A and D together lets go of the wall, and the player drops to the ground.
        game.Frame("A+D", 15);
        Assert.Equal(0f, game.Player.transform.position.y, 2);
    }

    [Fact]
    public void P4_SlideRunsAt12UntilItsStateIsLeft()
    {
        game.Frame("D", 30);
        game.Frame("D+S", 3);
        Assert.Equal("slip", Anim);
        // The slide runs at 12 − 0.8 = 11.2.
        Assert.Equal(12f - 0.8f, body.velocity.x, 2);
        game.Frame("D", 25);
        // After 25 frames it runs again and the slide flag is cleared.
        Assert.Equal("run", Anim);
        Assert.False(game.PlayerController.getIsSlip());
        game.Frame("D", 30);
        game.Frame("D+S", 3);
        Assert.True(game.PlayerController.getIsSlip());
        // An attack ends a slide at once.
        game.Frame("D+J");
        game.Frame("D");
        Assert.Equal("attack", Anim);
        Assert.False(game.PlayerController.getIsSlip());
    }

    [Fact]
    public void P5_AttackLungesAndEndsAtAnimOver()
    {
        game.Frame("J");
        game.Frame("-");
        Assert.Equal("attack", Anim);
        // The attack lunges forward at 6.
        Assert.Equal(6f, body.velocity.x);
        game.Frame("J");
        // Holding D through the second attack keeps the attack state and x under 6, so running
        // doesn't take over.
        game.Frame("D", 10);
        Assert.Equal("attack", Anim);
        Assert.True(game.Player.transform.position.x < 6);
        game.Frame("-", 10);
        // Within ten frames the attack has ended.
        Assert.NotEqual("attack", Anim);
        // S+J gives the heavy hit, with a lunge of 8.
        game.Frame("S+J");
        game.Frame("S");
        Assert.Equal("heavyHit", Anim);
        Assert.Equal(8f, body.velocity.x);
        // Against the wall at 58 the lunge is 0.
        Place(58);
        game.Frame("-", 30);
        game.Frame("J");
        game.Frame("-");
        Assert.Equal("attack", Anim);
        Assert.Equal(0f, body.velocity.x);
    }

    [Fact]
    public void P6_ChargeHurtsKnocksBackThenKills()
    {
        Place(21);
        // Frames run until health first drops, for at most 100.
        for (int i = 0; i < 100 && game.PlayerState.nowHealth == 100; i++)
        {
            game.Frame();
        }
        // Damage is 20 plus the boar's speed truncated to an int, less 6: at a speed of 3.05, 20 +
        // 3 − 6 = 17 and health is 83.
        int health = 100 - (20 + (int)game.Boar.currentSpeed - 6);
        Assert.Equal(health, game.PlayerState.nowHealth);
        Assert.Equal(health.ToString(), game.PlayerState.Health.Text.text);
        // The damage number shows the amount lost.
        Assert.Equal((100 - health).ToString(), Object.FindObjectsOfType<HurtedText>()[0].GetComponentInChildren<UnityEngine.UI.Text>().text);
        game.Frame();
        // On the next frame the player is in "hitted" and knocked back at −5.
        Assert.Equal("hitted", Anim);
        Assert.Equal(-5f, body.velocity.x);
        game.Frame("-", 40);
        // No further damage follows in the next 40 frames.
        Assert.Equal(health, game.PlayerState.nowHealth);
        game.Frame("-", 20);
        // With 10 health and placed 3 left of the boar, the player dies within 20 frames, and A no
        // longer moves it.
        game.PlayerState.nowHealth = 10;
        Place(game.Boar.transform.position.x - 3);
        game.Frame("-", 20);
        Assert.Equal("dead", Anim);
        var x = game.Player.transform.position.x;
        game.Frame("A", 20);
        Assert.Equal(x, game.Player.transform.position.x);
    }

    [Fact]
    public void P7_CheckPointsZoomTheCamera()
    {
        Place(16);
        game.Frame("-", 10);
        // With Place's two frames, 12 frames at x = 16 shrink the size by 0.03 each: 15 − 0.36 =
        // 14.64.
        Assert.Equal(15f - 12 * 0.03f, game.Camera.orthographicSize, 2);
        Place(2);
        game.Frame("-", 4);
        // Six frames back at x = 2 grow it by 0.03 each: 14.64 + 0.18 = 14.82, written as 15 − 6 ×
        // 0.03.
        Assert.Equal(15f - 6 * 0.03f, game.Camera.orthographicSize, 2);
    }

    [Fact]
    public void P8_StartsWithBaseStatsPlusEquipment()
    {
        // A second Game whose bag gets the sword and a helmet before its first frame, so the
        // starting stats include them.
        var equipped = new Game();
        equipped.Bag.itemList[19] = equipped.Sword;
        equipped.Bag.itemList[15] = Game.NewItem("Helmet", "", "Head", equip: true, defence: 2, health: 20);
        equipped.Frame();
        var state = equipped.PlayerState;
        // Attack 3 + 5 = 8, defence 6 + 2 = 8, and health 100 + 20 = 120, with the player starting
        // at full health.
        Assert.Equal((8, 8, 120, 120), (state.attackPower, state.defence, state.maxHealth, state.nowHealth));
        Assert.Equal((120f, 120f, "120"), (state.Health.Slider.maxValue, state.Health.Slider.value, state.Health.Text.text));
        Assert.Equal((100, "100"), (state.nowMana, state.Mana.Text.text));
        Assert.Equal("8", equipped.Inventory.AttackValue.text);
    }

    [Fact]
    public void P9_HitboxesTakeAndFollowAttackPower()
    {
        var power = game.Player.AddComponent<AttackPower>();
        power.PlayerState = game.PlayerState;
        game.Frame("J");
        game.Frame("-", 2);
        // The hitbox is looked up during the attack after J; both hitboxes report the base attack
        // of 3.
        var normal = game.Player.GetComponentInChildren<NormalAttack>();
        Assert.Equal((3, 3), (normal.AttackPowerValue, power.AttackPowerValue));
        game.PlayerState.setAttackPower(9);
        // One frame after setAttackPower(9), both have followed the new value.
        game.Frame();
        Assert.Equal((9, 9), (normal.AttackPowerValue, power.AttackPowerValue));
    }
}
