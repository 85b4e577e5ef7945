/*
 * Holds the hurt state used by BoarController. It stores its enemy when entered, and its update
 * and exit callbacks are empty.
 */
using UnityEngine;

public class BoarHurtState : EnemyBaseState
{
    public override void OnEnter(EnemyController Enemy)
    {
        currentEnemy = Enemy;
        
    }

    public override void LogicUpdate()
    {

    }

    public override void FixUpdate()
    {
        
    }

    public override void OnExit()
    {
       
    }
}
