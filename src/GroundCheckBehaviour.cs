/*
 * Sets IsCollisioned from each OnCollisionStay2D callback while a 2D contact persists.
 */
using UnityEngine;

public class GroundCheckBehaviour : MonoBehaviour
{
    public bool IsCollisioned;

    private void OnCollisionStay2D(Collision2D coll)
    {
        IsCollisioned = coll != null;
    }
}
