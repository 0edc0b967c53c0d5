/*
 * Entering the trigger only runs the base SimpleAnimatorTrigger handling.
 */
using UnityEngine;

public class ChestPopupTrigger : SimpleAnimatorTrigger
{
    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
    }
}
