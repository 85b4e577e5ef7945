/*
 * Holds the player's health, mana and combat numbers, and decides when the player takes damage. A
 * fast enemy attack or body contact with an enemy starts hurt and invincibility timers. It then
 * subtracts damage after defence, spawns a floating damage number and updates the health bar.
 * Update expires those timers and marks death once health is 0 or below. PlayerController reads
 * isDead, isHurted, isWudi, backForce, cam and sizeDown from here every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerState : MonoBehaviour
{
    public int nowHealth;

    [HideInInspector]
    public int maxHealth;
    [HideInInspector]
    public int baseHealth;

    public int nowMana;
    [HideInInspector]
    public int maxMana;
    [HideInInspector]
    public int baseMana;

    [HideInInspector]
    public int skillMana;
    [HideInInspector]
    public int attackPower;
    [HideInInspector]
    public int defence;

    private int normalAttack;
    private int heavyAttack;

    //后退距离
    [HideInInspector]
    public Vector2 backForce;
    [HideInInspector]
    public int hurtPower;

    [HideInInspector]
    public bool isDead;
    [HideInInspector]
    public bool isHurted;
    [HideInInspector]
    public bool isWudi;

    public Camera cam;

    public GameObject Player;

    private EnemyController EnemyState;

    private float hurtTime;
    private float wudiTime;
    public Canvas HurtedTextCanvasPrefeb;

    public HealthController Health;
    public ManaController Mana;

    private int demage;
    [HideInInspector]
    public bool sizeDown;
    // Start is called before the first frame update
    void Start()
    {
        baseHealth = 100;
        baseMana = 100;
        Mana.setMana(baseMana);
        nowMana = baseMana;
        skillMana = 25;
        // 测试使用
        isDead = false;
        attackPower = 3;
        defence = 6;
        normalAttack = attackPower;
        // The heavy attack is twice the base attack, for example 6 from an attack power of 3.
        heavyAttack = attackPower * 2;

        InventoryManage.getADH();
        InventoryManage.refreshItem();
        // The health bar and nowHealth take maxHealth only after the two inventory calls have run.
        Health.setHealth(maxHealth);
        nowHealth = maxHealth;
    }
    private void Update()
    {
        hurtOver();
        isDeads();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "MapCheckPoint1")
        {
            // Crossing these named triggers picks the camera zoom target. sizeDown true makes
            // PlayerController ease the camera toward size 5, and false toward 15.
            sizeDown = false;
        }
        if (collision.name == "MapCheckPoint2")
        {
            sizeDown = true;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        EnemyState = collision.GetComponentInParent<EnemyController>();
        // An enemy attack hurts only while that enemy moves faster than twice its base speed, and
        // only if the player is alive, not invincible, not already hurt, not attacking and not
        // sliding.
        if (collision.CompareTag("EnemyAttack") && EnemyState != null && EnemyState.currentSpeed > EnemyState.baseMoveSpeed * 2 && isDead == false && isWudi == false && isHurted == false && Player.GetComponent<PlayerController>().getIsAttack() == false && Player.GetComponent<PlayerController>().getIsSlip() == false)
        {
            int x = 0;
            // Knockback points away from the enemy. If both x positions are equal, it counts as
            // the enemy being on the right, so x is -1.
            if (Player.transform.position.x - EnemyState.transform.position.x > 0)
            {
                x = 1;
            }
            else
            {
                x = -1;
            }

            isHurted = true;
            isWudi = true;
            // Speed adds to damage after truncation. For example, base attack 5 at speed 9.7 gives
            // 14, minus defence 6 gives 8 damage.
            hurtPower = EnemyState.enemyBaseAttackPower + (int)EnemyState.currentSpeed;
            // Damage is applied once per hit. Setting isWudi keeps later frames in the same
            // overlap from hitting again for one second.
            isHurteds();

            hurtTime = Time.time + 0.3f;
            wudiTime = Time.time + 1;

            //后退
            backForce = new Vector2(x, 1);
        }

        // Body contact is a separate check and uses the enemy's touchPower. It is also blocked
        // during a skill. It cannot fire in the same call as the attack check above, because that
        // check sets isWudi.
        if (EnemyState != null && isDead == false && isWudi == false && isHurted == false && Player.GetComponent<PlayerController>().getIsAttack() == false
             && Player.GetComponent<PlayerController>().getIsSlip() == false && Player.GetComponent<PlayerController>().getIsSkill() == false && collision.tag.Equals("Enemy"))
        {
            //判断左右
            int x = 0;
            if (Player.transform.position.x - EnemyState.transform.position.x > 0)
            {
                x = 1;
            }
            else
            {
                x = -1;
            }
            isHurted = true;
            isWudi = true;
            hurtPower = EnemyState.touchPower;
            isHurteds();
            //引用持续的时间
            hurtTime = Time.time + 0.3f;
            wudiTime = Time.time + 1;
            //后退
            backForce = new Vector2(x, 1);
        }



    }

    private void hurtOver()
    {
        // The hurt state ends after 0.3 s and invincibility after 1 s, both measured from the hit.
        if (Time.time > hurtTime)
        {
            isHurted = false;
        }
        if (Time.time > wudiTime)
        {
            isWudi = false;
        }
    }
    public void isHurteds()
    {
        if (isDead == false)
        {
            // Damage never goes below zero. For example, hurtPower 4 against defence 6 deals 0,
            // yet a "0" number is still spawned.
            if (hurtPower - defence > 0)
            {
                demage = hurtPower - defence;
            }
            else
            {
                demage = 0;
            }
            nowHealth = nowHealth - demage;
            // The damage number appears at the parent's position, so this object must have a
            // parent.
            Canvas prefeb = Instantiate(HurtedTextCanvasPrefeb, transform.parent.position, Quaternion.identity);
            Text hurtText = prefeb.GetComponentInChildren<Text>();
            hurtText.text = demage.ToString();
            Health.setHealth(nowHealth);
        }
    }

    public void isDeads()
    {
        // isDead is latched; nothing in this class sets it back to false.
        if (nowHealth <= 0)
        {
            isDead = true;
        }
    }

    public int getAttackPower()
    {
        return attackPower;
    }

    public void setAttackPower(int Power)
    {
        attackPower = Power;
    }

    public int getNowHealth()
    {
        return nowHealth;
    }

    public void setNowMana(int mana)
    {
        nowMana = mana;
    }

    public int getNowMana()
    {
        return nowMana;
    }
}
