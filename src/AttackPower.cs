using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Keeps AttackPowerValue in line with PlayerState.attackPower, copying it only when the value
/// changes.
/// </summary>
public class AttackPower : MonoBehaviour
{
    public PlayerState PlayerState;
    public int AttackPowerValue { get; set; }
    /// <summary>
    /// lastAttackPower holds the last value seen, used to spot a change.
    /// </summary>
    int lastAttackPower;

    // Start is called before the first frame update
    void Start()
    {
        AttackPowerValue = this.PlayerState.attackPower;
        lastAttackPower = AttackPowerValue;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.PlayerState.attackPower != lastAttackPower)
        {
            AttackPowerValue = this.PlayerState.attackPower;
            lastAttackPower = AttackPowerValue;
        }

    }
}
