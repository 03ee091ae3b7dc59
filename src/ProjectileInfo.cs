/*
 * Holds the data for one projectile shot: attack id, target, positions, direction and team order.
 * Clear resets each field for reuse.
 */
using UnityEngine;
using ZendaRa;

public class ProjectileInfo
{
    public string AttackId;
    public ZendaRa.StrategyGameKit.Character target;
    public Vector3 targetPosition;
    public Vector3 basePosition;
    public Vector2 direction;
    public int2 orderInTeam;

    /// <summary>
    /// Resets references to null, vectors to zero and orderInTeam to int2.Null.
    /// </summary>
    public void Clear()
    {
        this.AttackId = null;
        this.target = null;
        this.targetPosition = Vector3.zero;
        this.basePosition = Vector3.zero;
        this.direction = Vector2.zero;
        this.orderInTeam = int2.Null;
    }
}
