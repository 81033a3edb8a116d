using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the effects that the hero throws for an attack or skill without a range hit of its own:
/// while the effect lives, the first touch of each enemy hits it with the hero's current
/// damagePlayer, as the melee hits do.
/// </summary>
public class BulletController : MonoBehaviour
{
    public PlayerController Player;
    List<EnemyController> enemyHit = new List<EnemyController>();

    void OnTriggerEnter2D(Collider2D other)
    {
        EnemyController enemy = other.gameObject.GetComponent<EnemyController>();
        if (enemy != null && !enemyHit.Contains(enemy))
        {
            enemyHit.Add(enemy);
            enemy.Hit_Player(Player.damagePlayer, false, 1);
        }
    }
}
