/*
 * Hurt state: applies damage to the health bar, switches to dead at zero or below, knocks the
 * enemy back away from the attack source, spawns a damage number and a blood effect, and after
 * half a second returns to patrol.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHurtStates : EnemyBaseState
{
    private float backTime;
    private float HurtTime;
    private float backDir;
    private Vector2 backForce;
    private Vector3 AttackSource;
    public override void OnEnter(EnemyController Enemy, Vector3 attackSource, int demage)
    {
        currentEnemy = Enemy;
        AttackSource = attackSource;
        currentEnemy.health.isActive(true);
        // Keeps the bar visible for 5 seconds; EnemyController.Update hides it after that.
        currentEnemy.healthActiveTime = Time.time + 5;
        currentEnemy.health.setHealth(currentEnemy.health.nowHealth - demage);
        currentEnemy.currentSpeed = 0;
        if (Enemy.health.nowHealth <= 0)
        {
            Enemy.SwitchState(State.dead);
        }
        HurtTime = Time.time + 0.5f;
        backTime = Time.time + 0.1f;
        currentEnemy.animator.Play("hurted");
        // A source to the right pushes left (backDir -1); a source at the same x pushes right.
        if (AttackSource.x > currentEnemy.transform.position.x)
        {
            backDir = -1f;
        }
        else
        {
            backDir = 1f;
        }

        Text cur =  Instantiate(currentEnemy.HurtedTextCanvasPrefeb,currentEnemy.transform.Find("Entity").position, Quaternion.identity).GetComponentInChildren<Text>();
        cur.text = demage.ToString();
        // Tints the damage number dark red.
        cur.color = new Color(0.64705884f, 0.1764706f, 0.1764706f);
        var blood = Instantiate(currentEnemy.Blood, new Vector2(currentEnemy.transform.position.x, currentEnemy.transform.position.y + 0.75f), Quaternion.identity);
        Destroy(blood, 1f);
    }

    public override void LogicUpdate()
    {
        if (Time.time > HurtTime)
        {
            if (currentEnemy.isFoundPlayer == false)
            {
                // With no player in sight the enemy turns around, since faceDir is its negated x
                // scale.
                currentEnemy.transform.localScale = currentEnemy.faceDir;
            }
            currentEnemy.SwitchState(State.patrol);

        }
        if (Time.time < backTime)
        {
            // Overrides velocity each frame for the first 0.1 s: 5 units sideways and 3 up.
            currentEnemy.rb.velocity = new Vector2(5 * backDir, 3f);
        }
    }
    public override void FixUpdate()
    {
       


    }
    public override void OnExit()
    {
      
    }
}
