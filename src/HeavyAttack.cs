using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Replaces the base Start, so lastAttackPower stays 0 and Update copies the value only when it
/// differs from 0.
/// </summary>
public class HeavyAttack : AttackPower
{
    // Start is called before the first frame update
    void Start()
    {
        AttackPowerValue = this.PlayerState.attackPower;
    }

}
