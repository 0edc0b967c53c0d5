/// <summary>
/// Why the dog is stopped (DogBehaviour.StopDog).
/// </summary>
public enum DogStopReason
{
    Just
}
