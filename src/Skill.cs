/*
 * Copies attackPower from PlayerState into AttackPowerValue when the object starts.
 */
using UnityEngine;

public class Skill : AttackPower
{
    private void Start()
    {
        AttackPowerValue = PlayerState.attackPower;
    }
}
