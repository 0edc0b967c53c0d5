using UnityEngine;

/// <summary>
/// A shot that flies along its right axis at speedMove and hits the dog once, then is gone.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Bullet : MonoBehaviour
{
    public float speedMove = 3f;

    protected Rigidbody2D rb;

    protected virtual void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        Move();
    }

    protected virtual void Move()
    {
        rb.velocity = GetMoveVector() * speedMove;
    }

    protected Vector2 GetMoveVector()
    {
        return transform.right;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        PlayerController player = other.GetComponent<PlayerController>();
        if (player != null)
        {
            PlayerDamage(player);
        }
    }

    protected virtual void PlayerDamage(PlayerController player)
    {
        Destroy(gameObject);
    }
}
