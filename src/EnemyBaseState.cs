/*
 * Abstract enemy state: exit and update hooks plus two no-op OnEnter overloads, the longer one
 * carrying an attack source and damage for hurts.
 */
using UnityEngine;

public abstract class EnemyBaseState : MonoBehaviour
{
    public EnemyController currentEnemy;
    public abstract void LogicUpdate();
    public abstract void FixUpdate();
    public abstract void OnExit();
    public virtual void OnEnter(EnemyController Enemy) { }
    public virtual void OnEnter(EnemyController Enemy, Vector3 AttackSource, int Demage) { }


}
