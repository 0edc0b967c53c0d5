/// <summary>
/// What the dog is doing now (DogBehaviour.state).
/// </summary>
public enum MovementState
{
    Idle,
    Walk,
    Dig,
    Fly
}
