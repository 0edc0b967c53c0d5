/*
 * Bullet subclass whose Move runs the base movement and then sets the rigidbody velocity to the
 * move vector times speedMove; damage goes straight to the base.
 */
using UnityEngine;

public class FreezBullet : Bullet
{
    #region events and callbacks
    public float timeActive;

    public float timeDeltaDamage;
    public float damageValue;

    protected override void PlayerDamage(PlayerController player)
    {
        base.PlayerDamage(player);
    }

    #region WEIRD THING
    protected override void Move()
    {
        base.Move();
        rb.velocity = (GetMoveVector() * speedMove);
    }
    #endregion
    #endregion
}
