using UnityEngine;

/// <summary>
/// The dog's body: its state, its rigidbody, stopping and the ground check;
/// DOG_POS_IN_CURRENT_FRAME is its position in this frame.
/// </summary>
public class DogBehaviour : MonoBehaviour
{
    public static DogBehaviour instance;

    public static Vector3 DOG_POS_IN_CURRENT_FRAME;

    public MovementState state;

    [HideInInspector]
    public DogAnimator dogAnimator;

    [HideInInspector]
    public Rigidbody2D rigidbody2D;

    private GroundCheckBehaviour groundCheck;

    private bool grounded;

    private void Awake()
    {
        instance = this;
        dogAnimator = GetComponentInChildren<DogAnimator>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        groundCheck = GetComponentInChildren<GroundCheckBehaviour>();
        DOG_POS_IN_CURRENT_FRAME = transform.position;
    }

    private void FixedUpdate()
    {
        // The ground check only ever sets its flag, so it is read and cleared once a step.
        grounded = groundCheck.IsCollisioned;
        groundCheck.IsCollisioned = false;
    }

    private void Update()
    {
        DOG_POS_IN_CURRENT_FRAME = transform.position;
    }

    public bool InAir()
    {
        return !grounded;
    }

    public void StopDog(DogStopReason reason)
    {
        rigidbody2D.velocity = Vector2.zero;
        state = MovementState.Idle;
    }

    public void JustStopDog()
    {
        StopDog(DogStopReason.Just);
    }

    /// <summary>
    /// The tutorial and portal scenes' input lock; the dog takes no input here to lock.
    /// </summary>
    public void SetTutorialIgnore(bool value)
    {
    }
}
